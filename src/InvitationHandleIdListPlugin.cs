/*
 * Declares native entry points for a list of invitation handle ids, reached through an opaque
 * IntPtr self. Length returns the count, GetAt returns one element's IntPtr for a UInt32 index,
 * and Dispose takes the same handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class InvitationHandleIdListPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "InvitationHandleIdList_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr InvitationHandleIdList_GetAt(IntPtr self, UInt32 idx);

        [DllImport("Multiplayer", EntryPoint = "InvitationHandleIdList_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 InvitationHandleIdList_Length(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "InvitationHandleIdList_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void InvitationHandleIdList_Dispose(IntPtr self);
    }
}
