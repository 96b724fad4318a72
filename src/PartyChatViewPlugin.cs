/*
 * Declares the native exports for a party chat view: its member list handle, the list's length and
 * indexed items, and separate disposal of the list and of the view.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class PartyChatViewPlugin
  {
    [DllImport("Multiplayer")]
    public static extern IntPtr PartyChatView_Members(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern uint PartyChatView_Members_Length(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern IntPtr PartyChatView_Members_GetAt(IntPtr self, uint idx);

    [DllImport("Multiplayer")]
    public static extern void PartyChatView_Members_Dispose(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern void PartyChatView_Dispose(IntPtr self);
  }
}
