/*
 * Wraps the native arguments of a party state change and exposes the party view they carry. The
 * view is fetched from the plugin once and cached as a PartyView wrapper. If the plugin returns a
 * zero handle, the cache stays null and the next read asks the plugin again.
 */
using UnityEngine;
using System;

namespace Multiplayer
{
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class PartyStateChangedEventArgs : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        private PartyView m_PartyView;

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public PartyView PartyView
        {
            get
            {
                if (m_PartyView == null)
                {
                    IntPtr other = PartyStateChangedEventArgsPlugin.PartyStateChangedEventArgs_PartyView(m_Self);
                    // With no view, the property returns null instead of a PartyView wrapping a
                    // zero handle.
                    if (other != IntPtr.Zero)
                    {
                        m_PartyView = new PartyView(other);
                    }
                }
                return m_PartyView;
            }
        }

        public PartyStateChangedEventArgs(IntPtr self)
        {
            SetNativePtr(self);
        }

        public PartyStateChangedEventArgs()
        {
            m_Self = IntPtr.Zero;
        }

        public void SetNativePtr(IntPtr self)
        {
            m_Self = self;
        }

        public IntPtr GetNativePtr()
        {
            return m_Self;
        }

        ~PartyStateChangedEventArgs()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Releases only the arguments' own handle, not a cached PartyView. That view has its
            // own Dispose and finalizer.
            if (m_Self != IntPtr.Zero)
            {
                PartyStateChangedEventArgsPlugin.PartyStateChangedEventArgs_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
