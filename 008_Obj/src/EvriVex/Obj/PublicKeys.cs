/*
 * Exposes a fixed set of PEM-encoded public keys and a matching encrypt method for each, all
 * registered as server-side object methods through attributes. Each EncryptN method fetches its
 * key text from the GetN method with the same suffix and passes it, with the input string, to
 * poCryptoAsymmetric.Encrypt. The class keeps no state, so its methods can be called in any order.
 */
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;

namespace EvriVex.Obj.CryptoKeys
{
    /// <summary>
    /// In every case shown, the name given in each poObjectMethod attribute is the same as the C#
    /// method name.
    /// </summary>
    [poSchemaObject("EvriVex", "PublicKeys")]
    public class PublicKeys
    {
        /// <summary>
        /// The key is chosen only by which Encrypt method is called, not by the input; whatever
        /// string the library call returns is handed back unchanged.
        /// </summary>
        [poObjectMethod("Encrypt4096", poObjectMethodKind.Server, false)]
        public string Encrypt4096(string s)
        {
            return poCryptoAsymmetric.Encrypt(s, Get4096());
        }

        [poObjectMethod("Encrypt2048", poObjectMethodKind.Server, false)]
        public string Encrypt2048(string s)
        {
            return poCryptoAsymmetric.Encrypt(s, Get2048());
        }

        [poObjectMethod("Encrypt1024", poObjectMethodKind.Server, false)]
        public string Encrypt1024(string s)
        {
            return poCryptoAsymmetric.Encrypt(s, Get1024());
        }

        [poObjectMethod("Encrypt512", poObjectMethodKind.Server, false)]
        public string Encrypt512(string s)
        {
            return poCryptoAsymmetric.Encrypt(s, Get512());
        }

        /// <summary>
        /// A verbatim literal keeps the header, body lines and footer on separate lines, as the PEM
        /// layout expects; the key changes only by editing this text.
        /// </summary>
        [poObjectMethod("Get4096", poObjectMethodKind.Server, false)]
        public string Get4096()
        {
            return @"-----BEGIN PUBLIC KEY-----
MIICITANBgkqhkiG9w0BAQEFAAOCAg4AMIICCQKCAgB7aFq8IiLxVJvuZP80IXBy
uqD2vQcl95j+wz+iFBFcV7J/oi5l6C4PGKBojFYXBhNv0m8usGptcjpCE/c5W2D3
PygJyQm8IudfSQYlNMK4t3f3ZnoEEWWDwlJ3/2M1snBgvMWCyO76k+OQvWrzs9vU
LJVwX4W0jMoA3w4szn8fM84LN5ccTWlq2KqIoTxylC3+2FY+KPHjMqs0z/NYHjos
f8hDlCYOOQzkbXdV5dsxqmblFVLdqF97QkUUGlmeh8c1kpZDPcZ6d4fIelfrRT1a
MY267kxPg6iND3xfsXVLUy/Z37H7nFH45BNzCwQ1doaZA7WuqW4EZdCfLR+e803+
ZKSJR8Ir/RaKfLQD+GuSCuYjJaypVruHssu0s0TTgUhsq26ZuHikXN2iGPaY6SVH
RwZWcb1dbt7wv98Op1LhvoAfoHp4GbGhunIuBPM/UWJn71oabnaksDPHRkIdtLTq
LCWJUlXiFkp7mCNDTFjbf1sgwKS3PhoKN2It4/PTrkcCXewVyk257cq7Ek1cCHiZ
S03sboZlW9aXBtH60OAMz4rm/h66bJpEefEyM3bNx1yjeaZNbQHaVhn4ObKJwCXp
iM/Pu2IqimJDNXXtvM5mxBh6wUNgeVPTp2sFhiqFYO4bEg2F70GeoeOFnzdd1P8r
0+dZjARTNzWC08hbghvnzwIDAQAB
-----END PUBLIC KEY-----";
        }

        /// <summary>
        /// Supplies the key that Encrypt2048 uses.
        /// </summary>
        [poObjectMethod("Get2048", poObjectMethodKind.Server, false)]
        public string Get2048()
        {
            return @"-----BEGIN PUBLIC KEY-----
MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAizLFz+pl4OH5bNuApyqP
x3xO/Gf8LpZQaH+nPxpI0lc1LqrB8sqTYxWPdvEy4qiBCX58vZKgPs019aow6C+c
skjZiEHljWpdwjGvO6TzAmYW6C/8/M25L9zGIaaiR0p75XGvUM2WopX529emhwcL
sAg55rl0A0WRH6eZ3uurk57sz00kbGYOVbwmXIVr2qsXjPen6tcsjN+ROk6OCqi7
0no2AE3k9ToEd8t0NC6hcsPb42Xa00wzsJ+gzDmbBbJIxNp0etU26PryWtM1WTla
P/Tkaw1Wqz4YHYjugmtDm+UpM2LE5zBRMdF3uSTQP8DAuPRghRar65BV2mhLQXgm
cQIDAQAB
-----END PUBLIC KEY-----";
        }

        /// <summary>
        /// Supplies the key that Encrypt1024 uses.
        /// </summary>
        [poObjectMethod("Get1024", poObjectMethodKind.Server, false)]
        public string Get1024()
        {
            return @"-----BEGIN PUBLIC KEY-----
MIGeMA0GCSqGSIb3DQEBAQUAA4GMADCBiAKBgGA1DTXjpv/VMRU2eDY7av/YSBQ2
183IsExJUljihYidVEi3vphukGZADYhieQYtRGbz3ihAllGUS4nD5/bCD6a/lrgg
m+WvVfnCHmQF7vixUrZTTg0FuTWvInV5GntES/NyPV6nsd1Mz6X+xw2X3HBIApxH
/bd2vtdohNdPsH4TAgMBAAE=
-----END PUBLIC KEY-----";
        }

        /// <summary>
        /// Supplies the key that Encrypt512 uses.
        /// </summary>
        [poObjectMethod("Get512", poObjectMethodKind.Server, false)]
        public string Get512()
        {
            return @"-----BEGIN PUBLIC KEY-----
MFwwDQYJKoZIhvcNAQEBBQADSwAwSAJBAKh5DnDTBsSJPP3y94//8HvK5N3fqnK4
whYMzRoflKiAfNdyA2VqunTZYcwbnyiZBlVpT4pIpzSsmWbdJg4LNVcCAwEAAQ==
-----END PUBLIC KEY-----";
        }
    }
}
