/*
 * Reads a member list through PartyViewPlugin's Members calls on its own handle and wraps each
 * element in a PartyMember, made once on first index.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  /// <summary>
  /// The members of a party view or of one of its device groups.
  /// </summary>
  [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
  public class PartyMemberList : WrappedCachedList<PartyMember>
  {
    public PartyMemberList(IntPtr self): base(self) { }
    public PartyMemberList() : base() { }

    protected override PartyMember CreateIthElement(int i)
    {
      return new PartyMember(PartyViewPlugin.PartyView_Members_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      // Length is read only once; SetupLength runs again only while the stored length is still
      // negative.
      Length = PartyViewPlugin.PartyView_Members_Length(this.m_Self);
    }

    protected override void DisposeChild()
    {
      PartyViewPlugin.PartyView_Members_Dispose(this.m_Self);
    }
  }
}
