/*
 * Adds IsIn, which reports whether a value equals any of the given arguments under default
 * equality.
 */
using System;
using System.Linq;

namespace Fenvovia.Libs.Base
{
    public static class poGenericExtensions
    {
        public static bool IsIn<T>(this T source, params T[] values)
        {
            return values.Contains(source);
        }
    }
}
