/*
 * Declares the native matchmaking entry points that MatchmakingServiceManager wraps. Each one
 * takes an int user id and marshals its strings as wide LPWStr strings. Each ends with a callback
 * and a userData pointer, and MatchmakingServiceManager supplies an op handle for that pointer.
 * The bool each call returns goes straight to op.Validate.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class MatchmakingServiceManagerPlugin
    {
        /// <summary>
        /// The session reference is a raw pointer that may be IntPtr.Zero, and PreserveSessionMode
        /// crosses as its underlying enum value.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern bool MatchmakingServiceManager_CreateMatchTicketAsync(int userId, System.IntPtr ticketSessionReference, [MarshalAs(UnmanagedType.LPWStr)] string matchmakingServiceConfigurationId, [MarshalAs(UnmanagedType.LPWStr)] string hopperName, long ticketTimeout, PreserveSessionMode preserveSession, [MarshalAs(UnmanagedType.LPWStr)] string ticketAttributesJson, UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

        /// <summary>
        /// Delete is the only entry here that takes GenericActionCallback, so its completion
        /// carries no result object.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern bool MatchmakingServiceManager_DeleteMatchTicketAsync(int userId, [MarshalAs(UnmanagedType.LPWStr)] string serviceConfigurationId, [MarshalAs(UnmanagedType.LPWStr)] string hopperName, [MarshalAs(UnmanagedType.LPWStr)] string ticketId, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

        /// <summary>
        /// Hopper statistics need only the configuration id and hopper name, with no ticket id.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern bool MatchmakingServiceManager_GetHopperStatisticsAsync(int userId, [MarshalAs(UnmanagedType.LPWStr)] string serviceConfigurationId, [MarshalAs(UnmanagedType.LPWStr)] string hopperName, UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern bool MatchmakingServiceManager_GetMatchTicketDetailsAsync(int userId, [MarshalAs(UnmanagedType.LPWStr)] string serviceConfigurationId, [MarshalAs(UnmanagedType.LPWStr)] string hopperName, [MarshalAs(UnmanagedType.LPWStr)] string ticketId, UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

    }
}
