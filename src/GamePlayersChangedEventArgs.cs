/*
 * Wraps the native arguments of a players-changed event and exposes three views of them: all
 * available players, the same players grouped by device, and the session those players are based
 * on. Each view is fetched from the plugin on first access using m_Self and then cached in its
 * field. The two lists use the general list types directly, while the session reference is wrapped
 * only when the plugin returns a non-zero handle. Dispose or the finalizer releases the event
 * handle once and zeroes it.
 */
using System;

namespace Multiplayer
{
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class GamePlayersChangedEventArgs : UnityAOT.IWrappedObject, System.IDisposable
    {
        private IntPtr m_Self;
        private GamePlayerList m_AvailablePlayers;
        private GamePlayerDeviceGroupList m_AvailablePlayersGroupedByDevice;
        private WindowsMultiplayerSessionReference m_GameSession;

        /// <summary>
        /// Event arguments indicating the current list of every player available on all devices in the game
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public GamePlayerList AvailablePlayers {
            get {
                // Cached after the first read, so later reads return the same list object without
                // another plugin call.
                if (m_AvailablePlayers == null)
                {
                    m_AvailablePlayers = new GamePlayerList(GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_AvailablePlayers(m_Self));
                }
                return m_AvailablePlayers;
            }
        }

        /// <summary>
        /// Event arguments indicating the current list of every player available on all devices in the game and grouped by device
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public GamePlayerDeviceGroupList AvailablePlayersGroupedByDevice {
            get {
                if (m_AvailablePlayersGroupedByDevice == null)
                {
                    m_AvailablePlayersGroupedByDevice = new GamePlayerDeviceGroupList(GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice(m_Self));
                }
                return m_AvailablePlayersGroupedByDevice;
            }
        }

        /// <summary>
        /// The contextual session the filtered list of players getting played is based on
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public WindowsMultiplayerSessionReference GameSession {
            get {
                if (m_GameSession == null)
                {
                    IntPtr nativePtr = GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_GameSession(m_Self);
                    // A zero handle leaves m_GameSession null, so the getter returns null and the
                    // next read asks the plugin again; only a non-zero handle is wrapped and
                    // cached.
                    if (nativePtr != System.IntPtr.Zero)
                    {
                        m_GameSession = new WindowsMultiplayerSessionReference(nativePtr);
                    }
                }
                return m_GameSession;
            }
        }

        public GamePlayersChangedEventArgs(System.IntPtr self)
        {
            SetNativePtr(self);
        }

        public GamePlayersChangedEventArgs()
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

        ~GamePlayersChangedEventArgs()
        {
            Dispose();
        }

        public void Dispose()
        {
            // This check makes the release run at most once, whether Dispose or the finalizer
            // comes first.
            if (m_Self != System.IntPtr.Zero)
            {
                GamePlayersChangedEventArgsPlugin.GamePlayersChangedEventArgs_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
            }
        }

    }
}
