/*
 * Declares the native exports for a game-players change event. The available players and the
 * players grouped by device each follow one pattern, with a list handle, an unsigned length, an
 * unsigned-index GetAt and a Dispose. The event also gives a game session handle and has its own
 * Dispose.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class GamePlayersChangedEventArgsPlugin
  {
    [DllImport("Multiplayer")]
    public static extern IntPtr GamePlayersChangedEventArgs_AvailablePlayers(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern uint GamePlayersChangedEventArgs_AvailablePlayers_Length(IntPtr self);

    /// <summary>
    /// GamePlayerList casts its int index to uint before calling this.
    /// </summary>
    [DllImport("Multiplayer")]
    public static extern IntPtr GamePlayersChangedEventArgs_AvailablePlayers_GetAt(IntPtr self, uint idx);

    [DllImport("Multiplayer")]
    public static extern void GamePlayersChangedEventArgs_AvailablePlayers_Dispose(IntPtr self);

    /// <summary>
    /// GamePlayerDeviceGroupList reads this list through the Length, GetAt and Dispose exports that
    /// follow.
    /// </summary>
    [DllImport("Multiplayer")]
    public static extern IntPtr GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern uint GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice_Length(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern IntPtr GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice_GetAt(IntPtr self, uint idx);

    [DllImport("Multiplayer")]
    public static extern void GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice_Dispose(IntPtr self);

    /// <summary>
    /// Returns a raw session handle rather than a managed object.
    /// </summary>
    [DllImport("Multiplayer")]
    public static extern IntPtr GamePlayersChangedEventArgs_GameSession(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern void GamePlayersChangedEventArgs_Dispose(IntPtr self);
  }
}
