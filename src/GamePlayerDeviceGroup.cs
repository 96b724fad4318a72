/*
 * Wraps a native handle for one device's group of players and exposes those players as a list
 * built on first request. The nested PlayerList supplies the group-specific plugin calls for
 * length, element access and release, so the general list type can read the group's players. The
 * group's own handle is released once, by Dispose or by the finalizer.
 */
using System;

namespace Multiplayer
{
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class GamePlayerDeviceGroup : UnityAOT.IWrappedObject, System.IDisposable
    {
        private IntPtr m_Self;
        private GamePlayerList m_Players;

        /// <summary>
        /// The group of players sent by a device
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public GamePlayerList Players {
            get {
                // Built once and cached; later reads return the same list and do not query the
                // plugin again, even after SetNativePtr changes m_Self.
                if (m_Players == null)
                {
                    m_Players = new PlayerList(GamePlayerDeviceGroupPlugin.GamePlayerDeviceGroup_Players(m_Self));
                }
                return m_Players;
            }
        }

        public GamePlayerDeviceGroup(System.IntPtr self)
        {
            SetNativePtr(self);
        }

        public GamePlayerDeviceGroup()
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

        // A GamePlayerList that reads a group's players list with the group's own list calls.
        private class PlayerList : GamePlayerList
        {
            public PlayerList(IntPtr self) : base(self) { }

            protected override GamePlayer CreateIthElement(int i)
            {
                // Each call makes a new GamePlayer that owns the returned handle and releases it
                // in its own Dispose; the int index is cast to uint, so a negative i becomes a
                // large unsigned index.
                return new GamePlayer(GamePlayerDeviceGroupPlugin.GamePlayerDeviceGroup_Players_GetAt(this.m_Self, (uint)i));
            }

            protected override void SetupLength()
            {
                // Length comes from the group's own length call on the list handle, not from the
                // plugin's general list calls.
                Length = GamePlayerDeviceGroupPlugin.GamePlayerDeviceGroup_Players_Length(this.m_Self);
            }

            protected override void DisposeChild()
            {
                GamePlayerDeviceGroupPlugin.GamePlayerDeviceGroup_Players_Dispose(this.m_Self);
            }
        }

        ~GamePlayerDeviceGroup()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != System.IntPtr.Zero)
            {
                GamePlayerDeviceGroupPlugin.GamePlayerDeviceGroup_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
            }
        }

    }
}
