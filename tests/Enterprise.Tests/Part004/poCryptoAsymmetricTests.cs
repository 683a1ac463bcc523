using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Fenvovia.Libs.Base.Helpers;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// poCryptoAsymmetric: data sent to the application server, read there with the private key
    /// </summary>
    public class poCryptoAsymmetricTests
    {
        [Fact]
        public void Encrypt2IsReadWithTheMatchingPrivateKey()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
            string pem;
            using (var writer = new StringWriter())
            {
                new PemWriter(writer).WriteObject(pair.Public);
                pem = writer.ToString();
            }
            Assert.StartsWith("-----BEGIN PUBLIC KEY-----", pem);
            string json = "{\"username\":\"demo\",\"salt\":\"" + new poCryptoPasswordGenerator(4, 44).Generate() + "\",\"extras\":\"" + new string('x', 400) + "\"}";

            poCryptoAsymmetricData data = poCryptoAsymmetric.Encrypt2(json, pem);

            byte[] key = Convert.FromBase64String(RsaDecrypt(data.EncryptedPassword, pair.Private));
            byte[] cipher = Convert.FromBase64String(data.EncryptedData);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = cipher.Take(16).ToArray();
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    Assert.Equal(json, Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 16, cipher.Length - 16)));
                }
            }
            Assert.Equal("short text", RsaDecrypt(poCryptoAsymmetric.Encrypt("short text", pem), pair.Private));
        }

        private static string RsaDecrypt(string base64, AsymmetricKeyParameter privateKey)
        {
            var cipher = new Pkcs1Encoding(new RsaEngine());
            cipher.Init(false, privateKey);
            byte[] data = Convert.FromBase64String(base64);
            return Encoding.UTF8.GetString(cipher.ProcessBlock(data, 0, data.Length));
        }
    }
}
