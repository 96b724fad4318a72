/*
 * Declares native entry points in the Multiplayer library for reading a chat performance counters
 * handle. Most calls return another native pointer for one timing stage, such as audio thread,
 * capture, render, send or incoming packets. The two bandwidth calls return bits per second
 * directly as a double, and Dispose releases the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class ChatPerformanceCountersPlugin
    {
        /// <summary>
        /// The IntPtr result is a native handle, not a time value, so callers must read the timing
        /// through it.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatPerformanceCounters_AudioThreadExecutionTime(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatPerformanceCounters_AudioThreadPeriodTime(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatPerformanceCounters_CaptureExecutionTime(System.IntPtr self);

        /// <summary>
        /// Bandwidth comes back as a plain double in bits per second, so no second handle is
        /// involved.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern double ChatPerformanceCounters_IncomingPacketBandwidthBitsPerSecond(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatPerformanceCounters_IncomingPacketTime(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern double ChatPerformanceCounters_OutgoingPacketBandwidthBitsPerSecond(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatPerformanceCounters_RenderExecutionTime(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatPerformanceCounters_SendExecutionTime(System.IntPtr self);

        /// <summary>
        /// Once this has run, self must not be passed to the other calls in this class.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void ChatPerformanceCounters_Dispose(System.IntPtr self);

    }
}
