using System;
using XboxOneCommon;
namespace Multiplayer
{
	/// <summary>
	/// Wraps the member measurements list of a session member, using the session member plugin
	/// rather than a dedicated list plugin.
	/// </summary>
	public class MultiplayerQualityOfServiceMeasurementsList : UnityAOT.WrappedCachedList<MultiplayerQualityOfServiceMeasurements>
	{
		public MultiplayerQualityOfServiceMeasurementsList(IntPtr self) : base(self)
		{
		}

		public MultiplayerQualityOfServiceMeasurementsList() : base()
		{
		}

		protected override MultiplayerQualityOfServiceMeasurements CreateIthElement(int i) {
			// Each element wraps the native pointer returned for index i; a negative i would wrap
			// when cast to uint.
			return new MultiplayerQualityOfServiceMeasurements(MultiplayerSessionMemberPlugin.MultiplayerSessionMember_MemberMeasurements_GetAt(base.m_Self, (uint)i));
		}

		protected override void SetupLength() {
			base.Length = MultiplayerSessionMemberPlugin.MultiplayerSessionMember_MemberMeasurements_Length(base.m_Self);
		}

		protected override void DisposeChild() {
			// Releases the native list held in m_Self.
			MultiplayerSessionMemberPlugin.MultiplayerSessionMember_MemberMeasurements_Dispose(base.m_Self);
		}
	}
}
