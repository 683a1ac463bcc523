/*
 * Holds one mailbox's sign-in, receive-server and send-server settings as plain auto-properties
 * with no logic. The Serializable attribute lets .NET serialization formatters write out whole
 * instances.
 */
namespace Fenvovia.Libs.Base.Mail
{
    using System;

    [Serializable]
    public class poEmailCredential
    {
        public int Platform { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string EmailDomain { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays null instead of reading as zero.
        /// </summary>
        public short? ExchangeVersion { get; set; }

        public string ReceiveHost { get; set; }

        public int ReceivePort { get; set; }

        public bool ReceiveUseSsl { get; set; }

        public string SendHost { get; set; }

        public int SendPort { get; set; }

        public bool SendUseSSL { get; set; }

        public string Email { get; set; }

        public string EmailDisplayName { get; set; }

        public string SavePath { get; set; }
    }
}
