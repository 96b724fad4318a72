/*
 * Presents a party chat view's member list as a lazily read, cached list of PartyChatMember
 * wrappers, with the count, the element fetch and the release all going through
 * PartyChatViewPlugin on the list's own handle.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  /// <summary>
  /// The members of a party chat view.
  /// </summary>
  public class PartyChatMemberList : WrappedCachedList<PartyChatMember>
  {
    public PartyChatMemberList(IntPtr self): base(self) { }
    public PartyChatMemberList() : base() { }

    protected override PartyChatMember CreateIthElement(int i)
    {
      return new PartyChatMember(PartyChatViewPlugin.PartyChatView_Members_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = PartyChatViewPlugin.PartyChatView_Members_Length(this.m_Self);
    }

    protected override void DisposeChild()
    {
      PartyChatViewPlugin.PartyChatView_Members_Dispose(this.m_Self);
    }
  }
}
