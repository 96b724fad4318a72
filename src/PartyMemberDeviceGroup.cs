using UnityEngine;
using System;

namespace Multiplayer
{
    /// <summary>
    /// Wraps one native device group. Its members are a PartyMemberList, as PartyView.Members is,
    /// read through the group's own list calls.
    /// </summary>
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class PartyMemberDeviceGroup : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        private PartyMemberList m_Members;

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public PartyMemberList Members
        {
            get
            {
                // Built on first read and then reused, so the native call runs at most once per
                // wrapper.
                if (m_Members == null)
                {
                    m_Members = new MemberList(PartyMemberDeviceGroupPlugin.PartyMemberDeviceGroup_Members(m_Self));
                }
                return m_Members;
            }
        }

        public PartyMemberDeviceGroup(IntPtr self)
        {
            SetNativePtr(self);
        }

        public PartyMemberDeviceGroup()
        {
            m_Self = IntPtr.Zero;
        }

        public void SetNativePtr(IntPtr self)
        {
            // Only the handle is replaced. A member list built earlier is kept and returned as
            // before.
            m_Self = self;
        }

        public IntPtr GetNativePtr()
        {
            return m_Self;
        }

        // A PartyMemberList that reads a group's members list with the group's own list calls.
        private class MemberList : PartyMemberList
        {
            public MemberList(IntPtr self) : base(self) { }

            protected override PartyMember CreateIthElement(int i)
            {
                return new PartyMember(PartyMemberDeviceGroupPlugin.PartyMemberDeviceGroup_Members_GetAt(this.m_Self, (uint)i));
            }

            protected override void SetupLength()
            {
                Length = PartyMemberDeviceGroupPlugin.PartyMemberDeviceGroup_Members_Length(this.m_Self);
            }

            protected override void DisposeChild()
            {
                PartyMemberDeviceGroupPlugin.PartyMemberDeviceGroup_Members_Dispose(this.m_Self);
            }
        }

        ~PartyMemberDeviceGroup()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                PartyMemberDeviceGroupPlugin.PartyMemberDeviceGroup_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
