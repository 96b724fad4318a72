using UnityEngine;
using System;

namespace Multiplayer
{
    /// <summary>
    /// Wraps one native party view. The two session references may be null, but the three list
    /// properties never return null.
    /// </summary>
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class PartyView : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        private WindowsMultiplayerSessionReference m_GameSession;

        private WindowsMultiplayerSessionReference m_MatchSession;

        private PartyMemberList m_Members;

        private PartyMemberDeviceGroupList m_MembersGroupedByDevice;

        private ReservedMembersList m_ReservedMembers;

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public WindowsMultiplayerSessionReference GameSession
        {
            get
            {
                // The reference is cached only after a non-zero handle comes back. While the
                // plugin returns zero, each read calls it again and returns null.
                if (m_GameSession == null)
                {
                    IntPtr other = PartyViewPlugin.PartyView_GameSession(m_Self);
                    // A zero handle is never wrapped, so GameSession can be null.
                    if (other != IntPtr.Zero)
                    {
                        m_GameSession = new WindowsMultiplayerSessionReference(other);
                    }
                }
                return m_GameSession;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public bool IsPartyInAnotherTitle
        {
            get
            {
                // Any non-zero value from the plugin reads as true.
                return PartyViewPlugin.PartyView_IsPartyInAnotherTitle(m_Self) != 0;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public SessionJoinability Joinability
        {
            get
            {
                // The integer is cast with no range check. A value outside SessionJoinability's
                // named members passes through unchanged.
                return (SessionJoinability)PartyViewPlugin.PartyView_Joinability(m_Self);
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public WindowsMultiplayerSessionReference MatchSession
        {
            get
            {
                // This follows the same rule as GameSession: null is returned and nothing is
                // cached until a non-zero handle comes back.
                if (m_MatchSession == null)
                {
                    IntPtr other = PartyViewPlugin.PartyView_MatchSession(m_Self);
                    if (other != IntPtr.Zero)
                    {
                        m_MatchSession = new WindowsMultiplayerSessionReference(other);
                    }
                }
                return m_MatchSession;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public PartyMemberList Members
        {
            get
            {
                // Built once and reused, so each of the three list properties calls the plugin at
                // most once per wrapper.
                if (m_Members == null)
                {
                    m_Members = new PartyMemberList(PartyViewPlugin.PartyView_Members(m_Self));
                }
                return m_Members;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public PartyMemberDeviceGroupList MembersGroupedByDevice
        {
            get
            {
                if (m_MembersGroupedByDevice == null)
                {
                    // The handle is wrapped as returned, with no zero check.
                    m_MembersGroupedByDevice = new PartyMemberDeviceGroupList(PartyViewPlugin.PartyView_MembersGroupedByDevice(m_Self));
                }
                return m_MembersGroupedByDevice;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public ReservedMembersList ReservedMembers
        {
            get
            {
                if (m_ReservedMembers == null)
                {
                    m_ReservedMembers = new ReservedMembersList(PartyViewPlugin.PartyView_ReservedMembers(m_Self));
                }
                return m_ReservedMembers;
            }
        }

        public PartyView(IntPtr self)
        {
            SetNativePtr(self);
        }

        public PartyView()
        {
            m_Self = IntPtr.Zero;
        }

        public void SetNativePtr(IntPtr self)
        {
            // Only the handle changes. Session references and lists already cached from the
            // earlier handle are kept.
            m_Self = self;
        }

        public IntPtr GetNativePtr()
        {
            return m_Self;
        }

        ~PartyView()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                PartyViewPlugin.PartyView_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
