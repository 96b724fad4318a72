/*
 * Declares the native Multiplayer library's asynchronous session, activity and invitation calls.
 * Every method takes the acting user's Int32 userId first and a callback plus an opaque userData
 * pointer last, and returns a bool when the native call returns. The callback type is
 * ObjectResultCallback, except for ClearActivity, SetActivity and ShowSendGameInvites, which take
 * GenericActionCallback. Strings cross as null-terminated UTF-16 (LPWStr), and sessions and
 * session references go in as IntPtr handles.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;
using UnityPlugin;

namespace Multiplayer
{
    public class MultiplayerServiceManagerPlugin
    {
        /// <summary>
        /// The bool return has no MarshalAs, so it is read as a 4-byte Win32 BOOL in which any
        /// nonzero value becomes true, and the same holds for every method here. The callback
        /// delegate is turned into a native function pointer, so the managed caller must keep that
        /// delegate reachable for as long as the native side may call it. Otherwise the garbage
        /// collector can free the thunk.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_GetCurrentSessionAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_GetCurrentSessionAsync(
            Int32 userId,
            IntPtr sessionReference,
            ObjectResultCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// The three include flags carry MarshalAs I1, so each crosses as a single byte instead of
        /// the 4-byte BOOL default. visibilityFilter crosses as the underlying integer of the
        /// MultiplayerSessionVisibility enum, and maxItems and contractVersionFilter as unsigned
        /// 32-bit values.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_GetSessionsAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_GetSessionsAsync(
            Int32 userId,
            [MarshalAs(UnmanagedType.LPWStr)]String serviceConfigurationId,
            [MarshalAs(UnmanagedType.LPWStr)]String sessionTemplateNameFilter,
            [MarshalAs(UnmanagedType.LPWStr)]String xboxUserIdFilter,
            [MarshalAs(UnmanagedType.LPWStr)]String keywordFilter,
            MultiplayerSessionVisibility visibilityFilter,
            UInt32 contractVersionFilter,
            [MarshalAs(UnmanagedType.I1)]Boolean includePrivateSessions,
            [MarshalAs(UnmanagedType.I1)]Boolean includeReservations,
            [MarshalAs(UnmanagedType.I1)]Boolean includeInactiveSessions,
            UInt32 maxItems,
            ObjectResultCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// The session goes in as an IntPtr, the write mode as the underlying integer of the
        /// MultiplayerSessionWriteMode enum, and handleId as a wide string.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_WriteSessionAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_WriteSessionAsync(
            Int32 userId,
            IntPtr multiplayerSession,
            MultiplayerSessionWriteMode multiplayerSessionWriteMode,
            [MarshalAs(UnmanagedType.LPWStr)]String handleId,
            ObjectResultCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// ClearActivity names the service configuration by string rather than taking a session
        /// reference, and takes a GenericActionCallback.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_ClearActivityAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_ClearActivityAsync(
            Int32 userId,
            [MarshalAs(UnmanagedType.LPWStr)]String serviceConfigurationId,            
            GenericActionCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// socialGroup crosses as the integer value of the SocialGroupType enum, and the owner id
        /// crosses as a wide string.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_GetActivitiesForSocialGroupAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_GetActivitiesForSocialGroupAsync(
            Int32 userId,
            [MarshalAs(UnmanagedType.LPWStr)]String serviceConfigurationId,
            [MarshalAs(UnmanagedType.LPWStr)]String socialGroupOwnerXboxUserId,
            SocialGroupType socialGroup,
            ObjectResultCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// LPArray sends a pointer to an array of wide-string pointers with no length attached, so
        /// numXboxUserIds is the only count the native side gets. It must match xboxUserIds.Length,
        /// for example 3 for a three-id array. [In] makes the array one-way, with nothing copied
        /// back.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_GetActivitiesForUsersAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_GetActivitiesForUsersAsync(
            Int32 userId,
            [MarshalAs(UnmanagedType.LPWStr)]String serviceConfigurationId,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)]
            [In]String [] xboxUserIds,
            UInt32 numXboxUserIds,
            ObjectResultCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// Identifies the session by a handleId string rather than by the IntPtr session reference
        /// that GetCurrentSessionAsync takes.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_GetCurrentSessionByHandleAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_GetCurrentSessionByHandleAsync(
            Int32 userId,
            [MarshalAs(UnmanagedType.LPWStr)]String handleId,
            ObjectResultCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// Takes the same filters as GetSessionsAsync, except that the user filter is an id array
        /// with its count in numXboxUserIdsFilter. The count must match the array length, as in
        /// GetActivitiesForUsersAsync.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_GetSessionsForUsersFilterAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_GetSessionsForUsersFilterAsync(
            Int32 userId,
            [MarshalAs(UnmanagedType.LPWStr)]String serviceConfigurationId,
            [MarshalAs(UnmanagedType.LPWStr)]String sessionTemplateNameFilter,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)]
            [In]String[] xboxUserIdsFilter,
            UInt32 numXboxUserIdsFilter,
            [MarshalAs(UnmanagedType.LPWStr)]String keywordFilter,
            MultiplayerSessionVisibility visibilityFilter,
            UInt32 contractVersionFilter,
            [MarshalAs(UnmanagedType.I1)]Boolean includePrivateSessions,
            [MarshalAs(UnmanagedType.I1)]Boolean includeReservations,
            [MarshalAs(UnmanagedType.I1)]Boolean includeInactiveSessions,
            UInt32 maxItems,
            ObjectResultCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// Pairs an IntPtr session reference with an id array and its count, under the same count
        /// rule. titleId is unsigned 32-bit, and the two context values are wide strings.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_SendInvitesAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_SendInvitesAsync(
            Int32 userId,            
            IntPtr sessionReference,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)]
            [In]String [] xboxUserIds,
            UInt32 numXboxUserIds,
            UInt32 titleId,
            [MarshalAs(UnmanagedType.LPWStr)]String contextStringId,
            [MarshalAs(UnmanagedType.LPWStr)]String activationContext,
            ObjectResultCallback callback,
            IntPtr userData
            );

        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_SetActivityAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_SetActivityAsync(
            Int32 userId,
            IntPtr sessionReference,            
            GenericActionCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// Has exactly the same parameters as WriteSessionAsync; only the native export it calls is
        /// different.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_TryWriteSessionAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_TryWriteSessionAsync(
            Int32 userId,
            IntPtr multiplayerSession,
            MultiplayerSessionWriteMode multiplayerSessionWriteMode,
            [MarshalAs(UnmanagedType.LPWStr)]String handleId,
            ObjectResultCallback callback,
            IntPtr userData
            );

        /// <summary>
        /// Unlike SendInvitesAsync, it takes no id list, only the session reference, two wide
        /// strings and a GenericActionCallback.
        /// </summary>
        [DllImport("Multiplayer", EntryPoint = "MultiplayerServiceManager_ShowSendGameInvitesAsync", CallingConvention = CallingConvention.StdCall)]
        public extern static bool MultiplayerServiceManager_ShowSendGameInvitesAsync(
            Int32 userId,            
            IntPtr sessionReference,
            [MarshalAs(UnmanagedType.LPWStr)]String inviteDisplayTextId,
            [MarshalAs(UnmanagedType.LPWStr)]String customActivationContext,
            GenericActionCallback callback,
            IntPtr userData
            );
    };
}
