using System;
using System.Runtime.InteropServices;

namespace Multiplayer.Tests
{
    /// <summary>
    /// What a game does with the handles and strings that the plugins give it directly.
    /// </summary>
    static class Native
    {
        public static string Text(IntPtr p)
        {
            return Marshal.PtrToStringUni(p);
        }
    }
}
