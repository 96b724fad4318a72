/*
 * Reads properties of a native party-member handle through the Multiplayer library, each call
 * taking that handle as self. PartyMember_Dispose releases the handle through its own call.
 */
using System.Runtime.InteropServices;
namespace Multiplayer
{

    public class PartyMemberPlugin
    {

		#region Properties

		/// <summary>
		/// Returns int rather than bool, so the flag is not marshaled as a managed boolean.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern int PartyMember_IsLocal(System.IntPtr self);

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern ulong PartyMember_JoinTime(System.IntPtr self);

		/// <summary>
		/// Returns a raw native pointer, not a managed string, so the caller converts it itself.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyMember_XboxUserId(System.IntPtr self);

		#endregion Properties

		#region Methods

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyMember_Dispose(System.IntPtr self);

		#endregion Methods

    }
}
