/*
 * Declares native calls for a chat user list handle. Length gives the count, GetAt returns a
 * native pointer for an unsigned index, and Dispose releases the list.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class ChatUserListPlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint ChatUserList_Length(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr ChatUserList_GetAt(System.IntPtr self, uint idx);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void ChatUserList_Dispose(System.IntPtr self);

    }
}
