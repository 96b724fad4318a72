/*
 * Declares native calls that create a hopper statistics response handle and read three values from
 * it. The estimated wait time comes back as a long, the hopper name as a native pointer and the
 * count of players waiting to match as a uint. A final call disposes the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class HopperStatisticsResponsePlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr HopperStatisticsResponse_Create();

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern long HopperStatisticsResponse_EstimatedWaitTime(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr HopperStatisticsResponse_HopperName(System.IntPtr self);

        /// <summary>
        /// The waiting count is unsigned, so it can never come back negative.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint HopperStatisticsResponse_PlayersWaitingToMatch(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void HopperStatisticsResponse_Dispose(System.IntPtr self);

    }
}
