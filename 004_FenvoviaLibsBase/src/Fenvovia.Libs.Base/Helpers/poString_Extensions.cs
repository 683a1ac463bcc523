/*
 * Doubles each single quote so the text can sit inside a SQL string literal.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    public static class poString_Extensions
    {
        public static string EscapeSqlInjectionChars(this string str)
        {
            return str.Replace("'", "''");
        }
    }
}
