/*
 * Reads a party view's reserved-member ids through PartyViewPlugin as managed strings, each
 * fetched once.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  /// <summary>
  /// Xbox user ids that hold a reserved place in the party.
  /// </summary>
  public class ReservedMembersList : WrappedCachedList<string>
  {
    public ReservedMembersList(IntPtr self): base(self) { }
    public ReservedMembersList() : base() { }

    protected override string CreateIthElement(int i)
    {
      // Reads element i from the reserved-members list handle and copies it into managed text; the
      // copy is what the base class caches.
      return Marshal.PtrToStringUni(PartyViewPlugin.PartyView_ReservedMembers_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = PartyViewPlugin.PartyView_ReservedMembers_Length(this.m_Self);
    }

    protected override void DisposeChild()
    {
      PartyViewPlugin.PartyView_ReservedMembers_Dispose(this.m_Self);
    }
  }
}
