/*
 * Owns one native activity handle and releases it through MultiplayerActivityDetailsPlugin, either
 * on an explicit Dispose or from the finalizer.
 */
using System;

namespace Multiplayer
{
	/// <summary>
	/// Wraps one native activity; its values are read through MultiplayerActivityDetailsPlugin.
	/// </summary>
	public class MultiplayerActivityDetails : UnityAOT.IWrappedObject, IDisposable
	{
		private IntPtr m_Self;

		public MultiplayerActivityDetails(IntPtr self)
		{
			SetNativePtr(self);
		}

		public MultiplayerActivityDetails()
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

		~MultiplayerActivityDetails()
		{
			Dispose();
		}

		public void Dispose()
		{
			// Zeroing the handle after the native call turns any later Dispose, including the
			// finalizer's, into a no-op.
			if (m_Self != IntPtr.Zero)
			{
				MultiplayerActivityDetailsPlugin.MultiplayerActivityDetails_Dispose(m_Self);
				m_Self = IntPtr.Zero;
			}
		}
	}
}
