/*
 * Static-only conversion helper whose private constructor blocks instances; ToInt16 returns the
 * caller's fallback when poSys.IsNull reports the value as null, and otherwise uses
 * Convert.ToInt16.
 */
using System;

namespace Fenvovia.Libs.Base
{
    public class poConvert
    {
        private poConvert()
        {
        }

        public static Int16 ToInt16(object value, Int16 nullValue)
        {
            if (poSys.IsNull(value))
                return nullValue;
            return Convert.ToInt16(value);
        }
    }
}
