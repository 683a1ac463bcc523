/*
 * Bundles the inputs for sending one email: sender info, recipients as structured entries or plain
 * strings, subject, body with its format and inline images, and flags choosing which recipient
 * fields go into history. It is a serializable data carrier with no behavior, and none of its
 * lists are created, so each starts null.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poSendEmailArgs
    {
        public string Domain { get; set; }
        public string Name { get; set; }
        public poSendEmailInfo SendEmailInfo { get; set; }
        public List<poRecipientInfo> RecipientsInfo { get; set; }
        public List<string> Recipients { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public poMailBodyFormat BodyFormat { get; set; }
        public List<poEmailBodyImageAttachementInfo> EmailBodyImageAttachements { get; set; }
        public string MethodnameSaveEmailHistory { get; set; }
        public string To { get; set; }
        public List<Tuple<string, string>> CRMRecipients { get; set; }
        public bool HistoryCC { get; set; }
        public bool HistoryBCc { get; set; }
        public bool HistoryTo { get; set; }
    }
}
