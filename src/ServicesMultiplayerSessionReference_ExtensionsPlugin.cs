/*
 * Binds two native entry points by method name, with the platform's default calling convention.
 * One returns a URI path result as an IntPtr, and the other takes a string handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    class ServicesMultiplayerSessionReference_ExtensionsPlugin
    {
        [DllImport("Multiplayer")]
        public extern static IntPtr ServicesMultiplayerSessionReference_ToUriPath(
            IntPtr self
            );

        [DllImport("Multiplayer")]
        public extern static void ServicesMultiplayerSessionReference_ToUriPath_Dispose(
            IntPtr stringhandle
            );
    }
}
