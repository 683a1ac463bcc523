/*
 * Carries a mail account's sign-in details, receive and send server settings, call flags,
 * pickup-directory settings and domain and object codes as public auto-properties with no
 * validation. Unlike poEmailCredential it has no Serializable attribute.
 */
namespace Fenvovia.Libs.Base.Mail
{
    public class poMailCredential
    {
        public string email { get; set; }

        public string userName { get; set; }

        public string emailDomain { get; set; }

        public string password { get; set; }

        public string currentEmailHost { get; set; }

        public int currentEmailPort { get; set; }

        /// <summary>
        /// A plain int, so an unset version reads as 0 rather than null.
        /// </summary>
        public int Version { get; set; }

        public bool currentEmailSslAuthenticType { get; set; }

        public string sendHost { get; set; }

        public int sendPort { get; set; }

        public bool sendUseSSL { get; set; }

        public bool synchronousCall { get; set; }

        public bool windowsAuthenticate { get; set; }

        public int platform { get; set; }

        /// <summary>
        /// Defaults to false when unset, and nothing here ties it to pickupDirectory.
        /// </summary>
        public bool usePickupDirectory { get; set; }

        public string pickupDirectory { get; set; }

        public string emailFrom { get; set; }

        public short domain { get; set; }

        public short objectType { get; set; }

        public string domainName { get; set; }

        /// <summary>
        /// 操作函数名称
        /// </summary>
        public string functionName { get; set; }
    }
}
