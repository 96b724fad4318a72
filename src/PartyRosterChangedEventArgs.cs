using UnityEngine;
using System;

namespace Multiplayer
{
    /// <summary>
    /// Wraps the native arguments of a roster change. These are four member lists, each built once
    /// on first read, and a party view that may be absent.
    /// </summary>
    [Obsolete("This class is a XSAPI 1.0 only class and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
    public class PartyRosterChangedEventArgs : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        private AddedMembersList m_AddedMembers;

        private AddedReservedMembersList m_AddedReservedMembers;

        private PartyView m_PartyView;

        private RemovedMembersList m_RemovedMembers;

        private RemovedReservedMembersList m_RemovedReservedMembers;

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public AddedMembersList AddedMembers
        {
            get
            {
                // Each list property builds its wrapper once and reuses it, so each native list
                // call runs at most once per wrapper.
                if (m_AddedMembers == null)
                {
                    // The handle is wrapped as returned, without a zero check.
                    m_AddedMembers = new AddedMembersList(PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_AddedMembers(m_Self));
                }
                return m_AddedMembers;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public AddedReservedMembersList AddedReservedMembers
        {
            get
            {
                if (m_AddedReservedMembers == null)
                {
                    m_AddedReservedMembers = new AddedReservedMembersList(PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_AddedReservedMembers(m_Self));
                }
                return m_AddedReservedMembers;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public PartyView PartyView
        {
            get
            {
                // The field stays null until the plugin returns a non-zero handle. A read that
                // returned null calls the plugin again on the next read.
                if (m_PartyView == null)
                {
                    IntPtr other = PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_PartyView(m_Self);
                    // A zero handle is never wrapped; the property returns null instead, so
                    // callers must check for it.
                    if (other != IntPtr.Zero)
                    {
                        m_PartyView = new PartyView(other);
                    }
                }
                return m_PartyView;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public RemovedMembersList RemovedMembers
        {
            get
            {
                if (m_RemovedMembers == null)
                {
                    m_RemovedMembers = new RemovedMembersList(PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_RemovedMembers(m_Self));
                }
                return m_RemovedMembers;
            }
        }

        /// <summary>
        /// This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.
        /// </summary>
        [Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
        public RemovedReservedMembersList RemovedReservedMembers
        {
            get
            {
                if (m_RemovedReservedMembers == null)
                {
                    m_RemovedReservedMembers = new RemovedReservedMembersList(PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_RemovedReservedMembers(m_Self));
                }
                return m_RemovedReservedMembers;
            }
        }

        public PartyRosterChangedEventArgs(IntPtr self)
        {
            SetNativePtr(self);
        }

        public PartyRosterChangedEventArgs()
        {
            m_Self = IntPtr.Zero;
        }

        public void SetNativePtr(IntPtr self)
        {
            // Only the handle changes. Lists and the view cached from an earlier handle are kept.
            m_Self = self;
        }

        public IntPtr GetNativePtr()
        {
            return m_Self;
        }

        ~PartyRosterChangedEventArgs()
        {
            // Runs Dispose so the native arguments are released even when no caller disposes them.
            Dispose();
        }

        public void Dispose()
        {
            // Wrappers from the parameterless constructor hold zero and need no native release.
            if (m_Self != IntPtr.Zero)
            {
                PartyRosterChangedEventArgsPlugin.PartyRosterChangedEventArgs_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
