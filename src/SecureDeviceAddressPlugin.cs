/*
 * Declares the native calls that create, compare, turn to text and free secure device addresses,
 * all passed around as raw IntPtr handles. There are three creation entries: one with no input,
 * one from a Base64 string, and one from a dedicated server host name or address.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class SecureDeviceAddressPlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAddress_Create();

        /// <summary>
        /// LPWStr marshals the managed string as a null-terminated UTF-16 buffer that lasts only
        /// for the duration of the call.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAddress_Create_Base64([MarshalAs(UnmanagedType.LPWStr)] string sdaBase64);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAddress_Create_DedicatedServerAddress([MarshalAs(UnmanagedType.LPWStr)] string hostnameOrAddress);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void SecureDeviceAddress_Dispose(IntPtr self);
                    
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern int SecureDeviceAddress_Compare(IntPtr self, IntPtr other);
                    
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAddress_ToString(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void SecureDeviceAddress_ToString_Dispose(IntPtr oldString);
    }
}
