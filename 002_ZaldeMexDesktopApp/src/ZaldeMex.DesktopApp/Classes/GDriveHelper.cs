using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using Google;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Download;
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Services;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// Μεπέθοδοι οι οποίες συνεργάζονται με εξωτερικές υπηρεσίες Google και ειδικά με το Google Drive για λήψεις αρχείων από τις μονάδες ψηφιοποίησης
    /// </summary>
    public sealed class GDriveHelper
    {
        /// <summary>
        /// The handlers only ever set failure; Init restores success before a run.
        /// </summary>
        public bool Succeed { get { return succeed; } }
        public string Error { get { return error; } }
        /// <summary>
        /// Manual makes the error handlers pass message text to the auth helper events. Other kinds
        /// send empty text for token and task errors.
        /// </summary>
        public DigitalAccountingTaskStartKindEnum StartKind
        {
            get
            {
                return startKind;
            }

            set
            {
                startKind = value;
            }
        }

        public Exception Exception { get { return exception; } }

        /// <summary>
        /// Page size of every paged list request in this class. Ten items take three requests (4 +
        /// 4 + 2).
        /// </summary>
        public static readonly int GDRIVE_PAGESIZE = 4;
        public static readonly string GDRIVE_LOCAL_TEMP_DA_FOLDER = "gdrive_da_temp"; //The temp folder to be downloaded
        //για να αντιγραφούν τα αρχεία. Δημιουργείται μια υποδιαίρεση με βάση το όνομα του φακέλου της εταιρίας
        public static readonly string DIGITAL_LOCAL_FOLDER = "Digital";
        /// <summary>
        /// Name of the Drive subfolder under each company folder that downloaded files are moved
        /// into, so they are not downloaded again.
        /// </summary>
        public static readonly string GDRIVE_DOWNLOADED_FOLDER = "transferred";// The folder structure inside of GDRIVE_LOCAL_TEMP_DA_FOLDER folder where the downloaded files will be placed

        private Exception exception;
        private DigitalAccountingTaskStartKindEnum startKind;
        private string error;
        private bool succeed;
        private static GDriveHelper instance;
        private UserCredential credential;
        private string[] scopes;
        private string applicationName;
        private static string deviceId; //The device Id(Name) for checking the folders found into the transferred folders

        /// <summary>
        /// Γέμισμα του Singleton pattern
        /// </summary>
        /// <returns></returns>
        public static GDriveHelper Get()
        {
            // One shared instance per process. Result flags, StartKind and credential are shared
            // by every caller, so callers reset with Init before a run.
            if (instance == null)
            {
                instance = new GDriveHelper();
            }
            return instance;
        }

        /// <summary>
        /// Constructor for general purpoises when I don't have the device id
        /// </summary>
        private GDriveHelper()
        {
            // The full Drive scope. CheckAuth rejects tokens that lack it.
            scopes = new string[] { DriveService.Scope.Drive };
            applicationName = "Digital Accounting - Connector";
            // deviceId is static and resolved once, by the first construction. It names the
            // per-device subfolder looked up in every company folder.
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = AppHelper.GetDeviceId();
            }
        }

        /// <summary>
        /// Initializes the flags and message of the result
        /// </summary>
        public void Init()
        {
            // Only the result flags are reset; credential and StartKind are kept.
            succeed = true;
            error = string.Empty;
            exception = null;
        }

        /// <summary>
        /// Moves recuselively the files found into the transferred folder(and subsequently sub-folder which is the Id of the device)
        /// of the sync folder to a temp one to be processed by the Fenvovia Cloud App.
        /// </summary>
        /// <param name="outputFolder">The folder to put the temp</param>
        /// <param name="isCanceled">A callback function to be called to get if the move process is cancelled or not</param>
        /// <param name="inProgress">A callback function to be called after moving each file</param>
        /// <param name="beginProgress">A callback function to be called to get the total items to be moved</param>
        public void DownloadDigitalFiles(string outputFolder, Func<bool> isCanceled,
            Action<int, int, bool, GDriveResult> inProgress, Action<int> beginProgress)
        {
            // Flow: sync folder, then each company subfolder, then its device subfolder. Each file
            // there is downloaded to outputFolder\<company>\ and moved on Drive into the company's
            // transferred folder so it is not downloaded again. RollbackFiles does nothing here
            // unless a credential is already held from an earlier call.
            if (isCanceled != null && isCanceled()) //The user cancelled
            {
                RollbackFiles(); //Check that all the files that maybe copied to local temp folders have been returned human back
                return;
            }
            CheckAuth();
            // credential is null here when Google is not connected, no token was returned, or the
            // Drive scope is missing. The reason is already recorded in Error.
            if (credential == null) { return; }

            DriveService service = GetDriveService();

            if (service != null)
            {
                string syncFolderId = GetSyncFolderId(service);
                if (string.IsNullOrEmpty(syncFolderId)) { return; }

                // Walks the same company and device folders once before downloading to get the
                // grand total. On an API error it returns what it had counted so far, possibly 0,
                // and the error flags are already set.
                int total = GetTotalFilesForDownlooad(service, syncFolderId);
                int cnt = 0;

                if (inProgress != null)
                {
                    // Reports 0 of total before any download starts so the caller has the total up
                    // front.
                    inProgress(cnt, total, false, null);             //Δείξιμο κανονικής προόδου και εμφάνιση στοιχείων
                }

                if (isCanceled != null && isCanceled()) //The user cancelled
                {
                    RollbackFiles(); //Check that all the files that maybe copied to local temp folders have been returned human back
                    return;
                }

                try
                {
                    string companyFoldersPageToken = null;
                    do
                    {
                        // Define parameters of request.
                        FilesResource.ListRequest companyFoldersListRequest = service.Files.List();
                        // The id is quoted for the query. Only non-trashed folders directly under
                        // the sync folder are listed; with a page size of 4, ten company folders
                        // take three list calls (4, 4, 2).
                        companyFoldersListRequest.Q = "\"" + syncFolderId + "\" in parents and mimeType='application/vnd.google-apps.folder' and trashed = false";
                        companyFoldersListRequest.PageSize = GDRIVE_PAGESIZE;
                        companyFoldersListRequest.PageToken = companyFoldersPageToken;
                        companyFoldersListRequest.Fields = "nextPageToken, files(id, name, appProperties)";

                        // List files.
                        FileList companyFoldersFileList = companyFoldersListRequest.Execute();
                        IList<Google.Apis.Drive.v3.Data.File> companyFolders = companyFoldersFileList.Files;
                        if (companyFolders != null && companyFolders.Count > 0)
                        {
                            foreach (var companyFolder in companyFolders)
                            {
                                // Checked per company folder before any local folder is created
                                // for it.
                                if (isCanceled != null && isCanceled()) //The user cancelled
                                {
                                    RollbackFiles(); //Check that all the files that maybe copied to local temp folders have been returned human back
                                    return;
                                }
                                // Create directory the name of the company if not exists
                                string localFolderPath = outputFolder.EndsWith("\\") == true ? outputFolder + GetSafeLocalName(companyFolder.Name) : outputFolder + "\\" + GetSafeLocalName(companyFolder.Name);
                                // Remote names pass through GetSafeLocalName, so each company
                                // folder becomes exactly one folder directly under outputFolder.
                                if (!Directory.Exists(localFolderPath))
                                {
                                    Directory.CreateDirectory(localFolderPath);
                                }

                                // Get the device folder from the company folder
                                string deviceDirectoryId = GetSubDirectoryByName(service, companyFolder.Id, deviceId);
                                // GetSubDirectoryByName returns string.Empty both when the folder
                                // is missing and on error. Company folders without a device folder
                                // are skipped, though their local folder has already been created.
                                if (deviceDirectoryId != string.Empty) //Υπάρχει το φάκελος της συσκευής
                                {
                                    //Έλεγχος αν υπάρχει ο μετακινημένος φάκελος, αν όχι να δημιουργηθεί
                                    string processedDirectoryId = GetSubDirectoryByName(service, companyFolder.Id, GDRIVE_DOWNLOADED_FOLDER);
                                    if (processedDirectoryId == string.Empty)
                                    {
                                        // The transferred folder gets its own name as description.
                                        // If it cannot be created the whole download stops, and
                                        // the finally block still rolls back.
                                        Google.Apis.Drive.v3.Data.File createdComletedDirectory = CreateSubDirectory(service, GDRIVE_DOWNLOADED_FOLDER, GDRIVE_DOWNLOADED_FOLDER, companyFolder.Id);
                                        if (createdComletedDirectory == null)
                                        {
                                            return;
                                        }
                                        processedDirectoryId = createdComletedDirectory.Id;
                                    }

                                    string deviceFilesPageToken = null;
                                    do
                                    {
                                        List<Task> tasks;
                                        // Define parameters of request.
                                        FilesResource.ListRequest deviceFilesListRequest = service.Files.List();
                                        // Only TIFF, BMP, JPEG, PNG and PDF files are picked up.
                                        // Any other file in a device folder is left where it is.
                                        deviceFilesListRequest.Q = "\"" + deviceDirectoryId + "\" in parents and mimeType in 'image/tiff', 'image/bmp', 'image/jpeg', 'image/png', 'application/pdf' and trashed = false";
                                        deviceFilesListRequest.PageSize = GDRIVE_PAGESIZE;
                                        deviceFilesListRequest.PageToken = deviceFilesPageToken;
                                        deviceFilesListRequest.Fields = "nextPageToken, files(id, name, size, appProperties)";

                                        // List files.
                                        FileList deviceFilesFileList = deviceFilesListRequest.Execute();
                                        IList<Google.Apis.Drive.v3.Data.File> deviceFiles = deviceFilesFileList.Files;
                                        if (deviceFiles != null && deviceFiles.Count > 0)
                                        {
                                            if (beginProgress != null)
                                            {
                                                // The grand total is passed, not the size of this
                                                // page, and it is sent again for every page that has
                                                // files.
                                                beginProgress(total); //Ενημέρωση του UI sο συνολικό πλήθος αρχείων προς μεταφορά
                                            }

                                            tasks = new List<Task>();
                                            // A new token source per page, so a cancel during one
                                            // page's downloads only affects that page's tasks and
                                            // wait.
                                            CancellationTokenSource tasksTokenSource = new CancellationTokenSource();
                                            CancellationToken ct = tasksTokenSource.Token;

                                            foreach (var companyFile in deviceFiles)
                                            {
                                                // A cancel raised by a running download's progress
                                                // handler surfaces here as
                                                // OperationCanceledException. It is not caught
                                                // inside the loop, so the remaining files of the
                                                // page are not scheduled and the outer catch
                                                // (Exception) records it as a task error.
                                                ct.ThrowIfCancellationRequested();
                                                if (isCanceled != null && isCanceled()) //The user cancelled
                                                {
                                                    RollbackFiles(); //Check that all the files that maybe copied to local temp folders have been returned human back
                                                    return;
                                                }

                                                tasks.Add(Task.Run(() =>
                                                {
                                                    string localFilePath = localFolderPath.EndsWith("\\") == true ? localFolderPath + GetSafeLocalName(companyFile.Name) : localFolderPath + "\\" + GetSafeLocalName(companyFile.Name);

                                                    // Rechecked inside the task because the task may
                                                    // start after the user has cancelled. A skipped file
                                                    // still advances the counter so progress can reach
                                                    // total.
                                                    if (isCanceled == null || !isCanceled())
                                                    {
                                                        FilesResource.GetRequest request = service.Files.Get(companyFile.Id);

                                                        var stream = new System.IO.MemoryStream();

                                                        // Add a handler which will be notified on progress Changed.
                                                        // It will notify on each chunk download and when the
                                                        // download is completed or failed.
                                                        request.MediaDownloader.ChunkSize = 1024;
                                                        // With a 1024-byte chunk size this handler fires
                                                        // about once per kilobyte, so isCanceled is polled
                                                        // that often during a download. A 5 MB file raises
                                                        // roughly 5,120 Downloading events.
                                                        request.MediaDownloader.ProgressChanged += (IDownloadProgress progress) =>
                                                        {
                                                            switch (progress.Status)
                                                            {
                                                                case Google.Apis.Download.DownloadStatus.Downloading:
                                                                    {
                                                                        if (isCanceled != null && isCanceled()) //The user cancelled
                                                                        {
                                                                            // Cancelling the page's token makes the WaitAll
                                                                            // below throw OperationCanceledException and keeps
                                                                            // tasks that have not started from running. The file
                                                                            // being downloaded is not written locally.
                                                                            tasksTokenSource.Cancel();
                                                                            return;
                                                                        }
                                                                        break;
                                                                    }
                                                                case Google.Apis.Download.DownloadStatus.Completed:
                                                                    {
                                                                        if (isCanceled != null && isCanceled()) //The user cancelled
                                                                        {
                                                                            tasksTokenSource.Cancel();
                                                                            return;
                                                                        }
                                                                        // Open a output stream to our local destination
                                                                        System.IO.FileStream fs = AppHelper.GetSafeFileStream(localFilePath);

                                                                        // Write the file
                                                                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                                                                        // The memory stream was rewound just above. Download
                                                                        // leaves its position at the end, and without the
                                                                        // seek nothing would be copied.
                                                                        stream.CopyTo(fs);
                                                                        fs.Close();

                                                                        //Move the file to co,etd folder, for not to be downloaded again
                                                                        MoveSessionFileToProcessed(companyFile.Id, companyFolder.Id, processedDirectoryId);

                                                                        // Progress is reported only after the local write
                                                                        // and the move to the transferred folder have been
                                                                        // attempted.
                                                                        if (inProgress != null)
                                                                        {
                                                                            // Size is in bytes and may be absent, which gives 0.
                                                                            // Example: 1,572,864 / 1024 / 1024 = 1.5, reported
                                                                            // as "1.5 Mb".
                                                                            decimal fsize = Convert.ToDecimal(companyFile.Size.GetValueOrDefault() / 1024f / 1024f);
                                                                            fsize = Math.Round(fsize, 2);
                                                                            inProgress(++cnt, total, false, new GDriveResult() { Folder = companyFolder.Name, Filename = companyFile.Name, Filesize = fsize.ToString() + " Mb" });             //Δείξιμο κανονικής προόδου και εμφάνιση στοιχείων
                                                                        }
                                                                        break;
                                                                    }
                                                                case Google.Apis.Download.DownloadStatus.Failed:
                                                                    {
                                                                        if (isCanceled != null && isCanceled()) //The user cancelled
                                                                        {
                                                                            tasksTokenSource.Cancel();
                                                                            return;
                                                                        }
                                                                        if (inProgress != null)
                                                                        {
                                                                            inProgress(++cnt, total, false, null);             //Δείξιμο κανονικής προόδου και εμφάνιση στοιχείων
                                                                        }
                                                                        break;
                                                                    }
                                                            }
                                                        };

                                                        try
                                                        {
                                                            request.Download(stream);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Download failures are caught per file so the other
                                                            // tasks of the page keep running. The counter still
                                                            // advances and Succeed turns false.
                                                            if (inProgress != null)
                                                            {
                                                                inProgress(++cnt, total, false, null);
                                                            }

                                                            HandleTaskException(ex, string.Empty);
                                                            Logging.Log(ex);
                                                        }
                                                    }
                                                    else if (inProgress != null)
                                                    {
                                                        inProgress(++cnt, total, false, null);
                                                    }
                                                }, ct));
                                            }

                                            try
                                            {
                                                // 7,200,000 ms is 2 × 60 × 60 × 1000, two hours, the
                                                // same as the HttpClient timeout set in
                                                // GetDriveService. If the time runs out, WaitAll
                                                // returns false without throwing and the loop goes
                                                // on to the next page while unfinished tasks keep
                                                // running.
                                                Task.WaitAll(tasks.ToArray(), 7200000, ct); //Wait up to 2 hours
                                            }
                                            catch (OperationCanceledException)
                                            {
                                                // Rolls back right after a cancelled wait; the
                                                // finally block rolls back again when the run ends.
                                                RollbackFiles(); //Check that all the files that maybe copied to local temp folders have been returned human back
                                            }
                                            tasksTokenSource.Dispose();
                                        }
                                        deviceFilesPageToken = deviceFilesFileList.NextPageToken;
                                    }
                                    while (deviceFilesPageToken != null);
                                }
                            }
                        }
                        // The next page token is null if there are no more files to download.
                        companyFoldersPageToken = companyFoldersFileList.NextPageToken;
                    }
                    while (companyFoldersPageToken != null);
                }
                catch (GoogleApiException ex)
                {
                    HandleGoogleApiException(ex);
                }
                catch (TokenResponseException ex)
                {
                    HandleTokenReponseException(string.Empty);
                    Logging.Log(ex);
                }
                catch (Exception ex)
                {
                    HandleTaskException(ex, string.Empty);
                    Logging.Log(ex);
                }
                finally
                {
                    // Runs on every exit from the try block: normal completion, the early returns
                    // inside it, and handled exceptions. Any file still left in a device folder is
                    // moved back to its company folder.
                    RollbackFiles(); //Check that all the files that maybe copied to local temp folders have been returned human back
                }
            }
        }

        /// <summary>
        /// Moves recuselively the files found into the transferred device folder(and subsequently sub-folder which is the Id of the device)
        /// of the sync folder to the device folder to be processed by the Fenvovia Cloud App.
        /// </summary>
        /// <param name="isCanceled">A callback function to be called to get if the move process is cancelled or not</param>
        /// <param name="inProgress">A callback function to be called after moving each file</param>
        /// <param name="beginProgress">A callback function to be called to get the total items to be moved</param>
        public bool MoveDigitalFilesToSession(Func<bool> isCanceled, Action<int, int, bool, GDriveResult> inProgress, Action<int> beginProgress)
        {
            // Unlike DownloadDigitalFiles, a cancel this early returns false without calling
            // RollbackFiles.
            if (isCanceled != null && isCanceled()) //The user cancelled
            {
                return false;
            }
            CheckAuth();
            if (credential == null) { return false; }

            DriveService service = GetDriveService();

            if (service == null) { return false; }
            string syncFolderId = GetSyncFolderId(service);
            if (string.IsNullOrEmpty(syncFolderId)) { return false; }

            //Retrieving of  one specific file
            List<Task> tasks = new List<Task>();
            try
            {
                // Fetched only to confirm the sync folder id still resolves. A missing folder
                // raises GoogleApiException, which is handled below with a false result.
                Google.Apis.Drive.v3.Data.File companyFolder = service.Files.Get(syncFolderId).Execute();
                if (companyFolder != null) //Υπάρχει το φάκελος της εταιρίας
                {
                    string companyFoldersPageToken = null;
                    do
                    {
                        // Define parameters of request.
                        FilesResource.ListRequest companyFoldersListRequest = service.Files.List();
                        companyFoldersListRequest.Q = "\"" + syncFolderId + "\" in parents and mimeType='application/vnd.google-apps.folder' and trashed = false";
                        companyFoldersListRequest.PageSize = GDRIVE_PAGESIZE;
                        companyFoldersListRequest.PageToken = companyFoldersPageToken;
                        companyFoldersListRequest.Fields = "nextPageToken, files(id, name, appProperties)";

                        // List files.
                        FileList companyFoldersFileList = companyFoldersListRequest.Execute();
                        IList<Google.Apis.Drive.v3.Data.File> companyFolders = companyFoldersFileList.Files;
                        if (companyFolders != null && companyFolders.Count > 0)
                        {
                            foreach (var cFolder in companyFolders)
                            {
                                if (isCanceled != null && isCanceled()) //The user cancelled
                                {
                                    // Moves already started are awaited first so RollbackFiles
                                    // sees the final location of every file.
                                    Task.WaitAll(tasks.ToArray());
                                    RollbackFiles();
                                    return false;
                                }
                                // Looked up once per company folder. If it is missing, it is
                                // created only when the folder turns out to hold matching files.
                                string deviceDirectoryId = GetSubDirectoryByName(service, cFolder.Id, deviceId);
                                string deviceFilesPageToken = null;
                                do
                                {
                                    // Define parameters of request.
                                    FilesResource.ListRequest deviceFilesListRequest = service.Files.List();
                                    // Files are listed directly in the company folder, and each
                                    // one is moved into that company's device folder.
                                    deviceFilesListRequest.Q = "\"" + cFolder.Id + "\" in parents and mimeType in 'image/tiff', 'image/bmp', 'image/jpeg', 'image/png', 'application/pdf' and trashed = false";
                                    deviceFilesListRequest.PageSize = GDRIVE_PAGESIZE;
                                    deviceFilesListRequest.PageToken = deviceFilesPageToken;
                                    deviceFilesListRequest.Fields = "nextPageToken, files(id, name, parents, appProperties)";

                                    // List files.
                                    FileList deviceFilesFileList = deviceFilesListRequest.Execute();
                                    IList<Google.Apis.Drive.v3.Data.File> deviceFiles = deviceFilesFileList.Files;
                                    if (deviceFiles != null && deviceFiles.Count > 0)
                                    {
                                        //Check if exists the directory of the device
                                        if (deviceDirectoryId == string.Empty)
                                        {
                                            // The device folder is named and described by
                                            // deviceId, the same name GetSubDirectoryByName looks
                                            // for.
                                            Google.Apis.Drive.v3.Data.File createdSubDirectory = CreateSubDirectory(service, deviceId, deviceId, cFolder.Id);
                                            deviceDirectoryId = createdSubDirectory != null ? createdSubDirectory.Id : string.Empty;
                                        }

                                        // If for any whatever reason we didn't have the device folder just return without do nothing
                                        if (deviceDirectoryId == string.Empty)
                                        {
                                            // Returns without RollbackFiles, so files already
                                            // moved stay in their device folders.
                                            return false;
                                        }

                                        // Count of this page only, at most GDRIVE_PAGESIZE,
                                        // reported to beginProgress once per page.
                                        int total = deviceFiles.Count();

                                        if (beginProgress != null)
                                        {
                                            beginProgress(total); //Ενημέρωση του UI sο συνολικό πλήθος αρχείων προς μεταφορά
                                        }

                                        foreach (var companyFile in deviceFiles)
                                        {
                                            if (isCanceled != null && isCanceled()) //The user cancelled
                                            {
                                                Task.WaitAll(tasks.ToArray());
                                                RollbackFiles();
                                                return false;
                                            }
                                            // MoveSessionFileToDevice catches all its exceptions,
                                            // so these tasks do not fault. Failures show only
                                            // through Succeed and Error.
                                            tasks.Add(Task.Factory.StartNew(() => MoveSessionFileToDevice(service, companyFile.Id, deviceDirectoryId)));
                                        }
                                    }
                                    // All moves of the page finish before the next page is
                                    // requested. The list is never cleared, so finished tasks from
                                    // earlier pages are included again and return at once.
                                    Task.WaitAll(tasks.ToArray());
                                    deviceFilesPageToken = deviceFilesFileList.NextPageToken;
                                }
                                while (deviceFilesPageToken != null);
                            }
                        }
                        // The next page token is null if there are no more files to download.
                        companyFoldersPageToken = companyFoldersFileList.NextPageToken;
                    }
                    while (companyFoldersPageToken != null);
                }
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
                return false;
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
                return false;
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
                return false;
            }
            // True means the walk finished, not that every move worked. Individual move errors are
            // recorded only in Succeed and Error.
            return true;
        }

        /// <summary>
        /// Returns all the moved and not acted into the session files back to the transferred device folder
        /// </summary>
        public void RollbackFiles()
        {
            // Needs a credential from an earlier CheckAuth. Without one nothing is moved and no
            // error is recorded.
            if (credential == null) { return; }
            // Built directly rather than through GetDriveService, so the two-hour HttpClient
            // timeout is not applied here.
            DriveService service = new DriveService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = credential,
                ApplicationName = applicationName,
            });

            string syncFolderId = GetSyncFolderId(service);
            if (string.IsNullOrEmpty(syncFolderId)) { return; }

            try
            {
                string companyFoldersPageToken = null;
                do
                {
                    // Define parameters of request.
                    FilesResource.ListRequest companyFoldersListRequest = service.Files.List();
                    companyFoldersListRequest.Q = "\"" + syncFolderId + "\" in parents and mimeType='application/vnd.google-apps.folder' and trashed = false";
                    companyFoldersListRequest.PageSize = GDRIVE_PAGESIZE;
                    companyFoldersListRequest.PageToken = companyFoldersPageToken;
                    companyFoldersListRequest.Fields = "nextPageToken, files(id, name, appProperties)";

                    // List files.
                    FileList companyFoldersFileList = companyFoldersListRequest.Execute();
                    IList<Google.Apis.Drive.v3.Data.File> companyFolders = companyFoldersFileList.Files;
                    if (companyFolders != null && companyFolders.Count > 0)
                    {
                        foreach (var companyFolder in companyFolders)
                        {
                            // Get the device folder from the company folder
                            string deviceDirectoryId = GetSubDirectoryByName(service, companyFolder.Id, deviceId);
                            if (deviceDirectoryId != string.Empty) //Υπάρχει το φάκελος της συσκευής
                            {
                                string deviceFilesPageToken = null;
                                do
                                {
                                    // Define parameters of request.
                                    FilesResource.ListRequest deviceFilesListRequest = service.Files.List();
                                    deviceFilesListRequest.Q = "\"" + deviceDirectoryId + "\" in parents and mimeType in 'image/tiff', 'image/bmp', 'image/jpeg', 'image/png', 'application/pdf' and trashed = false";
                                    deviceFilesListRequest.PageSize = GDRIVE_PAGESIZE;
                                    deviceFilesListRequest.PageToken = deviceFilesPageToken;
                                    deviceFilesListRequest.Fields = "nextPageToken, files(id, name, parents, appProperties)";

                                    FileList fileList = deviceFilesListRequest.Execute();
                                    IList<Google.Apis.Drive.v3.Data.File> deviceFiles = fileList.Files;
                                    if (deviceFiles != null && deviceFiles.Count > 0)
                                    {
                                        int total = deviceFiles.Count();
                                        foreach (var companyFile in deviceFiles)
                                        {
                                            // Moves the file out of the device folder back into
                                            // the company folder, dropping every other parent it
                                            // had.
                                            MoveSessionFileToDevice(service, companyFile.Id, companyFolder.Id);
                                        }
                                    }
                                    // The next page token is null if there are no more files to download.
                                    deviceFilesPageToken = fileList.NextPageToken;
                                }
                                while (deviceFilesPageToken != null);
                            }
                        }
                    }
                    // The next page token is null if there are no more files to download.
                    companyFoldersPageToken = companyFoldersFileList.NextPageToken;
                }
                while (companyFoldersPageToken != null);
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Moves a file from the op[erating transferred folder to the completed inside of shared company folder
        /// </summary>
        /// <param name="fileId">The file to move</param>
        /// <param name="companyFolderId">The shared company folder</param>
        /// <param name="processedDirectoryId">The already existing directory for the completed files</param>
        public void MoveSessionFileToProcessed(string fileId, string companyFolderId, string processedDirectoryId)
        {
            // Called from download tasks running in parallel. Each call builds its own
            // DriveService from the shared credential.
            if (credential == null) { return; }
            var service = GetDriveService();
            if (service == null) { return; }
            try
            {
                // companyFolderId is only tested for non-empty; the file goes to
                // processedDirectoryId. Failures are recorded, not thrown, so the calling download
                // still counts as done.
                if (companyFolderId != string.Empty)
                {
                    MoveSessionFileToDevice(service, fileId, processedDirectoryId);
                }
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Adds additional properties to the file on Google Drive
        /// </summary>
        /// <param name="service">The service object</param>
        /// <param name="fileId">File Id to tag</param>
        /// <param name="tags">Key-Value pairs of properties</param>
        public void TagFile(DriveService service, string fileId, Dictionary<string, string> tags)
        {
            //Retrieving of  one specific file
            try
            {
                FilesResource.GetRequest getRequest = service.Files.Get(fileId); ;
                getRequest.Fields = "id, appProperties";
                Google.Apis.Drive.v3.Data.File file = getRequest.Execute();
                if (file != null)
                {
                    Google.Apis.Drive.v3.Data.File fileUpdateMetadata = new Google.Apis.Drive.v3.Data.File();
                    // Existing appProperties are carried over so the update holds the full set. A
                    // tag with an existing key replaces its value.
                    if (file.AppProperties == null)
                    {
                        fileUpdateMetadata.AppProperties = new Dictionary<string, string>();
                    }
                    else
                    {
                        fileUpdateMetadata.AppProperties = file.AppProperties;
                    }
                    foreach (var tag in tags)
                    {
                        if (!fileUpdateMetadata.AppProperties.ContainsKey(tag.Key))
                        {
                            fileUpdateMetadata.AppProperties.Add(tag.Key, tag.Value);
                        }
                        else
                        {
                            fileUpdateMetadata.AppProperties[tag.Key] = tag.Value;
                        }
                    }

                    // Only appProperties are set on the metadata object, so no other file field is
                    // sent. Fields limits the response to id and appProperties.
                    FilesResource.UpdateRequest updateRequest = service.Files.Update(fileUpdateMetadata, fileId);
                    updateRequest.Fields = "id, appProperties";
                    file = updateRequest.Execute();
                }
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
        }

        #region "Private methods"

        /// <summary>
        /// Handles assessment of any google api exception
        /// </summary>
        private void HandleGoogleApiException(GoogleApiException ex)
        {
            //Interprent exception
            if (ex.HttpStatusCode == HttpStatusCode.Forbidden) //Access denied with more details
            {
                // 403 is kept as a task error with the exception attached.
                HandleTaskException(ex, string.Empty);
            }
            else if (ex.HttpStatusCode == HttpStatusCode.Unauthorized) //Access denied with NO details(The app is no longer authorized so need a fresh log in)
            {
                // 401 means the authorisation is gone. It is reported as a sign-in problem with
                // the generic reconnect message and no exception.
                HandleTokenReponseException(string.Empty);
            }
            else
            {
                HandleTaskException(ex, string.Empty);
            }
            // Logged here once for every branch, so callers do not log GoogleApiException again.
            Logging.Log(ex);
        }

        #endregion

        private void CheckAuth()
        {
            // When not connected, the credential is cleared and the handler gets true for
            // errorCompletedResult.
            if (AppHelper.Application.GoogleAuthHelper.IsConnected())
            {
                // A successful check changes no result flags; Init is what resets them.
                credential = AppHelper.Application.GoogleAuthHelper.GetAuthToken(false, 10000);
                if (credential == null)
                {
                    HandleTokenReponseException(string.Empty);
                    return;
                }
                else
                {
                    // Token.Scope is the granted scope string. Without the full Drive scope,
                    // HandleTokenScopeException clears the credential so callers stop at their
                    // null check.
                    if (!credential.Token.Scope.Contains(DriveService.Scope.Drive))
                    {
                        HandleTokenScopeException();
                        return;
                    }
                }
            }
            else
            {
                credential = null;
                HandleTokenReponseException(string.Empty, true);
            }
        }

        private DriveService GetDriveService()
        {
            // Builds a new service on every call. The two-hour timeout lets a single long download
            // finish within one request.
            DriveService service = new DriveService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = credential,
                ApplicationName = applicationName,
            });

            //Set timeout to 2 hours
            service.HttpClient.Timeout = TimeSpan.FromHours(2);

            return service;
        }

        private Google.Apis.Drive.v3.Data.File CreateSubDirectory(DriveService service, string name, string description, string parentId)
        {
            if (service == null) { return null; }
            Google.Apis.Drive.v3.Data.File fileMetadata;
            try
            {
                fileMetadata = new Google.Apis.Drive.v3.Data.File();
                fileMetadata.Name = name;
                fileMetadata.Description = description;
                // This MIME type makes Drive create a folder instead of a file.
                fileMetadata.MimeType = "application/vnd.google-apps.folder";
                fileMetadata.Parents = new List<string>();
                fileMetadata.Parents.Add(parentId);

                var request = service.Files.Create(fileMetadata);
                request.Fields = "id, name, description, mimeType, parents";
                return request.Execute();
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
            // Null on any failure, after the error has been recorded. Callers treat null as a
            // reason to stop.
            return null;
        }

        /// <summary>
        /// Deletes sub directory only if have no files inside. This for deleting empty folders kept by devices after processing
        /// </summary>
        /// <param name="service"></param>
        /// <param name="directoryId"></param>
        private void DeleteDirectory(DriveService service, string directoryId)
        {
            if (service == null) { return; }
            try
            {
                // Define parameters of request.
                FilesResource.ListRequest deviceFilesListRequest = service.Files.List();
                deviceFilesListRequest.Q = "\"" + directoryId + "\" in parents and mimeType in 'image/tiff', 'image/bmp', 'image/jpeg', 'image/png', 'application/pdf' and trashed = false";
                deviceFilesListRequest.Fields = "nextPageToken, files(id, name, parents, appProperties)";

                FileList deviceFiles = deviceFilesListRequest.Execute();
                // Only files of the five listed types are counted. Files.Delete removes the folder
                // permanently rather than moving it to the trash.
                if (deviceFiles.Files.Count == 0)
                {
                    service.Files.Delete(directoryId).Execute();
                }
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Gets the id of the sync folder set of Fenvovia.The name of the folder must be never set to
        /// an empty string in the application settings
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        private string GetSyncFolderId(DriveService service)
        {
            if (service == null) { return string.Empty; }

            try
            {
                // Define parameters of request.
                FilesResource.ListRequest syncVerifiedFolderListRequest = service.Files.List();
                // Searched by name across the whole Drive, not under a parent. When several
                // folders share the name, the first one returned wins. The name is escaped for the
                // single-quoted literal.
                syncVerifiedFolderListRequest.Q = "mimeType='application/vnd.google-apps.folder' and name='" + EscapeQueryValue(AppHelper.Application.GDriveDigitalFolder) + "' and trashed = false";
                FileList fileList = syncVerifiedFolderListRequest.Execute();
                IList<Google.Apis.Drive.v3.Data.File> verifiedFolder = fileList.Files;
                if (verifiedFolder != null && verifiedFolder.Count > 0)
                {
                    return verifiedFolder.FirstOrDefault().Id;
                }
                else
                {
                    // A missing folder is an error with a message and no exception. Every failure
                    // path returns string.Empty.
                    HandleTaskException(null, "Ο φάκελος συγχρονισμού που επιλέξατε δεν βρέθηκε.");
                }
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the id of any google drive folder as sub folder of a parent one
        /// </summary>
        /// <param name="service"></param>
        /// <param name="parentId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetSubDirectoryByName(DriveService service, string parentId, string name)
        {
            if (service == null) { return string.Empty; }
            try
            {
                // Define parameters of request.
                FilesResource.ListRequest processedDirectoryListRequest = service.Files.List();
                // The parent id goes in double quotes and the escaped name in single quotes.
                // Duplicate names resolve to the first folder returned.
                processedDirectoryListRequest.Q = "\"" + parentId + "\" in parents and mimeType='application/vnd.google-apps.folder' and name='" + EscapeQueryValue(name) + "' and trashed = false";

                FileList processedDirectoryFileList = processedDirectoryListRequest.Execute();
                IList<Google.Apis.Drive.v3.Data.File> processedDirectoryFolder = processedDirectoryFileList.Files;
                if (processedDirectoryFolder != null && processedDirectoryFolder.Count > 0)
                {
                    return processedDirectoryFolder.FirstOrDefault().Id;
                }
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
            // string.Empty means not found or failed, and callers compare with string.Empty.
            return string.Empty;
        }

        /// <summary>
        /// Escapes a value to be placed inside a single quoted Google Drive query string
        /// </summary>
        private static string EscapeQueryValue(string value)
        {
            // Backslashes are doubled before quotes get their backslash. In the other order, the
            // backslash added for a quote would itself be doubled and the quote would close the
            // string. Example: O'Brien becomes O\'Brien and a\b becomes a\\b. A null value gives
            // an empty string.
            return value == null ? string.Empty : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Returns a remote name as a single local path segment
        /// </summary>
        private static string GetSafeLocalName(string name)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            // Each invalid character is replaced one for one, so the length is kept.
            string safeName = new string((name ?? string.Empty).Select(c => invalidChars.Contains(c) ? '_' : c).ToArray());
            // Names made only of dots and spaces, such as ".." or "", would resolve to the current
            // or parent folder or to an empty segment, so they become "_". Example on Windows:
            // "a/b:c" becomes "a_b_c"; null becomes "_".
            if (safeName.Trim('.', ' ').Length == 0)
            {
                safeName = "_";
            }
            return safeName;
        }

        /// <summary>
        /// Moves a file from the transferred folder of the shared company folder to the device folder to be processed
        /// </summary>
        /// <param name="service"></param>
        /// <param name="fileId"></param>
        /// <param name="deviceDirectoryId"></param>
        private void MoveSessionFileToDevice(DriveService service, string fileId, string deviceDirectoryId)
        {
            // Used for any destination: the device folder, the transferred folder and the company
            // folder.
            if (service == null) { return; }

            try
            {
                // Retrieve the existing parents to remove
                FilesResource.GetRequest getRequest = service.Files.Get(fileId);
                getRequest.Fields = "id, parents";
                Google.Apis.Drive.v3.Data.File file = getRequest.Execute();
                // All current parents are removed, so the file ends with the target folder as its
                // only parent. removeParents takes a comma-separated list of ids.
                string previousParents = string.Join(",", file.Parents);

                // Move the file to the new folder
                FilesResource.UpdateRequest updateRequest = service.Files.Update(new Google.Apis.Drive.v3.Data.File(), file.Id);
                updateRequest.Fields = "id, parents";
                updateRequest.AddParents = deviceDirectoryId;
                updateRequest.RemoveParents = previousParents;
                file = updateRequest.Execute();
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Gets the summary of the files to be copied to local folder
        /// </summary>
        /// <param name="service"></param>
        /// <param name="companiesFolderId"></param>
        /// <returns></returns>
        private int GetTotalFilesForDownlooad(DriveService service, string companiesFolderId)
        {
            if (service == null) { return 0; }
            int total = 0;
            try
            {
                string companyFoldersPageToken = null;
                do
                {
                    // Define parameters of request.
                    FilesResource.ListRequest companyFoldersListRequest = service.Files.List();
                    companyFoldersListRequest.Q = "\"" + companiesFolderId + "\" in parents and mimeType='application/vnd.google-apps.folder' and trashed = false";
                    companyFoldersListRequest.PageSize = GDRIVE_PAGESIZE;
                    companyFoldersListRequest.PageToken = companyFoldersPageToken;
                    companyFoldersListRequest.Fields = "nextPageToken, files(id, name, appProperties)";

                    // List files.
                    FileList companyFoldersFileList = companyFoldersListRequest.Execute();
                    IList<Google.Apis.Drive.v3.Data.File> companyFolders = companyFoldersFileList.Files;
                    if (companyFolders != null && companyFolders.Count > 0)
                    {
                        foreach (var companyFolder in companyFolders)
                        {
                            // Get the device folder from the company folder
                            string devicesFolderId = GetSubDirectoryByName(service, companyFolder.Id, deviceId);
                            if (devicesFolderId != string.Empty) //Υπάρχει το φάκελος της συσκευής
                            {
                                string deviceFilesPageToken = null;
                                do
                                {
                                    // Define parameters of request.
                                    FilesResource.ListRequest deviceFilesListRequest = service.Files.List();
                                    deviceFilesListRequest.Q = "\"" + devicesFolderId + "\" in parents and mimeType in 'image/tiff', 'image/bmp', 'image/jpeg', 'image/png', 'application/pdf' and trashed = false";
                                    deviceFilesListRequest.PageSize = GDRIVE_PAGESIZE;
                                    deviceFilesListRequest.PageToken = deviceFilesPageToken;
                                    deviceFilesListRequest.Fields = "nextPageToken, files(id, name, appProperties)";

                                    // List files.
                                    FileList deviceFilesFileList = deviceFilesListRequest.Execute();
                                    IList<Google.Apis.Drive.v3.Data.File> deviceFiles = deviceFilesFileList.Files;
                                    if (deviceFiles != null && deviceFiles.Count > 0)
                                    {
                                        // Counts the same five types in the same device folders
                                        // that DownloadDigitalFiles downloads from.
                                        total += deviceFiles.Count();
                                    }
                                    // The next page token is null if there are no more files to download.
                                    deviceFilesPageToken = deviceFilesFileList.NextPageToken;
                                }
                                while (deviceFilesPageToken != null);
                            }
                        }
                    }
                    // The next page token is null if there are no more files to download.
                    companyFoldersPageToken = companyFoldersFileList.NextPageToken;
                }
                while (companyFoldersPageToken != null);
            }
            catch (GoogleApiException ex)
            {
                HandleGoogleApiException(ex);
            }
            catch (TokenResponseException ex)
            {
                HandleTokenReponseException(string.Empty);
                Logging.Log(ex);
            }
            catch (Exception ex)
            {
                HandleTaskException(ex, string.Empty);
                Logging.Log(ex);
            }
            return total;
        }

        /// <summary>
        /// Starts the need handling for token response exception with no error message explanation
        /// </summary>
        private void HandleTokenReponseException(string loglines = "", bool errorCompletedResult = false)
        {
            succeed = false;
            // An empty loglines selects the generic reconnect message.
            error = loglines.Equals(string.Empty) ? "Οι υπηρεσίες Google δεν είναι συνδεδεμένες με την εφαρμογή μας, παρακαλώ προσπαθήστε ξανά να κάνετε σύνδεση με Google." : loglines;
            exception = null;

            Logging.Log(error);

            // Only manual starts pass the message and errorCompletedResult on. Other starts fire
            // the event with empty text and false.
            if (startKind == DigitalAccountingTaskStartKindEnum.Manual)
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleAuthErrorEvent(error, errorCompletedResult);               //Δείξιμο ειδοποίησης
            }
            else
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleAuthErrorEvent(string.Empty, false);
            }
        }

        /// <summary>
        /// Handles sume token scope exception
        /// </summary>
        private void HandleTokenScopeException()
        {
            // Clearing the credential makes later calls in this run stop at their null credential
            // check.
            credential = null;
            succeed = false;
            error = "Οι υπηρεσίες Google είναι συνδεδεμένες με την εφαρμογή μας, αλλά δεν έχουν αρκετά δικαιώματα για Google Drive. Παρακαλώ προσπαθήστε ξανά να κάνετε σύνδεση με Google.";
            exception = null;

            Logging.Log(error);

            // Unlike the other handlers, the message is passed for every start kind; only the flag
            // differs.
            if (startKind == DigitalAccountingTaskStartKindEnum.Manual)
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleScopeErrorEvent(error, true);             //Δείξιμο ειδοποίησης
            }
            else
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleScopeErrorEvent(error, false);             //Δείξιμο ειδοποίησης
            }
        }

        /// <summary>
        /// Starts the handling of any task exception
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="loglines"></param>
        private void HandleTaskException(Exception ex, string loglines = "")
        {
            succeed = false;
            // An exception's formatted text wins over loglines. With no exception and empty
            // loglines, the previous Error text is kept.
            if (ex != null)
            {
                error = AppHelper.FormatException(ex);
            }
            else
            {
                if (!loglines.Equals(string.Empty))
                {
                    error = loglines;
                }
            }
            // Exception is overwritten even when ex is null.
            exception = ex;

            Logging.Log(error);

            // Manual starts pass the message on; other starts fire the event with empty text.
            if (startKind == DigitalAccountingTaskStartKindEnum.Manual)
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleErrorEvent(error, false);    //Δείξιμο ειδοποίησης
            }
            else
            {
                AppHelper.Application.GoogleAuthHelper.TriggerGoogleErrorEvent(string.Empty, false);
            }
        }
    }
}
