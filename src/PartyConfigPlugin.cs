/*
 * Declares the static party settings that suppress the game-session-ready toast, both as a
 * one-byte bool setter and as a SuppressGameSessionReadyToastMode value passed as its underlying
 * integer.
 */
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
  public class PartyConfigPlugin
  {
    [DllImport("Multiplayer")]
    public static extern bool PartyConfig_GetSuppressGameSessionReadyToast();

    [DllImport("Multiplayer")]
    public static extern void PartyConfig_SetSuppressGameSessionReadyToast([MarshalAs(UnmanagedType.I1)] bool val);

    [DllImport("Multiplayer")]
    public static extern SuppressGameSessionReadyToastMode PartyConfig_GetSuppressGameSessionReadyToastMode();

    [DllImport("Multiplayer")]
    public static extern void PartyConfig_SetSuppressGameSessionReadyToastMode(SuppressGameSessionReadyToastMode val);
  }
}
