using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Config;

namespace Fenvovia.Libs.Base.Config
{
    /// <summary>
    /// Creates the poConfig&lt;T&gt; of a config item type and encrypts / decrypts config files (AES)
    /// </summary>
    public class poConfigFactory
    {
        // encrypted file: signature, then the text as poCrypto encrypts it
        private static readonly byte[] FileSignature = Encoding.ASCII.GetBytes("poCfgAES");
        private const int SaltSize = 16;

        private static readonly poConfigFactory _instance = new poConfigFactory();

        private poConfigFactory()
        {
        }

        public static poConfigFactory Instance
        {
            get
            {
                return _instance;
            }
        }

        public poConfig<T> Create<T>() where T : poConfigItem
        {
            var config = (poConfig<T>)Activator.CreateInstance(typeof(poConfig<T>), true);
            config.ProcessAttribute();
            return config;
        }

        public static bool IsEncryptedFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                var head = new byte[FileSignature.Length];
                return stream.Read(head, 0, head.Length) == head.Length && head.SequenceEqual(FileSignature);
            }
        }

        public static TextReader DecryptFile(string fileName)
        {
            var data = File.ReadAllBytes(fileName);
            return new StringReader(poCrypto.DecryptStringAES(Encoding.ASCII.GetString(data, FileSignature.Length, data.Length - FileSignature.Length)));
        }

        public static void EncryptFile(string fileName, string text)
        {
            using (var stream = File.Create(fileName))
            {
                stream.Write(FileSignature, 0, FileSignature.Length);
                var data = Encoding.ASCII.GetBytes(poCrypto.EncryptStringAES(text));
                stream.Write(data, 0, data.Length);
            }
        }


        internal static string DecryptText(string text, string password)
        {
            return Decrypt(Convert.FromBase64String(text), 0, password);
        }

        private static string Decrypt(byte[] data, int offset, string password)
        {
            var salt = new byte[SaltSize];
            Buffer.BlockCopy(data, offset, salt, 0, SaltSize);
            using (var aes = CreateAes(password, salt))
            {
                var iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(data, offset + SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                int start = offset + SaltSize + iv.Length;
                using (var input = new MemoryStream(data, start, data.Length - start))
                using (var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Aes CreateAes(string password, byte[] salt)
        {
            var aes = Aes.Create();
            using (var key = new Rfc2898DeriveBytes(password, salt, 10000))
            {
                aes.Key = key.GetBytes(32);
            }
            return aes;
        }
    }
}
