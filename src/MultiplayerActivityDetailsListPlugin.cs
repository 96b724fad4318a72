/*
 * Binds the native Length, GetAt and Dispose calls for a list of activity details, all on one
 * opaque IntPtr self. A loop reads Length, then calls GetAt with each idx below it, and each
 * element comes back as an IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class MultiplayerActivityDetailsListPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetailsList_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerActivityDetailsList_Length(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetailsList_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerActivityDetailsList_GetAt(IntPtr self, UInt32 idx);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerActivityDetailsList_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerActivityDetailsList_Dispose(IntPtr self);
    }
}
