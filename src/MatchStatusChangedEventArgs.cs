/*
 * Wraps the native arguments of a match-status event. It exposes the routed match session as a
 * cached reference wrapper and the resulting status as an enum read from the plugin. The session
 * is fetched once and cached when its handle is non-zero, while the status is read anew on every
 * access. Dispose or the finalizer releases the native handle once.
 */
using System;

namespace Multiplayer
{
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class MatchStatusChangedEventArgs : UnityAOT.IWrappedObject, System.IDisposable
    {
        private IntPtr m_Self;
        private WindowsMultiplayerSessionReference m_MatchSession;

        /// <summary>
        /// The match session that has been routed
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public WindowsMultiplayerSessionReference MatchSession {
            get {
                if (m_MatchSession == null)
                {
                    IntPtr nativePtr = MatchStatusChangedEventArgsPlugin.MatchStatusChangedEventArgs_MatchSession(m_Self);
                    // A zero handle yields null without caching, so the next read calls the plugin
                    // again.
                    if (nativePtr != System.IntPtr.Zero)
                    {
                        m_MatchSession = new WindowsMultiplayerSessionReference(nativePtr);
                    }
                }
                return m_MatchSession;
            }
        }

        /// <summary>
        /// The match status of the session after routing
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public MatchStatus GetMatchStatus {
            get {
                // Not cached: each read calls the plugin with the current m_Self, and the cast
                // does not check the value, so a number outside MatchStatus's named members comes
                // through unchanged.
                return (MatchStatus) MatchStatusChangedEventArgsPlugin.MatchStatusChangedEventArgs_MatchStatus(m_Self);
            }
        }

        public MatchStatusChangedEventArgs(System.IntPtr self)
        {
            SetNativePtr(self);
        }

        public MatchStatusChangedEventArgs()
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

        ~MatchStatusChangedEventArgs()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Release happens only while a handle is held, and zeroing it afterwards turns any
            // repeat call into a no-op.
            if (m_Self != System.IntPtr.Zero)
            {
                MatchStatusChangedEventArgsPlugin.MatchStatusChangedEventArgs_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
            }
        }

    }
}
