/*
 * Exposes a native roster-change event object from the Multiplayer library through four member
 * collections (added, added reserved, removed and removed reserved) and one party-view handle.
 * Each collection follows one pattern: an accessor that returns a collection handle, plus
 * companion _Length, _GetAt and _Dispose calls. No array crosses the boundary. The event object
 * has its own PartyRosterChangedEventArgs_Dispose, separate from the collections' calls.
 */
using System.Runtime.InteropServices;
namespace Multiplayer
{

    public class PartyRosterChangedEventArgsPlugin
    {

		#region Properties

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_AddedMembers(System.IntPtr self);
		
		/// <summary>
		/// Gives the count that bounds the idx values passed to the matching _GetAt.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyRosterChangedEventArgs_AddedMembers_Length(System.IntPtr self);
		
		/// <summary>
		/// Returns one member as a raw handle. idx is uint and is not range-checked on the managed
		/// side, so the caller keeps it below the _Length value.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_AddedMembers_GetAt(System.IntPtr self, uint idx);
		
		/// <summary>
		/// Disposes only the added-members collection; the event object is released by
		/// PartyRosterChangedEventArgs_Dispose below.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyRosterChangedEventArgs_AddedMembers_Dispose(System.IntPtr self);
		
		/// <summary>
		/// Same four-call pattern as AddedMembers, for reserved members that were added.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_AddedReservedMembers(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyRosterChangedEventArgs_AddedReservedMembers_Length(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_AddedReservedMembers_GetAt(System.IntPtr self, uint idx);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyRosterChangedEventArgs_AddedReservedMembers_Dispose(System.IntPtr self);

		/// <summary>
		/// Unlike the four member lists, the party view comes back as a single handle with no
		/// _Length, _GetAt or _Dispose companions in this class.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_PartyView(System.IntPtr self);

		/// <summary>
		/// Removed members and removed reserved members repeat the same four-call pattern.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_RemovedMembers(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyRosterChangedEventArgs_RemovedMembers_Length(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_RemovedMembers_GetAt(System.IntPtr self, uint idx);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyRosterChangedEventArgs_RemovedMembers_Dispose(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_RemovedReservedMembers(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyRosterChangedEventArgs_RemovedReservedMembers_Length(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyRosterChangedEventArgs_RemovedReservedMembers_GetAt(System.IntPtr self, uint idx);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyRosterChangedEventArgs_RemovedReservedMembers_Dispose(System.IntPtr self);

		#endregion Properties

		#region Methods

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyRosterChangedEventArgs_Dispose(System.IntPtr self);

		#endregion Methods

    }
}
