/*
 * Manages one user's login session for the desktop app. The constructor restores the saved
 * username and password from the application's credential store (the password through
 * poCrypto.DecryptStringAES) and schedules a membership reload job. LoginUserBase checks
 * credentials against the membership service, then rejects guests, users without accepted terms,
 * forced password changes and expired subscriptions, in that order. On success it saves the
 * credentials (the password through EncryptStringAES) and raises SuccessfulLogin, whose handler
 * loads the Loading form, reconfigures the tray and starts a sync session. LogoutUser reverses
 * this by stopping sync, logging out of membership and clearing the credentials and local storage.
 */
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;
using Fenvovia.Libs.Base.Helpers;
using EvriVex.ModelObjects;
using System;
using System.Windows.Forms;

namespace ZaldeMex.DesktopApp.Classes
{
    public class UserManager
    {
        /// <summary>
        /// Empty string when nothing was stored. Set again only after a fully successful
        /// LoginUserBase, and emptied by LogoutUser.
        /// </summary>
        string m_sUserName;
        /// <summary>
        /// Plain-text password held in memory. LoginUser2 clears it after a rejected attempt and
        /// LogoutUser clears it on logout, so later logins with the remembered credentials return
        /// Fail at once.
        /// </summary>
        string m_sPassword;
        private string sClientApI;
        /// <summary>
        /// Captured in LoginUserBase only after the membership login succeeds. CurrentUserID reads
        /// it.
        /// </summary>
        private EvriVex.ModelObjects.UserDetails m_oUserDetails;

        /// <summary>
        /// Passed as the event argument when SuccessfulLogin is raised. Nothing in this class
        /// assigns it, so handlers receive null.
        /// </summary>
        public EventArgs e = null;
        public delegate void SuccessfulLoginHandler(UserManager userManager, EventArgs e);

        //Occurs when [Login Succeded].
        public event SuccessfulLoginHandler SuccessfulLogin;

        /// <summary>
        /// The numeric values are not in declaration order. Fail is 0, so default(LoginState) is
        /// Fail.
        /// </summary>
        public enum LoginState
        {
            Fail = 0,
            FailSubscription = 10,
            Success = 1,
            ForcePasswordChange = 2,
            ShowTerms = 13,
        }

        /// <summary>
        /// Gets the Username of the logged in person.
        /// </summary>
        /// <value>The Username.</value>
        internal string Username
        {
            get { return m_sUserName; }
        }

        /// <summary>
        /// Queries the membership service on every read instead of caching a flag. Exceptions are
        /// logged and rethrown, so callers of IsLoggedIn, IsUserLoggedIn and Authenticate see the
        /// failure.
        /// </summary>
        internal bool IsLoggedin
        {
            get
            {
                try
                {
                    return AppHelper.AppContext.GetMembership.Member().IsLoggedIn;
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                    throw;
                }
            }
        }

        internal bool IsLoggedIn()
        {
            return IsLoggedin;
        }

        internal bool IsUserLoggedIn()
        {
            return IsLoggedin;
        }

        internal bool Authenticate()
        {
            return IsLoggedin;
        }

