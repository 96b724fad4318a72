/*
 * Reads an association's queried ids through UserPartyAssociationPlugin and keeps each one as a
 * managed string.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  /// <summary>
  /// The queried Xbox user ids that an association found in its party.
  /// </summary>
  public class QueriedXboxUserIdsList : WrappedCachedList<string>
  {
    public QueriedXboxUserIdsList(IntPtr self): base(self) { }
    public QueriedXboxUserIdsList() : base() { }

    protected override string CreateIthElement(int i)
    {
      // Each native pointer is copied into a managed UTF-16 string on first index, so later reads
      // do not touch native memory; a zero pointer gives null.
      return Marshal.PtrToStringUni(UserPartyAssociationPlugin.UserPartyAssociation_QueriedXboxUserIds_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = UserPartyAssociationPlugin.UserPartyAssociation_QueriedXboxUserIds_Length(this.m_Self);
    }

    protected override void DisposeChild()
    {
      UserPartyAssociationPlugin.UserPartyAssociation_QueriedXboxUserIds_Dispose(this.m_Self);
    }
  }
}
