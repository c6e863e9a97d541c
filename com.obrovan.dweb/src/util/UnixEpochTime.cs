/*
 * Extension methods that convert both ways between DateTime and whole seconds.
 */
using System;

namespace com.obrovan.dweb.util
{
    /// <summary>Unix epoch time: whole seconds since 1970-01-01 UTC.</summary>
    public static class UnixEpochTime
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long ToUnixEpochTime(this DateTime time)
        {
            // Converts to UTC first, treating an unspecified kind as local; the cast cuts toward
            // zero, so 1.9 s gives 1 and -0.5 s gives 0.
            return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static DateTime ConvertUnixEpochTimeToDateTime(this long seconds)
        {
            // The result has Kind Utc, carried over from Epoch.
            return Epoch.AddSeconds(seconds);
        }
    }
}
