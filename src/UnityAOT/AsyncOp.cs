using System;
using System.Runtime.InteropServices;

namespace UnityAOT
{
    /// <summary>
    /// One native call in flight. Its handle travels to native code as userData and finds the op
    /// again in the thunk.
    /// </summary>
    public abstract class AsyncOp<T> where T : AsyncOp<T>
    {
        // The HRESULT an op gets when the native call did not start (E_FAIL).
        protected const uint NotStarted = 0x80004005;

        private GCHandle m_Handle;

        public bool IsComplete { get; private set; }

        public bool Success { get; private set; }

        public uint HResult { get; private set; }

        public IntPtr GetHandle()
        {
            if (!m_Handle.IsAllocated)
                m_Handle = GCHandle.Alloc(this);
            return GCHandle.ToIntPtr(m_Handle);
        }

        public static T GetMyObject(IntPtr userData)
        {
            if (userData == IntPtr.Zero)
                return null;
            return (T)GCHandle.FromIntPtr(userData).Target;
        }

        public void FreeHandle()
        {
            if (m_Handle.IsAllocated)
                m_Handle.Free();
        }

        /// <summary>
        /// Takes the native call's answer to whether it started. A call that did not start
        /// completes the op as failed here, since native code will never call back.
        /// </summary>
        public T Validate(bool started)
        {
            if (!started)
            {
                FreeHandle();
                Fail(NotStarted);
            }
            return (T)this;
        }

        protected void SetResult(uint result)
        {
            HResult = result;
            Success = result == 0;
            IsComplete = true;
        }

        protected abstract void Fail(uint result);
    }

    public class GetObjectAsyncOp<T> : AsyncOp<GetObjectAsyncOp<T>> where T : IWrappedObject, new()
    {
        public delegate void GetObjectAsyncCallback(GetObjectAsyncOp<T> op);

        private GetObjectAsyncCallback m_Callback;

        public T Result { get; private set; }

        public GetObjectAsyncOp(GetObjectAsyncCallback callback)
        {
            m_Callback = callback;
        }

        public void Complete(uint result, IntPtr lresult)
        {
            if (result == 0 && lresult != IntPtr.Zero)
            {
                T obj = new T();
                obj.SetNativePtr(lresult);
                Result = obj;
            }
            SetResult(result);
            // An exception thrown by the callback is logged instead of reaching the caller, which
            // may be native code; the thunk then still frees the handle.
            try
            {
                if (m_Callback != null)
                    m_Callback(this);
            }
            catch (Exception e)
            {
                UnityPlugin.MultiplayerLog.LogCallbackException(UnityPlugin.Utils.FormatException(e));
            }
        }

        protected override void Fail(uint result)
        {
            Complete(result, IntPtr.Zero);
        }
    }

    public class ActionAsyncOp : AsyncOp<ActionAsyncOp>
    {
        public delegate void ActionAsyncCallback(ActionAsyncOp op);

        public delegate void OnCallbackException(string message);

        /// <summary>
        /// Held in a static field so that the delegate outlives every native call that holds it.
        /// </summary>
        public static readonly GenericActionCallback GenericActionThunk = new GenericActionCallback(ActionThunk);

        private ActionAsyncCallback m_Callback;
        private OnCallbackException m_OnException;

        public ActionAsyncOp(ActionAsyncCallback callback, OnCallbackException onException)
        {
            m_Callback = callback;
            m_OnException = onException;
        }

        [MonoPInvokeCallback(typeof(GenericActionCallback))]
        private static void ActionThunk(uint result, IntPtr userData)
        {
            var op = GetMyObject(userData);
            if (op != null)
            {
                op.Complete(result);
                op.FreeHandle();
            }
        }

        /// <summary>
        /// An exception thrown by the callback goes to onException instead of the caller, which may
        /// be native code.
        /// </summary>
        public void Complete(uint result)
        {
            SetResult(result);
            try
            {
                if (m_Callback != null)
                    m_Callback(this);
            }
            catch (Exception e)
            {
                if (m_OnException != null)
                    m_OnException(UnityPlugin.Utils.FormatException(e));
            }
        }

        protected override void Fail(uint result)
        {
            Complete(result);
        }
    }
}
