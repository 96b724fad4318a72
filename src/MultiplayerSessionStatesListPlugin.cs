/*
 * Binds the native Length, GetAt and Dispose calls for a list of session states, all on one opaque
 * IntPtr self. A loop reads Length, then calls GetAt with each idx below it, and each element
 * comes back as an IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class MultiplayerSessionStatesListPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStatesList_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionStatesList_Length(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStatesList_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionStatesList_GetAt(IntPtr self, UInt32 idx);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionStatesList_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionStatesList_Dispose(IntPtr self);
    }
}
