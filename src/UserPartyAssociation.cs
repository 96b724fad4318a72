using UnityEngine;
using System;

namespace Multiplayer
{
    /// <summary>
    /// Wraps a native user-party association that exposes a party id and the list of queried user
    /// ids.
    /// </summary>
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class UserPartyAssociation : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        private string m_PartyId;

        private QueriedXboxUserIdsList m_QueriedXboxUserIds;

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public string PartyId
        {
            get
            {
                // The backing field goes to the helper by reference, and the lambda only runs
                // inside that helper.
                return UnityPlugin.Utils.MarshalCachedString(ref m_PartyId, () => 
                {
                    return UserPartyAssociationPlugin.UserPartyAssociation_PartyId(m_Self);
                });
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public QueriedXboxUserIdsList QueriedXboxUserIds
        {
            get
            {
                // Built on first read and reused, so the native list call runs at most once per
                // wrapper.
                if (m_QueriedXboxUserIds == null)
                {
                    m_QueriedXboxUserIds = new QueriedXboxUserIdsList(UserPartyAssociationPlugin.UserPartyAssociation_QueriedXboxUserIds(m_Self));
                }
                return m_QueriedXboxUserIds;
            }
        }

        public UserPartyAssociation(IntPtr self)
        {
            SetNativePtr(self);
        }

        public UserPartyAssociation()
        {
            // No native object is attached, so Dispose skips the release.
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

        ~UserPartyAssociation()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                // Only a non-zero handle is passed to the native release.
                UserPartyAssociationPlugin.UserPartyAssociation_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
