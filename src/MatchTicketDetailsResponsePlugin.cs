/*
 * Declares native calls that create a match ticket details response and read its fields through
 * the handle. Wait time comes back as a long, and match status and preserve session come back as
 * uint codes. Target session, ticket attributes and ticket session come back as native pointers.
 * Dispose releases the handle once reading is done.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class MatchTicketDetailsResponsePlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr MatchTicketDetailsResponse_Create();

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern long MatchTicketDetailsResponse_EstimatedWaitTime(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint MatchTicketDetailsResponse_MatchStatus(System.IntPtr self);

        /// <summary>
        /// This comes back as a raw uint, while the create-ticket call passes PreserveSessionMode
        /// in as an enum, so the caller must map the code back.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint MatchTicketDetailsResponse_PreserveSession(System.IntPtr self);

        /// <summary>
        /// This and the ticket session getter return native pointers rather than managed objects,
        /// so each result needs its own wrapping or marshalling.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr MatchTicketDetailsResponse_TargetSession(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr MatchTicketDetailsResponse_TicketAttributes(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr MatchTicketDetailsResponse_TicketSession(System.IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void MatchTicketDetailsResponse_Dispose(System.IntPtr self);

    }
}
