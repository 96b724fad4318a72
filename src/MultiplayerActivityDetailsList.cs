/*
 * Wraps a native list of activity details: the overrides read its length, wrap the element at an
 * index in a new MultiplayerActivityDetails and dispose the list, each through plugin calls on the
 * handle in m_Self.
 */
using System;
namespace Multiplayer
{
	public class MultiplayerActivityDetailsList : UnityAOT.WrappedCachedList<MultiplayerActivityDetails>
	{
		/// <summary>
		/// Passes an existing native list handle to the base class.
		/// </summary>
		public MultiplayerActivityDetailsList(IntPtr self) : base(self)
		{
		}

		public MultiplayerActivityDetailsList() : base()
		{
		}

		protected override MultiplayerActivityDetails CreateIthElement(int i) {
			return new MultiplayerActivityDetails(MultiplayerActivityDetailsListPlugin.MultiplayerActivityDetailsList_GetAt(base.m_Self, (uint)i));
		}

		protected override void SetupLength() {
			base.Length = MultiplayerActivityDetailsListPlugin.MultiplayerActivityDetailsList_Length(base.m_Self);
		}

		protected override void DisposeChild() {
			MultiplayerActivityDetailsListPlugin.MultiplayerActivityDetailsList_Dispose(base.m_Self);
		}
	}
}
