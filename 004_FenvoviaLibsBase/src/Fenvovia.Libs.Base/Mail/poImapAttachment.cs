/*
 * Serializable attachment record whose identifier, type, encoding and content are all plain
 * strings.
 */
using System;
using System.Text;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poImapAttachment
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string Encoding { get; set; }
        public string Stream { get; set; }
    }
}
