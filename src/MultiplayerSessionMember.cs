using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{

    /// <summary>
    /// String list of a member's encounters; each element is copied into a managed string with
    /// PtrToStringUni when first created.
    /// </summary>
    public class EncountersList : WrappedCachedList<string>
    {
        public EncountersList(IntPtr self) : base(self)
        {}

        public EncountersList()
        {}

        /// <summary>
        /// The copy is made while the native list is alive, so cached strings stay valid after
        /// DisposeChild runs.
        /// </summary>
        protected override string CreateIthElement(int i)
        {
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
    
    /// <summary>
    /// Same pattern as EncountersList, over a member's groups.
    /// </summary>
    public class GroupsList : WrappedCachedList<string>
    {
        public GroupsList(IntPtr self) : base(self)
        {}

        public GroupsList()
        {}

        protected override string CreateIthElement(int i)
        {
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
