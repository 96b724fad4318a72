/*
 * Binds native accessors for one matchmaking-server object through an opaque IntPtr self handle.
 * They return a numeric status, two IntPtr results and a signed 64-bit typical-wait value, and
 * Dispose takes the same handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class MultiplayerSessionMatchmakingServerPlugin
    {
        /// <summary>
        /// Status is a raw UInt32. Mapping it to MatchmakingStatus or MatchStatus is a cast the
        /// caller makes, and those two enums give different numbers to the same names.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMatchmakingServer_Status", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionMatchmakingServer_Status(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMatchmakingServer_StatusDetails", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionMatchmakingServer_StatusDetails(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMatchmakingServer_TargetSessionRef", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionMatchmakingServer_TargetSessionRef(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMatchmakingServer_TypicalWait", CallingConvention = CallingConvention.StdCall)]
        public extern static Int64 MultiplayerSessionMatchmakingServer_TypicalWait(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMatchmakingServer_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionMatchmakingServer_Dispose(IntPtr self);
    }
}
