using System;

namespace UnityAOT
{
    /// <summary>
    /// A managed object that stands for one native handle.
    /// </summary>
    public interface IWrappedObject
    {
        void SetNativePtr(IntPtr self);

        IntPtr GetNativePtr();
    }
}
