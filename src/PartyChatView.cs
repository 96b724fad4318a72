/*
 * Wraps a native party chat view and exposes its members as a PartyChatMemberList built from the
 * plugin's list handle.
 */
using UnityEngine;
using System;

namespace Multiplayer
{
    public class PartyChatView : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        private PartyChatMemberList m_Members;

        public PartyChatMemberList Members
        {
            get
            {
                // The list is created on the first read and the same wrapper is returned
                // afterwards, so the plugin's Members call runs once per view.
                if (m_Members == null)
                {
                    m_Members = new PartyChatMemberList(PartyChatViewPlugin.PartyChatView_Members(m_Self));
                }
                return m_Members;
            }
        }

        public PartyChatView(IntPtr self)
        {
            SetNativePtr(self);
        }

        public PartyChatView()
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

        ~PartyChatView()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Only the view's own handle is released here, and the cached member list is left to
            // its own disposal.
            if (m_Self != IntPtr.Zero)
            {
                PartyChatViewPlugin.PartyChatView_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
