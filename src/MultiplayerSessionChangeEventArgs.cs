/*
 * Wraps a native multiplayer session change notification behind a pointer and reads its branch,
 * change number and session reference through plugin calls that take that pointer. The branch
 * string and the session reference wrapper are fetched on first use and kept in fields, while the
 * change number is queried on every access. Dispose, also run by the finalizer, releases the
 * native object once and zeroes the pointer.
 */
using System;
using UnityEngine;
using UnityPlugin;
using UnityAOT;

namespace Multiplayer
{
    //
    //  MultiplayerSessionChangeEventArgs Class
    //
    // Event arguments passed for multiplayer session change notifications
    public class MultiplayerSessionChangeEventArgs : IWrappedObject, IDisposable
    {
        private IntPtr m_Self = IntPtr.Zero;
        private string m_Branch = null;
        private ServicesMultiplayerSessionReference m_SessionReference = null;

        //==========================================
        //  Properties
        //==========================================
        // Gets the branch name of the change source
        public string Branch 
        {
            get
            {
                // The cache field is passed by reference together with a lambda that queries the
                // plugin, so the helper can store the fetched string in m_Branch.
                return Utils.MarshalCachedString(ref m_Branch,
                    () => { return MultiplayerSessionChangeEventArgsPlugin.MultiplayerSessionChangeEventArgs_Branch(m_Self); });
            }
        }
        
        // Gets the change number of this change
        public ulong ChangeNumber 
        { 
            get
            {
                return MultiplayerSessionChangeEventArgsPlugin.MultiplayerSessionChangeEventArgs_ChangeNumber(m_Self);
            }
        }

        // Gets the service-issued reference (handle) for the session that changed
        public ServicesMultiplayerSessionReference SessionReference 
        {
            get
            {
                // Only the first successful lookup builds a wrapper; if the plugin returns zero,
                // the property yields null and tries again on the next read.
                if (m_SessionReference == null)
                {
                    IntPtr res = MultiplayerSessionChangeEventArgsPlugin.MultiplayerSessionChangeEventArgs_SessionReference(m_Self);
                    
                    if (res != IntPtr.Zero)
                    {
                        m_SessionReference = new ServicesMultiplayerSessionReference(res);
                    }
                }

                return m_SessionReference;
            }
        }
        
        //==========================================
        //  Setup
        //==========================================
        public MultiplayerSessionChangeEventArgs(IntPtr self)
        {
           SetNativePtr(self);
        }

        public MultiplayerSessionChangeEventArgs()
        {
            // Leaves the object without a native handle until SetNativePtr supplies one.
            m_Self = IntPtr.Zero;
        }

        //==========================================
        //  IWrappedObject Virtual Functions
        //==========================================
        public void SetNativePtr(IntPtr self)
        {
            m_Self = self;
        }

        public IntPtr GetNativePtr()
        {
            return m_Self;
        }

        //==========================================
        //  Destruction
        //==========================================
        ~MultiplayerSessionChangeEventArgs()
        {
            Dispose();
        }

        public void Dispose()
        {
            // Zeroing the pointer after release makes a second call, such as the finalizer running
            // after an explicit Dispose, do nothing.
            if (m_Self != IntPtr.Zero)
            {
                MultiplayerSessionChangeEventArgsPlugin.MultiplayerSessionChangeEventArgs_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
