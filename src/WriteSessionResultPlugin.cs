/*
 * Binds native accessors for one write-session result through an opaque IntPtr self handle.
 * Details and Session return IntPtr, Status returns UInt32 and Succeeded returns Int32, and
 * Dispose takes the same handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class WriteSessionResultPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "WriteSessionResult_Details", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr WriteSessionResult_Details(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "WriteSessionResult_Session", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr WriteSessionResult_Session(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "WriteSessionResult_Status", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 WriteSessionResult_Status(IntPtr self);

        /// <summary>
        /// Succeeded comes back as an Int32 rather than bool, so no bool marshaling is applied and
        /// the caller reads the flag itself.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "WriteSessionResult_Succeeded", CallingConvention = CallingConvention.StdCall)]
        public extern static Int32 WriteSessionResult_Succeeded(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "WriteSessionResult_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void WriteSessionResult_Dispose(IntPtr self);
    }
}
