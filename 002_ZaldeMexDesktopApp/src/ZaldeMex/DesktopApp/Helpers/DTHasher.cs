/*
 * Computes a file's SHA-256 digest as an uppercase hex string with no separators; a read or hash
 * failure is logged and rethrown, so callers never get an empty result.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace ZaldeMex.DesktopApp.Helpers
{
    public sealed class DTHasher
    {
        private DTHasher()
        {
        }

        private static FileStream OpenReadShared(string path)
        {
            // FileShare.ReadWrite lets the file be hashed while another handle still has it open
            // for writing.
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        public static string GetSHA256Hash(string pathName)
        {
            var hash = "";
            FileStream stream = null;
            var sha = new SHA256CryptoServiceProvider();
            try
            {
                stream = OpenReadShared(pathName);
                var bytes = sha.ComputeHash(stream);
                stream.Close();
                // BitConverter gives pairs such as "0A-FF", so removing the dashes leaves 64 hex
                // characters for the 32-byte digest.
                hash = BitConverter.ToString(bytes).Replace("-", "");
            }
            catch (Exception e)
            {
                Logging.Log(e);
                throw;
            }

            return hash;
        }
	}
}
