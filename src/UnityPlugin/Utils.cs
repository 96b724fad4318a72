using System;
using System.Runtime.InteropServices;

namespace UnityPlugin
{
    /// <summary>
    /// Helpers that the wrappers use to read native values once and keep them.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Reads the UTF-16 string at the pointer while field is null; a zero pointer leaves null.
        /// </summary>
        public static string MarshalCachedString(ref string field, Func<IntPtr> get)
        {
            if (field == null)
            {
                IntPtr p = get();
                if (p != IntPtr.Zero)
                    field = Marshal.PtrToStringUni(p);
            }
            return field;
        }

        /// <summary>
        /// Native times are FILETIME values: 100-ns ticks since 1601, UTC.
        /// </summary>
        public static DateTime MarshalCachedDateTime(ref DateTime field, Func<ulong> get)
        {
            if (field == default(DateTime))
                field = DateTime.FromFileTimeUtc((long)get());
            return field;
        }

        public static string FormatException(Exception e)
        {
            return e.ToString();
        }
    }

    /// <summary>
    /// The outcome of a session write.
    /// </summary>
    public enum WriteSessionStatus
    {
        Unknown = 0,
        Created,
        Updated,
        Conflict,
        NotFound
    }
}
