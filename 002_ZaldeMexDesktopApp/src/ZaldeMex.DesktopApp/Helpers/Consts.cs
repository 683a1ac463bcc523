using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace ZaldeMex.DesktopApp.Helpers
{
    /// <summary>
    /// Σταθερές της εφαρμογής. Η διεύθυνση του application server και τα στοιχεία της εφαρμογής διαβάζονται από τα
    /// appSettings του ZaldeMex.DesktopApp.exe.config (App.config).
    /// </summary>
    public static class Consts
    {
        #region application server

        public const string DefaultServiceUrl = "http://localhost:7001/json/";
        public const string DefaultAppName = "EvriVex";
        public const string DefaultDbName = "dev4SQL";
        public const string DefaultExtras = "{}";

        public static readonly string baseServiceURL = Setting("baseServiceURL", DefaultServiceUrl);
        public static readonly string applicationName = Setting("applicationName", "ZaldeMex");
        public static readonly string database = Setting("database", DefaultDbName);
        public static readonly string scheduledSplitLetters = Setting("scheduledSplitLetters", DefaultExtras);
        public static readonly string licenseKey = Setting("licenseKey", "");

        /// <summary>Domain των μεθόδων του application server.</summary>
        public const string ZaldeMex = "ZaldeMex";
        public const string appInfo = ZaldeMex;

        /// <summary>Ο διακομιστής αναβαθμίσεων (Updater).</summary>
        public static readonly string UpdateServiceURL = Setting("updateServiceURL", "http://localhost:7002/es3");

        /// <summary>Η υπηρεσία που δίνει την εξωτερική IP του σταθμού (ExternalIP).</summary>
        public static readonly string IpServiceURL = Setting("ipServiceURL", "http://localhost:7002/es3/es/GetIp/11");

        /// <summary>Η τοπική υπηρεσία ECService για το web portal (Program.AppServiceHost).</summary>
        public static readonly string ECServiceURL = Setting("ECServiceURL", "http://localhost:7003/ECService/");

        /// <summary>"SOL" για την έκδοση SOL της εφαρμογής.</summary>
        public static readonly string SPEC_PRODUCT = Setting("SPEC_PRODUCT", "");

        #endregion

        #region jobs (ms)

        public const long ReconnectInterval = 5 * 60 * 1000;
        public const long SYNC_INTERVAL = 15 * 60 * 1000;
        public const double SyncInterval = SYNC_INTERVAL;
        public const long CHECK_LOCK = 60 * 1000;
        public const long jobReloadMembership = 10 * 60 * 1000;
        public const long UPDATE_Interval = 60 * 60 * 1000;

        #endregion

        #region behaviour

        /// <summary>0: καταγραφή και αποσύνδεση, 1: και παράθυρο σφάλματος, 2: χωρίς χειρισμό.</summary>
        public const int ErrorHandlingMode = 0;
        /// <summary>0: χωρίς logging, 1: μηνύματα και εξαιρέσεις, 2: και δεδομένα των queries.</summary>
        public const int LoggingLevel = 1;
        public const int PingMode = 1;
        /// <summary>Χρόνος αναμονής σάρωσης σελίδας (ms).</summary>
        public const int ScanTimeout = 60 * 1000;
        /// <summary>Χρόνος εκτέλεσης εντολής στη βάση (s).</summary>
        public const int DefaultTimeOut = 600;
        public const int ExecTimeout = DefaultTimeOut;
        public const int RowsToFetchPerIteration = 1000;
        public const int RowsPerBatch = 1000;
        public const int DigitalThumbnailQuality = (int)Calnenia.API.Digital.eDigitalThumbnailQuality.NoResize;
        public const bool AllowActiveSessions = true;

        #endregion

        #region files and keys

        public const string FOLDER_NAME = "ZaldeMex";
        public const string XML_OPS_NAME = "ops.xml";
        public const string Domain = FOLDER_NAME;
        public const string AppFolderName = FOLDER_NAME;
        public const string LogFileName = "ZaldeMex.log";
        public const string Title = "ZaldeMex Connector";
        public const string SYSTEM_TRAY_REGISTRY_KEY = Title;
        public const string ExportsFilename = "DigitalAccountingTasks.xlsx";
        public static readonly string _app_config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FOLDER_NAME, "app.config");
        public static readonly string DefaultScanFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FOLDER_NAME, "Scan");

        #endregion

        #region cloud services

        /// <summary>Ο OAuth client της εφαρμογής στη Google (σύνδεση με Google Drive / Gmail).</summary>
        public static readonly string GoogleClientId = Setting("GoogleClientId", "");
        public static readonly string GoogleClientSecret = Setting("GoogleClientSecret", "");
        /// <summary>Το client id της εφαρμογής στη Microsoft (σύνδεση με OneDrive).</summary>
        public static readonly string MicrosoftClientId = Setting("MicrosoftClientId", "");

        #endregion

        #region messages

        public const string FormChangeConfirmationMessage = "Οι αλλαγές που έχετε κάνει δεν έχουν αποθηκευτεί. Θέλετε να συνεχίσετε χωρίς αποθήκευση;";
        public const string MinimizeConfirmationMessage = "Οι αλλαγές στις ρυθμίσεις δεν έχουν αποθηκευτεί. Θέλετε να ελαχιστοποιήσετε την εφαρμογή χωρίς αποθήκευση;";
        public const string ExitConfirmationMessage = "Θέλετε να απενεργοποιήσετε την εφαρμογή; Ο συγχρονισμός των δεδομένων θα σταματήσει.";
        public const string LogoutConfirmationMessage = "Θέλετε να αποσυνδεθείτε;";
        public const string DiscardChangesConfirmation = "Οι αλλαγές που έχετε κάνει δεν έχουν αποθηκευτεί και θα χαθούν. Θέλετε να συνεχίσετε;";
        public const string CancelSettings = "Θέλετε να ακυρώσετε τις αλλαγές στις ρυθμίσεις;";
        public const string DbSettingsSaved = "Οι ρυθμίσεις της βάσης δεδομένων αποθηκεύτηκαν.";
        public const string DbSettingsNotSaved = "Οι ρυθμίσεις της βάσης δεδομένων δεν αποθηκεύτηκαν.";
        public const string DbConnectionFailed = "Η σύνδεση με τη βάση δεδομένων δεν ήταν εφικτή. Ελέγξτε τα στοιχεία σύνδεσης.";

        public const string MESSAGE_UpdateInProgress = "Η αναβάθμιση της εφαρμογής βρίσκεται σε εξέλιξη...";
        public const string MESSAGE_DownloadingUpdate = "Γίνεται λήψη της νέας έκδοσης...";
        public const string MESSAGE_NoCompatibleUpdate = "Η έκδοση της εφαρμογής δεν είναι πλέον συμβατή και δεν βρέθηκε νεότερη. Ελέγξτε ξανά αργότερα.";
        public const string MESSAGE_UpdateServerUnavailable = "Ο διακομιστής αναβαθμίσεων δεν είναι διαθέσιμος. Προσπαθήστε ξανά αργότερα.";

        public const string DigitalAccountingSettingsMsg = "Ο φάκελος σάρωσης δεν υπάρχει. Ελέγξτε τις ρυθμίσεις της Ψηφιακής Λογιστικής.";
        public const string DigitalSaclSettingsMsg = "Η βάση της λογιστικής δεν υποστηρίζει την καταχώριση ψηφιακών παραστατικών.";
        public const string DigitalCuConnectedMsg = "Η άδεια επιτρέπει {0} ταυτόχρονους χρήστες και είναι ήδη συνδεδεμένοι οι σταθμοί: {1}";
        public const string DigitalCuOneMsg = "Η Ψηφιακή Λογιστική χρησιμοποιείται ήδη από άλλο σταθμό εργασίας.";
        public const string DigitalFilesRegisteredMsg = " παραστατικά καταχωρήθηκαν";
        public const string DigitalOneFileRegisteredMsg = "1 παραστατικό καταχωρήθηκε";
        public const string DigitalProcessFinishedMsg = "Η μεταφορά στη λογιστική ολοκληρώθηκε: {0}.";
        public const string DigitalProgressShowFormat = "{0} / {1}";
        public const string DigitalDownloadFailed = "Η λήψη απέτυχε";
        public const string DigitalDownloadCompleted = "Η λήψη ολοκληρώθηκε";
        public const string DigitalAlreadyDownloaded = "Έχει ήδη ληφθεί";
        public const string DigitalScanAbortMsg = "Δεν έχει επιλεχθεί εταιρία.";
        public const string DigitalScanRetryMsg = "Δεν έχει επιλεχθεί σαρωτής.";
        public const string OCRFolderNotFoundErrorMessage = "Ο φάκελος {0} δεν βρέθηκε.";
        public const string ScanCompletedFormat = "Η σάρωση ολοκληρώθηκε: {0}.";
        public const string ScanFailedFormat = "Η σάρωση διακόπηκε ({0}): {1}.";
        public const string DocumentsScannedSuffix = " έγγραφα σαρώθηκαν";
        public const string SingleDocumentScanned = "1 έγγραφο σαρώθηκε";
        public const string ScannerDontExist = "Ο φάκελος σάρωσης δεν υπάρχει.";
        public const string GoogleAuthTimeoutMsg = "Η σύνδεση με τις υπηρεσίες της Google δεν ολοκληρώθηκε εγκαίρως.";
        public const string GoogleErrorMsg = "Σφάλμα στις υπηρεσίες της Google: {0}";
        public const string MicrosoftAuthTimeoutMsg = "Η σύνδεση με τις υπηρεσίες της Microsoft δεν ολοκληρώθηκε εγκαίρως.";
        public const string MicrosoftErrorMsg = "Σφάλμα στις υπηρεσίες της Microsoft: {0}";
        public const string Completed = "Ολοκληρώθηκε";
        public const string Elipsis = "...";
        public const string Minute = "λεπτό";
        public const string Minutes = "λεπτά";

        public const string SelectNewCompanyAndScannerMessage = "Επιλέξτε εταιρία και σαρωτή για να ξεκινήσει η σάρωση.";
        public const string LastCompany = "Εταιρία";
        public const string SelectScannerNew = "Σαρωτής";
        public const string Start = "Έναρξη";
        public const string CloseButton = "Κλείσιμο";

        #endregion

        /// <summary>
        /// Πρώτη φορά: μεταφέρει τις ρυθμίσεις του exe.config στο κοινό αρχείο ρυθμίσεων _app_config.
        /// </summary>
        public static void MigrateAppSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_app_config));
            string exeConfig = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (!File.Exists(_app_config) && File.Exists(exeConfig))
            {
                File.Copy(exeConfig, _app_config);
            }
        }

        /// <summary>
        /// Σαρωτής με τροφοδότη (batch): το όνομά του είναι στη ρύθμιση BatchScanners (ονόματα χωρισμένα με ;).
        /// </summary>
        public static bool IsBatchScanner(string scanner)
        {
            return Setting("BatchScanners", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Any(s => s.Trim() == scanner);
        }

        private static string Setting(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }
    }
}
