using System;
using System.Security.Cryptography;
using System.Text;

namespace EvriVex.Helpers.Classic
{
    public static class Encode
    {
        /// <summary>
        /// MD5 hash of the UTF-8 text, as hex digits.
        /// </summary>
        public static string ToMD5(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(value))).Replace("-", string.Empty);
            }
        }
    }
}
