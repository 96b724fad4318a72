/*
 * Owns one native session reference handle and releases it through
 * WindowsMultiplayerSessionReferencePlugin, from Dispose or from the finalizer. The handle is
 * zeroed after release, so the release happens only once.
 */
using System;

namespace Multiplayer
{
    /// <summary>
    /// Wraps a native session reference of the party calls; its names are read through
    /// WindowsMultiplayerSessionReferencePlugin.
    /// </summary>
    public class WindowsMultiplayerSessionReference : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        public WindowsMultiplayerSessionReference(IntPtr self)
        {
            SetNativePtr(self);
        }

        /// <summary>
        /// A wrapper made here holds a zero handle until SetNativePtr is called, and disposing it
        /// does nothing.
        /// </summary>
        public WindowsMultiplayerSessionReference()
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

        ~WindowsMultiplayerSessionReference()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                WindowsMultiplayerSessionReferencePlugin.WindowsMultiplayerSessionReference_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
