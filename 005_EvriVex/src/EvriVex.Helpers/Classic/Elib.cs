using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace EvriVex.Helpers.Classic
{
    /// <summary>
    /// Encryption of texts kept in a customer's database (OCR results, module licence):
    /// AES with a key derived from the library's pass phrase, a random IV ahead of the cipher text, Base64.
    /// </summary>
    public static class Elib
    {
        private static readonly byte[] key = new Rfc2898DeriveBytes("EvriVex.Helpers.Classic.Elib", Encoding.UTF8.GetBytes("Elib.Salt"), 1000).GetBytes(32);

        public static string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
                }
            }
        }

        /// <summary>
        /// The text that Encrypt gave; an empty string for anything else.
        /// </summary>
        public static string Decrypt(string text)
        {
            try
            {
                byte[] data = Convert.FromBase64String(text);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = key;
                    aes.IV = data.Take(16).ToArray();
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
