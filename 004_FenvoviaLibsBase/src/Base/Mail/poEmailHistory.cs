/*
 * Records one sent email for history: sender, subject, whether it succeeded, To, Cc and Bcc as
 * single strings, and structured recipient entries. The recipient list is never created here, so
 * it starts null.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poEmailHistory
    {
        public poSendEmailInfo SendEmailInfo { get; set; }
        public string FromEmail { get; set; }
        public string Subject { get; set; }
        public bool Success { get; set; }
        public string ToEmails { get; set; }
        public string CcEmails { get; set; }
        public string BccEmails { get; set; }
        public List<poRecipientInfo> RecipientsInfo { get; set; }
    }
}
