/*
 * Reads one native user-party association. PartyId returns a raw pointer, and QueriedXboxUserIds
 * returns a collection handle read through the _Length, _GetAt and _Dispose calls that follow it.
 * The association itself is released separately by UserPartyAssociation_Dispose.
 */
using System.Runtime.InteropServices;
namespace Multiplayer
{

    public class UserPartyAssociationPlugin
    {

		#region Properties

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr UserPartyAssociation_PartyId(System.IntPtr self);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr UserPartyAssociation_QueriedXboxUserIds(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint UserPartyAssociation_QueriedXboxUserIds_Length(System.IntPtr self);
		
		/// <summary>
		/// Each id comes back as a raw pointer rather than a managed string, so the caller converts
		/// it. idx is uint and is not range-checked on the managed side.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr UserPartyAssociation_QueriedXboxUserIds_GetAt(System.IntPtr self, uint idx);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void UserPartyAssociation_QueriedXboxUserIds_Dispose(System.IntPtr self);

		#endregion Properties

		#region Methods

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void UserPartyAssociation_Dispose(System.IntPtr self);

		#endregion Methods

    }
}
