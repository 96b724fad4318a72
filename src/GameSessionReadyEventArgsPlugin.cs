/*
 * Declares the native exports that read the game session handle from a session-ready event and
 * dispose of the event.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class GameSessionReadyEventArgsPlugin
  {
    [DllImport("Multiplayer")]
    public static extern IntPtr GameSessionReadyEventArgs_GameSession(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern void GameSessionReadyEventArgs_Dispose(IntPtr self);
  }
}
