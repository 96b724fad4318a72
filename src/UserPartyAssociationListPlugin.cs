/*
 * Reads a native list of user-party associations. _Length gives the count, _GetAt returns one
 * association handle by uint index, and _Dispose releases the list. Unlike the collections in the
 * other classes, no accessor call comes first, because these calls take the list handle directly.
 */
using System.Runtime.InteropServices;
namespace Multiplayer
{

    public class UserPartyAssociationListPlugin
    {

		#region Properties

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint UserPartyAssociationList_Length(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr UserPartyAssociationList_GetAt(System.IntPtr self, uint idx);

		#endregion Properties

		#region Methods

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void UserPartyAssociationList_Dispose(System.IntPtr self);

		#endregion Methods

    }
}
