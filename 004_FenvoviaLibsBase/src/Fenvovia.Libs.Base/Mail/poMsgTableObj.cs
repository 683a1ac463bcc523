/*
 * Serializable message record: To, CC and BCC lists, text fields, body encoding, raw bytes and an
 * optional date.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poMsgTableObj
    {
        /// <summary>
        /// With no constructor, CC, BCC and To start null and must be assigned before addresses are
        /// added.
        /// </summary>
        public List<string> CC { get; set; }
        public List<string> BCC { get; set; }
        public List<string> To { get; set; }

        public string Preview { get; set; }
        public string From { get; set; }
        public string Body { get; set; }
        public string Subject { get; set; }

        public System.Text.Encoding BodyEncoding { get; set; }

        public Byte[] ByteArr { get; set; }
        public Nullable<DateTime> Date { get; set; }
    }
}
