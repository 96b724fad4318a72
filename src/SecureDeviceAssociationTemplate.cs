/*
 * Wraps native association templates and their list, and declares the native calls behind them. A
 * list handle goes into SecureDeviceAssociationTemplateList, whose hooks read the count, wrap each
 * element handle in a SecureDeviceAssociationTemplate, and free the list. The template wrapper
 * itself holds only a handle with a finalizer-backed Dispose. The plugin's getters and its
 * association call take that handle as self.
 */
using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{

    public class SecureDeviceAssociationTemplateList : WrappedCachedList<SecureDeviceAssociationTemplate>
    {
        public SecureDeviceAssociationTemplateList(IntPtr self) : base(self)
        {}

        public SecureDeviceAssociationTemplateList()
        {}

        protected override SecureDeviceAssociationTemplate CreateIthElement(int i)
        {
            // Each call wraps the element handle in a new template object with its own finalizer.
            // Every wrapper made here calls SecureDeviceAssociationTemplate_Dispose on its element
            // handle when disposed or finalized, independent of DisposeChild on the list.
            return new SecureDeviceAssociationTemplate(SecureDeviceAssociationTemplateListPlugin.SecureDeviceAssociationTemplateList_GetAt(m_Self, (uint) i));
        }

        protected override void SetupLength()
        {
            // The native uint count is cast to int for Length, and values up to int.MaxValue are
            // kept.
            Length = (int) SecureDeviceAssociationTemplateListPlugin.SecureDeviceAssociationTemplateList_Length(m_Self);
        }

        protected override void DisposeChild()
        {
            // Frees the native list through its own entry. Template wrappers already handed out
            // are not touched by this call.
            SecureDeviceAssociationTemplateListPlugin.SecureDeviceAssociationTemplateList_Dispose(m_Self);
        }
    }

    /// <summary>
    /// Wraps one association template; its values are read through
    /// SecureDeviceAssociationTemplatePlugin.
    /// </summary>
    public class SecureDeviceAssociationTemplate : IWrappedObject, IDisposable
    {
        private IntPtr m_Self;

        public SecureDeviceAssociationTemplate(IntPtr self)
        {
            SetNativePtr(self);
        }

        public SecureDeviceAssociationTemplate()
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
        /// The finalizer delegates to Dispose. With no SuppressFinalize it still runs after an
        /// explicit Dispose, but then it finds m_Self zero.
        /// </summary>
        ~SecureDeviceAssociationTemplate()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }

    public class SecureDeviceAssociationTemplateListPlugin
    {
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint SecureDeviceAssociationTemplateList_Length(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAssociationTemplateList_GetAt(IntPtr self, uint idx);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void SecureDeviceAssociationTemplateList_Dispose(IntPtr self);
    }

    public class SecureDeviceAssociationTemplatePlugin
    {
        /// <summary>
        /// Takes no handle, so the pointer it returns is not tied to any template instance.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAssociationTemplate_Templates();

        /// <summary>
        /// The name is marshalled as a UTF-16 string for the call, and the result is a raw pointer
        /// left for the caller to wrap.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAssociationTemplate_GetTemplateByName([MarshalAs(UnmanagedType.LPWStr)] string templateName);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAssociationTemplate_AcceptorSocketDescription(IntPtr self);

        /// <summary>
        /// AllowedUsages and MultiplayerSessionRequirement come back as raw uint values, with no
        /// enum cast here.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint SecureDeviceAssociationTemplate_AllowedUsages(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAssociationTemplate_InitiatorSocketDescription(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern uint SecureDeviceAssociationTemplate_MultiplayerSessionRequirement(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAssociationTemplate_Name(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SecureDeviceAssociationTemplate_RelyingParty(IntPtr self);

        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern void SecureDeviceAssociationTemplate_Dispose(IntPtr self);

        /// <summary>
        /// Makes an association with the device at remoteSecureDeviceAddress; the result handle is
        /// wrapped in a SecureTunnel.
        /// </summary>
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
        public static extern bool SecureDeviceAssociationTemplate_CreateAssociationAsync(IntPtr self, IntPtr remoteSecureDeviceAddress, ObjectResultCallback callback, IntPtr userData);
    }
}
