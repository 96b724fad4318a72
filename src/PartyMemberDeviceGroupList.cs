/*
 * Reads a device-grouped member list through PartyViewPlugin's MembersGroupedByDevice calls and
 * hands out each element as a PartyMemberDeviceGroup, cached by WrappedCachedList.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  /// <summary>
  /// The members of a party view, grouped by the device they play on.
  /// </summary>
  [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
  public class PartyMemberDeviceGroupList : WrappedCachedList<PartyMemberDeviceGroup>
  {
    public PartyMemberDeviceGroupList(IntPtr self): base(self) { }
    public PartyMemberDeviceGroupList() : base() { }

    protected override PartyMemberDeviceGroup CreateIthElement(int i)
    {
      // The int index is cast to uint for the native call; the range check happens earlier, in the
      // base indexer.
      return new PartyMemberDeviceGroup(PartyViewPlugin.PartyView_MembersGroupedByDevice_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = PartyViewPlugin.PartyView_MembersGroupedByDevice_Length(this.m_Self);
    }

    protected override void DisposeChild()
    {
      PartyViewPlugin.PartyView_MembersGroupedByDevice_Dispose(this.m_Self);
    }
  }
}
