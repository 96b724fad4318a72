/*
 * Wraps native multiplayer session handles in managed objects. MultiplayerSession and
 * MultiplayerSessionConstants each hold a raw pointer and pass it to static plugin calls, and
 * their list properties wrap the pointers those calls return. Every list class derives from
 * WrappedCachedList and fills the same three hooks: SetupLength reads the native count into
 * Length, CreateIthElement builds the element at an index, and DisposeChild releases the native
 * list. Elements are either nested wrappers, as with members, or strings copied out of native
 * UTF-16 buffers. Nested data is reached by chaining, so a session yields its constants, which
 * yield the initiator ids.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{

    /// <summary>
    /// Wraps a native session. Each list is fetched once, on first read, and then kept.
    /// </summary>
    public class MultiplayerSession : IWrappedObject
    {
        /// <summary>
        /// The native session handle. It stays zero after the parameterless constructor until
        /// SetNativePtr is called. Every property passes it unchanged to the plugin.
        /// </summary>
        private IntPtr m_Self;
        /// <summary>
        /// Cached host candidate list; null means it has not been fetched yet.
        /// </summary>
        private HostCandidatesList m_HostCandidates;
        private MultiplayerSessionConstants m_SessionConstants;
        private MultiplayerSessionMemberList m_Members;

        public HostCandidatesList HostCandidates
        {
            get
            {
                // On the first read the native getter runs and its result is wrapped. Later reads
                // return that same wrapper, so two reads give reference-equal lists.
                if (m_HostCandidates == null)
                    m_HostCandidates = new HostCandidatesList(MultiplayerSessionPlugin.MultiplayerSession_HostCandidates(m_Self));
                return m_HostCandidates;
            }
        }

        public MultiplayerSessionConstants SessionConstants
        {
            get
            {
                // The constants object is a plain wrapper, not a list, but it is cached the same
                // way. Its own InitiatorXboxUserIds list is cached in turn inside it.
                if (m_SessionConstants == null)
                    m_SessionConstants = new MultiplayerSessionConstants(MultiplayerSessionPlugin.MultiplayerSession_SessionConstants(m_Self));
                return m_SessionConstants;
            }
        }

        public MultiplayerSessionMemberList Members
        {
            get
            {
                if (m_Members == null)
                    m_Members = new MultiplayerSessionMemberList(MultiplayerSessionPlugin.MultiplayerSession_Members(m_Self));
                return m_Members;
            }
        }

        public MultiplayerSession(IntPtr self)
        {
            SetNativePtr(self);
        }

        public MultiplayerSession()
        {
            m_Self = IntPtr.Zero;
        }

        /// <summary>
        /// This only swaps the handle. HostCandidates, SessionConstants and Members that were
        /// already read stay cached and keep wrapping what the previous handle returned.
        /// </summary>
        public void SetNativePtr(IntPtr self)
        {
            m_Self = self;
        }

        public IntPtr GetNativePtr()
        {
            return m_Self;
        }
    }

    /// <summary>
    /// The constants a session was created with.
    /// </summary>
    public class MultiplayerSessionConstants : IWrappedObject
    {
        private IntPtr m_Self;
        private InitiatorXboxUserIdsList m_InitiatorXboxUserIds;

        public InitiatorXboxUserIdsList InitiatorXboxUserIds
        {
            get
            {
                if (m_InitiatorXboxUserIds == null)
                    m_InitiatorXboxUserIds = new InitiatorXboxUserIdsList(MultiplayerSessionConstantsPlugin.MultiplayerSessionConstants_InitiatorXboxUserIds(m_Self));
                return m_InitiatorXboxUserIds;
            }
        }

        public MultiplayerSessionConstants(IntPtr self)
        {
            SetNativePtr(self);
        }

        public MultiplayerSessionConstants()
        {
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

    public class MultiplayerSessionMemberList : WrappedCachedList<MultiplayerSessionMember>
    {
        public MultiplayerSessionMemberList(IntPtr self) : base(self)
        {}

        public MultiplayerSessionMemberList()
        {}

        protected override MultiplayerSessionMember CreateIthElement(int i)
        {
            // The int index is cast to uint for the native call. For index 2 the call is
            // MultiplayerSession_Members_GetAt(m_Self, 2u), and each time this hook runs the
            // returned handle becomes a new member wrapper.
            return new MultiplayerSessionMember(MultiplayerSessionPlugin.MultiplayerSession_Members_GetAt(m_Self, (uint) i));
        }

        protected override void SetupLength()
        {
            // The native count is a uint and is cast to int for Length. Counts up to int.MaxValue
            // keep their value.
            Length = (int) MultiplayerSessionPlugin.MultiplayerSession_Members_Length(m_Self);
        }

        protected override void DisposeChild()
        {
            // Releases the native list through m_Self. Member wrappers already created keep the
            // raw handles they were given.
            MultiplayerSessionPlugin.MultiplayerSession_Members_Dispose(m_Self);
        }
    }

    public class HostCandidatesList : WrappedCachedList<string>
    {
        public HostCandidatesList(IntPtr self) : base(self)
        {}

        public HostCandidatesList()
        {}

        protected override string CreateIthElement(int i)
        {
            // PtrToStringUni copies a null-terminated UTF-16 string into a new managed string, or
            // returns null if the native side hands back a zero pointer. The native buffer is not
            // freed here.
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

    public class InitiatorXboxUserIdsList : WrappedCachedList<string>
    {
        public InitiatorXboxUserIdsList(IntPtr self) : base(self)
        {}

        public InitiatorXboxUserIdsList()
        {}

        protected override string CreateIthElement(int i)
        {
            // The same copy as in HostCandidatesList, but the element is read through the
            // constants plugin.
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

        protected override void DisposeChild()
        {
            MultiplayerSessionStatesPlugin.MultiplayerSessionStates_Keywords_Dispose(m_Self);
        }
    }
}
