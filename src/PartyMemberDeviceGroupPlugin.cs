/*
 * Declares the Multiplayer library's native entry points for a device-group handle. One call
 * returns that group's member collection as a handle, and companion calls give its count, fetch an
 * item by uint index and dispose it. The group itself has its own separate Dispose call.
 */
using System.Runtime.InteropServices;
namespace Multiplayer
{

    public class PartyMemberDeviceGroupPlugin
    {

		#region Properties

		/// <summary>
		/// Returns a native handle, not a managed array, so members are read one by one through the
		/// _Length and _GetAt calls below.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyMemberDeviceGroup_Members(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern uint PartyMemberDeviceGroup_Members_Length(System.IntPtr self);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyMemberDeviceGroup_Members_GetAt(System.IntPtr self, uint idx);
		
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyMemberDeviceGroup_Members_Dispose(System.IntPtr self);

		#endregion Properties

		#region Methods

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyMemberDeviceGroup_Dispose(System.IntPtr self);

		#endregion Methods

    }
}
