/*
 * Declares the native exports for a player device group: its player list handle, that list's
 * length and indexed items, and separate disposal of the list and of the group itself, each bound
 * to the export of the same name.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class GamePlayerDeviceGroupPlugin
  {
    [DllImport("Multiplayer")]
    public static extern IntPtr GamePlayerDeviceGroup_Players(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern uint GamePlayerDeviceGroup_Players_Length(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern IntPtr GamePlayerDeviceGroup_Players_GetAt(IntPtr self, uint idx);

    [DllImport("Multiplayer")]
    public static extern void GamePlayerDeviceGroup_Players_Dispose(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern void GamePlayerDeviceGroup_Dispose(IntPtr self);
  }
}
