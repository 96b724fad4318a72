/*
 * Wraps the per-device player groups of a game-players change event as a managed list. A
 * GamePlayerDeviceGroup is built around each pointer that GetAt returns, and the length and
 * disposal come from the matching native exports.
 */
using System;
using UnityAOT;

namespace Multiplayer
{
  /// <summary>
  /// Using this type gives a compiler obsolete warning, not an error, because the attribute has no
  /// error flag set.
  /// </summary>
  [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
  public class GamePlayerDeviceGroupList : WrappedCachedList<GamePlayerDeviceGroup>
  {
    public GamePlayerDeviceGroupList(IntPtr self): base(self) { }
    public GamePlayerDeviceGroupList() : base() { }

    protected override GamePlayerDeviceGroup CreateIthElement(int i)
    {
      return new GamePlayerDeviceGroup(GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice_Length(this.m_Self);
    }

    // Put the cleanup code here for all of the list elements, instead of in the WrappedObject's dispose
    protected override void DisposeChild()
    {
      GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice_Dispose(this.m_Self);
    }
  }
}
