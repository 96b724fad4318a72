/*
 * Holds the pointer to a native subscription-lost notification, which carries no data readable
 * through this class; it only stores that handle and releases it. Dispose, called explicitly or
 * from the finalizer, frees the native object through the plugin once and then clears the pointer.
 */
using System;
using UnityEngine;
using UnityPlugin;
using UnityAOT;

namespace Multiplayer
{
    //
    //  MultiplayerSubscriptionLostEventArgs Class
    //
    // Event arguments passed for a local subscription lost notification
    public class MultiplayerSubscriptionLostEventArgs : IWrappedObject, IDisposable
    {
        private IntPtr m_Self = IntPtr.Zero;

        //==========================================
        //  Setup
        //==========================================
        public MultiplayerSubscriptionLostEventArgs(IntPtr self)
        {
           SetNativePtr(self);
        }

        public MultiplayerSubscriptionLostEventArgs()
        {
            // Starts without a handle; SetNativePtr can attach one later, and Dispose ignores a
            // zero pointer.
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
        ~MultiplayerSubscriptionLostEventArgs()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                MultiplayerSubscriptionLostEventArgsPlugin.MultiplayerSubscriptionLostEventArgs_Dispose(m_Self);
                // Clearing the handle keeps a later finalizer run from releasing it twice.
                m_Self = IntPtr.Zero;
            }
        }
    }
}
