/*
 * Wraps one native session member and the string lists attached to it. MultiplayerSessionMember
 * keeps a raw handle, and on the first read of each property it asks
 * MultiplayerSessionMemberPlugin for the matching list handle and wraps it. EncountersList and
 * GroupsList fill the WrappedCachedList hooks with a count call, a per-index string copy and a
 * release call. Members come from MultiplayerSessionMemberList, which passes each element handle
 * to the pointer constructor.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{

    /// <summary>
    /// Wraps one member of a session. Each list is fetched once, on first read, and then kept.
    /// </summary>
    public class MultiplayerSessionMember : IWrappedObject
    {
        /// <summary>
        /// When MultiplayerSessionMemberList builds the member, this is the handle for one index of
        /// that list.
        /// </summary>
        private IntPtr m_Self;
        private EncountersList m_Encounters;
        private GroupsList m_Groups;
        private MultiplayerQualityOfServiceMeasurementsList m_MemberMeasurements;

        public EncountersList Encounters
        {
            get
            {
                if (m_Encounters == null)
                    m_Encounters = new EncountersList(MultiplayerSessionMemberPlugin.MultiplayerSessionMember_Encounters(m_Self));
                return m_Encounters;
            }
        }

        public GroupsList Groups
        {
            get
            {
                if (m_Groups == null)
                    m_Groups = new GroupsList(MultiplayerSessionMemberPlugin.MultiplayerSessionMember_Groups(m_Self));
                return m_Groups;
            }
        }

        public MultiplayerQualityOfServiceMeasurementsList MemberMeasurements
        {
            get
            {
                // The three caches are independent, so reading Groups fetches neither Encounters
                // nor the measurements.
                if (m_MemberMeasurements == null)
                    m_MemberMeasurements = new MultiplayerQualityOfServiceMeasurementsList(MultiplayerSessionMemberPlugin.MultiplayerSessionMember_MemberMeasurements(m_Self));
                return m_MemberMeasurements;
            }
        }

        public MultiplayerSessionMember(IntPtr self)
        {
            SetNativePtr(self);
        }

        public MultiplayerSessionMember()
        {
            m_Self = IntPtr.Zero;
        }

        /// <summary>
        /// As with the session wrapper, replacing the handle leaves any list that is already cached
        /// in place.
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

    public class EncountersList : WrappedCachedList<string>
    {
        public EncountersList(IntPtr self) : base(self)
        {}

        public EncountersList()
        {}

        protected override string CreateIthElement(int i)
        {
            // Copies the string at index i from the encounters list. A zero pointer from the
            // native side gives null.
            return Marshal.PtrToStringUni(MultiplayerSessionMemberPlugin.MultiplayerSessionMember_Encounters_GetAt(m_Self, (uint) i));
        }

        protected override void SetupLength()
        {
            Length = (int) MultiplayerSessionMemberPlugin.MultiplayerSessionMember_Encounters_Length(m_Self);
        }

        protected override void DisposeChild()
        {
            MultiplayerSessionMemberPlugin.MultiplayerSessionMember_Encounters_Dispose(m_Self);
        }
    }
    
    public class GroupsList : WrappedCachedList<string>
    {
        public GroupsList(IntPtr self) : base(self)
        {}

        public GroupsList()
        {}

        protected override string CreateIthElement(int i)
        {
            // Each time this hook runs it copies a new string, so two runs for the same index give
            // equal but distinct strings.
            return Marshal.PtrToStringUni(MultiplayerSessionMemberPlugin.MultiplayerSessionMember_Groups_GetAt(m_Self, (uint) i));
        }

        protected override void SetupLength()
        {
            Length = (int) MultiplayerSessionMemberPlugin.MultiplayerSessionMember_Groups_Length(m_Self);
        }

        protected override void DisposeChild()
        {
            MultiplayerSessionMemberPlugin.MultiplayerSessionMember_Groups_Dispose(m_Self);
        }
    }
}
