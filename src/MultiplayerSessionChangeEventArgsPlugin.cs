/*
 * Declares the native entry points, in the Multiplayer library with the stdcall convention, that
 * read and release a session change notification, plus the release call for a subscription-lost
 * notification.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    /// <summary>
    /// Accessors over the native arguments of a session change notification.
    /// </summary>
    public class MultiplayerSessionChangeEventArgsPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionChangeEventArgs_Branch", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionChangeEventArgs_Branch(IntPtr self);

        /// <summary>
        /// Returns the change number directly as a 64-bit value rather than as a handle.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionChangeEventArgs_ChangeNumber", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt64 MultiplayerSessionChangeEventArgs_ChangeNumber(IntPtr self);

        /// <summary>
        /// The session reference comes back as a bare IntPtr that the caller has to wrap.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionChangeEventArgs_SessionReference", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionChangeEventArgs_SessionReference(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionChangeEventArgs_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionChangeEventArgs_Dispose(IntPtr self);
    }

    /// <summary>
    /// Subscription-lost arguments expose only their release entry point here.
    /// </summary>
    public class MultiplayerSubscriptionLostEventArgsPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSubscriptionLostEventArgs_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSubscriptionLostEventArgs_Dispose(IntPtr self);
    }
}
