/*
 * Declares the native entry points for per-user session-changed and subscriptions-lost
 * notifications. Each Register call takes a user id, a callback and an opaque userData pointer,
 * and returns a 64-bit handle. The matching UnRegister call takes that handle back, and
 * UnRegisterBoth takes one handle of each kind. Enable and Disable switch subscriptions on or off
 * for a user id.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{

    public class RTAMultiplayerPlugin
    {
        [DllImport("Multiplayer", CallingConvention= CallingConvention.StdCall)]
        public static extern System.Int64 RTAMultiplayer_RegisterForMultiplayerSessionChangedCallback(int userId, UnityAOT.ObjectResultCallback callback, IntPtr userData);

        [DllImport("Multiplayer", CallingConvention= CallingConvention.StdCall)]
        public static extern bool RTAMultiplayer_UnRegisterForMultiplayerSessionChangedCallback(int userId, System.Int64 eventHandler);

        [DllImport("Multiplayer", CallingConvention= CallingConvention.StdCall)]
        public static extern System.Int64 RTAMultiplayer_RegisterMultiplayerSubscriptionsLostCallback(int userId, UnityAOT.ObjectResultCallback callback, IntPtr userData);

        [DllImport("Multiplayer", CallingConvention= CallingConvention.StdCall)]
        public static extern bool RTAMultiplayer_UnRegisterMultiplayerSubscriptionsLostCallback(int userId, System.Int64 eventHandler);

        [DllImport("Multiplayer", CallingConvention= CallingConvention.StdCall)]
        public static extern bool RTAMultiplayer_UnRegisterBothMultiplayerCallback(int userId, System.Int64 sessionChangedEventHandler, System.Int64 subscriptionLostEventHandler);

        [DllImport("Multiplayer", CallingConvention= CallingConvention.StdCall)]
        public static extern bool RTAMultiplayer_EnableMultiplayerSubscriptions(int userId);

        [DllImport("Multiplayer", CallingConvention= CallingConvention.StdCall)]
        public static extern bool RTAMultiplayer_DisableMultiplayerSubscriptions(int userId);
    }

}
