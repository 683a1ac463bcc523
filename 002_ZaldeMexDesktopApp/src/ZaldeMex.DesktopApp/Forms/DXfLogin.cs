using System;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfLogin : DevExpress.XtraEditors.XtraForm
    {
        protected override DevExpress.XtraEditors.FormShowMode ShowMode => DevExpress.XtraEditors.FormShowMode.AfterInitialization;

        #region ctor
        public DXfLogin()
        {
            InitializeComponent();
            lblLoginError.Visible = false;
        }
        #endregion

        #region Methods
        public void SetUsername(string username)
        {
            txtUsername.SafeInvoke(x => x.Text = username);
        }

        public void SetPassword(string password)
        {
            txtPassword.SafeInvoke(x => x.Text = password);
        }

        public void SetLoginError(string message)
        {
            lblLoginError.SafeInvoke(x =>
            {
                x.Text = message;
                x.Visible = !string.IsNullOrEmpty(message);
            });
        }
        #endregion

        #region Events
        private void btnLogin_Click(object sender, EventArgs e)
        {
            string username = txtUsername.Text.Trim();

            SetLoginError("");
            btnLogin.Enabled = false;
            try
            {
                switch (AppHelper.Application.UserManager.LoginUserBase(username, txtPassword.Text))
                {
                    case UserManager.LoginState.Success:
                        break;
                    case UserManager.LoginState.FailSubscription:
                        if (string.IsNullOrEmpty(lblLoginError.Text))
                        {
                            SetLoginError("Η συνδρομή του χρήστη " + username + " δεν είναι ενεργή!");
                        }
                        break;
                    case UserManager.LoginState.ForcePasswordChange:
                        SetLoginError("Πρέπει να αλλάξετε τον κωδικό σας στο ZaldeMex Online.");
                        break;
                    case UserManager.LoginState.ShowTerms:
                        SetLoginError("Πρέπει να αποδεχτείτε τους όρους χρήσης στο ZaldeMex Online.");
                        break;
                    default:
                        if (string.IsNullOrEmpty(lblLoginError.Text))
                        {
                            SetLoginError("Το όνομα χρήστη ή ο κωδικός σας είναι λάθος!");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                SetLoginError("Δεν ήταν δυνατή η σύνδεση. Παρακαλώ δοκιμάστε ξανά αργότερα.");
            }
            finally
            {
                btnLogin.Enabled = true;
            }
        }
        #endregion
    }
}
