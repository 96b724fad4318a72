using UnityEngine;
using System;

namespace Multiplayer
{
    /// <summary>
    /// Wraps one native party member. The join time and the user id are read through helpers that
    /// get their backing fields by reference.
    /// </summary>
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class PartyMember : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        private DateTime m_JoinTime;

        private string m_XboxUserId;

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public bool IsLocal
        {
            get
            {
                // Any non-zero value from the plugin reads as true.
                return PartyMemberPlugin.PartyMember_IsLocal(m_Self) != 0;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public DateTime JoinTime
        {
            get
            {
                // DateTime is a struct, so this backing field starts at its default value, not
                // null.
                return UnityPlugin.Utils.MarshalCachedDateTime(ref m_JoinTime, () => 
                {
                    return PartyMemberPlugin.PartyMember_JoinTime(m_Self);
                });
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public string XboxUserId
        {
            get
            {
                return UnityPlugin.Utils.MarshalCachedString(ref m_XboxUserId, () => 
                {
                    return PartyMemberPlugin.PartyMember_XboxUserId(m_Self);
                });
            }
        }

        public PartyMember(IntPtr self)
        {
            SetNativePtr(self);
        }

        public PartyMember()
        {
            // No native object is attached. Dispose skips the release, and any getter would pass a
            // zero handle to the plugin.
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

        ~PartyMember()
        {
            // Releases the native member when no caller disposed the wrapper.
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                PartyMemberPlugin.PartyMember_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
