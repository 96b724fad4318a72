/*
 * Wraps a native timing-statistics handle and reads its average, maximum and minimum durations in
 * milliseconds straight from the plugin on each access, with nothing cached.
 * ChatPerformanceCounters creates these wrappers from child handles. Dispose frees the handle once
 * and zeroes it, so the finalizer's later call does nothing.
 */
using System;

namespace Multiplayer
{
    public class ChatPerformanceTime : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr       m_Self;
        public  double AverageTimeInMilliseconds
        {
            get
            {
                return ChatPerformanceTimePlugin.ChatPerformanceTime_AverageTimeInMilliseconds(m_Self);
            }
        }
        public  double MaxTimeInMilliseconds
        {
            get
            {
                return ChatPerformanceTimePlugin.ChatPerformanceTime_MaxTimeInMilliseconds(m_Self);
            }
        }
        public  double MinTimeInMilliseconds
        {
            get
            {
                return ChatPerformanceTimePlugin.ChatPerformanceTime_MinTimeInMilliseconds(m_Self);
            }
        }
        public ChatPerformanceTime(IntPtr self)
        {
            SetNativePtr(self);
        }
        /// <summary>
        /// Leaves the handle at IntPtr.Zero until SetNativePtr assigns one.
        /// </summary>
        public ChatPerformanceTime()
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
        ~ChatPerformanceTime()
        {
            Dispose();
        }
        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                ChatPerformanceTimePlugin.ChatPerformanceTime_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
