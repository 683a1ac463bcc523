/*
 * Holds the desktop app's runtime settings and shared services, and keeps the settings in an XML
 * file under the common application-data folder. At startup InitializeContext raises OnInit. Its
 * handler restarts the crash-handler process, runs GenerateInstallationFile to merge the
 * constructor defaults into that XML, reads the autorun registry value, logs in and opens a first
 * child form. The Set* methods each rewrite one XML section and expect GenerateInstallationFile to
 * have created that section's element and attributes first. Services and forms are built lazily on
 * first read, and periodic work runs as keyed System.Timers.Timer jobs held in CustomTimers.
 */
using DevExpress.XtraGrid;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Upload;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvriVex.Obj.CryptoKeys;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Deployment.Application;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Linq;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.DesktopApp.Forms;
using static ZaldeMex.DesktopApp.Helpers.Consts;
using Microsoft.Win32;
using System.Security.Principal;
using System.Reflection;
using DevExpress.XtraRichEdit.Layout;
using Fenvovia.Libs.Base.Helpers;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// Several members reach state through AppHelper.Application instead of this, so they act on
    /// whatever instance that property returns.
    /// </summary>
    public class CustomApplicationContext : ApplicationContext
    {
        /// <summary>
        /// Passed as the event argument by InitializeContext; nothing in this class assigns it, so
        /// it stays null unless a caller sets it.
        /// </summary>
        public EventArgs e;

        public delegate void OnInitHandler(object sender, EventArgs e);

        /// <summary>
        /// The constructor subscribes CustomApplicationContext_OnInit, so raising this event runs
        /// the startup sequence.
        /// </summary>
        public event OnInitHandler OnInit;

        /// <summary>
        /// Process name that StartCrashHandler and StopCrashHandler match against; the constructor
        /// sets it.
        /// </summary>
        public string AppName;

        private KeyValueConfigurationCollection _appSettings;
        /// <summary>
        /// Job list for StartJob/StopJob; StartJob first removes any job with the same key, so
        /// these methods keep at most one timer per key.
        /// </summary>
        private List<CustomTimer> CustomTimers;
        private string _publicKey;
        /// <summary>
        /// Starts as true from the constructor and is replaced by the registry state in
        /// InitAutoRun; SaveAutoRun updates it after writing the registry.
        /// </summary>
        private bool _autorun;
        /// <summary>
        /// Cache for AppVersion; stays null after a failed read so the next read retries.
        /// </summary>
        private long? _appVersion;
        private string _version;
        private string _installationId;
        private bool _autoUpdate;
        private bool _initSync;
        private bool _ignoreInitSync;
        private string _priorityType;
        private string _priority;
        private int _fromTime;
        private int _toTime;
        private int _fromTimeInit;
        private bool _closingApplication;
        private bool _preProcessEnabled;
        /// <summary>
        /// Interval value; the constructor default 900000 is annotated as 15 minutes, which makes
        /// the unit milliseconds.
        /// </summary>
        private double _preProcessFilesInterval;
        private bool _ledgerSchedulerEnabled;
        /// <summary>
        /// May hold a negative value read from XML; the LedgerSchedulerStartTime getter reports
        /// such a value as 0.
        /// </summary>
        private int _ledgerSchedulerStartTime;
        private double _ledgerSchedulerInterval;
        /// <summary>
        /// Day flags stored in XML as a comma-joined list; the constructor default is seven zeros.
        /// </summary>
        private int[] _ledgerSchedulerEnabledOnDays;
        private bool _gDriveEnabled;
        private double _gDriveInterval;
        private DateTime _gDriveLastRun;
        private DateTime _gDriveNextRun;
        private string _gDriveDigitalFolder;
        private bool _gMailEnabled;
        private double _gMailInterval;
        private DateTime _gMailLastRun;
        private DateTime _gMailNextRun;
        private string _gMailDigitalFolder;
        private bool _oneDriveEnabled;
        private double _oneDriveInterval;
        private DateTime _oneDriveLastRun;
        private DateTime _oneDriveNextRun;
        private string _oneDriveDigitalFolder;
        private string _oneDriveUsername;
        private GoogleAuthHelper _googleAuthHelper;
        private MicrosoftAuthHelper _microsoftAuthHelper;
        private string _dbHost;
        private string _dbName;
        private string _dbUser;
        /// <summary>
        /// Kept decrypted in memory; it goes through poCrypto.EncryptStringAES only when written to
        /// the XML file.
        /// </summary>
        private string _dbPass;
        private string _dbType;
        /// <summary>
        /// Empty or null means ScanFolder falls back to a folder next to the executable.
        /// </summary>
        private string _digitalFolder;
        private bool _alreadyConnected;
        private int _scannedDocs;
        private int _processedDocs;
        /// <summary>
        /// Written through the SettingsChanged setter, which also updates the tray icon.
        /// </summary>
        private bool _SettingsChanged;
        private string _elsePriority;
        private bool _showGeneralNtfs;
        private int _unreadCount;
        private ProcessPriority _processPriority;
        private Importer _importer;
        private UserManager _userManager;
        private SyncManager _syncManager;
        private DigitalAccountingManager _digitalAccountingManager;
        private DigitalAccountingLogger _digitalAccountingLogger;
        private SystemTray _systemTray;
        private Storage _localStorage;
        private Notifications _localNotifications;
        private Updater _updater;
        private ExcelFile _excelFile;
        private DXfMain _mainForm;
        private DXfNotificationsStandalone _notificationFormStandalone;
        /// <summary>
        /// Null until ExternalIP is first read; after that first read it holds either the service
        /// response or the fallback text.
        /// </summary>
        private string _externalIP;
        /// <summary>
        /// Set by the settings UI; the DASyncSettingsChanged property ORs these three flags, and
        /// SetSyncServicesSettings clears them after a successful save.
        /// </summary>
        private bool _GDriveSettingsChanged;
        private bool _GMailSettingsChanged;
        private bool _OneDriveSettingsChanged;
        /// <summary>
        /// SetLedgerSchedulerSettings clears this flag after a successful save.
        /// </summary>
        private bool _DALedgerSchedulerSettingsHasChanged;
        private Action _DASyncSettingsHasChangedCallback;
        private Action _DALedgerSchedulerSettingsHasChangedCallback;
        private bool _ocrInProgress;
        private bool _scanInProgress;
        private bool _isDisconnected;
        private bool _backgroundWorkerStarted;

        public System.ComponentModel.IContainer Components { get; set; }
        /// <summary>
        /// Created on first read and reused for the lifetime of the context; SetSystemSettings
        /// applies its CurrentPriority to the running process.
        /// </summary>
        public ProcessPriority ProcessPriority
        {
            get
            {
                if (_processPriority == null)
                {
                    _processPriority = new ProcessPriority();
                }

                return _processPriority;
            }
        }
        public Importer Importer
        {
            get
            {
                if (_importer == null)
                {
                    _importer = new Importer();
                }

                return _importer;
            }
        }
        /// <summary>
        /// Fetched from PublicKeys.Get1024 on first read and cached; if that call returns null or
        /// empty, the next read fetches it again.
        /// </summary>
        public string PublicKey
        {
            get
            {
                if (string.IsNullOrEmpty(_publicKey))
                {
                    var keys = new PublicKeys();
                    _publicKey = keys.Get1024();
                }
                return _publicKey;
            }
        }
        /// <summary>
        /// Read-only; filled by GenerateInstallationFile from the session-specific guid attribute,
        /// so it is null before that method runs.
        /// </summary>
        public string InstallationID
        {
            get
            {
                return _installationId;
            }
        }
        /// <summary>
        /// The setter stores the value and then writes it to XML at once through AutoUpdateSet; if
        /// that write throws, the field keeps the new value and the exception reaches the caller.
        /// </summary>
        public bool AutoUpdate
        {
            get
            {
                return _autoUpdate;
            }
            set
            {
                _autoUpdate = value;
                AutoUpdateSet();
            }
        }
        public bool InitSync
        {
            get
            {
                return _initSync;
            }
            set
            {
                _initSync = value;
            }
        }
        public bool IgnoreInitSync
        {
            get
            {
                return _ignoreInitSync;
            }
            set
            {
                _ignoreInitSync = value;
            }
        }
        public string PriorityType
        {
            get
            {
                return _priorityType;
            }
            set
            {
                _priorityType = value;
            }
        }
        public int FromTime
        {
            get
            {
                return _fromTime;
            }
            set
            {
                _fromTime = value;
            }
        }
        public int ToTime
        {
            get
            {
                return _toTime;
            }
            set
            {
                _toTime = value;
            }
        }
        public int FromTimeInit
        {
            get
            {
                return _fromTimeInit;
            }
            set
            {
                _fromTimeInit = value;
            }
        }
        public string Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
            }
        }
        public string ElsePriority {
            get
            {
                return _elsePriority;
            }
            set
            {
                _elsePriority = value;
            }
        }
        public double PreProcessFilesInterval
        {
            get
            {
                return _preProcessFilesInterval;
            }
            set
            {
                _preProcessFilesInterval = value;
            }
        }
        public bool LedgerSchedulerEnabled
        {
            get
            {
                return _ledgerSchedulerEnabled;
            }
            set
            {
                _ledgerSchedulerEnabled = value;
            }
        }
        /// <summary>
        /// Clamps negatives, e.g. a stored -3 reads as 0; SetLedgerSchedulerSettings saves through
        /// this getter, so the XML receives the clamped 0.
        /// </summary>
        public int LedgerSchedulerStartTime
        {
            get
            {
                if (_ledgerSchedulerStartTime < 0)
                {
                    return 0;
                }
                return _ledgerSchedulerStartTime;
            }
            set
            {
                _ledgerSchedulerStartTime = value;
            }
        }
        public double LedgerSchedulerInterval
        {
            get
            {
                return _ledgerSchedulerInterval;
            }
            set
            {
                _ledgerSchedulerInterval = value;
            }
        }
        public int[] LedgerSchedulerEnabledOnDays
        {
            get
            {
                return _ledgerSchedulerEnabledOnDays;
            }
            set
            {
                _ledgerSchedulerEnabledOnDays = value;
            }
        }
        public bool GDriveEnabled
        {
            get
            {
                return _gDriveEnabled;
            }
            set
            {
                _gDriveEnabled = value;
            }
        }
        public bool PreProcessEnabled
        {
            get
            {
                return _preProcessEnabled;
            }
            set
            {
                _preProcessEnabled = value;
            }
        }
        public double GDriveInterval
        {
            get
            {
                return _gDriveInterval;
            }
            set
            {
                _gDriveInterval = value;
            }
        }
        public DateTime GDriveLastRun
        {
            get
            {
                return _gDriveLastRun;
            }
            set
            {
                _gDriveLastRun = value;
            }
        }
        public DateTime GDriveNextRun
        {
            get
            {
                return _gDriveNextRun;
            }
            set
            {
                _gDriveNextRun = value;
            }
        }
        public string GDriveDigitalFolder
        {
            get
            {
                return _gDriveDigitalFolder;
            }
            set
            {
                _gDriveDigitalFolder = value;
            }
        }
        public bool GMailEnabled
        {
            get
            {
                return _gMailEnabled;
            }
            set
            {
                _gMailEnabled = value;
            }
        }
        public double GMailInterval
        {
            get
            {
                return _gMailInterval;
            }
            set
            {
                _gMailInterval = value;
            }
        }
        public DateTime GMailLastRun
        {
            get
            {
                return _gMailLastRun;
            }
            set
            {
                _gMailLastRun = value;
            }
        }
        public DateTime GMailNextRun
        {
            get
            {
                return _gMailNextRun;
            }
            set
            {
                _gMailNextRun = value;
            }
        }
        public string GMailDigitalFolder
        {
            get
            {
                return _gMailDigitalFolder;
            }
            set
            {
                _gMailDigitalFolder = value;
            }
        }
        public bool OneDriveEnabled
        {
            get
            {
                return _oneDriveEnabled;
            }
            set
            {
                _oneDriveEnabled = value;
            }
        }
        public double OneDriveInterval
        {
            get
            {
                return _oneDriveInterval;
            }
            set
            {
                _oneDriveInterval = value;
            }
        }
        public DateTime OneDriveLastRun
        {
            get
            {
                return _oneDriveLastRun;
            }
            set
            {
                _oneDriveLastRun = value;
            }
        }
        public DateTime OneDriveNextRun
        {
            get
            {
                return _oneDriveNextRun;
            }
            set
            {
                _oneDriveNextRun = value;
            }
        }
        public string OneDriveDigitalFolder
        {
            get
            {
                return _oneDriveDigitalFolder;
            }
            set
            {
                _oneDriveDigitalFolder = value;
            }
        }
        public string OneDriveUsername
        {
            get
            {
                return _oneDriveUsername;
            }
            set
            {
                _oneDriveUsername = value;
            }
        }
        public string ExecutableFolder
        {
            get
            {
                return Path.GetDirectoryName(Application.ExecutablePath);
            }
        }
        public Action DASyncSettingsHasChangedCallback {
            get
            {
                return _DASyncSettingsHasChangedCallback;
            }
            set
            {
                _DASyncSettingsHasChangedCallback = value;
            }
        }
        public Action DALedgerSchedulerSettingsHasChangedCallback
        {
            get
            {
                return _DALedgerSchedulerSettingsHasChangedCallback;
            }
            set
            {
                _DALedgerSchedulerSettingsHasChangedCallback = value;
            }
        }
        /// <summary>
        /// True when any of the Google Drive, Gmail or OneDrive change flags is set.
        /// </summary>
        public bool DASyncSettingsChanged
        {
            get
            {
                return _GDriveSettingsChanged || _GMailSettingsChanged || _OneDriveSettingsChanged;
            }
        }
        public bool GDriveSettingsChanged
        {
            get
            {
                return _GDriveSettingsChanged;
            }
            set
            {
                _GDriveSettingsChanged = value;
            }
        }
        public bool GMailSettingsChanged
        {
            get
            {
                return _GMailSettingsChanged;
            }
            set
            {
                _GMailSettingsChanged = value;
            }
        }
        public bool OneDriveSettingsChanged
        {
            get
            {
                return _OneDriveSettingsChanged;
            }
            set
            {
                _OneDriveSettingsChanged = value;
            }
        }
        public bool DALedgerSchedulerSettingsHasChanged
        {
            get
            {
                return _DALedgerSchedulerSettingsHasChanged;
            }
            set
            {
                _DALedgerSchedulerSettingsHasChanged = value;
            }
        }
        /// <summary>
        /// Setting this hides the tray popup menu and switches the tray icon according to the new
        /// value, so it needs the SystemTray of AppHelper.Application to be available.
        /// </summary>
        public bool SettingsChanged
        {
            get
            {
                return _SettingsChanged;
            }
            set
            {
                _SettingsChanged = value;
                AppHelper.Application.SystemTray.HidePopupMenu();
                AppHelper.Application.SystemTray.SetTrayIconFromStatus(value);
            }
        }
        public bool ShowGeneralNotifications
        {
            get
            {
                return _showGeneralNtfs;
            }
            set
            {
                _showGeneralNtfs = value;
            }
        }
        public int UnreadCount
        {
            get
            {
                return _unreadCount;
            }
            set
            {
                _unreadCount = value;
            }
        }
        /// <summary>
        /// Looked up lazily once. The fallback text is stored before the request, so if the
        /// download throws, the fallback is cached and no retry happens. Double quotes are stripped
        /// because the service may return a quoted string.
        /// </summary>
        public string ExternalIP
        {
            get
            {
                if (_externalIP == null)
                {
                    _externalIP = "Service is down";
                    try
                    {
                        _externalIP = new WebClient().DownloadString(Consts.IpServiceURL);
                        _externalIP = _externalIP.Replace("\"", "");
                    }
                    catch
                    {
                    }

                }

                return _externalIP;
            }
        }
        public string DbHost
        {
            get
            {
                return _dbHost;
            }
            set
            {
                _dbHost = value;
            }
        }
        public string DbName
        {
            get
            {
                return _dbName;
            }
            set
            {
                _dbName = value;
            }
        }
        public string DbUser
        {
            get
            {
                return _dbUser;
            }
            set
            {
                _dbUser = value;
            }
        }
        public string DbPass
        {
            get
            {
                return _dbPass;
            }
            set
            {
                _dbPass = value;
            }
        }
        public string DbType
        {
            get
            {
                return _dbType;
            }
            set
            {
                _dbType = value;
            }
        }
        /// <summary>
        /// With an empty folder this returns ExecutableFolder, the directory separator and
        /// GDriveHelper.DIGITAL_LOCAL_FOLDER; setting an empty value brings that fallback back.
        /// </summary>
        public string ScanFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_digitalFolder))
                {
                    return AppHelper.Application.ExecutableFolder + Path.DirectorySeparatorChar + GDriveHelper.DIGITAL_LOCAL_FOLDER;
                }
                else
                {
                    return _digitalFolder;
                }
            }
            set
            {
                _digitalFolder = value;
            }
        }
        public bool AlreadyConnected
        {
            get
            {
                return _alreadyConnected;
            }
            set
            {
                _alreadyConnected = value;
            }
        }
        public int ScannedDocuments
        {
            get
            {
                return _scannedDocs;
            }
            set
            {
                _scannedDocs = value;
            }
        }
        public int ProcessedDocuments
        {
            get
            {
                return _processedDocs;
            }
            set
            {
                _processedDocs = value;
            }
        }
        public bool OCRInProgress
        {
            get
            {
                return _ocrInProgress;
            }
            set
            {
                _ocrInProgress = value;
            }
        }
        public bool ScanInProgress
        {
            get
            {
                return _scanInProgress;
            }
            set
            {
                _scanInProgress = value;
            }
        }

        /// <summary>
        /// Maps a priority name to ProcessPriorityClass after removing spaces, so "Below Normal"
        /// and "BelowNormal" both give BelowNormal. Any other text, such as "High", is logged and
        /// returns Normal. A null argument throws, and the catch rethrows it unchanged.
        /// </summary>
        public ProcessPriorityClass ConvertedPriority(string PriorityString)
        {
            try
            {
                switch (PriorityString.Replace(" ", ""))
                {
                    case "AboveNormal":
                        return ProcessPriorityClass.AboveNormal;
                    case "Normal":
                        return ProcessPriorityClass.Normal;
                    case "BelowNormal":
                        return ProcessPriorityClass.BelowNormal;
                    case "Idle":
                        return ProcessPriorityClass.Idle;
                    default:
                        Logging.Log("Unknown Priority: Procces Priority Set To Normal");
                        return ProcessPriorityClass.Normal;
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the scheduler attributes and then applies ProcessPriority.CurrentPriority to the
        /// current process. The scheduler element and its attributes must already exist, and
        /// Priority and ElsePriority must be non-null; otherwise the resulting exception is logged
        /// and rethrown.
        /// </summary>
        public void SetSystemSettings()
        {
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
                XDocument doc = XDocument.Load(xmlPath);
                doc.Root.Element("scheduler").Attribute("initsync").Value = InitSync == true ? "1" : "0";
                doc.Root.Element("scheduler").Attribute("ignoreinitsync").Value = IgnoreInitSync == true ? "1" : "0";
                doc.Root.Element("scheduler").Attribute("fromtimeinit").Value = FromTimeInit.ToString();
                doc.Root.Element("scheduler").Attribute("prioritytype").Value = PriorityType;
                // Spaces are removed so the stored name matches the case labels in
                // ConvertedPriority.
                doc.Root.Element("scheduler").Attribute("priority").Value = Priority.Replace(" ", "");
                doc.Root.Element("scheduler").Attribute("fromtime").Value = FromTime.ToString();
                doc.Root.Element("scheduler").Attribute("totime").Value = ToTime.ToString();
                doc.Root.Element("scheduler").Attribute("elsepriority").Value = ElsePriority.Replace(" ", "");
                doc.Save(xmlPath);
                Process.GetCurrentProcess().PriorityClass = this.ProcessPriority.CurrentPriority;
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Saves the cloud-service section of the XML and then resets the three per-service change
        /// flags. If loading or saving throws, the flags stay set and the exception is logged and
        /// rethrown.
        /// </summary>
        public void SetSyncServicesSettings()
        {
            try
            {
                //Save to xml
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
                XDocument doc = XDocument.Load(xmlPath);

                //Silent Disable Gmail & Drive
                doc.Root.Element("cloudservices").Attribute("gdrive_enabled").Value = "0";
                doc.Root.Element("cloudservices").Attribute("gmail_enabled").Value = "0";

                doc.Root.Element("cloudservices").Attribute("gdrive_interval").Value = GDriveInterval.ToString();
                // DateTime.ToString uses the current culture, the same culture Convert.ToDateTime
                // uses when GenerateInstallationFile reads this value back.
                doc.Root.Element("cloudservices").Attribute("gdrive_lastrun").Value = GDriveLastRun.ToString();
                doc.Root.Element("cloudservices").Attribute("gdrive_digitalfolder").Value = GDriveDigitalFolder;

                doc.Root.Element("cloudservices").Attribute("gmail_interval").Value = GMailInterval.ToString();
                doc.Root.Element("cloudservices").Attribute("gmail_lastrun").Value = GMailLastRun.ToString();
                doc.Root.Element("cloudservices").Attribute("gmail_digitalfolder").Value = GMailDigitalFolder;

                // OneDrive, unlike the two Google services, keeps its real enabled state.
                doc.Root.Element("cloudservices").Attribute("onedrive_enabled").Value = _oneDriveEnabled == true ? "1" : "0";
                doc.Root.Element("cloudservices").Attribute("onedrive_interval").Value = OneDriveInterval.ToString();
                doc.Root.Element("cloudservices").Attribute("onedrive_lastrun").Value = OneDriveLastRun.ToString();
                doc.Root.Element("cloudservices").Attribute("onedrive_digitalfolder").Value = OneDriveDigitalFolder;
                doc.Root.Element("cloudservices").Attribute("onedrive_username").Value = OneDriveUsername;

                doc.Save(xmlPath);

                AppHelper.Application.GDriveSettingsChanged = false;
                AppHelper.Application.GMailSettingsChanged = false;
                AppHelper.Application.OneDriveSettingsChanged = false;

            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// With an empty host the current Db* properties are written. Otherwise all five arguments
        /// are written as given, including empty ones, and the Db* properties are left unchanged. A
        /// non-empty password is stored encrypted, and an empty one is stored as an empty string.
        /// </summary>
        public void SetScanDbSettings(string host = "", string db = "", string user = "", string pass = "", string type = "")
        {
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
                XDocument doc = XDocument.Load(xmlPath);

                if (string.IsNullOrEmpty(host))
                {
                    doc.Root.Element("dbsettings").Attribute("host").Value = DbHost;
                    doc.Root.Element("dbsettings").Attribute("db").Value = DbName;
                    doc.Root.Element("dbsettings").Attribute("user").Value = DbUser;
                    doc.Root.Element("dbsettings").Attribute("pass").Value = string.IsNullOrEmpty(DbPass) ? string.Empty : poCrypto.EncryptStringAES(DbPass);
                    doc.Root.Element("dbsettings").Attribute("type").Value = DbType;
                }
                else
                {
                    doc.Root.Element("dbsettings").Attribute("host").Value = host;
                    doc.Root.Element("dbsettings").Attribute("db").Value = db;
                    doc.Root.Element("dbsettings").Attribute("user").Value = user;
                    doc.Root.Element("dbsettings").Attribute("pass").Value = string.IsNullOrEmpty(pass) ? string.Empty : poCrypto.EncryptStringAES(pass);
                    doc.Root.Element("dbsettings").Attribute("type").Value = type;
                }

                doc.Save(xmlPath);

            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Saves the scan folder and preprocessing flag. ScanFolder is read through its getter, so
        /// an empty folder is persisted as the fallback path beside the executable.
        /// </summary>
        public void SetScanFolderSettings()
        {
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
                XDocument doc = XDocument.Load(xmlPath);

                doc.Root.Element("scan").Attribute("folder").Value = ScanFolder;
                doc.Root.Element("scan").Attribute("preprocess").Value = _preProcessEnabled == true ? "1" : "0";

                doc.Save(xmlPath);

            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Uses the per-user file named after UserManager.Username plus "_Storage.xml", so it needs
        /// a logged-in user and an existing notifications element.
        /// </summary>
        public void SetGeneralNotifications()
        {
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, AppHelper.Application.UserManager.Username + "_Storage.xml");
                XDocument doc = XDocument.Load(xmlPath);

                doc.Root.Element("notifications").Attribute("showgeneral").Value = ShowGeneralNotifications == true ? "1" : "0";

                doc.Save(xmlPath);
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Any stored value other than "0" turns general notifications on. The document is saved
        /// back unchanged.
        /// </summary>
        public void InitializeGeneralNotifications()
        {
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, AppHelper.Application.UserManager.Username + "_Storage.xml");
                XDocument doc = XDocument.Load(xmlPath);

                ShowGeneralNotifications = doc.Root.Element("notifications").Attribute("showgeneral").Value == "0" ? false : true;

                doc.Save(xmlPath);
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Called from the AutoUpdate setter to persist that single flag in the settings element.
        /// </summary>
        void AutoUpdateSet()
        {
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
                XDocument doc = XDocument.Load(xmlPath);
                doc.Root.Element("settings").Attribute("autoupdate").Value = _autoUpdate == true ? "1" : "0";
                doc.Save(xmlPath);
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs Settings.Upgrade when the UpgradeRequired flag is set, then clears and saves the
        /// flag so later starts skip the upgrade.
        /// </summary>
        private void CustomApplicationContext_ApplicationSettingsInitialized()
        {
            if (Properties.Settings.Default.UpgradeRequired)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }
        }
        // Login method
        public string GetCredential(string key)
        {
            // Reads the "username" or "password" attribute of the settings element. Any other key,
            // a missing file or a missing attribute gives an empty string.
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
                XDocument doc = XDocument.Load(xmlPath);
                if (key == "username")
                {
                    return doc.Root.Element("settings").Attribute("username").Value;
                }
                else if (key == "password")
                {
                    // An empty stored password is returned as is, without trying to decrypt it.
                    string storedPassword = doc.Root.Element("settings").Attribute("password").Value;
                    if (string.IsNullOrEmpty(storedPassword))
                    {
                        return storedPassword;
                    }
                    try
                    {
                        return poCrypto.DecryptStringAES(storedPassword);
                    }
                    catch (Exception ex0)
                    {
                        // Decryption failure is treated as a password still stored in plain text,
                        // and that raw value is returned.
                        Logging.Log("Stored login password is not encrypted yet.", ex0);
                        return storedPassword;
                    }
                }
                else
                    return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Stores the username as given and the password encrypted unless it is null or empty. All
        /// failures are swallowed, so the caller gets no sign that nothing was saved.
        /// </summary>
        public void SetCredentials(string username, string password)
        {
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
                XDocument doc = XDocument.Load(xmlPath);

                doc.Root.Element("settings").Attribute("username").Value = username;
                doc.Root.Element("settings").Attribute("password").Value = string.IsNullOrEmpty(password) ? password : poCrypto.EncryptStringAES(password);

                doc.Save(xmlPath);
            }
            catch
            { }
        }
        /// <summary>
        /// Loads the XML file, or creates its folder and a new document. For every setting it reads
        /// the stored value or, when the attribute is missing, writes the current field value as
        /// the default, then saves the merged file. The constructor defaults therefore seed a new
        /// file, and stored values win on later runs.
        /// </summary>
        public void GenerateInstallationFile()
        {
            string Filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
            try
            {
                XDocument doc = new XDocument();
                // Only the directory is created here; the file itself is written by doc.Save at
                // the end.
                if (!File.Exists(Filename))
                {
                    new FileInfo(Filename).Directory.Create();
                }
                else
                {
                    doc = XDocument.Load(Filename);
                }

                // A new XDocument has no root, so a file being created for the first time starts
                // from an empty root element.
                if (doc.Root == null)
                {
                    doc = new XDocument(new XElement("root"));
                }
                //APP SECTION
                _installationId = GetAttributeValue(ref doc, "guid", $"guid_{Process.GetCurrentProcess().SessionId}", Guid.NewGuid().ToString());
                // The installation id comes from attribute guid_<SessionId> of the guid element,
                // e.g. guid_2 in session 2, so each Windows session keeps its own id; a fresh Guid
                // is stored only when that attribute is missing. Booleans are passed as "1"/"0"
                // and read back as true only for "1".
                var autoUpdateString = _autoUpdate == true ? "1" : "0";
                _autoUpdate = GetAttributeValue(ref doc, "settings", "autoupdate", autoUpdateString) == "1";
                // The return values are ignored; these calls make sure the credential attributes
                // exist for GetCredential and SetCredentials.
                GetAttributeValue(ref doc, "settings", "username", "");
                GetAttributeValue(ref doc, "settings", "password", "");
                //SCHEDULER SECTION
                string initSync = _initSync == true ? "1" : "0";
                // Any stored value other than "1", including an empty one, reads back as false.
                var ignoreInitSync = _ignoreInitSync == true ? "1" : "0";
                _initSync = GetAttributeValue(ref doc, "scheduler", "initsync", initSync) == "1";
                _ignoreInitSync = GetAttributeValue(ref doc, "scheduler", "ignoreinitsync", ignoreInitSync) == "1";
                // Convert.ToInt32 throws a FormatException on non-numeric text, which leads to the
                // catch at the end and stops startup.
                _fromTimeInit = Convert.ToInt32(GetAttributeValue(ref doc, "scheduler", "fromtimeinit", _fromTimeInit.ToString()));
                _priorityType = GetAttributeValue(ref doc, "scheduler", "prioritytype", _priorityType);
                _priority = GetAttributeValue(ref doc, "scheduler", "priority", _priority);
                _fromTime = Convert.ToInt32(GetAttributeValue(ref doc, "scheduler", "fromtime", _fromTime.ToString()));
                _toTime = Convert.ToInt32(GetAttributeValue(ref doc, "scheduler", "totime", _toTime.ToString()));
                _elsePriority = GetAttributeValue(ref doc, "scheduler", "elsepriority", _elsePriority);

                //CLOUD SERVICES SECTION
                if (!GoogleAuthHelper.Get().IsConnected())
                {
                    // With Google disconnected the defaults become "0", but this affects only a
                    // missing attribute; a stored "1" is still read as enabled.
                    _gDriveEnabled = false;
                    _gMailEnabled = false;
                }
                var gdriveEnabled = _gDriveEnabled == true ? "1" : "0";
                _gDriveEnabled = GetAttributeValue(ref doc, "cloudservices", "gdrive_enabled", gdriveEnabled) == "1";
                _gDriveInterval = Convert.ToDouble(GetAttributeValue(ref doc, "cloudservices", "gdrive_interval", Convert.ToString(_gDriveInterval)));
                _gDriveLastRun = Convert.ToDateTime(GetAttributeValue(ref doc, "cloudservices", "gdrive_lastrun", Convert.ToString(_gDriveLastRun)));
                _gDriveDigitalFolder = (GetAttributeValue(ref doc, "cloudservices", "gdrive_digitalfolder", _gDriveDigitalFolder));
                var gmailEnabled = _gMailEnabled == true ? "1" : "0";
                _gMailEnabled = GetAttributeValue(ref doc, "cloudservices", "gmail_enabled", gmailEnabled) == "1";
                _gMailInterval = Convert.ToDouble(GetAttributeValue(ref doc, "cloudservices", "gmail_interval", Convert.ToString(_gMailInterval)));
                _gMailLastRun = Convert.ToDateTime(GetAttributeValue(ref doc, "cloudservices", "gmail_lastrun", Convert.ToString(_gMailLastRun)));
                _gMailDigitalFolder = (GetAttributeValue(ref doc, "cloudservices", "gmail_digitalfolder", _gMailDigitalFolder));

                // The same rule applies to OneDrive: a disconnected account changes only the
                // default, not a stored value.
                if (!MicrosoftAuthHelper.Get().IsConnected())
                {
                    _oneDriveEnabled = false;
                }
                var oneDriveEnabled = _oneDriveEnabled == true ? "1" : "0";
                _oneDriveEnabled = GetAttributeValue(ref doc, "cloudservices", "onedrive_enabled", oneDriveEnabled) == "1";
                _oneDriveInterval = Convert.ToDouble(GetAttributeValue(ref doc, "cloudservices", "onedrive_interval", Convert.ToString(_oneDriveInterval)));
                _oneDriveLastRun = Convert.ToDateTime(GetAttributeValue(ref doc, "cloudservices", "onedrive_lastrun", Convert.ToString(_oneDriveLastRun)));
                _oneDriveDigitalFolder = (GetAttributeValue(ref doc, "cloudservices", "onedrive_digitalfolder", _oneDriveDigitalFolder));
                _oneDriveUsername = (GetAttributeValue(ref doc, "cloudservices", "onedrive_username", _oneDriveUsername));

                //LEDGER SCHEDULER
                var ledgerSchedulerEnabled = _ledgerSchedulerEnabled == true ? "1" : "0";
                // Ledger scheduler settings follow the same read-or-seed pattern as the sections
                // above.
                _ledgerSchedulerEnabled = GetAttributeValue(ref doc, "ledgerscheduler", "ledgerscheduler_enabled", ledgerSchedulerEnabled) == "1";
                _ledgerSchedulerStartTime = Convert.ToInt32(GetAttributeValue(ref doc, "ledgerscheduler", "ledgerscheduler_starttime", Convert.ToString(_ledgerSchedulerStartTime)));
                _ledgerSchedulerInterval = Convert.ToDouble(GetAttributeValue(ref doc, "ledgerscheduler", "ledgerscheduler_interval", Convert.ToString(_ledgerSchedulerInterval)));
                // Splits the stored list on commas and converts each part, e.g. "0,1,1,1,1,1,0"
                // gives seven ints. An empty attribute splits to one empty string, on which
                // Convert.ToInt32 throws.
                _ledgerSchedulerEnabledOnDays = Array.ConvertAll(GetAttributeValue(ref doc, "ledgerscheduler", "ledgerscheduler_enabledondays", String.Join(",", _ledgerSchedulerEnabledOnDays)).Split(','), new Converter<string, int>(Convert.ToInt32));

                //DATABASE SECTION
                _dbType = GetAttributeValue(ref doc, "dbsettings", "type", _dbType);
                // Database settings are read as stored; only the password is encrypted.
                _dbHost = GetAttributeValue(ref doc, "dbsettings", "host", _dbHost);
                _dbName = GetAttributeValue(ref doc, "dbsettings", "db", _dbName);
                _dbUser = GetAttributeValue(ref doc, "dbsettings", "user", _dbUser);
                // The default is the encrypted current password, or null, which GetAttributeValue
                // turns into an empty string.
                _dbPass = GetAttributeValue(ref doc, "dbsettings", "pass", !string.IsNullOrEmpty(_dbPass) ? poCrypto.EncryptStringAES(_dbPass) : null);
                try
                {
                    // Only a FormatException is caught: a password stored as plain text fails to
                    // decode and stays in _dbPass unchanged. The next SetScanDbSettings stores it
                    // encrypted. Other exception types reach the outer catch.
                    _dbPass = !string.IsNullOrEmpty(_dbPass) ? poCrypto.DecryptStringAES(_dbPass) : null;
                }
                catch (System.FormatException ex0)
                {
                    Logging.Log("Probably this is the first time we encrypt a decrypted database password!", ex0);
                }

                //SCAN SECTION
                _digitalFolder = (GetAttributeValue(ref doc, "scan", "folder", _digitalFolder));
                // Scan settings follow the same read-or-seed pattern.
                var preprocessEnabled = _preProcessEnabled == true ? "1" : "0";
                _preProcessEnabled = GetAttributeValue(ref doc, "scan", "preprocess", preprocessEnabled) == "1";

                // Saving writes back every attribute added as a default during this run.
                doc.Save(Filename);
            }
            catch (Exception ex)
            {
                // The message box comes before logging and the rethrow, so the user is told before
                // the OnInit handler fails.
                DXMessageBox.Show("Δεν μπορεί να δημιουργηθεί ή να διαβαστεί το αρχείο αναγνωριστικού εγκατάστασης. Η εφαρμογή δεν μπορεί να ξεκινήσει, παρακαλώ επικοινωνήστε με την υποστήριξη.");
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the trimmed stored value of elementID/attributeID. When the element or attribute
        /// is missing it creates it with the default and returns that default untrimmed; a null or
        /// blank default becomes "". For example, a missing scheduler/fromtime with default "21" is
        /// added and "21" is returned, while a stored " 22 " returns "22". Any exception, such as a
        /// document without a root, is logged and the default is returned.
        /// </summary>
        private string GetAttributeValue(ref XDocument doc, string elementID, string attributeID, string default_value)
        {
            try
            {
                default_value = string.IsNullOrWhiteSpace(default_value) ? "" : default_value;
                if (doc.Root.Element(elementID) == null)
                {
                    doc.Root.Add(new XElement(elementID));
                }
                if (doc.Root.Element(elementID).Attribute(attributeID) == null)
                {
                    XAttribute attr = new XAttribute(attributeID, default_value);
                    doc.Root.Element(elementID).Add(attr);
                    return default_value;
                }

                return doc.Root.Element(elementID).Attribute(attributeID).Value.Trim();
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                return default_value;
            }
        }

        /// <summary>
        /// Returns true when already elevated. Otherwise, when not silent, the user is asked: Yes
        /// restarts elevated and returns true, No returns false. In silent mode it restarts without
        /// asking and returns true.
        /// </summary>
        public bool CheckAdmin(bool silent = false)
        {
            bool Admin = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            if (!Admin)
            {
                if (!silent)
                {
                    if ((DXMessageBox.Show("Για να εκτελέσετε τη συγκεκριμένη λειτουργία απαιτούνται δικαιώματα διαχειριστή. Εκκίνηση της εφαρμογής ως διαχειριστής;", "Εκκίνηση ως Διαχειριστής", MessageBoxButtons.YesNo) == DialogResult.Yes))
                    {
                        RestartAsAdmin();
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    RestartAsAdmin();
                }
            }
            return true;
        }

        /// <summary>
        /// Relaunches this assembly through the shell with the RunAs verb, which asks Windows for
        /// elevation, passing /ignore_running, and then exits this instance. If elevation is
        /// declined, Process.Start throws, so Exit is not reached and the exception goes to the
        /// caller.
        /// </summary>
        void RestartAsAdmin()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                UseShellExecute = true,
                Verb = "RunAs",
                Arguments = "/ignore_running",
                FileName = Assembly.GetExecutingAssembly().CodeBase
            };
            Process.Start(startInfo);
            AppHelper.Application.Exit();
        }

        /// <summary>
        /// Opens the Run key of the 32-bit HKLM view read-only. Autorun counts as on when the
        /// SYSTEM_TRAY_REGISTRY_KEY value exists, whatever its content, and off when the key or the
        /// value is missing.
        /// </summary>
        public void InitAutoRun()
        {
            RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            if (key != null)
            {
                if (key.GetValue(Consts.SYSTEM_TRAY_REGISTRY_KEY) != null)
                {
                    _autorun = true;
                }
                else
                {
                    _autorun = false;
                }
            }
            else
            {
                _autorun = false;
            }
        }
        public bool AutoRun
        {
            get
            {
                return _autorun;
            }
        }
        /// <summary>
        /// Returns true at once when the value already matches AutoRun. Otherwise it adds or
        /// removes the Run entry in the 32-bit HKLM view, which needs write access there. Any
        /// exception is handed to CheckAdmin, whose answer (or restart) becomes the result.
        /// </summary>
        public bool SaveAutoRun(bool Value)
        {
            if (this.AutoRun != Value)
            {
                try
                {
                    RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (key != null)
                    {
                        if (Value)
                        {
                            // An existing entry is left as it is; the path is written in quotes so
                            // a folder containing spaces still starts.
                            if (key.GetValue(SYSTEM_TRAY_REGISTRY_KEY) == null)
                            {
                                string path = Path.GetFullPath(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                                key.SetValue(Consts.SYSTEM_TRAY_REGISTRY_KEY, "\"" + path + "\"", RegistryValueKind.String);
                                key.Close();
                            }
                        }
                        else
                        {
                            key.DeleteValue(SYSTEM_TRAY_REGISTRY_KEY);
                        }
                        _autorun = Value;
                    }
                    return true;
                }
                catch
                {
                    return CheckAdmin();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the four ledger scheduler attributes and then clears
        /// DALedgerSchedulerSettingsHasChanged. The ledgerscheduler element and its attributes must
        /// already exist from GenerateInstallationFile.
        /// </summary>
        public void SetLedgerSchedulerSettings()
        {
            try
            {
                string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, XML_OPS_NAME);
                XDocument doc = XDocument.Load(xmlPath);

                doc.Root.Element("ledgerscheduler").Attribute("ledgerscheduler_enabled").Value = LedgerSchedulerEnabled == true ? "1" : "0";
                doc.Root.Element("ledgerscheduler").Attribute("ledgerscheduler_starttime").Value = LedgerSchedulerStartTime.ToString();
                doc.Root.Element("ledgerscheduler").Attribute("ledgerscheduler_interval").Value = LedgerSchedulerInterval.ToString();
                // An empty day array would be stored as an empty string, which
                // GenerateInstallationFile cannot parse back.
                doc.Root.Element("ledgerscheduler").Attribute("ledgerscheduler_enabledondays").Value = String.Join(",", LedgerSchedulerEnabledOnDays);

                doc.Save(xmlPath);

                AppHelper.Application.DALedgerSchedulerSettingsHasChanged = false;
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                throw;
            }
        }

        /// <summary>
        /// The tray icon is removed first, then the main form is closed through the MainForm
        /// getter, which builds a form if none exists. ExitThread then ends the message loop that
        /// runs this context.
        /// </summary>
        public void Exit()
        {
            _systemTray.RemoveTrayIcon();
            AppHelper.Application.MainForm.Close();
            AppHelper.Application.NotificationFormStandalone = null;
            // The getter reassigns the field from DXfNotificationsStandalone.Instance, so Close
            // acts on that shared instance despite the null assignment just before.
            AppHelper.Application.NotificationFormStandalone.Close();
            Application.ExitThread();
        }

        /// <summary>
        /// Runs Consts.MigrateAppSettings and opens the configuration file named by
        /// Consts._app_config on first read. A missing file is created by a full save, and the
        /// settings collection is cached until the setter replaces it.
        /// </summary>
        public KeyValueConfigurationCollection AppSettings
        {
            get
            {
                if (_appSettings == null)
                {
                    Consts.MigrateAppSettings();
                    var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = Consts._app_config };
                    var configuration = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                    if (!configuration.HasFile)
                    {
                        configuration.Save(ConfigurationSaveMode.Full);
                    }
                    _appSettings = configuration.AppSettings.Settings;
                }
                return _appSettings;
            }
            set
            {
                _appSettings = value;
            }
        }
        /// <summary>
        /// Created lazily and kept; CustomApplicationContext_OnInit uses it to log in.
        /// </summary>
        public UserManager UserManager
        {
            get
            {
                if (_userManager == null)
                {
                    _userManager = new UserManager();
                }
                return _userManager;
            }
        }
        public SyncManager SyncManager
        {
            get
            {
                if (_syncManager == null)
                {
                    _syncManager = new SyncManager();
                }
                return _syncManager;
            }
        }
        public DigitalAccountingManager DigitalAccountingManager
        {
            get
            {
                if (_digitalAccountingManager == null)
                {
                    _digitalAccountingManager = new DigitalAccountingManager();
                }
                return _digitalAccountingManager;
            }
        }
        /// <summary>
        /// Taken from DigitalAccountingLogger.Get on first read and cached here.
        /// </summary>
        public DigitalAccountingLogger DigitalAccountingLogger
        {
            get
            {
                if(_digitalAccountingLogger == null)
                {
                    _digitalAccountingLogger = DigitalAccountingLogger.Get();
                }
                return _digitalAccountingLogger;
            }
        }
        public bool ClosingApplication
        {
            get
            {
                return _closingApplication;
            }
            set
            {
                _closingApplication = value;
            }
        }
        /// <summary>
        /// Cached result of GoogleAuthHelper.Get; GenerateInstallationFile calls Get directly
        /// instead of using this property.
        /// </summary>
        public GoogleAuthHelper GoogleAuthHelper
        {
            get
            {
                if(_googleAuthHelper == null)
                {
                    _googleAuthHelper = GoogleAuthHelper.Get();
                }
                return _googleAuthHelper;
            }
        }
        public MicrosoftAuthHelper MicrosoftAuthHelper
        {
            get
            {
                if (_microsoftAuthHelper == null)
                {
                    _microsoftAuthHelper = MicrosoftAuthHelper.Get();
                }
                return _microsoftAuthHelper;
            }
        }
        public SystemTray SystemTray
        {
            get
            {
                if (_systemTray == null)
                {
                    _systemTray = new SystemTray();
                }
                return _systemTray;
            }
        }
        /// <summary>
        /// Built lazily, and rebuilt on each read while the cached Storage has a null _storagePath,
        /// so reads keep trying to obtain a path.
        /// </summary>
        public Storage LocalStorage
        {
            get
            {
                if (_localStorage == null)
                {
                    _localStorage = new Storage();
                }
                else
                {
                    if (_localStorage._storagePath == null)
                    {
                        _localStorage = new Storage();
                    }
                }
                return _localStorage;
            }
            set
            {
                _localStorage = value;
            }
        }
        /// <summary>
        /// Same rule as LocalStorage: a cached instance with a null _notificationsPath is replaced
        /// on each read.
        /// </summary>
        public Notifications LocalNotifications
        {
            get
            {
                if (_localNotifications == null)
                {
                    _localNotifications = new Notifications();
                }
                else
                {
                    if (_localNotifications._notificationsPath == null)
                    {
                        _localNotifications = new Notifications();
                    }
                }
                return _localNotifications;
            }
            set
            {
                _localNotifications = value;
            }
        }
        public Updater Updater
        {
            get
            {
                if (_updater == null)
                {
                    _updater = new Updater();
                }
                return _updater;
            }
        }
        public ExcelFile ExcelFile
        {
            get
            {
                if (_excelFile == null)
                {
                    _excelFile = new ExcelFile();
                }
                return _excelFile;
            }
        }
        /// <summary>
        /// Built lazily. When AppHelper.ForceOpenMainForm is set and the form is fully transparent,
        /// it is made visible on its own UI thread through SafeInvoke. Form opacity at or above 1
        /// means fully opaque.
        /// </summary>
        public DXfMain MainForm
        {
            get
            {
                if (_mainForm == null)
                {
                    _mainForm = new DXfMain();
                }

                if (AppHelper.ForceOpenMainForm && _mainForm.Opacity == 0)
                {
                    _mainForm.SafeInvoke((m) =>
                    {
                        _mainForm.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
                        _mainForm.Opacity = 100;
                    });
                }

                return _mainForm;
            }
            set
            {
                _mainForm = value;
            }
        }
        /// <summary>
        /// Each read refreshes the field from the shared DXfNotificationsStandalone.Instance, so
        /// the setter's value lasts only until the next read.
        /// </summary>
        public DXfNotificationsStandalone NotificationFormStandalone
        {
            get
            {
                _notificationFormStandalone = DXfNotificationsStandalone.Instance;
                return _notificationFormStandalone;
            }
            set
            {
                _notificationFormStandalone = value;
            }
        }
        public bool IsDisconnected
        {
            get
            {
                return _isDisconnected;
            }
            set
            {
                _isDisconnected = value;
            }
        }
        public bool backgroundWorkerStarted
        {
            get
            {
                return _backgroundWorkerStarted;
            }
            set
            {
                _backgroundWorkerStarted = value;
            }
        }
        /// <summary>
        /// Asks the app server on every read, passing AppVersion, which may be null.
        /// </summary>
        public bool IsCompatible
        {
            get
            {
                return AppHelper.AppContext.GetAppServer.GetCompatibility(AppVersion);
            }
        }
        public bool IsSol
        {
            get
            {
                return Consts.SPEC_PRODUCT == "SOL";
            }
        }
        /// <summary>
        /// Converts the text from AppHelper.FormatProductVersion(Version) to a long and caches it.
        /// An InvalidDeploymentException is logged and gives null without caching, while other
        /// exceptions, such as a failed conversion, propagate.
        /// </summary>
        public long? AppVersion
        {
            get
            {
                try
                {
                    if (!_appVersion.HasValue)
                    {
                        _appVersion = Convert.ToInt64(AppHelper.FormatProductVersion(Version));
                    }
                    return _appVersion;
                }
                catch (InvalidDeploymentException ex)
                {
                    Logging.Log(ex);
                    return null;
                }
            }
        }
        /// <summary>
        /// Built once from the executing assembly's version as Major.Minor.Build.Revision and
        /// cached.
        /// </summary>
        public string Version
        {
            get
            {
                try
                {
                    if (_version == null)
                    {
                        Version version = Assembly.GetExecutingAssembly().GetName().Version;
                        _version = version.Major.ToString() +
                                        "." + version.Minor.ToString() +
                                        "." + version.Build.ToString() +
                                        "." + version.Revision.ToString();
                    }
                    return _version;
                }
                catch (InvalidDeploymentException ex)
                {
                    Logging.Log(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Sets the defaults that GenerateInstallationFile writes into the XML wherever an
        /// attribute is missing.
        /// </summary>
        public CustomApplicationContext()
        {
            OnInit += CustomApplicationContext_OnInit;
            AppName = "ZaldeMex.CrashHandler";
            CustomTimers = new List<CustomTimer>();
            _autorun = true;
            _autoUpdate = true;
            _initSync = true;
            _ignoreInitSync = true;
            _priorityType = "1";
            _priority = "BelowNormal";
            _fromTime = 21;
            _toTime = 22;
            _fromTimeInit = 21;
            _preProcessFilesInterval = (double)900000; //15 min
            _ledgerSchedulerInterval = (double)900000;//15 min
            // Seven zeros, stored as "0,0,0,0,0,0,0" on first run.
            _ledgerSchedulerEnabledOnDays = new int[7];
            _gDriveInterval = (double)900000;           //15 min
            _gDriveDigitalFolder = "digital";
            _gMailInterval = (double)900000;            //15 min
            _gMailDigitalFolder = "digital";
            _oneDriveInterval = (double)900000;           //15 min
            _oneDriveDigitalFolder = "digital";
            _oneDriveUsername = "";
            _elsePriority = "BelowNormal";
            _showGeneralNtfs = true;
            Components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Startup sequence. Reading MainForm here creates _mainForm, which the later LoadForm
        /// calls use directly. Running jobs and the crash handler are stopped and, after a
        /// two-second pause, the crash handler is started again. The XML is merged before login so
        /// GetCredential can read stored credentials. DoEvents keeps the UI responsive between
        /// these steps.
        /// </summary>
        public void CustomApplicationContext_OnInit(object sender, EventArgs e)
        {
            AppHelper.Application.MainForm.ResetChildForms(false);

            ecConfig.RegisterGlobalVars();
            Application.DoEvents();
            StopAllJobs();
            StopCrashHandler();
            Application.DoEvents();

            System.Threading.Thread.Sleep(2000);

            Application.DoEvents();
            StartCrashHandler();
            GenerateInstallationFile();
            InitAutoRun();
            // open the login form first            

            AppHelper.Application.Importer.Connections = new Dictionary<ProductTypeEnum, DbConnection>();
            IsDisconnected = false;  // before the views of the login are loaded (a failed reconnect sets it again)
            // After a successful login, fewer than three importer connections on a non-SOL build
            // opens Settings; otherwise Sync opens. A failed login leaves the current form as it
            // is.
            if (UserManager.Login() == Classes.UserManager.LoginState.Success)
            {
                if (AppHelper.Application.Importer.Connections.Count < 3 && !AppHelper.Application.IsSol)
                {
                    _mainForm.LoadForm(AppHelper.UI_ChildForms.Settings, false, true);
                }
                else
                {
                    _mainForm.LoadForm(AppHelper.UI_ChildForms.Sync, false, true);
                }
            }
            AppHelper.Application.SystemTray.HidePopupMenu();

            // Resetting this flag also refreshes the tray icon through the setter.
            SettingsChanged = false;

            // A failure to start digital accounting is logged and does not stop the rest of
            // startup.
            try
            {
                AppHelper.Application.DigitalAccountingManager.Start();
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
        }
        /// <summary>
        /// Raises OnInit synchronously when it has a subscriber, passing the field e.
        /// </summary>
        public void InitializeContext()
        {
            if (OnInit != null)
            {
                OnInit(this, this.e);
            }
        }
        /// <summary>
        /// After disposing, the field is cleared so the next MainForm read builds a new form.
        /// </summary>
        public void CloseMainForm()
        {
            MainForm.Close();
            MainForm.Dispose();
            MainForm = null;
        }
        /// <summary> 
        /// Used to create new jobs
        /// </summary>
        public void StartJob(string key, long interval, ElapsedEventHandler handler, System.ComponentModel.ISynchronizeInvoke syncObject, bool forceStart = true)
        {
            // Any earlier job with this key is stopped and disposed first, so a restart replaces
            // it. The interval is in milliseconds, and an interval of zero or less makes the Timer
            // constructor throw.
            StopJob(key);

            this.CustomTimers.Add(new CustomTimer()
            {
                Key = key,
                Timer = new System.Timers.Timer(interval),
                Handler = handler
            });

            // The job was added just above, so this lookup finds it.
            if (this.CustomTimers.Where(x => x.Key == key).FirstOrDefault() != null)
            {
                // With a SynchronizingObject such as a form, Elapsed runs on that object's thread;
                // with null it runs on a thread-pool thread.
                this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Timer.SynchronizingObject = syncObject;
                this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Timer.Elapsed += this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Handler;
                // With forceStart the handler runs once right away on the calling thread with null
                // event args, so handlers must accept a null argument.
                if (this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Handler != null & forceStart == true)
                {
                    this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Handler
                        .Invoke(this, null);
                }
                this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Timer.Start();
            }

        }

        /// <summary>
        /// Remove Job
        /// </summary>
        public void StopJob(string key)
        {
            // Stops the timer, detaches the same handler that StartJob attached, disposes the
            // timer and drops the job; an unknown key does nothing.
            if (this.CustomTimers.Where(x => x.Key == key).FirstOrDefault() != null)
            {
                this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Timer.Stop();
                this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Timer.Elapsed -= this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Handler;
                this.CustomTimers.Where(x => x.Key == key).FirstOrDefault().Timer.Dispose();

                CustomTimers.Remove(this.CustomTimers.Where(x => x.Key == key).FirstOrDefault());
            }

        }

        public void StopAllJobs()
        {
            // Iterates from the end because StopJob removes the entry from CustomTimers.
            for (int i = CustomTimers.Count - 1; i >= 0; i--)
            {
                StopJob(CustomTimers[i].Key);
            }
        }

        /// <summary>
        /// A running process in the current session whose name contains AppName counts as a match;
        /// only when none exists is AppName plus ".exe" started from the startup folder.
        /// </summary>
        public void StartCrashHandler()
        {
            var match = false;
            foreach (Process proc in Process.GetProcesses())
            {
                if (proc.ProcessName.Contains(AppName) && proc.SessionId == Process.GetCurrentProcess().SessionId)
                {
                    match = true;
                }

            }

            if (!match)
            {
                Process.Start(Application.StartupPath + Path.DirectorySeparatorChar + AppName + ".exe");
            }
        }

        public void StopCrashHandler()
        {
            try
            {
                // Kills every process in this session whose name contains AppName and waits for
                // each to exit. Any exception is swallowed and ends the loop, so later matches may
                // stay alive.
                foreach (Process proc in Process.GetProcesses())
                {
                    if (proc.ProcessName.Contains(AppName) && proc.SessionId == Process.GetCurrentProcess().SessionId)
                    {
                        proc.Kill();
                        proc.WaitForExit();
                        proc.Close();
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// A port counts as free unless an active TCP connection uses it as its local port.
        /// Listening sockets are reported by a different call and are not checked here.
        /// </summary>
        public bool CheckPort(int portnumber)
        {
            bool IsFree = true;
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpConnInfoArray = ipGlobalProperties.GetActiveTcpConnections();
            foreach (TcpConnectionInformation item in tcpConnInfoArray)
            {
                if (item.LocalEndPoint.Port == portnumber)
                {
                    IsFree = false;
                }
            }
            return IsFree;
        }

        /// <summary>
        /// Pairs a job key with its timer and the handler delegate, so StopJob can unsubscribe
        /// exactly the delegate that StartJob attached.
        /// </summary>
        public class CustomTimer
        {
            private string _key;
            private System.Timers.Timer _timer;
            private System.Timers.ElapsedEventHandler _handler;

            public string Key
            {
                get
                {
                    return _key;
                }
                set
                {
                    _key = value;
                }
            }
            public System.Timers.Timer Timer
            {
                get
                {
                    return _timer;
                }
                set
                {
                    _timer = value;
                }
            }
            public System.Timers.ElapsedEventHandler Handler
            {
                get
                {
                    return _handler;
                }
                set
                {
                    _handler = value;
                }
            }
            public CustomTimer()
            {
            }
        }

        public enum ServiceState
        {
            Unknown = -1, // The state cannot be (has not been) retrieved.
            NotFound = 0, // The service is not known on the host server.
            Stop = 1,
            Run = 2,
            Stopping = 3,
            Starting = 4,
        }
    }
}
