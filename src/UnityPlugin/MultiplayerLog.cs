/*
 * Binds a native logging entry point that takes its message as a UTF-16 string.
 */
using System.Runtime.InteropServices;

namespace UnityPlugin {
	internal class MultiplayerLog {

		[DllImport ("Multiplayer", EntryPoint = "LogCallbackException")]
		public static extern void LogCallbackException([MarshalAs (UnmanagedType.LPWStr)] string message );

	}
}
