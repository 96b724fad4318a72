/*
 * Wraps native host name and secure device association objects, and declares their plugin entry
 * points. SecureTunnel holds an association handle and lazily builds HostName wrappers for its
 * local and remote ends. Each HostName reads its three name strings through a caching helper and
 * reads its type straight from the native call. Both classes free their native object in Dispose
 * by calling the plugin's dispose entry and then zeroing the handle. SecureTunnel also has a
 * finalizer that runs the same Dispose, while HostName has none, so a HostName is freed only when
 * Dispose is called.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;
using UnityPlugin;

namespace Multiplayer
{

    public class HostName : IWrappedObject, IDisposable
    {
        IntPtr m_Self;
        string m_CanonicalName;
        string m_DisplayName;
        string m_RawName;

        /// <summary>
        /// The field is passed by ref together with a lambda, so the native getter runs only inside
        /// Utils.MarshalCachedString and is not evaluated on this line.
        /// </summary>
        public string CanonicalName { get { return Utils.MarshalCachedString(ref m_CanonicalName, () => HostNamePlugin.HostName_CanonicalName(m_Self)); } }
        public string DisplayName { get { return Utils.MarshalCachedString(ref m_DisplayName, () => HostNamePlugin.HostName_DisplayName(m_Self)); } }
        public string RawName { get { return Utils.MarshalCachedString(ref m_RawName, () => HostNamePlugin.HostName_RawName(m_Self)); } }
        /// <summary>
        /// Type is not cached. Every read calls HostName_Type and casts the uint result to
        /// HostNameType.
        /// </summary>
        public HostNameType Type { get { return (HostNameType) HostNamePlugin.HostName_Type(m_Self); } }

        public HostName(IntPtr self)
        {
            SetNativePtr(self);
        }

        public HostName()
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

        /// <summary>
        /// Frees the native object once and zeroes m_Self, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                HostNamePlugin.HostName_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }

    }


    /// <summary>
    /// Managed side of a native secure device association: the tunnel to one remote device.
    /// </summary>
    public class SecureTunnel : IWrappedObject, IDisposable
    {
        IntPtr m_Self;
        HostName m_LocalHostName;
        HostName m_RemoteHostName;

        public HostName LocalHostName
        {
            get
            {
                // SecureTunnel.Dispose releases only the association handle. The HostName cached
                // here keeps its own handle and is released only through its own Dispose.
                if (m_LocalHostName == null)
                    m_LocalHostName = new HostName(SecureDeviceAssociationPlugin.SecureDeviceAssociation_LocalHostName(m_Self));
                return m_LocalHostName;
            }
        }

        public HostName RemoteHostName
        {
            get
            {
                if (m_RemoteHostName == null)
                    m_RemoteHostName = new HostName(SecureDeviceAssociationPlugin.SecureDeviceAssociation_RemoteHostName(m_Self));
                return m_RemoteHostName;
            }
        }

        /// <summary>
        /// The native socket address of the remote end, as XboxOneEndPoint carries it.
        /// </summary>
        public IntPtr GetRemoteSocketAddressBytes()
        {
            // Nothing is cached here. Each call goes to the native getter and returns its pointer
            // unchanged, and the plugin declares a separate DisposeRemoteSocketAddressBytes entry.
            return SecureDeviceAssociationPlugin.SecureDeviceAssociation_GetRemoteSocketAddressBytes(m_Self);
        }

        public SecureTunnel(IntPtr self)
        {
            SetNativePtr(self);
        }

        public SecureTunnel()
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

        /// <summary>
        /// Runs on the finalizer thread. Dispose does not suppress finalization, so this still runs
        /// after an explicit Dispose, but then m_Self is zero and nothing happens.
        /// </summary>
        ~SecureTunnel()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                // The handle is cleared after the native release, so the finalizer or a second
                // Dispose call sees zero and skips the release.
                SecureDeviceAssociationPlugin.SecureDeviceAssociation_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }

    public class SecureDeviceAssociationPlugin
    {
        /// <summary>
        /// No CallingConvention is set in this class or in HostNamePlugin, so these imports use the
        /// DllImport default, Winapi, which maps to the platform's default convention.
        /// </summary>
        [DllImport("Multiplayer")]
        public static extern void SecureDeviceAssociation_Dispose(IntPtr self);
        
        [DllImport("Multiplayer")]
        public static extern IntPtr SecureDeviceAssociation_LocalHostName(IntPtr self);
        
        [DllImport("Multiplayer")]
        public static extern IntPtr SecureDeviceAssociation_LocalPort(IntPtr self);
        
        [DllImport("Multiplayer")]
        public static extern IntPtr SecureDeviceAssociation_RemoteHostName(IntPtr self);
        
        [DllImport("Multiplayer")]
        public static extern IntPtr SecureDeviceAssociation_GetRemoteSocketAddressBytes(IntPtr self);
        
        [DllImport("Multiplayer")]
        public static extern void SecureDeviceAssociation_DisposeRemoteSocketAddressBytes(IntPtr remoteSocketAddress);
        
        [DllImport("Multiplayer")]
        public static extern IntPtr SecureDeviceAssociation_RemotePort(IntPtr self);
        
        [DllImport("Multiplayer")]
        public static extern IntPtr SecureDeviceAssociation_RemoteSecureDeviceAddress(IntPtr self);
        
        /// <summary>
        /// State comes back as a raw uint, and nothing here maps it to an enum.
        /// </summary>
        [DllImport("Multiplayer")]
        public static extern uint SecureDeviceAssociation_State(IntPtr self);
    }

    public class HostNamePlugin
    {
        [DllImport("Multiplayer")]
        public static extern IntPtr HostName_CanonicalName(IntPtr self);

        [DllImport("Multiplayer")]
        public static extern IntPtr HostName_DisplayName(IntPtr self);

        [DllImport("Multiplayer")]
        public static extern IntPtr HostName_RawName(IntPtr self);

        [DllImport("Multiplayer")]
        public static extern uint HostName_Type(IntPtr self);

        [DllImport("Multiplayer")]
        public static extern void HostName_Dispose(IntPtr self);
    }

}
