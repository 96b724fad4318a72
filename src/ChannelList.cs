/*
 * Presents a native list of bytes, held through an IntPtr handle, as a WrappedCachedList<byte> by
 * routing its length, element and disposal overrides to three native entry points.
 */
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
	public class ChannelListPlugin
	{
		[DllImport ("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern uint ChannelList_Length(System.IntPtr self);

		[DllImport ("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern byte ChannelList_GetAt(System.IntPtr self, uint idx);

		[DllImport ("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern void ChannelList_Dispose(System.IntPtr self);
	}

	public class ChannelList : WrappedCachedList<byte> {
		public ChannelList(System.IntPtr self) : base(self) { }
        public ChannelList() : base() { }

		protected override byte CreateIthElement(int i) 
		{
			// Each element is fetched from the native list, with the index cast to uint to match
			// the native signature.
			return ChannelListPlugin.ChannelList_GetAt(this.m_Self, (uint)i);
		}

		protected override void SetupLength() 
		{
			this.Length = ChannelListPlugin.ChannelList_Length(this.m_Self);
		}

		protected override void DisposeChild() 
		{
			// Releases the native list behind m_Self.
			ChannelListPlugin.ChannelList_Dispose(m_Self);
		}
	}
}
