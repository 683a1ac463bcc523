/*
 * Contract for an outgoing mail client. SetParameters stores host, port, SSL, authentication,
 * platform, pickup directory, sender address, version and domain; recipients and attachments are
 * gathered into the list properties through Add and Clear calls; and a Send overload delivers a
 * message and returns a poEmailResult. Recipients come in two parallel forms: plain address
 * strings in To, CC and Bcc, and poRecipientInfo records in the Info lists, each form with its own
 * Add and Clear methods. MailResultEvent also delivers results, as poMailEventArgs.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Helpers;
using System.Net.Mail;
using Fenvovia.Libs.Base.Mail;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoSendMailClient
    {
        #region Events
        event EventHandler<poMailEventArgs> MailResultEvent;
        #endregion

        #region Variables
        bool _WindowsAuthenticate { get; set; }

        string _Host { get; set; }
        string _Domain { get; set; }
        int _Port { get; set; }
        int _Version { get; set; }
        string _UserName { get; set; }
        string _Password { get; set; }
        bool _UseSSL { get; set; }
        bool _SynchronousCall { get; set; }
        int _Platform { get; set; }

        bool _UsePickupDirectory { get; set; }
        string _PickupDirectory { get; set; }

        string _EmailFrom { get; set; }
        List<string> To { get; set; }
        List<string> CC { get; set; }
        List<string> Bcc { get; set; }
        List<string> Attachments { get; set; }

        bool SynchronousCall { get; set; }
        poSendEmailInfo SendEmailInfo { get; set; }
        List<poRecipientInfo> ToInfo { get; set; }
        List<poRecipientInfo> CCInfo { get; set; }
        List<poRecipientInfo> BccInfo { get; set; }
        bool IsPersonal { get; set; }
        #endregion

        void AddTo(string address);
        void AddCC(string address);
        void AddBcc(string address);

        void AddToInfo(poRecipientInfo recip);
        void AddCCInfo(poRecipientInfo recip);
        void AddBccInfo(poRecipientInfo recip);

        void ClearTo();
        void ClearBcc();
        void ClearCc();


        void ClearToInfo();
        void ClearBccInfo();
        void ClearCcInfo();

        void AddAttachment(string address);
        /// <summary>
        /// The Send overloads differ in how recipients arrive: one address string, a list of
        /// addresses, a list of string pairs, poRecipientInfo records together with addresses, or a
        /// single poSendEmailArgs bundle. Only the first overload takes no body format.
        /// </summary>
        poEmailResult Send(string to, string subject, string body,
            List<poEmailBodyImageAttachementInfo> emailBodyImageAttachements, poSendEmailInfo sendEmailInfo);

        poEmailResult Send(string to, string subject, string body, poMailBodyFormat bodyFormat,
            List<poEmailBodyImageAttachementInfo> emailBodyImageAttachements, poSendEmailInfo sendEmailInfo);

        poEmailResult Send(List<string> recipients, string subject, string body,
            poMailBodyFormat bodyFormat, List<poEmailBodyImageAttachementInfo> emailBodyImageAttachements, poSendEmailInfo sendEmailInfo);

        poEmailResult Send(List<Tuple<string, string>> recipients, string subject, string body,
            poMailBodyFormat bodyFormat,
            List<poEmailBodyImageAttachementInfo> emailBodyImageAttachements, poSendEmailInfo sendEmailInfo);

        poEmailResult Send(List<poRecipientInfo> recipientsInfo, List<string> recipients, string subject,
            string body,
            poMailBodyFormat bodyFormat, List<poEmailBodyImageAttachementInfo> emailBodyImageAttachements, poSendEmailInfo sendEmailInfo);

        poEmailResult Send(poSendEmailArgs emailArgs);

        /// <summary>
        /// SetParameters takes no user name or password; within this contract those are set only
        /// through the _UserName and _Password properties.
        /// </summary>
        void SetParameters(string host, int port, bool useSSL, bool synchronousCall, bool windowsAuthenticate,
            int platform, bool usePickupDirectory, string pickupDirectory, string emailFrom, int version, string domain);
    }

}
