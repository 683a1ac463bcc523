using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// AES encryption of texts the program keeps (passwords in settings files, cookies, token caches):
    /// the installation's own random key (CryptoKeys folder, made on first use), a random IV ahead of the cipher text, Base64.
    /// </summary>
    public static class poCrypto
    {
        private static readonly byte[] aesKey = InstallationKey();

        private static byte[] InstallationKey()
        {
            string fileName = Path.Combine(poSys.GetDirectoryAndCreate(poSysDirectoryType.CryptoKeys), "poCrypto.key");
            if (!File.Exists(fileName))
            {
                byte[] key = new byte[32];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(key);
                }
                File.WriteAllBytes(fileName, key);
            }
            return File.ReadAllBytes(fileName);
        }

        public static string EncryptStringAES(string plainText)
        {
            return EncryptAES(plainText, aesKey);
        }

        /// <summary>
        /// The text that EncryptStringAES gave; throws FormatException for a text that is not one.
        /// </summary>
        public static string DecryptStringAES(string cipherText)
        {
            return DecryptAES(cipherText, aesKey);
        }

        public static string EncryptAES(string plainText, byte[] key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                    return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
                }
            }
        }

        public static string DecryptAES(string cipherText, byte[] key)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            if ((data.Length < 32) || (data.Length % 16 != 0))
            {
                throw new FormatException("The text is not an encrypted string.");
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = data.Take(16).ToArray();
                try
                {
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                    }
                }
                catch (CryptographicException ex)
                {
                    throw new FormatException("The text is not an encrypted string.", ex);
                }
            }
        }
    }
}
