/*
 * Binds native accessors for one session-states object, each reading through the opaque IntPtr
 * self handle. The count, status, visibility and join restriction come back as UInt32, IsMyTurn as
 * Int32, StartTime as UInt64, and references and ids as IntPtr. All conversion to managed types is
 * left to the caller. The object and its keyword list each have their own Dispose entry.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class MultiplayerSessionStatesPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_AcceptedMemberCount", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionStates_AcceptedMemberCount(IntPtr self);

        /// <summary>
        /// IsMyTurn is an Int32 rather than bool, so no bool marshaling is applied to it.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_IsMyTurn", CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 MultiplayerSessionStates_IsMyTurn(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_JoinRestriction", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionStates_JoinRestriction(IntPtr self);

        /// <summary>
        /// Keywords returns an IntPtr. The Keywords_Length, Keywords_GetAt and Keywords_Dispose
        /// entries below repeat the Length, GetAt and Dispose pattern of the list bindings.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_Keywords", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionStates_Keywords(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_Keywords_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionStates_Keywords_Length(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_Keywords_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionStates_Keywords_GetAt(IntPtr self, UInt32 idx);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_Keywords_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionStates_Keywords_Dispose(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_SessionReference", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionStates_SessionReference(IntPtr self);

        /// <summary>
        /// StartTime is unsigned 64-bit and is read whole with no sign. This binding does not set
        /// its unit or epoch.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_StartTime", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt64 MultiplayerSessionStates_StartTime(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_Status", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionStates_Status(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_Visibility", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionStates_Visibility(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_XboxUserId", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionStates_XboxUserId(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStates_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionStates_Dispose(IntPtr self);
    }
}
