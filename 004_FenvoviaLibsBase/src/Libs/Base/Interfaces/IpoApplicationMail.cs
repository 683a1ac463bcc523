/*
 * Mail hooks whose context arrives through IpoAppContextInit.Init. They choose one recipient by
 * role and address, list recipients by role, and react after an email is sent, receiving the sent
 * body info and a dictionary of named arguments.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Mail;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Interfaces
{
    /// <summary>
    /// Interface da Application de Mail.
    /// </summary>
    public interface IpoApplicationMail : IpoAppContextInit
    {
        poRecipientInfo SelectRecipient(poRecipientRole recType, string sEmail);
        List<poRecipientInfo> SelectRecipients(poRecipientRole recType);
        void AfterSendEmail(poMailBodySentInfo email, Dictionary<string, object> args);
    }
}
