/*
 * Reads the removed-member ids of a roster change through PartyRosterChangedEventArgsPlugin and
 * copies each into a managed string on first use.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  /// <summary>
  /// Xbox user ids that a roster change removed from the party.
  /// </summary>
  public class RemovedMembersList : WrappedCachedList<string>
  {
    public RemovedMembersList(IntPtr self): base(self) { }
    public RemovedMembersList() : base() { }

    protected override string CreateIthElement(int i)
    {
      return Marshal.PtrToStringUni(PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_RemovedMembers_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_RemovedMembers_Length(this.m_Self);
    }

    protected override void DisposeChild()
    {
      // Releases only the list handle; strings already read stay valid because they are managed
      // copies.
      PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_RemovedMembers_Dispose(this.m_Self);
    }
  }
}
