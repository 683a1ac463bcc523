using System;
using System.Security.Cryptography;
using System.Text;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Random passwords (and salts) of letters and digits, of a random length between the given bounds.
    /// </summary>
    public class poCryptoPasswordGenerator
    {
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        private readonly int minLength;
        private readonly int maxLength;

        public poCryptoPasswordGenerator(int minLength, int maxLength)
        {
            this.minLength = minLength;
            this.maxLength = maxLength;
        }

        public string Generate()
        {
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                int length = minLength + Next(rng, maxLength - minLength + 1);
                StringBuilder sb = new StringBuilder(length);
                for (int i = 0; i < length; i++)
                {
                    sb.Append(Chars[Next(rng, Chars.Length)]);
                }
                return sb.ToString();
            }
        }

        private static int Next(RandomNumberGenerator rng, int count)
        {
            byte[] b = new byte[4];
            rng.GetBytes(b);
            return (int)(BitConverter.ToUInt32(b, 0) % (uint)count);
        }
    }
}
