using System;

namespace UnityAOT
{
    /// <summary>
    /// Native completion of a call that gives an object; result is 0 on success.
    /// </summary>
    public delegate void ObjectResultCallback(uint result, IntPtr lresult, IntPtr userData);

    /// <summary>
    /// Native completion of a call that gives no object; result is 0 on success.
    /// </summary>
    public delegate void GenericActionCallback(uint result, IntPtr userData);

    public delegate void GenericBoolCallback(bool value, IntPtr userData);

    /// <summary>
    /// Marks a static method that native code calls back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
