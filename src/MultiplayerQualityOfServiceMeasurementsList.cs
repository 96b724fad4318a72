/*
 * Wraps a session member's native list of quality-of-service measurements by reading its length,
 * looking up elements and disposing it through session-member plugin calls on m_Self. Each
 * element's native pointer is wrapped in a MultiplayerQualityOfServiceMeasurements, which only
 * stores and returns that pointer.
 */
using System;
namespace Multiplayer
{
	public class MultiplayerQualityOfServiceMeasurementsList : UnityAOT.WrappedCachedList<MultiplayerQualityOfServiceMeasurements>
	{
		public MultiplayerQualityOfServiceMeasurementsList(IntPtr self) : base(self)
		{
		}

		public MultiplayerQualityOfServiceMeasurementsList() : base()
		{
		}

		protected override MultiplayerQualityOfServiceMeasurements CreateIthElement(int i) {
			// Each call builds a new wrapper around the pointer the plugin returns for index i.
			return new MultiplayerQualityOfServiceMeasurements(MultiplayerSessionMemberPlugin.MultiplayerSessionMember_MemberMeasurements_GetAt(base.m_Self, (uint)i));
		}

		protected override void SetupLength() {
			base.Length = MultiplayerSessionMemberPlugin.MultiplayerSessionMember_MemberMeasurements_Length(base.m_Self);
		}

		protected override void DisposeChild() {
			MultiplayerSessionMemberPlugin.MultiplayerSessionMember_MemberMeasurements_Dispose(base.m_Self);
		}
	}
	/// <summary>
	/// One quality-of-service measurement of a session member.
	/// </summary>
	public class MultiplayerQualityOfServiceMeasurements : UnityAOT.IWrappedObject
	{
		private IntPtr m_Self;

		public MultiplayerQualityOfServiceMeasurements(IntPtr self)
		{
			SetNativePtr(self);
		}

		public MultiplayerQualityOfServiceMeasurements()
		{
			// A default instance refers to no native object until SetNativePtr is called.
			m_Self = IntPtr.Zero;
		}

		public void SetNativePtr(IntPtr self)
		{
			m_Self = self;
		}

		public IntPtr GetNativePtr()
		{
			return m_Self;
		}
	}
}
