/*
 * Declares the native accessors for a game player: two time values returned as unsigned 64-bit
 * integers, the user id as a raw string pointer, and disposal.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class GamePlayerPlugin
  {
    [DllImport("Multiplayer")]
    public static extern ulong GamePlayer_LastInvitedTime(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern ulong GamePlayer_PartyJoinTime(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern IntPtr GamePlayer_XboxUserId(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern void GamePlayer_Dispose(IntPtr self);
  }
}
