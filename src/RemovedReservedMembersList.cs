/*
 * Reads the removed reserved-member ids of a roster change through
 * PartyRosterChangedEventArgsPlugin and caches each as a managed string.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  /// <summary>
  /// Xbox user ids whose reserved place a roster change removed.
  /// </summary>
  public class RemovedReservedMembersList : WrappedCachedList<string>
  {
    public RemovedReservedMembersList(IntPtr self): base(self) { }
    public RemovedReservedMembersList() : base() { }

    protected override string CreateIthElement(int i)
    {
      // The pointer for index i is copied into a managed string at once, so the cached value does
      // not depend on the native list staying alive.
      return Marshal.PtrToStringUni(PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_RemovedReservedMembers_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_RemovedReservedMembers_Length(this.m_Self);
    }

    protected override void DisposeChild()
    {
      PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_RemovedReservedMembers_Dispose(this.m_Self);
    }
  }
}
