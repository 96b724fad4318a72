using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{

    /// <summary>
    /// Host candidate strings of a session, read as UTF-16 by index from the native list.
    /// </summary>
    public class HostCandidatesList : WrappedCachedList<string>
    {
        public HostCandidatesList(IntPtr self) : base(self)
        {}

        public HostCandidatesList()
        {}

        protected override string CreateIthElement(int i)
        {
            return Marshal.PtrToStringUni(MultiplayerSessionPlugin.MultiplayerSession_HostCandidates_GetAt(m_Self, (uint) i));
        }

        protected override void SetupLength()
        {
            Length = (int) MultiplayerSessionPlugin.MultiplayerSession_HostCandidates_Length(m_Self);
        }

        protected override void DisposeChild()
        {
            MultiplayerSessionPlugin.MultiplayerSession_HostCandidates_Dispose(m_Self);
        }
    }

    /// <summary>
    /// Backed by the session-constants imports, not the session ones; m_Self must point at a
    /// constants list.
    /// </summary>
    public class InitiatorXboxUserIdsList : WrappedCachedList<string>
    {
        public InitiatorXboxUserIdsList(IntPtr self) : base(self)
        {}

        public InitiatorXboxUserIdsList()
        {}

        protected override string CreateIthElement(int i)
        {
            // Copies the UTF-16 id at index i into a managed string; the uint cast wraps a
            // negative index.
            return Marshal.PtrToStringUni(MultiplayerSessionConstantsPlugin.MultiplayerSessionConstants_InitiatorXboxUserIds_GetAt(m_Self, (uint) i));
        }

        protected override void SetupLength()
        {
            Length = (int) MultiplayerSessionConstantsPlugin.MultiplayerSessionConstants_InitiatorXboxUserIds_Length(m_Self);
        }

        protected override void DisposeChild()
        {
            MultiplayerSessionConstantsPlugin.MultiplayerSessionConstants_InitiatorXboxUserIds_Dispose(m_Self);
        }
    }

    /// <summary>
    /// Invitation handle ids, taken from a list with its own plugin class rather than a session
    /// accessor.
    /// </summary>
    public class InvitationHandleIdList : WrappedCachedList<string>
    {
        public InvitationHandleIdList(IntPtr self) : base(self)
        {}

        public InvitationHandleIdList()
        {}

        protected override string CreateIthElement(int i)
        {
            return Marshal.PtrToStringUni(InvitationHandleIdListPlugin.InvitationHandleIdList_GetAt(m_Self, (uint) i));
        }

        protected override void SetupLength()
        {
            Length = (int) InvitationHandleIdListPlugin.InvitationHandleIdList_Length(m_Self);
        }

        protected override void DisposeChild()
        {
            InvitationHandleIdListPlugin.InvitationHandleIdList_Dispose(m_Self);
        }
    }

    /// <summary>
    /// Keywords read through the session-states imports, so m_Self must point at a states keyword
    /// list.
    /// </summary>
    public class KeywordsList : WrappedCachedList<string>
    {
        public KeywordsList(IntPtr self) : base(self)
        {}

        public KeywordsList()
        {}

        protected override string CreateIthElement(int i)
        {
            return Marshal.PtrToStringUni(MultiplayerSessionStatesPlugin.MultiplayerSessionStates_Keywords_GetAt(m_Self, (uint) i));
        }

        protected override void SetupLength()
        {
            Length = (int) MultiplayerSessionStatesPlugin.MultiplayerSessionStates_Keywords_Length(m_Self);
        }

        /// <summary>
        /// Releases the native keyword list; strings already created remain usable as managed
        /// copies.
        /// </summary>
        protected override void DisposeChild()
        {
            MultiplayerSessionStatesPlugin.MultiplayerSessionStates_Keywords_Dispose(m_Self);
        }
    }
}
