/*
 * Declares the static party chat exports, which take no object handle. They cover the active and
 * suppressed state, an async view request that reports through a callback, and change
 * notifications. Registration pairs each callback with an IntPtr userData, while unregistration
 * takes only the callback.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class PartyChatPlugin
  {
    [DllImport("Multiplayer")]
    public static extern bool PartyChat_IsPartyChatActive();

    /// <summary>
    /// The flag is sent as one byte, while the bool getters here use the default four-byte
    /// marshalling.
    /// </summary>
    [DllImport("Multiplayer")]
    public static extern void PartyChat_SetIsPartyChatSuppressed([MarshalAs(UnmanagedType.I1)] bool val);

    [DllImport("Multiplayer")]
    public static extern bool PartyChat_GetIsPartyChatSuppressed();

    [DllImport("Multiplayer")]
    public static extern bool PartyChat_GetPartyChatViewAsync(ObjectResultCallback callback, IntPtr userData);

    /// <summary>
    /// The delegate must stay referenced in managed code while it is registered, because a
    /// reference held only by native code does not stop it from being collected.
    /// </summary>
    [DllImport("Multiplayer")]
    public static extern void PartyChat_RegisterForIsPartyChatActiveChanged(GenericBoolCallback callback, IntPtr userData);

    [DllImport("Multiplayer")]
    public static extern void PartyChat_RegisterForIsPartyChatSuppressedChanged(GenericBoolCallback callback, IntPtr userData);

    [DllImport("Multiplayer")]
    public static extern void PartyChat_RegisterForPartyChatViewChanged(ObjectResultCallback callback, IntPtr userData);

    [DllImport("Multiplayer")]
    public static extern void PartyChat_UnRegisterForIsPartyChatActiveChanged(GenericBoolCallback callback);

    [DllImport("Multiplayer")]
    public static extern void PartyChat_UnRegisterForIsPartyChatSuppressedChanged(GenericBoolCallback callback);

    [DllImport("Multiplayer")]
    public static extern void PartyChat_UnRegisterForPartyChatViewChanged(ObjectResultCallback callback);
  }
}
