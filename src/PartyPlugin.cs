/*
 * Binds the party-level functions of the Multiplayer library as static StdCall imports. None of
 * them takes a party handle, so they act on state held on the native side. Event hooks come as
 * Register/UnRegister pairs that give a delegate to native code. The Async calls take a callback
 * plus a userData pointer and return a bool. The objects they report arrive as native handles,
 * which the other Plugin classes read and dispose.
 */
using System.Runtime.InteropServices;
namespace Multiplayer
{

    public class PartyPlugin
    {

		#region Properties

		/// <summary>
		/// SessionJoinability crosses the boundary as its underlying integer in both the getter and
		/// the setter.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern SessionJoinability Party_GetJoinability();

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_SetJoinability(SessionJoinability val);

		/// <summary>
		/// Returns a raw native pointer, while the calls below that take a party id expect a
		/// managed string marshaled as a null-terminated UTF-16 (LPWStr) pointer.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr Party_GetPartyId();

		#endregion Properties

		#region Methods

		/// <summary>
		/// The delegate becomes a native function pointer that native code may call later, and the
		/// runtime does not track that use. The caller must therefore keep the delegate referenced
		/// for as long as it stays registered, or a call into a collected delegate fails.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_RegisterForGamePlayersChanged(UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_RegisterForGameSessionReady(UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_RegisterForMatchStatusChanged(UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_RegisterForPartyRosterChanged(UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_RegisterForPartyStateChanged(UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		/// <summary>
		/// Unregistration takes only the callback and no userData, so the delegate registered
		/// earlier is what gets passed back here.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_UnRegisterForGamePlayersChanged(UnityAOT.ObjectResultCallback callback);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_UnRegisterForGameSessionReady(UnityAOT.ObjectResultCallback callback);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_UnRegisterForMatchStatusChanged(UnityAOT.ObjectResultCallback callback);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_UnRegisterForPartyRosterChanged(UnityAOT.ObjectResultCallback callback);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void Party_UnRegisterForPartyStateChanged(UnityAOT.ObjectResultCallback callback);
		
		/// <summary>
		/// The int array is marshaled as a pointer to its first element and copied in only ([In]).
		/// No length travels with it, so numLocalUsersToAdd must not exceed localUsersToAdd.Length.
		/// The bool return uses default 4-byte BOOL marshaling.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_AddLocalUsersAsync(int actingUser, [In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] localUsersToAdd, int numLocalUsersToAdd, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_DisassociateGameSessionAsync(int actingUser, System.IntPtr sessionReferenceToDisassociate, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_GetAvailableGamePlayersAsync(int actingUser, UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_GetAvailableGamePlayersGroupedByDeviceAsync(int actingUser, UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_GetPartyViewAsync(UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		/// <summary>
		/// Same request as Party_GetPartyViewAsync plus a PartyFlags value, which is marshaled as
		/// its underlying integer.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_GetPartyViewAsyncEx(PartyFlags flags, UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		/// <summary>
		/// partyId is marshaled as a null-terminated UTF-16 string, and a null string is passed as
		/// a null pointer.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_GetPartyViewByPartyIdAsync(int actingUser, [MarshalAs(UnmanagedType.LPWStr)] string partyId, UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		/// <summary>
		/// Each string becomes its own UTF-16 buffer, and the array is passed as a pointer to those
		/// pointers. The count here is uint, unlike the int count of Party_AddLocalUsersAsync, and
		/// must not exceed the array length.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_GetUserPartyAssociationsAsync(int actingUser, [In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] targetXboxUserIds, uint numTargetXboxUserIds, UnityAOT.ObjectResultCallback callback, System.IntPtr userData);

		/// <summary>
		/// Marshaled like targetXboxUserIds above: an [In] array of UTF-16 string pointers whose
		/// count goes separately in numUsersToInvite.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_InviteToPartyAsync(int actingUser, [In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] usersToInvite, uint numUsersToInvite, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_JoinPartyByIdAsync(int actingUser, [MarshalAs(UnmanagedType.LPWStr)] string partyId, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_PullInactivePlayersAsync(int actingUser, System.IntPtr sessionReference, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_PullReservedPlayersAsync(int actingUser, System.IntPtr sessionReference, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_RegisterGameSessionAsync(int actingUser, System.IntPtr sessionReference, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_RegisterGameSessionCompareAsync(int actingUser, System.IntPtr sessionReference, System.IntPtr sessionReferenceComparand, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_RegisterMatchSessionAsync(int actingUser, System.IntPtr sessionReference, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_RegisterMatchSessionCompareAsync(int actingUser, System.IntPtr sessionReference, System.IntPtr sessionReferenceComparand, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		/// <summary>
		/// Takes no actingUser, unlike Party_AddLocalUsersAsync. The ids to remove are an [In] int
		/// array whose count goes in numUsersToRemove.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_RemoveLocalUsersAsync([In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] userIdsToRemove, uint numUsersToRemove, UnityAOT.GenericActionCallback callback, System.IntPtr userData);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Party_SwitchPartyTitleAsync(int actingUser, UnityAOT.GenericActionCallback callback, System.IntPtr userData);

		#endregion Methods

    }
}
