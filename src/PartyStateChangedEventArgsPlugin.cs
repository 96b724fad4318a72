/*
 * Gives access to a native party-state-change event object: one call returns its party-view handle
 * and another disposes the event object.
 */
using System.Runtime.InteropServices;
namespace Multiplayer
{

    public class PartyStateChangedEventArgsPlugin
    {

		#region Properties

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern System.IntPtr PartyStateChangedEventArgs_PartyView(System.IntPtr self);

		#endregion Properties

		#region Methods

		[DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void PartyStateChangedEventArgs_Dispose(System.IntPtr self);

		#endregion Methods

    }
}
