/*
 * Disposable mail sender that tests its connection and sends a poMailBodyInfo within an app
 * context, optionally with an entity ID, returning success and an error text through sError.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Mail;
using System;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoΜailSender : IDisposable
    {
        void TestConnection();
        bool SendEmail(IpoAppContext appContext, poMailBodyInfo mail, out string sError);
        bool SendEmail(IpoAppContext appContext, poMailBodyInfo mail, string entityID, out string sError);
    }
}
