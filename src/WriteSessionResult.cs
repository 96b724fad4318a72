/*
 * Wraps a native handle that holds the outcome of a session write and exposes its status, success
 * flag, details text and resulting session. Each getter reads from the handle through the plugin.
 * Session builds its wrapper at most once and then reuses it. Dispose releases the handle once and
 * the finalizer calls it as a fallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IEnumerator = System.Collections.IEnumerator;
using DateTime = System.DateTime;

using Multiplayer;
namespace Multiplayer
{
	public  class WriteSessionResult : UnityAOT.IWrappedObject, System.IDisposable
	{
		private System.IntPtr m_Self;

		private string m_Details;
		[System.Obsolete("This API is a XSAPI 1.0 only API and will no longer function as of the Feb 2016 XDK. Do Not Use.")]
		public string Details
		{
			get {
				return UnityPlugin.Utils.MarshalCachedString(
					ref m_Details,
					() => WriteSessionResultPlugin.WriteSessionResult_Details( m_Self )
				);
			}
		}

		private Multiplayer.MultiplayerSession m_Session;
		public Multiplayer.MultiplayerSession Session
		{
			// The wrapper is created on first access and reused after that. If native code returns
			// no session, the property stays null and asks again next time.
			get {
				if( this.m_Session == null )
				{
					var _result = WriteSessionResultPlugin.WriteSessionResult_Session( m_Self );
					if (_result != System.IntPtr.Zero)
					{
						this.m_Session = new Multiplayer.MultiplayerSession(_result);
					}
				}
				return this.m_Session;
			}
		}

		public UnityPlugin.WriteSessionStatus Status
		{
			get {
				// The raw native integer is cast straight to the enum, so a value with no matching
				// member still comes through unchanged.
				return (UnityPlugin.WriteSessionStatus)WriteSessionResultPlugin.WriteSessionResult_Status( m_Self );
			}
		}

		public bool Succeeded
		{
			get {
				// Native code reports success as an integer, and any non-zero value counts as true.
				return WriteSessionResultPlugin.WriteSessionResult_Succeeded( m_Self ) != 0;
			}
		}

		public WriteSessionResult(System.IntPtr self) 
		{
			SetNativePtr(self);
		}

		public WriteSessionResult() 
		{
			m_Self = System.IntPtr.Zero;
		}

		public void SetNativePtr(System.IntPtr self) {
			this.m_Self = self;
		}

		public System.IntPtr GetNativePtr() {
			return m_Self;
		}

		~WriteSessionResult()
		{
			Dispose();
		}

		/// <summary>
		/// Clearing m_Self after the release keeps a later Dispose call, including the finalizer's,
		/// from freeing the handle again.
		/// </summary>
		public void Dispose()
		{
			if (m_Self != System.IntPtr.Zero)
			{
				WriteSessionResultPlugin.WriteSessionResult_Dispose(m_Self);
				m_Self = System.IntPtr.Zero;
			}
		}
	}
}
