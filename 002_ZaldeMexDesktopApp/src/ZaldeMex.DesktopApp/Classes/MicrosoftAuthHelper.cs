using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// Σύνδεση με λογαριασμό Microsoft (MSAL) για το OneDrive. Τα tokens φυλάσσονται κρυπτογραφημένα από το
    /// DigitalAccountingMsTokenCacheHelper.
    /// </summary>
    public sealed class MicrosoftAuthHelper
    {
        public const string MS_DRIVE_SCOPE = "Files.ReadWrite";

        private static readonly string[] Scopes = new string[] { "User.Read", MS_DRIVE_SCOPE };
        private static MicrosoftAuthHelper instance;
        private IPublicClientApplication application;

        public event EventHandler<MicrosoftEventArgs> MicrosoftAuthTimeoutEvent;
        public event EventHandler<MicrosoftEventArgs> MicrosoftAuthErrorEvent;
        public event EventHandler<MicrosoftEventArgs> MicrosoftScopeErrorEvent;
        public event EventHandler<MicrosoftEventArgs> MicrosoftAuthTokenStoredEvent;

        public static MicrosoftAuthHelper Get()
        {
            if (instance == null)
            {
                instance = new MicrosoftAuthHelper();
            }
            return instance;
        }

        private MicrosoftAuthHelper()
        {
        }

        private IPublicClientApplication Application
        {
            get
            {
                if (application == null)
                {
                    application = PublicClientApplicationBuilder.Create(Consts.MicrosoftClientId).WithRedirectUri("http://localhost").Build();
                    DigitalAccountingMsTokenCacheHelper.EnableSerialization(application.UserTokenCache);
                }
                return application;
            }
        }

        /// <summary>
        /// Υπάρχει λογαριασμός στην αποθηκευμένη cache από προηγούμενη σύνδεση
        /// </summary>
        public bool IsConnected()
        {
            try
            {
                return GetAccount() != null;
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                return false;
            }
        }

        /// <summary>
        /// Το token του λογαριασμού, ή null αν δεν ληφθεί μέσα στο timeout (ms). Χωρίς interactive δεν ζητείται νέα σύνδεση
        /// όταν δεν υπάρχει λογαριασμός ή το token δεν ανανεώνεται σιωπηλά· με forceRefresh ζητείται νέο token από την υπηρεσία.
        /// </summary>
        public AuthenticationResult GetAuthToken(bool interactive, int timeout, bool forceRefresh)
        {
            try
            {
                return Acquire(interactive, timeout, forceRefresh);
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Σύνδεση του λογαριασμού στο παρασκήνιο (στον browser) μέσα στο timeout (ms). Στο τέλος καλείται το callback
        /// με το αν έγινε η σύνδεση.
        /// </summary>
        public void Connect(Action<bool> callback, int timeout)
        {
            Task.Run(() =>
            {
                bool connected = false;
                try
                {
                    AuthenticationResult result = Acquire(true, timeout, false);
                    AppHelper.Application.OneDriveUsername = result.Account.Username;
                    AppHelper.Application.SetSyncServicesSettings();
                    connected = true;
                }
                catch (Exception ex) when (ex.GetBaseException() is OperationCanceledException)
                {
                    Logging.Log(ex);
                    MicrosoftAuthTimeoutEvent?.Invoke(this, new MicrosoftEventArgs() { message = Consts.MicrosoftAuthTimeoutMsg });
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                    TriggerMicrosoftAuthErrorEvent(ex.GetBaseException().Message, true);
                }
                callback?.Invoke(connected);
            });
        }

        /// <summary>
        /// Αποσύνδεση: οι λογαριασμοί αφαιρούνται από την αποθηκευμένη cache
        /// </summary>
        public void Disconnect()
        {
            try
            {
                foreach (IAccount account in Task.Run(() => Application.GetAccountsAsync()).Result)
                {
                    Task.Run(() => Application.RemoveAsync(account)).Wait();
                }
                AppHelper.Application.OneDriveUsername = string.Empty;
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
        }

        public void TriggerTokenStored()
        {
            MicrosoftAuthTokenStoredEvent?.Invoke(this, new MicrosoftEventArgs());
        }

        /// <summary>
        /// Σφάλμα σύνδεσης. Με disconnect η σύνδεση δεν ισχύει πια και ο λογαριασμός αποσυνδέεται, ώστε να γίνει ξανά σύνδεση.
        /// </summary>
        public void TriggerMicrosoftAuthErrorEvent(string message, bool disconnect)
        {
            if (disconnect)
            {
                Disconnect();
            }
            MicrosoftAuthErrorEvent?.Invoke(this, new MicrosoftEventArgs() { message = message });
        }

        public void TriggerMicrosoftErrorEvent(string message, bool disconnect)
        {
            TriggerMicrosoftAuthErrorEvent(message, disconnect);
        }

        /// <summary>
        /// Ο λογαριασμός δεν έχει δώσει τα δικαιώματα που χρειάζονται. Με disconnect αποσυνδέεται, ώστε να γίνει ξανά σύνδεση.
        /// </summary>
        public void TriggerMicrosoftScopeErrorEvent(string message, bool disconnect)
        {
            if (disconnect)
            {
                Disconnect();
            }
            MicrosoftScopeErrorEvent?.Invoke(this, new MicrosoftEventArgs() { message = message });
        }

        private IAccount GetAccount()
        {
            return Task.Run(() => Application.GetAccountsAsync()).Result.FirstOrDefault();
        }

        private AuthenticationResult Acquire(bool interactive, int timeout, bool forceRefresh)
        {
            using (CancellationTokenSource cts = new CancellationTokenSource(timeout))
            {
                IAccount account = GetAccount();
                if (account != null)
                {
                    try
                    {
                        return Task.Run(() => Application.AcquireTokenSilent(Scopes, account).WithForceRefresh(forceRefresh).ExecuteAsync(cts.Token)).Result;
                    }
                    catch (AggregateException ae) when (interactive && ae.GetBaseException() is MsalUiRequiredException)
                    {
                        Logging.Log(ae);
                    }
                }
                if (!interactive)
                {
                    return null;
                }
                return Task.Run(() => Application.AcquireTokenInteractive(Scopes).WithUseEmbeddedWebView(false).ExecuteAsync(cts.Token)).Result;
            }
        }
    }
}
