using System;
using System.IO;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// poCrypto: passwords kept in settings files, cookies, token caches
    /// </summary>
    public class poCryptoTests
    {
        [Fact]
        public void AesRoundTripsAndThrowsOnPlainText()
        {
            string encrypted = poCrypto.EncryptStringAES("pässwörd 1");

            Assert.NotEqual("pässwörd 1", encrypted);
            Assert.NotEqual(encrypted, poCrypto.EncryptStringAES("pässwörd 1"));
            Assert.Equal("pässwörd 1", poCrypto.DecryptStringAES(encrypted));
            // with the installation's own key, not one that ships in the library
            Assert.Equal("pässwörd 1", poCrypto.DecryptAES(encrypted, File.ReadAllBytes(poSys.GetDirectoryFileName(poSysDirectoryType.CryptoKeys, "poCrypto.key"))));

            // a password stored before encryption was used: the callers catch this and keep the text
            Assert.Throws<FormatException>(() => poCrypto.DecryptStringAES("secret password"));
            Assert.Throws<FormatException>(() => poCrypto.DecryptStringAES("abcdefgh"));
        }
    }
}
