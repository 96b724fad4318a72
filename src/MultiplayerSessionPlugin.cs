/*
 * Declares stdcall entry points into the native Multiplayer library for reading a session, its
 * constants and its members. Every list is reached the same way: an accessor on the owner returns
 * a list handle, and the matching _Length, _GetAt and _Dispose calls read its count, fetch an
 * element by zero-based UInt32 index and release it. In the list wrappers shown in this document,
 * those three calls receive the list's own handle. Each EntryPoint string repeats the method name,
 * so renaming a method leaves its native binding in place.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    /// <summary>
    /// Accessors over a native session handle. Each list has its own Length, GetAt and Dispose.
    /// </summary>
    public class MultiplayerSessionPlugin
    {
        /// <summary>
        /// Returns the host-candidates list handle, which the three calls below read and release.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_HostCandidates", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSession_HostCandidates(IntPtr self);

        /// <summary>
        /// Gives the bound for GetAt: valid indices run from 0 to Length − 1.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_HostCandidates_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSession_HostCandidates_Length(IntPtr self);

        /// <summary>
        /// GetAt takes a UInt32 index. The list wrappers shown here cast their int index, and their
        /// base indexer rejects out-of-range values before this call is reached.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_HostCandidates_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSession_HostCandidates_GetAt(IntPtr self, UInt32 idx);

        /// <summary>
        /// Releases the list handle. WrappedCachedList-based wrappers call this once and then zero
        /// their handle, so it is not called twice.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_HostCandidates_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSession_HostCandidates_Dispose(IntPtr self);

        /// <summary>
        /// Returns a single constants handle rather than a list; this class declares no Length or
        /// Dispose for it.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_SessionConstants", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSession_SessionConstants(IntPtr self);

        /// <summary>
        /// Members follow the same four-call list pattern as the host candidates.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_Members", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSession_Members(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_Members_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSession_Members_Length(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_Members_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSession_Members_GetAt(IntPtr self, UInt32 idx);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSession_Members_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSession_Members_Dispose(IntPtr self);
    }

    /// <summary>
    /// The constants expose one list, the initiator ids, through the same accessor, Length, GetAt
    /// and Dispose pattern.
    /// </summary>
    public class MultiplayerSessionConstantsPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionConstants_InitiatorXboxUserIds", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionConstants_InitiatorXboxUserIds(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionConstants_InitiatorXboxUserIds_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionConstants_InitiatorXboxUserIds_Length(IntPtr self);

        /// <summary>
        /// String lists elsewhere in this document turn element pointers like this one into text
        /// with Marshal.PtrToStringUni.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionConstants_InitiatorXboxUserIds_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionConstants_InitiatorXboxUserIds_GetAt(IntPtr self, UInt32 idx);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionConstants_InitiatorXboxUserIds_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionConstants_InitiatorXboxUserIds_Dispose(IntPtr self);
    }

    /// <summary>
    /// A member carries three lists, encounters, groups and measurements, each with its own
    /// accessor, Length, GetAt and Dispose.
    /// </summary>
    public class MultiplayerSessionMemberPlugin
    {
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_Encounters", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionMember_Encounters(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_Encounters_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionMember_Encounters_Length(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_Encounters_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionMember_Encounters_GetAt(IntPtr self, UInt32 idx);

        /// <summary>
        /// Encounters, groups and measurements each need their own Dispose call; this class has no
        /// single call that releases all three.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_Encounters_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionMember_Encounters_Dispose(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_Groups", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionMember_Groups(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_Groups_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionMember_Groups_Length(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_Groups_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionMember_Groups_GetAt(IntPtr self, UInt32 idx);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_Groups_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionMember_Groups_Dispose(IntPtr self);

        /// <summary>
        /// GetAt returns an untyped IntPtr, so the wrapper that reads it, not this declaration,
        /// fixes what it points at.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_MemberMeasurements", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionMember_MemberMeasurements(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_MemberMeasurements_Length", CallingConvention = CallingConvention.StdCall)]
        public extern static UInt32 MultiplayerSessionMember_MemberMeasurements_Length(IntPtr self);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_MemberMeasurements_GetAt", CallingConvention = CallingConvention.StdCall)]
        public extern static IntPtr MultiplayerSessionMember_MemberMeasurements_GetAt(IntPtr self, UInt32 idx);

        [DllImport("Multiplayer", EntryPoint = "MultiplayerSessionMember_MemberMeasurements_Dispose", CallingConvention = CallingConvention.StdCall)]
        public extern static void MultiplayerSessionMember_MemberMeasurements_Dispose(IntPtr self);
    }
}
