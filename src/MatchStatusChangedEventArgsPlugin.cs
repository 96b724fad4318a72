/*
 * Declares the native exports for a match status change event: the session handle, the status as a
 * raw unsigned number, and disposal.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class MatchStatusChangedEventArgsPlugin
  {
    [DllImport("Multiplayer")]
    public static extern IntPtr MatchStatusChangedEventArgs_MatchSession(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern uint MatchStatusChangedEventArgs_MatchStatus(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern void MatchStatusChangedEventArgs_Dispose(IntPtr self);
  }
}
