using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Drive.v3;
using Google.Apis.Gmail.v1;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// Σύνδεση με λογαριασμό Google (OAuth 2.0) για το Google Drive και το Gmail. Το token φυλάσσεται κρυπτογραφημένο
    /// στο SecureDataStore, στον φάκελο της εφαρμογής.
    /// </summary>
    public sealed class GoogleAuthHelper
    {
        private const string User = "user";
        private const int ConnectTimeout = 120000;

        private static GoogleAuthHelper instance;
        private readonly string[] scopes;
        private readonly string tokenFolder;

        public event EventHandler<GoogleEventArgs> GoogleAuthTokenStoredEvent;
        public event EventHandler<GoogleEventArgs> GoogleAuthTimeoutEvent;
        public event EventHandler<GoogleEventArgs> GoogleAuthErrorEvent;
        public event EventHandler<GoogleEventArgs> GoogleScopeErrorEvent;

        public static GoogleAuthHelper Get()
        {
            if (instance == null)
            {
                instance = new GoogleAuthHelper();
            }
            return instance;
        }

        private GoogleAuthHelper()
        {
            scopes = new string[] { DriveService.Scope.Drive, GmailService.Scope.GmailLabels, GmailService.Scope.GmailModify };
            tokenFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.Title);
        }

        /// <summary>
        /// Υπάρχει αποθηκευμένο token από προηγούμενη σύνδεση
        /// </summary>
        public bool IsConnected()
        {
            try
            {
                return Task.Run(() => new SecureDataStore(tokenFolder).GetAsync<TokenResponse>(User)).Result != null;
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                return false;
            }
        }

        /// <summary>
        /// Τα διαπιστευτήρια του λογαριασμού, ή null αν δεν ληφθούν μέσα στο timeout (ms).
        /// Χωρίς interactive δεν ζητείται νέα σύνδεση όταν δεν υπάρχει αποθηκευμένο token.
        /// </summary>
        public UserCredential GetAuthToken(bool interactive, int timeout)
        {
            try
            {
                return Authorize(interactive, timeout);
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// Σύνδεση του λογαριασμού στο παρασκήνιο (στον browser). Στο τέλος καλείται το callback με το αν έγινε η σύνδεση.
        /// </summary>
        public void Connect(Action<bool> callback)
        {
            Task.Run(() =>
            {
                bool connected = false;
                try
                {
                    connected = Authorize(true, ConnectTimeout) != null;
                }
                catch (Exception ex) when (ex.GetBaseException() is OperationCanceledException)
                {
                    Logging.Log(ex);
                    GoogleAuthTimeoutEvent?.Invoke(this, new GoogleEventArgs() { message = Consts.GoogleAuthTimeoutMsg });
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                    TriggerGoogleAuthErrorEvent(ex.GetBaseException().Message, true);
                }
                callback?.Invoke(connected);
            });
        }

        /// <summary>
        /// Αποσύνδεση: διαγράφεται το αποθηκευμένο token
        /// </summary>
        public void Disconnect()
        {
            try
            {
                Task.Run(() => new SecureDataStore(tokenFolder).ClearAsync()).Wait();
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
        }

        public void TriggerTokenStored()
        {
            GoogleAuthTokenStoredEvent?.Invoke(this, new GoogleEventArgs());
        }

        /// <summary>
        /// Σφάλμα σύνδεσης. Με disconnect η σύνδεση δεν ισχύει πια και ο λογαριασμός αποσυνδέεται, ώστε να γίνει ξανά σύνδεση.
        /// </summary>
        public void TriggerGoogleAuthErrorEvent(string message, bool disconnect)
        {
            if (disconnect)
            {
                Disconnect();
            }
            GoogleAuthErrorEvent?.Invoke(this, new GoogleEventArgs() { message = message });
        }

        public void TriggerGoogleErrorEvent(string message, bool disconnect)
        {
            TriggerGoogleAuthErrorEvent(message, disconnect);
        }

        /// <summary>
        /// Ο λογαριασμός δεν έχει δώσει τα δικαιώματα που χρειάζονται. Με disconnect αποσυνδέεται, ώστε να γίνει ξανά σύνδεση.
        /// </summary>
        public void TriggerGoogleScopeErrorEvent(string message, bool disconnect)
        {
            if (disconnect)
            {
                Disconnect();
            }
            GoogleScopeErrorEvent?.Invoke(this, new GoogleEventArgs() { message = message });
        }

        private UserCredential Authorize(bool interactive, int timeout)
        {
            if (!interactive && !IsConnected())
            {
                return null;
            }
            Directory.CreateDirectory(tokenFolder);
            ClientSecrets secrets = new ClientSecrets() { ClientId = Consts.GoogleClientId, ClientSecret = Consts.GoogleClientSecret };
            using (CancellationTokenSource cts = new CancellationTokenSource(timeout))
            {
                return Task.Run(() => GoogleWebAuthorizationBroker.AuthorizeAsync(secrets, scopes, User, cts.Token, new SecureDataStore(tokenFolder))).Result;
            }
        }
    }
}