        internal string CurrentUserID
        {
            get
            {
                // Returns null until a LoginUserBase call has reached the step that captures the
                // member details.
                if (m_oUserDetails != null)
                {
                    return m_oUserDetails.poUserID;
                }
                return null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserManager" /> class.
        /// </summary>
        public UserManager()
        {
            // Any exception during setup is logged and swallowed, so the instance can exist with
            // its fields unset, no reload job and no SuccessfulLogin handler.
            try
            {
                string sUserName = AppHelper.Application.GetCredential("username");
                if (!string.IsNullOrEmpty(sUserName))
                {
                    m_sUserName = sUserName.ToString();
                }
                else
                {
                    m_sUserName = "";
                }

                string sPassword = AppHelper.Application.GetCredential("password");

                // An empty or missing stored password leaves m_sPassword empty, which makes
                // LoginUser and LoginUserBase return Fail without contacting the server.
                if (!string.IsNullOrEmpty(sPassword))
                {
                    m_sPassword = poCrypto.DecryptStringAES(sPassword);
                }
                else
                {
                    m_sPassword = "";
                }

                // Schedules the reload job whose callback is Reload, which refreshes the
                // membership data.
                AppHelper.Application.StartJob("reload", Consts.jobReloadMembership, Reload, AppHelper.Application.MainForm, false);

                // Subscribed here so that every successful LoginUserBase starts the loading UI and
                // the sync session.
                this.SuccessfulLogin += UserManager_SuccessfulLogin;
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Handles the SuccessfulLogin event of the userManager control.
        /// </summary>
        /// <param name="userManager">The user manager.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void UserManager_SuccessfulLogin(UserManager userManager, EventArgs e)
        {
            // The form change is routed through SafeInvoke on the main form. The tray and sync
            // calls run directly on whichever thread raised the event.
            AppHelper.Application.MainForm.SafeInvoke(x => x.LoadForm(AppHelper.UI_ChildForms.Loading, false, true));
            AppHelper.Application.SystemTray.ConfigureContainer();
            AppHelper.Application.SyncManager.StartSession();
        }

        /// <summary>
        /// Logins the user with last credentials.
        /// </summary>
        /// <returns>The resulting login state.</returns>
        internal LoginState LoginUser()
        {
            // Applies the same checks as LoginUserBase but never calls LogoutUser on a rejection.
            // It also does not capture details, save credentials, raise SuccessfulLogin or set a
            // login error.
            if (!String.IsNullOrEmpty(m_sUserName) && !String.IsNullOrEmpty(m_sPassword))
            {
                try
                {
                    Logging.Log(string.Format("Attempt to Login as {0}", Username));

                    if (AppHelper.AppContext.GetMembership.Login(Username, m_sPassword, AppHelper.Application.PublicKey))
                    {
                        // The guest check runs only after Login returned true, so a guest session
                        // is reported as Fail.
                        if (AppHelper.AppContext.GetMembership.Member().IsGuest)
                        {
                            return LoginState.Fail;
                        }

                        //Check if user has acceptet terms else Show terms form
                        if (!AppHelper.AppContext.GetMembership.Member().HasAcceptedTerms)
                        {
                            return LoginState.ShowTerms;
                        }

                        //Check if the user needs an update on the password, acForcePasswordChange
                        if ((AppHelper.AppContext.GetMembership.Member().Details.acForcePasswordChange == 1) || (AppHelper.AppContext.GetMembership.Member().Details.acForcePasswordChange == 2))
                        {
                            return LoginState.ForcePasswordChange;
                        }

                        Logging.Log(string.Format("Succesfully Loggedin as {0}", Username));

                        // The subscription check runs after the success log line, so the log can
                        // record a successful login while FailSubscription is returned.
                        if (!CheckExpiredUser())
                        {
                            return LoginState.FailSubscription;
                        }

                        Logging.Ping("Login", "");

                        return LoginState.Success;
                    }

                    Logging.Log(string.Format("Login failed for user {0}", Username));
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                    Logging.Log(string.Format("Not valid login for user {0}", Username));
                }
            }
            // Reached for empty credentials, a rejected login, or any exception caught above.
            return LoginState.Fail;
        }

        /// <summary>
        /// Logins the user with the stored credentials (start-up).
        /// </summary>
        /// <returns>The resulting login state.</returns>
        internal LoginState Login()
        {
            return LoginUser2();
        }

        /// <summary>
        /// Logins the user with the last credentials, on failure resets the login form.
        /// </summary>
        /// <returns>The resulting login state.</returns>
        internal LoginState LoginUser2()
        {
            // Fail, ForcePasswordChange and FailSubscription wipe the in-memory password and show
            // the login form with the username filled in. ShowTerms and Success are returned
            // unchanged.
            LoginState retval = LoginUserBase(Username, m_sPassword);

            switch (retval)
            {
                case LoginState.Fail:
                case LoginState.ForcePasswordChange:
                case LoginState.FailSubscription:
                    m_sPassword = "";

                    AppHelper.Application.MainForm.FLogin.SetUsername(Username);
                    AppHelper.Application.MainForm.FLogin.SetPassword("");
                    AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Login, true, true);
                    AppHelper.Application.SystemTray.ConfigureContainer();

                    break;
            }

            return retval;
        }

        /// <summary>
        /// Logins the user with the specified credentials.
        /// </summary>
        /// <param name="m_sUserName">Name of the u_ user.</param>
        /// <param name="m_sPassword">The u_ password.</param>
        /// <returns>The resulting login state.</returns>
        internal LoginState LoginUserBase(string m_sUserName, string m_sPassword)
        {
            // The parameters shadow the fields of the same names, which is why the assignments
            // further down need the this. prefix.
            if (!string.IsNullOrEmpty(m_sUserName) && !string.IsNullOrEmpty(m_sPassword))
            {
                try
                {
                    Logging.Log(string.Format("Attempt to Login as {0}", m_sUserName));

                    if (AppHelper.AppContext.GetMembership.Login(m_sUserName, m_sPassword, AppHelper.Application.PublicKey))
                    {
                        // A guest returns Fail without LogoutUser. The terms and password-change
                        // rejections below log out first.
                        if (AppHelper.AppContext.GetMembership.Member().IsGuest)
                        {
                            return LoginState.Fail;
                        }

                        //Check if user has acceptet terms else Show terms form
                        if (!AppHelper.AppContext.GetMembership.Member().HasAcceptedTerms)
                        {
                            LogoutUser();
                            return LoginState.ShowTerms;
                        }

                        //Check if the user needs an update on the password, acForcePasswordChange
                        if ((AppHelper.AppContext.GetMembership.Member().Details.acForcePasswordChange == 1) || (AppHelper.AppContext.GetMembership.Member().Details.acForcePasswordChange == 2))
                        {
                            LogoutUser();
                            return LoginState.ForcePasswordChange;
                        }

                        Logging.Log(string.Format("Succesfully Loggedin as {0}", m_sUserName));

                        try
                        {
                            // Fetching details can throw. A message starting with 922 or 923 leads
                            // to logout, a login-form error and FailSubscription. Any other
                            // exception is rethrown to the outer catch, which checks the same
                            // prefixes, finds no match and rethrows to the caller.
                            m_oUserDetails = AppHelper.AppContext.GetMembership.Member().Details;
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(ex);
                            if (ex.Message.Substring(0, 3) == "922" || ex.Message.Substring(0, 3) == "923")
                            {
                                LogoutUser();
                                AppHelper.Application.MainForm.FLogin.SetLoginError("Η συνδρομή του χρήστη " + m_sUserName + " δεν είναι ενεργή!");
                                Logging.Log(string.Format("Not valid subscription for user {0}", m_sUserName));
                                return LoginState.FailSubscription;
                            }
                            else
                            {
                                throw;
                            }
                        }

                        if (!CheckExpiredUser())
                        {
                            LogoutUser();
                            return LoginState.FailSubscription;
                        }

                        // The fields change only after every check has passed. When the membership
                        // login returns false, the previously remembered credentials stay in
                        // place.
                        this.m_sUserName = m_sUserName;
                        this.m_sPassword = m_sPassword;

                        // Saved so that the next constructor run can restore them for an automatic
                        // login.
                        AppHelper.Application.SetCredentials(m_sUserName, poCrypto.EncryptStringAES(m_sPassword));
                        // The null check avoids invoking a delegate with no subscribers. It is
                        // normally non-null because the constructor subscribes.
                        if (SuccessfulLogin != null)
                        {
                            this.SuccessfulLogin(this, this.e);
                        }
                        Logging.Ping("Login", "");

                        return LoginState.Success;
                    }

                    // Reached when the membership login returns false. The error is shown on the
                    // login form and execution falls through to return Fail.
                    AppHelper.Application.MainForm.FLogin.SetLoginError("Το όνομα χρήστη ή ο κωδικός σας είναι λάθος!");
                    Logging.Log(string.Format("Login failed for user {0}", m_sUserName));
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                    // Exceptions from the UI calls, the Ping or CheckExpiredUser also arrive here.
                    // Only the 922 and 923 prefixes become FailSubscription; everything else
                    // propagates to the caller.
                    if (ex.Message.Substring(0, 3) == "922" || ex.Message.Substring(0, 3) == "923")
                    {
                        LogoutUser();
                        Logging.Log(string.Format("Not valid subscription for user {0}", m_sUserName));
                        return LoginState.FailSubscription;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return LoginState.Fail;
        }

        private bool CheckExpiredUser()
        {
            //Check if the user has an expired subscription
            EvriVex.ModelObjects.ServerResponse<bool> svr = AppHelper.AppContext.GetAppServer.CallMethod<bool>(Consts.appInfo,
            "ecAccountData_CheckExpiredUser",
                new System.Collections.Generic.Dictionary<string, object>(), global::EvriVex.Helpers.Classic.Cache.CacheType.None, 3600);
            // Returns true only when the status is OK and the result is true. Any other status,
            // including a server error, is treated the same as an expired subscription.
            if (svr.Status == "OK")
            {
                if (svr.TResult)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Logouts the user.
        /// </summary>
        internal void LogoutUser()
        {
            // The username is logged before it is cleared. Sync is cancelled and its session
            // stopped before the membership logout, and RegisterGlobalVars runs after it.
            Logging.Log(string.Format("Logout for user {0}", Username));
            AppHelper.Application.SyncManager.CancelSync();
            AppHelper.Application.SyncManager.StopSession();
            AppHelper.AppContext.GetMembership.Logout();
            ecConfig.RegisterGlobalVars();
            m_sUserName = "";
            m_sPassword = "";
            // Clears the persisted credentials as well as the in-memory ones, so the next start
            // has nothing to log in with automatically.
            AppHelper.Application.SetCredentials("", "");
            AppHelper.Application.MainForm.FLogin.SetPassword("");
            AppHelper.Application.SystemTray.ConfigureContainer();

            AppHelper.Application.LocalStorage = null;
        }

        /// <summary>
        /// Event raised when reload job is triggered in thread timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Reload(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Called by the reload job's System.Timers callback. Any exception from Reload is not
            // caught here.
            AppHelper.AppContext.GetMembership.Reload();
        }
    }
}
