/*
 * Declares the native calls that build a session reference from three names or from a URI path,
 * read each name back and release the reference.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    /// <summary>
    /// Native entry points of a session reference: its three names, read back as UTF-16 pointers.
    /// </summary>
    public class ServicesMultiplayerSessionReferencePlugin
    {
        /// <summary>
        /// No EntryPoint is given, so each method name is the exported symbol; strings go out as
        /// null-terminated UTF-16 through LPWStr.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ServicesMultiplayerSessionReference_Create([MarshalAs(UnmanagedType.LPWStr)] string sessionName, [MarshalAs(UnmanagedType.LPWStr)] string serviceConfigId, [MarshalAs(UnmanagedType.LPWStr)] string sessionTemplateName);

        /// <summary>
        /// Returns a zero handle for a path it cannot parse.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ServicesMultiplayerSessionReference_ParseFromUriPath([MarshalAs(UnmanagedType.LPWStr)] string uriPath);

        /// <summary>
        /// The name getters return raw pointers, which can be read with Marshal.PtrToStringUni, as
        /// Utils.MarshalCachedString does once per field.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ServicesMultiplayerSessionReference_ServiceConfigurationId(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ServicesMultiplayerSessionReference_SessionName(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ServicesMultiplayerSessionReference_SessionTemplateName(IntPtr self);

        /// <summary>
        /// Releases the reference handle; a wrapper should call this once and then stop using the
        /// handle.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void ServicesMultiplayerSessionReference_Dispose(IntPtr self);
    }
}
