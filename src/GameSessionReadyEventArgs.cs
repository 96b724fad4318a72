/*
 * Wraps the native arguments of a session-ready event and exposes the ready game session as a
 * reference wrapper built on first access. Dispose releases the native handle once and zeroes it,
 * whether it is called directly or from the finalizer.
 */
using System;

namespace Multiplayer
{
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class GameSessionReadyEventArgs : UnityAOT.IWrappedObject, System.IDisposable
    {
        private IntPtr m_Self;
        private WindowsMultiplayerSessionReference m_GameSession;

        /// <summary>
        /// The game session that is ready
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public WindowsMultiplayerSessionReference GameSession {
            get {
                if (m_GameSession == null)
                {
                    IntPtr nativePtr = GameSessionReadyEventArgsPlugin.GameSessionReadyEventArgs_GameSession(m_Self);
                    // When the plugin returns a zero handle, the getter returns null and leaves
                    // the cache empty, so a later read queries the plugin again.
                    if (nativePtr != System.IntPtr.Zero)
                    {
                        m_GameSession = new WindowsMultiplayerSessionReference(nativePtr);
                    }
                }
                return m_GameSession;
            }
        }

        public GameSessionReadyEventArgs(System.IntPtr self)
        {
            SetNativePtr(self);
        }

        public GameSessionReadyEventArgs()
        {
            m_Self = System.IntPtr.Zero;
        }

        // UnityAOT.IWrappedObject
        public void SetNativePtr(IntPtr self)
        {
            m_Self = self;
        }

        // UnityAOT.IWrappedObject
        public IntPtr GetNativePtr()
        {
            return m_Self;
        }

        ~GameSessionReadyEventArgs()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Zeroing m_Self after release keeps a later Dispose or the finalizer from releasing
            // the same handle again.
            if (m_Self != System.IntPtr.Zero)
            {
                GameSessionReadyEventArgsPlugin.GameSessionReadyEventArgs_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
            }
        }

    }
}
