/*
 * Declares native calls that create a match ticket response handle, read its estimated wait time
 * as a long and its ticket id as a native pointer, and then dispose it. The caller must marshal
 * the ticket id pointer to a string.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class CreateMatchTicketResponsePlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr CreateMatchTicketResponse_Create();

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern long CreateMatchTicketResponse_EstimatedWaitTime(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr CreateMatchTicketResponse_MatchTicketId(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void CreateMatchTicketResponse_Dispose(System.IntPtr self);

    }
}
