/*
 * Declares the native getters and setters for a single chat user handle. Flags such as local or
 * muted come back as int rather than bool, and participant type, restriction mode and talking mode
 * come back as uint. The Xbox user id and the channel set come back as native pointers. Only local
 * render target volume, participant type and volume have setters.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class ChatUserPlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint ChatUser_DynamicNeededPacketCount(System.IntPtr self);

        /// <summary>
        /// The flag comes back as a raw int with no bool marshalling, so the caller must turn it
        /// into a flag.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern int ChatUser_IsLocal(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern int ChatUser_IsLocalUserMuted(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern int ChatUser_IsMuted(System.IntPtr self);

        /// <summary>
        /// The getter and its setter both use float, so a value passes between them without
        /// conversion.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern float ChatUser_LocalRenderTargetVolume(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void ChatUser_SetLocalRenderTargetVolume(System.IntPtr self, float val);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint ChatUser_NumberOfPendingAudioPacketsToPlay(System.IntPtr self);

        /// <summary>
        /// Participant type crosses as a uint in both directions, so any enum mapping happens on
        /// the managed side.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint ChatUser_ParticipantType(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void ChatUser_SetParticipantType(System.IntPtr self, uint val);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint ChatUser_RestrictionMode(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint ChatUser_TalkingMode(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern float ChatUser_Volume(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void ChatUser_SetVolume(System.IntPtr self, float val);

        /// <summary>
        /// This returns a native pointer, not a managed string, so the caller must marshal it to a
        /// string.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatUser_XboxUserId(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void ChatUser_Dispose(System.IntPtr self);

        /// <summary>
        /// Channels also come back as a native pointer rather than a managed collection.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatUser_GetAllChannels(System.IntPtr self);

        /// <summary>
        /// Unlike XboxUserId, this id is a plain int, which matches the int userId parameter that
        /// the matchmaking calls take.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern int ChatUser_UserId(System.IntPtr self);

    }
}
