/*
 * Carries one campaign email's sender, To, Cc and Bcc each flattened into one string, subject, and
 * an integer success value.
 */
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Mail
{
    public class poSendEmailCampaignInfo
    {
        public string EmailFrom { get; set; }
        public string FlatEmailTo { get; set; }
        public string FlatEmailCc { get; set; }
        public string FlatEmailBcc { get; set; }
        public string Subject { get; set; }
        public int Success { get; set; }
    }
}
