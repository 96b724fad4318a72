using System;
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer.Tests
{
    /// <summary>
    /// What a game does with the plugins it calls directly: a callback of its own for each call,
    /// and the strings and handles that come back.
    /// </summary>
    static class Native
    {
        public sealed class Outcome
        {
            public bool Started;
            public int Calls;
            public uint Result;
            public IntPtr Handle;
        }

        public static string Text(IntPtr p)
        {
            return Marshal.PtrToStringUni(p);
        }

        public static Outcome Object(Func<ObjectResultCallback, bool> start)
        {
            var outcome = new Outcome();
            ObjectResultCallback callback = (result, lresult, userData) => { outcome.Calls++; outcome.Result = result; outcome.Handle = lresult; };
            outcome.Started = start(callback);
            GC.KeepAlive(callback);
            return outcome;
        }

        public static Outcome Action(Func<GenericActionCallback, bool> start)
        {
            var outcome = new Outcome();
            GenericActionCallback callback = (result, userData) => { outcome.Calls++; outcome.Result = result; };
            outcome.Started = start(callback);
            GC.KeepAlive(callback);
            return outcome;
        }

        // Disposes each wrapper and checks that its handle is zeroed, so that a second Dispose or
        // the finalizer does not release it again.
        public static void Released(params IWrappedObject[] wrappers)
        {
            foreach (var wrapper in wrappers)
            {
                ((IDisposable)wrapper).Dispose();
                Xunit.Assert.Equal(IntPtr.Zero, wrapper.GetNativePtr());
            }
        }
    }
}
