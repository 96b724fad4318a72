/*
 * Wraps a native multiplayer session reference handle, made by Create or ParseFromUriPath, and
 * reads its three identifying strings through plugin calls. Equality, hashing and the == and !=
 * operators all compare those three strings, not the handle, so two wrappers over different native
 * objects can be equal. Dispose releases the handle once and the finalizer calls it as a fallback.
 * After disposal the string getters still pass the zeroed handle to native code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IEnumerator = System.Collections.IEnumerator;
using DateTime = System.DateTime;

using Multiplayer;
namespace Multiplayer
{
	public  class ServicesMultiplayerSessionReference : UnityAOT.IWrappedObject, System.IDisposable, System.IEquatable<Multiplayer.ServicesMultiplayerSessionReference>
	{
		/// <summary>
		/// A zero handle from the plugin becomes null instead of a wrapper, so callers must
		/// null-check the result.
		/// </summary>
		public static Multiplayer.ServicesMultiplayerSessionReference Create(string sessionName, string serviceConfigId, string sessionTemplateName)
		{
			var _self = ServicesMultiplayerSessionReferencePlugin.ServicesMultiplayerSessionReference_Create( sessionName, serviceConfigId, sessionTemplateName );
			if (_self == System.IntPtr.Zero)
			{
				return null;
			}
			return new Multiplayer.ServicesMultiplayerSessionReference(_self);
		}

		/// <summary>
		/// Like Create, this returns null when the plugin yields no handle, for example if the path
		/// cannot be parsed.
		/// </summary>
		public static Multiplayer.ServicesMultiplayerSessionReference ParseFromUriPath(string uriPath)
		{
			var _self = ServicesMultiplayerSessionReferencePlugin.ServicesMultiplayerSessionReference_ParseFromUriPath( uriPath );
			if (_self == System.IntPtr.Zero)
			{
				return null;
			}
			return new Multiplayer.ServicesMultiplayerSessionReference(_self);
		}

		private System.IntPtr m_Self;

		private string m_ServiceConfigurationId;
		/// <summary>
		/// The lambda reads m_Self only when the helper invokes it, so it uses whatever handle is
		/// current at that moment.
		/// </summary>
		public string ServiceConfigurationId
		{
			get {
				return UnityPlugin.Utils.MarshalCachedString(
					ref m_ServiceConfigurationId,
					() => ServicesMultiplayerSessionReferencePlugin.ServicesMultiplayerSessionReference_ServiceConfigurationId( m_Self )
				);
			}
		}

		private string m_SessionName;
		public string SessionName
		{
			get {
				return UnityPlugin.Utils.MarshalCachedString(
					ref m_SessionName,
					() => ServicesMultiplayerSessionReferencePlugin.ServicesMultiplayerSessionReference_SessionName( m_Self )
				);
			}
		}

		private string m_SessionTemplateName;
		public string SessionTemplateName
		{
			get {
				return UnityPlugin.Utils.MarshalCachedString(
					ref m_SessionTemplateName,
					() => ServicesMultiplayerSessionReferencePlugin.ServicesMultiplayerSessionReference_SessionTemplateName( m_Self )
				);
			}
		}

		/// <summary>
		/// The wrapper takes over the handle and releases it in Dispose or the finalizer.
		/// </summary>
		public ServicesMultiplayerSessionReference(System.IntPtr self) 
		{
			SetNativePtr(self);
		}

		public ServicesMultiplayerSessionReference() 
		{
			m_Self = System.IntPtr.Zero;
		}

		public void SetNativePtr(System.IntPtr self) {
			this.m_Self = self;
		}

		public System.IntPtr GetNativePtr() {
			return m_Self;
		}

		~ServicesMultiplayerSessionReference()
		{
			Dispose();
		}

		/// <summary>
		/// Zeroing m_Self after the release keeps a later finalizer run, or a second Dispose call,
		/// from freeing the same handle twice.
		/// </summary>
		public void Dispose()
		{
			if (m_Self != System.IntPtr.Zero)
			{
				ServicesMultiplayerSessionReferencePlugin.ServicesMultiplayerSessionReference_Dispose(m_Self);
				m_Self = System.IntPtr.Zero;
			}
		}

		/// <summary>
		/// The result gets a new native object built from this instance's three strings, so it does
		/// not share or depend on this handle.
		/// </summary>
		public Multiplayer.WindowsMultiplayerSessionReference ToWindowsMultiplayerSessionReference()
		{
			return new Multiplayer.WindowsMultiplayerSessionReference(Multiplayer.WindowsMultiplayerSessionReferencePlugin.WindowsMultiplayerSessionReference_Create(this.SessionName, this.ServiceConfigurationId, this.SessionTemplateName));
		}

		/// <summary>
		/// With no native handle this returns an empty string without calling the plugin.
		/// </summary>
		public string ToUriPath()
		{
			string result = "";
			if( m_Self == System.IntPtr.Zero )
			{
				return "";
			}
			var ptr = ServicesMultiplayerSessionReference_ExtensionsPlugin.ServicesMultiplayerSessionReference_ToUriPath( m_Self );
			
			// PtrToStringUni copies the UTF-16 text into a managed string, so the native buffer
			// can be released on the next step without affecting the result.
			if( ptr != System.IntPtr.Zero )
				result = Marshal.PtrToStringUni( ptr );

			ServicesMultiplayerSessionReference_ExtensionsPlugin.ServicesMultiplayerSessionReference_ToUriPath_Dispose( ptr );

			return result;
		}

		/// <summary>
		/// The same three strings feed Equals, so equal references always produce equal hash codes.
		/// </summary>
		public override int GetHashCode()
		{
			return SessionName.GetHashCode() | ServiceConfigurationId.GetHashCode() | SessionTemplateName.GetHashCode();
		}

		public bool Equals(Multiplayer.ServicesMultiplayerSessionReference other)
		{
			// String == compares by value, so matching field text is enough, whatever the handles
			// are.
			return other != null && other.ServiceConfigurationId == this.ServiceConfigurationId && other.SessionName == this.SessionName && other.SessionTemplateName == this.SessionTemplateName;
		}

		public override bool Equals(System.Object obj)
		{
			if (obj == null)
			{
				return false;
			}

			Multiplayer.ServicesMultiplayerSessionReference other = obj as Multiplayer.ServicesMultiplayerSessionReference;
			if (other == null)
			{
				return false;
			}

			return Equals(other);
		}

		public static bool operator ==(Multiplayer.ServicesMultiplayerSessionReference a, Multiplayer.ServicesMultiplayerSessionReference b)
		{
			// If either side is null, Object.Equals returns true only when both are null.
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return Object.Equals(a, b);

			return a.Equals(b);
		}

		public static bool operator !=(Multiplayer.ServicesMultiplayerSessionReference a, Multiplayer.ServicesMultiplayerSessionReference b)
		{
			if (a == null || b == null)
				return !Object.Equals(a, b);

			return !a.Equals(b);
		}
	}
}
