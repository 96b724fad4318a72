/*
 * Wraps a native list of strings from a party roster change event. Each element is copied from the
 * UTF-16 pointer that GetAt returns, and the length and disposal go to the matching native
 * exports.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class AddedReservedMembersList : WrappedCachedList<string>
  {
    public AddedReservedMembersList(IntPtr self): base(self) { }
    public AddedReservedMembersList() : base() { }

    protected override string CreateIthElement(int i)
    {
      // PtrToStringUni copies up to the first null character and returns null for a zero pointer.
      return System.Runtime.InteropServices.Marshal.PtrToStringUni(PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_AddedReservedMembers_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_AddedReservedMembers_Length(this.m_Self);
    }

    // Put the cleanup code here for all of the list elements, instead of in the WrappedObject's dispose
    protected override void DisposeChild()
    {
      PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_AddedReservedMembers_Dispose(this.m_Self);
    }
  }
}
