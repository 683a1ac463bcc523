using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The login screen (the main window's DXfLogin) over UserManager and the application server's membership.
    [Collection("Part002")]
    public class LoginTests : ProgramTest
    {
        [Fact]
        public void The_login_screen_tells_why_a_login_failed()
        {
            var app = AppHelper.Application;
            app.GenerateInstallationFile();  // as the start does
            var login = app.MainForm.FLogin;
            var error = (Control)typeof(DXfLogin).GetField("lblLoginError", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login);
            var signIn = Server.Answers["SecureLogin2"];
            var cases = new List<Tuple<Action, string>>()
            {
                Tuple.Create<Action, string>(() => Server.Answers["SecureLogin2"] = a => throw new Exception("902 wrong password"), "Το όνομα χρήστη ή ο κωδικός σας είναι λάθος!"),
                Tuple.Create<Action, string>(() => Server.Answers["SecureLogin2"] = a => throw new Exception("500 fault"), "Δεν ήταν δυνατή η σύνδεση. Παρακαλώ δοκιμάστε ξανά αργότερα."),
                Tuple.Create<Action, string>(() => { Server.Answers["SecureLogin2"] = signIn; Details.acTermsAccepted = 0; }, "Πρέπει να αποδεχτείτε τους όρους χρήσης στο ZaldeMex Online."),
                Tuple.Create<Action, string>(() => { Details.acTermsAccepted = 1; Details.acForcePasswordChange = 2; }, "Πρέπει να αλλάξετε τον κωδικό σας στο ZaldeMex Online."),
                Tuple.Create<Action, string>(() => { Details.acForcePasswordChange = 0; Server.Answers["ecAccountData_CheckExpiredUser"] = a => false; }, "Η συνδρομή του χρήστη " + User + " δεν είναι ενεργή!"),
                Tuple.Create<Action, string>(() => Server.Answers["ecAccountData_CheckExpiredUser"] = a => true, ""),
            };
            var connections = app.Importer.Connections;
            foreach (var attempt in cases)
            {
                attempt.Item1();
                login.SetUsername(User);
                login.SetPassword("secret");
                Call(login, "btnLogin_Click", null, EventArgs.Empty);
                Assert.Equal(attempt.Item2, error.Text);
            }

            // signed in: the credentials are kept for the next start, and the sync session starts
            Assert.True(AppHelper.AppContext.GetMembership.Member().IsLoggedIn);
            Assert.Equal(User, app.GetCredential("username"));
            WaitFor(() => app.Importer.Connections != connections);
        }
    }
}
