using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.OpenSsl;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Encryption for a server that holds the private key of a PEM "PUBLIC KEY" (RSA, PKCS#1 v1.5 padding, Base64).
    /// Encrypt2 is for texts longer than the key allows: the text is encrypted with AES under a random key, and only that key with RSA.
    /// </summary>
    public static class poCryptoAsymmetric
    {
        /// <summary>
        /// Encrypts for the application server, with the public key in the CryptoKeys folder (PublicKey.pem).
        /// </summary>
        public static string Encrypt(string plain)
        {
            string fileName = poSys.GetDirectoryFileName(poSysDirectoryType.CryptoKeys, "PublicKey.pem");
            if (!File.Exists(fileName))
            {
                throw new poException(poExceptionType.System, "Public key not found: " + fileName);
            }
            return Encrypt(plain, File.ReadAllText(fileName));
        }

        public static string Encrypt(string plain, string pemPublicKey)
        {
            return Convert.ToBase64String(EncryptRSA(Encoding.UTF8.GetBytes(plain ?? string.Empty), pemPublicKey));
        }

        public static poCryptoAsymmetricData Encrypt2(string json, string pemPublicKey)
        {
            byte[] key = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(key);
            }
            string password = Convert.ToBase64String(key);
            return new poCryptoAsymmetricData(Encrypt(password, pemPublicKey), poCrypto.EncryptAES(json, key));
        }

        private static byte[] EncryptRSA(byte[] data, string pemPublicKey)
        {
            AsymmetricKeyParameter key;
            using (StringReader reader = new StringReader(pemPublicKey))
            {
                key = new PemReader(reader).ReadObject() as AsymmetricKeyParameter;
            }
            if ((key == null) || key.IsPrivate)
            {
                throw new poException(poExceptionType.System, "Invalid public key");
            }
            IAsymmetricBlockCipher cipher = new Pkcs1Encoding(new RsaEngine());
            cipher.Init(true, key);
            return cipher.ProcessBlock(data, 0, data.Length);
        }
    }
}
