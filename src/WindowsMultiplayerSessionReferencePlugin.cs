/*
 * Declares the native exports that create a session reference from three strings and read each of
 * them back as a raw string pointer for the caller to convert, plus disposal.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class WindowsMultiplayerSessionReferencePlugin
  {
    /// <summary>
    /// The strings go out as null-terminated UTF-16 in the order session name, service config id,
    /// template name. The result is a native handle that is released through the Dispose export.
    /// </summary>
    [DllImport("Multiplayer")]
    public static extern IntPtr WindowsMultiplayerSessionReference_Create([MarshalAs(UnmanagedType.LPWStr)] string sessionName, [MarshalAs(UnmanagedType.LPWStr)] string serviceConfigId, [MarshalAs(UnmanagedType.LPWStr)] string sessionTemplateName);

    [DllImport("Multiplayer")]
    public static extern IntPtr WindowsMultiplayerSessionReference_ServiceConfigurationId(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern IntPtr WindowsMultiplayerSessionReference_SessionName(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern IntPtr WindowsMultiplayerSessionReference_SessionTemplateName(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern void WindowsMultiplayerSessionReference_Dispose(IntPtr self);
  }
}
