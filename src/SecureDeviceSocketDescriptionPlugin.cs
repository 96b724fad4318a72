/*
 * Declares native getters for a socket description handle: its allowed usages, the lower and upper
 * bounds of its bound port range, its IP protocol and its name. It also declares the call that
 * frees the handle. Numeric values arrive as uint and the name arrives as a raw pointer.
 */
using System;
using System.Runtime.InteropServices;
using UnityPlugin;

namespace Multiplayer
{

    public class SecureDeviceSocketDescriptionPlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint SecureDeviceSocketDescription_AllowedUsages(IntPtr self);

        /// <summary>
        /// The two bounds come from separate calls, so a caller builds the range from both, and
        /// nothing here checks lower against upper.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint SecureDeviceSocketDescription_BoundPortRangeLower(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint SecureDeviceSocketDescription_BoundPortRangeUpper(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint SecureDeviceSocketDescription_IpProtocol(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceSocketDescription_Name(IntPtr self);
        
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void SecureDeviceSocketDescription_Dispose(IntPtr self);
    }
}
