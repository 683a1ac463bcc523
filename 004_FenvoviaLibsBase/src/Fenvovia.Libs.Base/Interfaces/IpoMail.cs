/*
 * Entry point for mail: it holds one set of credentials; hands out IMAP, ActiveSync and sending
 * clients; creates or tests a reader and a sender from a poEmailCredential; merges a signature
 * into HTML; and adjusts the inline attachments of a mail body. It carries poServiceObjectClient
 * and poServiceObjectServer attributes that give the same type name.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using System.Net.Mail;
using S22.Imap;
using Fenvovia.Libs.Base.Mail;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", "Fenvovia.Libs.Mail", "Fenvovia.Libs.Mail.Mail.poMailClient")]
    [poServiceObjectServer("Fenvovia", "Fenvovia.Libs.Mail", "Fenvovia.Libs.Mail.Mail.poMailClient")]
    public interface IpoMail
    {
        void SetCredentials(string email, string password, string username, string domain, bool decriptedPass);
        void SetCredentials(string email, string password, string username, string domain);
        string GetEmail();
        string GetPassword();
        string GetUsername();
        string GetDomain();
        IpoImapMailClient GetImapMailClient();
        IpoActiveSyncMailClient GetActiveSyncMailClient();
        IpoSendMailClient GetSendMailClient();
        /// <summary>
        /// CreateClient and CreateSender return disposable objects, so the caller owns each one and
        /// must dispose it.
        /// </summary>
        IpoΜailClient CreateClient(poEmailCredential credentials);
        void TestClientConnection(poEmailCredential credentials);
        IpoΜailSender CreateSender(poEmailCredential credentials);
        void TestSenderConnection(poEmailCredential credentials);
        string GetHtmlWithSignature(string htmlText, string signatureHtmlText);
        void FixMailInlineAttachments(poMailBodyInfo mailBodyInfo);
    }
}
