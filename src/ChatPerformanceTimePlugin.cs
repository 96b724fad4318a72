/*
 * Declares native calls that read the average, maximum and minimum of a chat timing in
 * milliseconds from a handle, plus one that disposes that handle. All use StdCall against the
 * Multiplayer library.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class ChatPerformanceTimePlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern double ChatPerformanceTime_AverageTimeInMilliseconds(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern double ChatPerformanceTime_MaxTimeInMilliseconds(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern double ChatPerformanceTime_MinTimeInMilliseconds(System.IntPtr self);

        /// <summary>
        /// This takes the same self handle as the readers, so it belongs after the last read.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void ChatPerformanceTime_Dispose(System.IntPtr self);

    }
}
