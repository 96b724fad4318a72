/*
 * Wraps one native player handle held in m_Self and exposes its invite time, party join time and
 * user id as read-only properties. Each property fetches its value from the plugin through a
 * shared caching helper, passing the current m_Self. Dispose releases the handle once and then
 * zeroes it, whether it is called directly or by the finalizer.
 */
using System;

namespace Multiplayer
{
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class GamePlayer : UnityAOT.IWrappedObject, System.IDisposable
    {
        /// <summary>
        /// Native handle owned by this wrapper; IntPtr.Zero means no handle is held or it has
        /// already been released.
        /// </summary>
        private IntPtr m_Self;
        private System.DateTime m_LastInvitedTime;
        private System.DateTime m_PartyJoinTime;
        private string m_XboxUserId;

        /// <summary>
        /// Last time a player was invited to join the session
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public System.DateTime LastInvitedTime {
            get {
                // The backing field is passed by reference together with a lambda that reads from
                // the plugin, so the helper can use m_LastInvitedTime as its cache; the lambda
                // reads m_Self when it runs, not when it is created.
                return UnityPlugin.Utils.MarshalCachedDateTime(ref m_LastInvitedTime, () => GamePlayerPlugin.GamePlayer_LastInvitedTime(m_Self));
            }
        }

        /// <summary>
        /// Time a player joined the party or 0 if not
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public System.DateTime PartyJoinTime {
            get {
                return UnityPlugin.Utils.MarshalCachedDateTime(ref m_PartyJoinTime, () => GamePlayerPlugin.GamePlayer_PartyJoinTime(m_Self));
            }
        }

        /// <summary>
        /// Xbox User Id of this player
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public string XboxUserId {
            get {
                return UnityPlugin.Utils.MarshalCachedString(ref m_XboxUserId, () => GamePlayerPlugin.GamePlayer_XboxUserId(m_Self));
            }
        }

        public GamePlayer(System.IntPtr self)
        {
            SetNativePtr(self);
        }

        public GamePlayer()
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

        ~GamePlayer()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Zeroing the handle after release makes later calls skip the plugin, such as the
            // finalizer running after an explicit Dispose, so this object never releases the same
            // handle twice.
            if (m_Self != System.IntPtr.Zero)
            {
                GamePlayerPlugin.GamePlayer_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
            }
        }

    }
}
