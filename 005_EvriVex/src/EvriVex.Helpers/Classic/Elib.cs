using System;
using System.Security.Cryptography;
using System.Text;
using Fenvovia.Libs.Base.Helpers;

namespace EvriVex.Helpers.Classic
{
    /// <summary>
    /// Encryption of texts kept in a customer's database (OCR results, module licence):
    /// poCrypto's AES with a key derived from this library's own pass phrase.
    /// </summary>
    public static class Elib
    {
        private static readonly byte[] key = new Rfc2898DeriveBytes("EvriVex.Helpers.Classic.Elib", Encoding.UTF8.GetBytes("Elib.Salt"), 1000).GetBytes(32);

        public static string Encrypt(string text)
        {
            return poCrypto.EncryptAES(text, key);
        }

        /// <summary>
        /// The text that Encrypt gave; an empty string for anything else.
        /// </summary>
        public static string Decrypt(string text)
        {
            try
            {
                return poCrypto.DecryptAES(text, key);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
