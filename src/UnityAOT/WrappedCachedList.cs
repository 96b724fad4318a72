/*
 * Base class for native-backed lists. Subclasses supply the count, element creation and release,
 * and the base caches the results. The first index allocates arrays of Length slots, and each slot
 * is built once by CreateIthElement.
 */
using System;

namespace UnityAOT
{
    /// <summary>
    /// A read-only list over a native list handle. The length is read once, and each element is
    /// made once, on first use, and then given again.
    /// </summary>
    public abstract class WrappedCachedList<T> : IWrappedObject, IDisposable
    {
        protected IntPtr m_Self;
        /// <summary>
        /// -1 marks the count as not yet read; SetupLength must set Length to a value of zero or
        /// more, or it runs again on every read.
        /// </summary>
        private long m_Length = -1;
        private T[] m_Elements;
        private bool[] m_Made;

        public WrappedCachedList(IntPtr self)
        {
            SetNativePtr(self);
        }

        public WrappedCachedList()
        {
            m_Self = IntPtr.Zero;
        }

        public long Length
        {
            get
            {
                if (m_Length < 0)
                    SetupLength();
                return m_Length;
            }
            protected set { m_Length = value; }
        }

        public T this[int i]
        {
            get
            {
                if (m_Elements == null)
                {
                    m_Elements = new T[Length];
                    m_Made = new bool[Length];
                }
                // The separate flag array lets null or default elements count as made, so a null
                // string from a zero pointer is not fetched again. An index outside 0..Length−1
                // throws here, before any native call.
                if (!m_Made[i])
                {
                    m_Elements[i] = CreateIthElement(i);
                    m_Made[i] = true;
                }
                return m_Elements[i];
            }
        }

        public void SetNativePtr(IntPtr self)
        {
            m_Self = self;
        }

        public IntPtr GetNativePtr()
        {
            return m_Self;
        }

        ~WrappedCachedList()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (m_Self != IntPtr.Zero)
            {
                DisposeChild();
                m_Self = IntPtr.Zero;
            }
        }

        protected abstract T CreateIthElement(int i);

        protected abstract void SetupLength();

        protected abstract void DisposeChild();
    }
}
