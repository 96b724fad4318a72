/*
 * Wraps one native party chat member handle and reads its local flag and user id through plugin
 * calls on that handle. The handle comes from the constructor or SetNativePtr. Dispose releases
 * it, and the finalizer also calls Dispose.
 */
using UnityEngine;
using System;

namespace Multiplayer
{
    public class PartyChatMember : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        private string m_XboxUserId;

        public bool IsLocal
        {
            get
            {
                // Any non-zero native result reads as true.
                return PartyChatMemberPlugin.PartyChatMember_IsLocal(m_Self) != 0;
            }
        }

        public string XboxUserId
        {
            get
            {
                // The field is passed by ref with a plugin-reading lambda, so the id string is
                // kept in m_XboxUserId rather than held as a native value.
                return UnityPlugin.Utils.MarshalCachedString(ref m_XboxUserId, () => 
                {
                    return PartyChatMemberPlugin.PartyChatMember_XboxUserId(m_Self);
                });
            }
        }

        public PartyChatMember(IntPtr self)
        {
            SetNativePtr(self);
        }

        /// <summary>
        /// This constructor leaves no native handle until SetNativePtr is called.
        /// </summary>
        public PartyChatMember()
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

        ~PartyChatMember()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                PartyChatMemberPlugin.PartyChatMember_Dispose(m_Self);
                // Zeroing after release makes a second Dispose, such as the finalizer running
                // after an explicit call, skip the plugin call.
                m_Self = IntPtr.Zero;
            }
        }
    }
}
