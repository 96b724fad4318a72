/*
 * Wraps a native chat performance counter object, held as a raw handle, and exposes its readings
 * to managed code. Six timing properties are created lazily: the first read asks the plugin for a
 * child handle, wraps it in a ChatPerformanceTime and caches it, so later reads return the same
 * wrapper. The two bandwidth values are plain doubles fetched from native on every read. The
 * handle must be set by the constructor or SetNativePtr before any property is read, and Dispose
 * releases it once, with the finalizer as a fallback.
 */
using System;

namespace Multiplayer
{
    public class ChatPerformanceCounters : UnityAOT.IWrappedObject, IDisposable
    {
        /// <summary>
        /// Native handle for the counters object; IntPtr.Zero means no handle is attached or it has
        /// already been released, and Dispose relies on that value to skip the release.
        /// </summary>
        private IntPtr       m_Self;
        /// <summary>
        /// Cache for a timing wrapper; it stays null until its getter first gets a non-zero handle
        /// from native, and each of the five fields after it follows the same rule.
        /// </summary>
        private Multiplayer.ChatPerformanceTime m_AudioThreadExecutionTime;
        private Multiplayer.ChatPerformanceTime m_AudioThreadPeriodTime;
        private Multiplayer.ChatPerformanceTime m_CaptureExecutionTime;
        private Multiplayer.ChatPerformanceTime m_IncomingPacketTime;
        private Multiplayer.ChatPerformanceTime m_RenderExecutionTime;
        private Multiplayer.ChatPerformanceTime m_SendExecutionTime;
        public  Multiplayer.ChatPerformanceTime AudioThreadExecutionTime
        {
            get
            {
                // The native lookup runs only while the cache is null, and the five timing getters
                // below repeat this pattern. When native returns IntPtr.Zero nothing is cached, so
                // this read returns null and the next read asks native again.
                if (m_AudioThreadExecutionTime == null)
                {
                    var temp = ChatPerformanceCountersPlugin.ChatPerformanceCounters_AudioThreadExecutionTime(m_Self);
                    if (temp != IntPtr.Zero)
                        m_AudioThreadExecutionTime = new Multiplayer.ChatPerformanceTime(temp);
                }
                return m_AudioThreadExecutionTime;
            }
        }
        public  Multiplayer.ChatPerformanceTime AudioThreadPeriodTime
        {
            get
            {
                if (m_AudioThreadPeriodTime == null)
                {
                    var temp = ChatPerformanceCountersPlugin.ChatPerformanceCounters_AudioThreadPeriodTime(m_Self);
                    if (temp != IntPtr.Zero)
                        m_AudioThreadPeriodTime = new Multiplayer.ChatPerformanceTime(temp);
                }
                return m_AudioThreadPeriodTime;
            }
        }
        public  Multiplayer.ChatPerformanceTime CaptureExecutionTime
        {
            get
            {
                if (m_CaptureExecutionTime == null)
                {
                    var temp = ChatPerformanceCountersPlugin.ChatPerformanceCounters_CaptureExecutionTime(m_Self);
                    if (temp != IntPtr.Zero)
                        m_CaptureExecutionTime = new Multiplayer.ChatPerformanceTime(temp);
                }
                return m_CaptureExecutionTime;
            }
        }
        /// <summary>
        /// Unlike the timing properties, this value is not cached: every read is a fresh native
        /// call, as is the outgoing bandwidth below.
        /// </summary>
        public  double IncomingPacketBandwidthBitsPerSecond
        {
            get
            {
                return ChatPerformanceCountersPlugin.ChatPerformanceCounters_IncomingPacketBandwidthBitsPerSecond(m_Self);
            }
        }
        public  Multiplayer.ChatPerformanceTime IncomingPacketTime
        {
            get
            {
                if (m_IncomingPacketTime == null)
                {
                    var temp = ChatPerformanceCountersPlugin.ChatPerformanceCounters_IncomingPacketTime(m_Self);
                    if (temp != IntPtr.Zero)
                        m_IncomingPacketTime = new Multiplayer.ChatPerformanceTime(temp);
                }
                return m_IncomingPacketTime;
            }
        }
        public  double OutgoingPacketBandwidthBitsPerSecond
        {
            get
            {
                return ChatPerformanceCountersPlugin.ChatPerformanceCounters_OutgoingPacketBandwidthBitsPerSecond(m_Self);
            }
        }
        public  Multiplayer.ChatPerformanceTime RenderExecutionTime
        {
            get
            {
                if (m_RenderExecutionTime == null)
                {
                    var temp = ChatPerformanceCountersPlugin.ChatPerformanceCounters_RenderExecutionTime(m_Self);
                    if (temp != IntPtr.Zero)
                        m_RenderExecutionTime = new Multiplayer.ChatPerformanceTime(temp);
                }
                return m_RenderExecutionTime;
            }
        }
        public  Multiplayer.ChatPerformanceTime SendExecutionTime
        {
            get
            {
                if (m_SendExecutionTime == null)
                {
                    var temp = ChatPerformanceCountersPlugin.ChatPerformanceCounters_SendExecutionTime(m_Self);
                    if (temp != IntPtr.Zero)
                        m_SendExecutionTime = new Multiplayer.ChatPerformanceTime(temp);
                }
                return m_SendExecutionTime;
            }
        }
        public ChatPerformanceCounters(IntPtr self)
        {
            SetNativePtr(self);
        }
        /// <summary>
        /// Leaves the object without a handle; SetNativePtr must attach one before any property is
        /// used.
        /// </summary>
        public ChatPerformanceCounters()
        {
            m_Self = IntPtr.Zero;
        }
        /// <summary>
        /// Overwrites the handle without releasing the previous one or clearing the cached timing
        /// wrappers, so wrappers read earlier still come from the old handle.
        /// </summary>
        public void SetNativePtr(IntPtr self)
        {
            m_Self = self;
        }
        public IntPtr GetNativePtr()
        {
            return m_Self;
        }
        /// <summary>
        /// Runs on the finalizer thread and covers objects whose Dispose was never called.
        /// </summary>
        ~ChatPerformanceCounters()
        {
            Dispose();
        }
        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                // Only this object's handle is released here; the cached ChatPerformanceTime
                // wrappers keep their own handles and are released by their own Dispose or
                // finalizer.
                ChatPerformanceCountersPlugin.ChatPerformanceCounters_Dispose(m_Self);
                // Zeroing the handle makes later Dispose calls, including the finalizer's after an
                // explicit Dispose, skip the native release.
                m_Self = IntPtr.Zero;
            }
        }
    }
}
