/*
 * Uppercases a string with the current culture, then replaces each accented Greek capital vowel
 * with its unaccented form; null or empty input comes back unchanged.
 */
using System;

namespace Fenvovia.Libs.Base
{
    public static class poStringExtensions
    {
        public static string ToUpperWithoutAccents(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Uppercasing first turns lowercase accented letters into the accented capitals
            // replaced below, so both cases end up unaccented.
            value = value.ToUpper();
            value = value.Replace('Ά', 'Α');
            value = value.Replace('Έ', 'Ε');
            value = value.Replace('Ή', 'Η');
            value = value.Replace('Ί', 'Ι');
            value = value.Replace('Ό', 'Ο');
            value = value.Replace('Ύ', 'Υ');
            value = value.Replace('Ώ', 'Ω');
            return value;
        }
    }
}
