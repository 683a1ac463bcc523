/*
 * Turns Unix timestamps in seconds into UTC DateTime values counted from the 1970 epoch, and
 * rounds doubles to a chosen number of decimal places.
 */
using System;
using System.Runtime.CompilerServices;

namespace UnixTime
{
    internal static class UnixTimeConverter
    {
        private static readonly DateTime UnixEpoch;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime FromUnixSeconds(long seconds)
        {
            // Negative seconds give times before 1970, so 86400 yields 2 January 1970 UTC.
            return UnixTimeConverter.UnixEpoch.AddSeconds(seconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RoundToDigits(this double value, int digits = 2)
        {
            // Midpoints round to even by default, so 0.125 becomes 0.12.
            return Math.Round(value, digits);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static UnixTimeConverter()
        {
            // The Utc kind carries through AddSeconds, so every converted value is marked UTC.
            UnixTimeConverter.UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        }
    }
}
