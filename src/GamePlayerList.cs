/*
 * Wraps the available players of a game-players change event as a managed list. A GamePlayer is
 * built around each native pointer, and the length and disposal come from the matching exports.
 */
using System;
using UnityAOT;

namespace Multiplayer
{
  [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
  public class GamePlayerList : WrappedCachedList<GamePlayer>
  {
    public GamePlayerList(IntPtr self): base(self) { }
    public GamePlayerList() : base() { }

    protected override GamePlayer CreateIthElement(int i)
    {
      // Each call builds a new GamePlayer, and the int index wraps under the uint cast, so -1
      // becomes 4294967295.
      return new GamePlayer(GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_AvailablePlayers_GetAt(this.m_Self, (uint)i));
    }

    protected override void SetupLength()
    {
      Length = GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_AvailablePlayers_Length(this.m_Self);
    }

    // Put the cleanup code here for all of the list elements, instead of in the WrappedObject's dispose
    protected override void DisposeChild()
    {
      GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_AvailablePlayers_Dispose(this.m_Self);
    }
  }
}
