/*
 * Wraps a native list of member names added in a party roster change and reads it as a managed
 * string list. The count, each element and disposal all go through PartyRosterChangedEventArgs
 * plugin calls on the m_Self handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Multiplayer
{
    public class AddedMembersList : UnityAOT.WrappedCachedList<string>
    {
        public AddedMembersList(System.IntPtr self) : base(self)
        {
        }

        public AddedMembersList()
        {
        }

        protected override string CreateIthElement(int i)
        {
            // The index is cast to uint for the native call, and the returned pointer is read as a
            // UTF-16 string. A zero pointer yields null.
            return Marshal.PtrToStringUni(PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_AddedMembers_GetAt(m_Self, (uint)i));
        }
        protected override void SetupLength()
        {
            this.Length = (int)PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_AddedMembers_Length(m_Self);
        }
        protected override void DisposeChild()
        {
            PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_AddedMembers_Dispose(m_Self);
        }
    }
}
