/*
 * Declares the native accessors for a party chat member: a local flag returned as an int, the user
 * id as a raw string pointer, and disposal.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class PartyChatMemberPlugin
  {
    [DllImport("Multiplayer")]
    public static extern int PartyChatMember_IsLocal(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern IntPtr PartyChatMember_XboxUserId(IntPtr self);

    [DllImport("Multiplayer")]
    public static extern void PartyChatMember_Dispose(IntPtr self);
  }
}
