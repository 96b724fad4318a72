/*
 * Binds native read accessors for one activity-details object. Each one takes the opaque IntPtr
 * self and returns either a plain number or another IntPtr. All use StdCall and name their export
 * through EntryPoint, so a C# method can be renamed without changing the native function it calls.
 * Dispose takes the same self handle as the readers.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class MultiplayerActivityDetailsPlugin
    {
        /// <summary>
        /// Closed comes back as an Int32 rather than bool, so no bool marshaling is applied and the
        /// caller decides how to read it as a flag.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_Closed", CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 MultiplayerActivityDetails_Closed(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_HandleId", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerActivityDetails_HandleId(IntPtr self);

        /// <summary>
        /// JoinRestriction, and Visibility below, return raw UInt32 values rather than enum types,
        /// so any mapping onto a managed enum is a cast the caller makes.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_JoinRestriction", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerActivityDetails_JoinRestriction(IntPtr self);

        /// <summary>
        /// MaxMembersCount and MembersCount are separate unsigned reads. Neither call relates the
        /// two, so a check such as 3 members of 4 is left to the caller.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_MaxMembersCount", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerActivityDetails_MaxMembersCount(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_MembersCount", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerActivityDetails_MembersCount(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_OwnerXboxUserId", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerActivityDetails_OwnerXboxUserId(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_SessionReference", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerActivityDetails_SessionReference(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_TitleId", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerActivityDetails_TitleId(IntPtr self);
        
        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_Visibility", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerActivityDetails_Visibility(IntPtr self);
        
        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetails_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerActivityDetails_Dispose(IntPtr self);
    }
}
