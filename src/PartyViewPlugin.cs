/*
 * Reads a native party-view handle from the Multiplayer library. Scalar fields come back directly,
 * and the game and match sessions come back as handles. Its three member lists (members, members
 * grouped by device and reserved members) each use a four-call pattern. That pattern is an
 * accessor returning a collection handle, a _Length count, _GetAt by uint index, and a _Dispose
 * for that collection, apart from PartyView_Dispose for the view.
 */
using System.Runtime.InteropServices;
namespace Multiplayer
{

    public class PartyViewPlugin
    {

		#region Properties

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyView_GameSession(System.IntPtr self);

		/// <summary>
		/// Returns int rather than bool, so the flag is not marshaled as a managed boolean.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern int PartyView_IsPartyInAnotherTitle(System.IntPtr self);

		/// <summary>
		/// Returns a raw uint, whereas PartyPlugin.Party_GetJoinability returns the
		/// SessionJoinability enum, so the caller converts this value itself.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyView_Joinability(System.IntPtr self);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyView_MatchSession(System.IntPtr self);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyView_Members(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyView_Members_Length(System.IntPtr self);
		
		/// <summary>
		/// idx is uint and is not range-checked on the managed side, so the caller keeps it below
		/// PartyView_Members_Length.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyView_Members_GetAt(System.IntPtr self, uint idx);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyView_Members_Dispose(System.IntPtr self);		
		
		/// <summary>
		/// Same four-call pattern as Members, for the device-grouped list.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyView_MembersGroupedByDevice(System.IntPtr self);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyView_MembersGroupedByDevice_Length(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyView_MembersGroupedByDevice_GetAt(System.IntPtr self, uint idx);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyView_MembersGroupedByDevice_Dispose(System.IntPtr self);
		
		/// <summary>
		/// Reserved members use the same pattern, with their own _Dispose separate from
		/// PartyView_Dispose.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyView_ReservedMembers(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyView_ReservedMembers_Length(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyView_ReservedMembers_GetAt(System.IntPtr self, uint idx);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyView_ReservedMembers_Dispose(System.IntPtr self);

		#endregion Properties

		#region Methods

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyView_Dispose(System.IntPtr self);

		#endregion Methods

    }
}
