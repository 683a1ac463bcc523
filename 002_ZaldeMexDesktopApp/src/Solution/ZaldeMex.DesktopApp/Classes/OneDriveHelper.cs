/*
 * Moves image and PDF files through a OneDrive folder tree with Microsoft Graph and downloads them
 * to local disk. The tree is the folder named by AppHelper.Application.OneDriveDigitalFolder, with
 * one subfolder per company; each company folder can hold a subfolder named after this device and
 * a "transferred" subfolder. MoveDigitalFilesToSession moves qualifying files from each company
 * folder into its device subfolder. DownloadDigitalFiles only looks in device subfolders: it
 * copies their files in ranged chunks to outputFolder\CompanyName, moves each finished file into
 * "transferred", and RollbackFiles returns anything left in device subfolders to the company
 * folder. Both public operations first call InitDigitalEnvironment to build the shared Graph
 * client, and every Graph call is blocked on with Wait; caught failures are not rethrown but set
 * Succeed, Error and Exception, raise MicrosoftAuthHelper events, and stay set until Init runs.
 */
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Graph;
using Microsoft.Identity.Client;
using System.Net;

namespace ZaldeMex.DesktopApp.Classes {
    public sealed class OneDriveHelper {
        /// <summary>
        /// Number of download tasks DownloadDigitalFiles starts before it waits for them as a
        /// batch. For example, a page holding 10 qualifying files runs as batches of 4 and 4, and
        /// the last 2 are awaited by the wait after the loop.
        /// </summary>
        public static readonly int ONEDRIVE_PAGESIZE = 4;
        public static readonly string ONEDRIVE_LOCAL_TEMP_DA_FOLDER = "onedrive_da_temp";
        public static readonly string DIGITAL_LOCAL_FOLDER = "Digital";
        /// <summary>
        /// Name of the per-company subfolder that downloaded files are moved into. It is looked up
        /// by name under each company folder and created there when missing.
        /// </summary>
        public static readonly string ONEDRIVE_DOWNLOADED_FOLDER = "transferred";

        /// <summary>
        /// Backing field for Exception. Error helpers store the caught exception here, and store
        /// null for connection, scope and message-only errors.
        /// </summary>
        Exception _Exception;

        /// <summary>
        /// Only Init sets this to true, and every error helper sets it to false. A failure
        /// therefore stays visible to callers until Init is called again, even if later calls
        /// succeed.
        /// </summary>
        public bool Succeed { get; private set; }
        public string Error { get; private set; }
        /// <summary>
        /// Chooses what the error helpers pass to MicrosoftAuthHelper. With Manual, the message
        /// text goes with the event. Otherwise SetError and InitError send an empty message, while
        /// InitScopeError still sends the text and changes only its flag.
        /// </summary>
        public DigitalAccountingTaskStartKindEnum StartKind { get; set; }
        public Exception Exception { get { return _Exception; } }

        /// <summary>
        /// Number of bytes requested per HTTP range request in DownloadFile: 5120 * 1024 =
        /// 5,242,880 bytes, which is 5 MiB.
        /// </summary>
        int downloadBufferSize;
        /// <summary>
        /// Size of the buffer for each Stream.Read while a range response is copied to the local
        /// file.
        /// </summary>
        int downloadBufferStepSize;

        /// <summary>
        /// Private, so instances come only from Get. It sets the transfer sizes and fills the
        /// static deviceName once, from AppHelper.GetDeviceId, when it is still empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] OneDriveHelper() {
            downloadBufferSize = 5120 * 1024;
            downloadBufferStepSize = 4096;

            if (string.IsNullOrEmpty(deviceName)) {
                deviceName = AppHelper.GetDeviceId();
            }
        }

        static OneDriveHelper instance;
        /// <summary>
        /// Returns the single shared instance and creates it on the first call. The token, Graph
        /// client and error status are therefore shared by all callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static OneDriveHelper Get() {
            if (instance == null) instance = new OneDriveHelper();
            return instance;
        }
        /// <summary>
        /// Latest token from MicrosoftAuthHelper. The authentication delegate reads it on every
        /// Graph request, and InitScopeError clears it.
        /// </summary>
        AuthenticationResult AuthToken;
        /// <summary>
        /// Name of the device subfolder looked for, or created, inside each company folder. It is
        /// static, so every instance shares one value for the whole process.
        /// </summary>
        static string deviceName = "";
        /// <summary>
        /// Resets the error status before a new run. None of the operations clear Succeed or Error
        /// themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Init() {
            Succeed = true;
            Error = string.Empty;
        }

        /// <summary>
        /// Graph client built by InitDigitalEnvironment. It stays null until a token has been
        /// obtained once. A later failed init does not clear it, so the previous client remains.
        /// </summary>
        GraphServiceClient DigitalClient;
        /// <summary>
        /// Builds DigitalClient only when MicrosoftAuthHelper reports a connection and returns a
        /// token. When there is no connection, it reports InitError(true). When the token is null,
        /// it reports InitError(false).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void InitDigitalEnvironment() {
            if (AppHelper.Application.MicrosoftAuthHelper.IsConnected()) {
                AuthToken = AppHelper.Application.MicrosoftAuthHelper.GetAuthToken(false, 10000, false);
                if (AuthToken != null) {
                    // The delegate runs before every request sent through this client. It adds the
                    // bearer header only when the current token's scopes include the drive scope.
                    // Otherwise it calls InitScopeError and returns null instead of a task.
                    DigitalClient = new GraphServiceClient("https://graph.microsoft.com/v1.0/", new DelegateAuthenticationProvider(requestMessage => {
                        if (AuthToken != null) {
                            if (AuthToken.Scopes.Contains(MicrosoftAuthHelper.MS_DRIVE_SCOPE)) {
                                requestMessage.Headers.Authorization = new AuthenticationHeaderValue("bearer", AuthToken.AccessToken);
                                return Task.FromResult(0);
                            } else {
                                InitScopeError();
                                return null;
                            }
                        }
                        return null;
                    }));
                    // 7,200,000 ms is two hours, which is the overall limit for any Graph request
                    // from this client.
                    DigitalClient.HttpProvider.OverallTimeout = TimeSpan.FromMilliseconds(7200000);
                } else {
                    InitError(false);
                }
            } else {
                InitError(true);
            }

        }

        /// <summary>
        /// Lists the children of path and returns the Id of the first child whose Name matches
        /// exactly, including case. An empty path means the configured digital folder. Callers pass
        /// paths such as DigitalFolder\CompanyName. Only the page returned by the single request is
        /// searched, and no further pages are fetched. It returns an empty string for a null
        /// client, for no match, and for an error, which is recorded first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] string GetChildIdByName(GraphServiceClient c, string name, string path) {
            if (c == null) return string.Empty;
            try {
                var requestItems = c.Me.Drive.Root.ItemWithPath(path.Equals(string.Empty) ? AppHelper.Application.OneDriveDigitalFolder : path).Children.Request().GetAsync();
                requestItems.Wait();
                var items = requestItems.Result;
                if (items.Any()) {
                    foreach(var item in items) {
                        if (item.Name == name) {
                            return item.Id;
                        }
                    }
                }
            } catch (AggregateException ae) {
                ExceptionOutput(ae);
                return string.Empty;
            } catch (Exception e) {
                SetError(e);
                Logging.Log(e);
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates a folder called name under the item parentId, or under the drive root when
        /// parentId is empty. It returns the created DriveItem, or null for a null client or a
        /// failed request, which has already been recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] DriveItem CreateFolder(GraphServiceClient c, string name, string title, string parentId) {
            if (c == null) return null;
            DriveItem driveItem = new DriveItem() {
                Name = name,
                Folder = new Microsoft.Graph.Folder()
            };
            Task<DriveItem> requestItemsCreate;
            try {
                requestItemsCreate = null;
                if (parentId == string.Empty) {
                    requestItemsCreate = c.Me.Drive.Root.Children.Request().AddAsync(driveItem);
                } else {
                    requestItemsCreate = c.Me.Drive.Items[parentId].Children.Request().AddAsync(driveItem);
                }

                requestItemsCreate.Wait();
                return requestItemsCreate.Result;
            } catch (AggregateException ae) {
                ExceptionOutput(ae);
            } catch (Exception e) {
                SetError(e);
                Logging.Log(e);
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] bool DownloadFile(GraphServiceClient client, string localFolderPath, DriveItem file, DriveItem companyFolder, Func<bool> isCanceled, CancellationTokenSource tokenSource, string processedDirectoryId, string deviceDirectoryId) {
            try {
                if (client != null) {
                    bool cancelled = false;
                    // Joins folder and name with exactly one backslash. For example, both C:\out
                    // and C:\out\ give C:\out\a.pdf.
                    var fileToSave = localFolderPath.EndsWith("\\") ? localFolderPath + file.Name : localFolderPath + "\\" + file.Name;
                    if (file.ParentReference.Id.Equals(deviceDirectoryId)) {
                        var bytesToGet = downloadBufferSize;
                        long offset = 0;
                        byte[] b = new byte[downloadBufferStepSize];
                        object downloadUriObj;
                        file.AdditionalData.TryGetValue("@microsoft.graph.downloadUrl", out downloadUriObj);
                        var fileSize = file.Size.Value;
                        // Splits the size into whole chunks plus a remainder. For example,
                        // 12,582,912 bytes gives 2 chunks of 5,242,880 and a mod of 2,097,152, so
                        // 3 requests are made. A zero-byte file gives no requests, so an empty
                        // local file is created and then moved.
                        var chunkCount = Convert.ToInt32(fileSize / downloadBufferSize);
                        var mod = Convert.ToInt32(fileSize % downloadBufferSize);
                        if (mod > 0) chunkCount = chunkCount + 1;
                        using (var fileStream = AppHelper.GetSafeFileStream(fileToSave)) {
                            for (int i = 0; i < chunkCount; i++) {
                                if (isCanceled != null && isCanceled()) {
                                    cancelled = true;
                                    break;
                                } else {
                                    // Only the last chunk shrinks, and only when there is a
                                    // remainder. Every other chunk asks for the full buffer size.
                                    if (i == chunkCount - 1 && mod > 0) {
                                        bytesToGet = mod;
                                    }
                                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, (string)downloadUriObj);
                                    // Range ends are inclusive, hence the -1. In the 12 MiB
                                    // example, the ranges are 0-5242879, 5242880-10485759 and
                                    // 10485760-12582911.
                                    request.Headers.Range = new RangeHeaderValue(new Nullable<long>(offset), new Nullable<long>(bytesToGet + offset - 1));
                                    // A new HttpClient with a two-hour timeout is created for each
                                    // chunk. A send that is not finished within the same limit
                                    // throws DOWNLOAD_TIMEOUT, which ends up in SetError and makes
                                    // the method return false.
                                    var httpClient = new HttpClient();
                                    httpClient.Timeout = TimeSpan.FromMilliseconds(7200000);
                                    var t = httpClient.SendAsync(request);
                                    if (t.Wait(7200000)) {
                                        var result = t.Result;
                                        // A non-success status throws here, and the general catch
                                        // below records it.
                                        result.EnsureSuccessStatusCode();
                                        int received = 0;
                                        using (Task<Stream> ReadAsStreamAsyncTask = result.Content.ReadAsStreamAsync()) {
                                            if (isCanceled != null && isCanceled()) {
                                                cancelled = true;
                                                // This break is directly inside the chunk loop, so
                                                // it ends the whole download.
                                                break;
                                            } else {
                                                if (ReadAsStreamAsyncTask.Wait(7200000)) {
                                                    using (Stream stream = ReadAsStreamAsyncTask.Result) {
                                                        int read;
                                                        // Copies the response in reads of
                                                        // downloadBufferStepSize bytes and checks for a
                                                        // cancel after each write. A break here leaves only
                                                        // the read loop; the next pass of the chunk loop
                                                        // then sees the cancel and stops.
                                                        while ((read = stream.Read(b, 0, b.Length)) > 0) {
                                                            fileStream.Write(b, 0, read);
                                                            received += read;
                                                            if (isCanceled != null && isCanceled()) {
                                                                cancelled = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                } else {
                                                    throw new Exception("DOWNLOAD_TIMEOUT");
                                                }
                                            }
                                        }
                                        // The offset advances by the bytes actually written rather
                                        // than by the bytes requested, so the next range starts
                                        // right after the data already in the file.
                                        offset = offset + received;
                                    } else {
                                        throw new Exception("DOWNLOAD_TIMEOUT");
                                    }
                                }
                            }
                            fileStream.Close();
                        }
                    } else {
                        // A file whose parent is not the device folder is treated like a cancel.
                        // It is not downloaded or moved, and any local file of the same name is
                        // removed below.
                        cancelled = true;
                    }

                    if (!cancelled) {
                        // The company folder Id only gates the move. MoveToProcessedFolder moves
                        // the file with renaming, so a name clash in "transferred" gets a numbered
                        // suffix.
                        MoveToProcessedFolder(client, file, companyFolder.Id, processedDirectoryId);
                        return true;
                    } else {
                        // Deletes the partial local file so that a cancelled download leaves
                        // nothing behind.
                        if (System.IO.File.Exists(fileToSave)) System.IO.File.Delete(fileToSave);
                    }

                }
            } catch (AggregateException ae) {
                ExceptionOutput(ae);
            } catch (Exception e) {
                SetError(e);
                Logging.Log(e);
            }
            return false;
        }

        /// <summary>
        /// Walks each page of company folders. For each one it makes the local folder
        /// outputFolder\CompanyName, finds the device subfolder, and downloads its qualifying files
        /// page by page in parallel batches. inProgress is first called with (0, total) and then
        /// once for each file handled, with the count increased. The finally block runs
        /// RollbackFiles on every exit from the try, including normal completion, so files not
        /// moved to "transferred" go back to their company folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void DownloadDigitalFiles(string outputFolder, Func<bool> isCanceled, Action<int, int, bool, OneDriveResult> inProgress, Action<int> beginProgress) {
            if (isCanceled != null && isCanceled()) {
                // At this point DigitalClient may still be null from earlier runs. In that case
                // RollbackFiles returns at once.
                RollbackFiles();
                return;
            }
            InitDigitalEnvironment();
            if (DigitalClient != null) {
                var digitalFolderId = GetDigitalFolderId(DigitalClient);
                // When the digital folder cannot be resolved, GetDigitalFolderId has already
                // recorded the reason. The method returns with no progress calls and no rollback.
                if (string.IsNullOrEmpty(digitalFolderId)) return;
                int cnt = 0;
                // The total comes from a separate walk done before any download. Files added or
                // removed between the two walks make the final count differ from total.
                int total = CountDigitalFiles(DigitalClient, digitalFolderId);
                if (inProgress != null) inProgress(cnt, total, false, null);
                try {
                    // This fetch only confirms that the folder item exists. Its children are
                    // requested separately with a folder filter.
                    var digitalFolderTask = DigitalClient.Me.Drive.Items[digitalFolderId].Request().GetAsync();
                    digitalFolderTask.Wait();
                    if (digitalFolderTask.Result != null) {
                        IDriveItemChildrenCollectionRequest foldersPageRequest = null;
                        do {
                            Task<IDriveItemChildrenCollectionPage> foldersTask;
                            if (foldersPageRequest == null) {
                                // The OData filter "folder ne null" asks Graph for folder children
                                // only. Later pages reuse the request that Graph returns in
                                // NextPageRequest.
                                foldersTask = DigitalClient.Me.Drive.Items[digitalFolderId].Children.Request().Filter("folder ne null").GetAsync();
                            } else {
                                foldersTask = foldersPageRequest.GetAsync();
                            }
                            foldersTask.Wait();
                            var companyFolders = foldersTask.Result;
                            if (companyFolders != null && companyFolders.Any()) {
                                foreach (DriveItem companyFolder in companyFolders) {
                                    if (isCanceled != null && isCanceled()) {
                                        RollbackFiles();
                                        return;
                                    } else {
                                        // The local folder is named exactly after the OneDrive
                                        // company folder and is created when absent.
                                        string localFolderPath = outputFolder.EndsWith("\\") ? outputFolder + companyFolder.Name : outputFolder + "\\" + companyFolder.Name;                                        
                                        if (!System.IO.Directory.Exists(localFolderPath)) System.IO.Directory.CreateDirectory(localFolderPath);
                                        // The device folder is found by path under the company
                                        // folder. Companies with no device folder are skipped,
                                        // since there is nothing to download for them.
                                        string deviceDirectoryId = GetChildIdByName(DigitalClient, deviceName, AppHelper.Application.OneDriveDigitalFolder + "\\" + companyFolder.Name);
                                        if (deviceDirectoryId != string.Empty) {
                                            IDriveItemChildrenCollectionRequest filesPageRequest = null;
                                            do {
                                                Task<IDriveItemChildrenCollectionPage> filesTask;
                                                if (filesPageRequest == null) {
                                                    filesTask = DigitalClient.Me.Drive.Items[deviceDirectoryId].Children.Request().GetAsync();
                                                    filesTask.Wait();
                                                } else {
                                                    filesTask = filesPageRequest.GetAsync();
                                                    filesTask.Wait();
                                                }
                                                var companyFiles = filesTask.Result;
                                                if (companyFiles != null) {
                                                    // A page with no image or PDF file is skipped
                                                    // without creating "transferred" or starting any
                                                    // task.
                                                    if (companyFiles.CurrentPage.Any(DriveItem_IsGoodForFileType)) {
                                                        if (deviceDirectoryId == string.Empty) {
                                                            var newDeviceDirectory = CreateFolder(DigitalClient, deviceName, deviceName, companyFolder.Id);
                                                            deviceDirectoryId = newDeviceDirectory.Id;
                                                        }
                                                        // If "transferred" cannot be found or created,
                                                        // processedDirectoryId stays empty.
                                                        // MoveToProcessedFolder then skips the move, so the
                                                        // file stays in the device folder and the final
                                                        // RollbackFiles returns it to the company folder.
                                                        var processedDirectoryId = GetChildIdByName(DigitalClient, ONEDRIVE_DOWNLOADED_FOLDER, AppHelper.Application.OneDriveDigitalFolder + "\\" + companyFolder.Name);
                                                        if (processedDirectoryId == string.Empty) {
                                                            var newProcessedDirectory = CreateFolder(DigitalClient, ONEDRIVE_DOWNLOADED_FOLDER, ONEDRIVE_DOWNLOADED_FOLDER, companyFolder.Id);
                                                            if (newProcessedDirectory != null) {
                                                                processedDirectoryId = newProcessedDirectory.Id;
                                                            }
                                                        }
                                                        int file_cnt = 0;
                                                        var tasks = new List<Task>();
                                                        // Each batch has its own CancellationTokenSource. A
                                                        // task that sees isCanceled cancels it, so the next
                                                        // ThrowIfCancellationRequested or WaitAll on that
                                                        // token throws.
                                                        var tasksTokenSource = new CancellationTokenSource();
                                                        CancellationToken token = tasksTokenSource.Token;
                                                        foreach (var companyFile in companyFiles.CurrentPage.Where(DriveItem_IsGoodForFileType)) {
                                                            // If a task in the current batch has already
                                                            // cancelled the token, this throws
                                                            // OperationCanceledException. The general catch
                                                            // below records it, and the finally block rolls
                                                            // back.
                                                            token.ThrowIfCancellationRequested();
                                                            if (isCanceled != null && isCanceled()) {
                                                                try {
                                                                    // On a cancel, the method waits up to two hours for
                                                                    // the tasks already started, then moves files from
                                                                    // device folders back before returning.
                                                                    // RollbackFiles also runs again from the finally
                                                                    // block.
                                                                    Task.WaitAll(tasks.ToArray(), 7200000, token);
                                                                } catch (OperationCanceledException) {
                                                                    RollbackFiles();
                                                                }
                                                                RollbackFiles();
                                                                return;
                                                            } else {
                                                                // Each file runs on its own task. The task re-reads
                                                                // the item, downloads it, and reports progress with
                                                                // the shared cnt counter.
                                                                tasks.Add(Task.Factory.StartNew(() => {
                                                                    IList<HeaderOption> queryOptionsAll = new List<HeaderOption>();
                                                                    queryOptionsAll.Add(new HeaderOption("Cache-Control", "no-cache, no-store"));
                                                                    // These headers ask that no cached copy be used, so
                                                                    // the item's parent, size and download URL come from
                                                                    // a fresh read rather than from the listing page.
                                                                    queryOptionsAll.Add(new HeaderOption("if-none-match", "xyz"));

                                                                    var itemGetTask = DigitalClient.Me.Drive.Items[companyFile.Id].Request(queryOptionsAll).GetAsync();
                                                                    itemGetTask.Wait();
                                                                    if (isCanceled != null && isCanceled()) {
                                                                        tasksTokenSource.Cancel();
                                                                        return;
                                                                    } else {
                                                                        var item = itemGetTask.Result;
                                                                        if (item != null) {
                                                                            // An item without a File facet is passed over
                                                                            // without a progress call, so cnt can end below
                                                                            // total.
                                                                            if (item.File != null) {
                                                                                try {
                                                                                    var result = DownloadFile(DigitalClient, localFolderPath, item, companyFolder, isCanceled, tasksTokenSource, processedDirectoryId, deviceDirectoryId);
                                                                                    if (result) {
                                                                                        if (inProgress != null) {
                                                                                            // Converts bytes to MB with two-decimal rounding
                                                                                            // that does not pad. For example, 2,621,440 bytes
                                                                                            // gives 2.5 and the text "2.5 Mb".
                                                                                            var fileSize = Convert.ToDecimal(item.Size.GetValueOrDefault() / 1024f / 1024f);
                                                                                            fileSize = Math.Round(fileSize, 2);
                                                                                            var p = new OneDriveResult() {
                                                                                                Folder = companyFolder.Name,
                                                                                                Filename = item.Name,
                                                                                                Filesize = fileSize.ToString() + " Mb"
                                                                                            };
                                                                                            // When a cancel is seen by this point, the count
                                                                                            // still advances but no result object is passed.
                                                                                            inProgress(++cnt, total, false, isCanceled != null && isCanceled() ? null : p);
                                                                                        }
                                                                                    } else {
                                                                                        // A failed download, or a caught exception below,
                                                                                        // still advances the count so progress can reach
                                                                                        // total.
                                                                                        if (inProgress != null) inProgress(++cnt, total, false, null);
                                                                                    }
                                                                                } catch (Exception e) {
                                                                                    Logging.Log(e);
                                                                                    if (inProgress != null) inProgress(++cnt, total, false, null);
                                                                                }
                                                                            }
                                                                        } else {
                                                                            if (inProgress != null) inProgress(++cnt, total, false, null);
                                                                        }
                                                                    }
                                                                }, token));
                                                                file_cnt++;
                                                                // When the batch is full, the method waits for it
                                                                // with the batch token. A cancel during the wait
                                                                // rolls files back, and then a fresh batch and token
                                                                // are set up. The next loop pass sees isCanceled and
                                                                // returns.
                                                                if (file_cnt == ONEDRIVE_PAGESIZE) {
                                                                    try {
                                                                        Task.WaitAll(tasks.ToArray(), 7200000, token);
                                                                    } catch (OperationCanceledException) {
                                                                        RollbackFiles();
                                                                    }
                                                                    tasks = new List<Task>();
                                                                    tasksTokenSource = new CancellationTokenSource();
                                                                    token = tasksTokenSource.Token;
                                                                    file_cnt = 0;
                                                                }
                                                            }
                                                        }
                                                        try {
                                                            // Waits for the last, partly filled batch of the
                                                            // page before asking for the next page.
                                                            Task.WaitAll(tasks.ToArray(), 7200000, token);
                                                        } catch (OperationCanceledException) {
                                                            RollbackFiles();
                                                        }
                                                        tasksTokenSource.Dispose();
                                                    }
                                                }
                                                // NextPageRequest is null on the last page, which
                                                // ends the paging loop for this device folder.
                                                filesPageRequest = companyFiles.NextPageRequest;
                                            } while (filesPageRequest != null);
                                        }
                                    }
                                }
                            }
                            foldersPageRequest = companyFolders.NextPageRequest;
                        } while (foldersPageRequest != null);
                    }

                    return;
                } catch (AggregateException ae) {
                    ExceptionOutput(ae);
                    return;
                } catch (Exception e) {
                    SetError(e);
                    Logging.Log(e);
                    return;
                } finally {
                    RollbackFiles();
                }
            }

        }

        /// <summary>
        /// For each company folder, moves the image and PDF files that sit directly in it into the
        /// device subfolder. The subfolder is created when a page holds such files and it is
        /// missing. Moves run in parallel and are awaited per page. The method returns true after
        /// the full walk and false on cancel, on a missing digital folder or on a caught exception.
        /// MoveItem records its own errors without throwing, so a failed move still allows true;
        /// Succeed shows such failures.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public bool MoveDigitalFilesToSession(Func<bool> isCanceled, Action<int, int, bool, OneDriveResult> inProgress, Action<int> beginProgress) {
            if (isCanceled != null && isCanceled()) {
                return false;
            }
            InitDigitalEnvironment();
            if (DigitalClient != null) {
                var digitalFolderId = GetDigitalFolderId(DigitalClient);
                if (string.IsNullOrEmpty(digitalFolderId)) return false;
                var tasks = new List<Task>();
                try {
                    var digitalFolderTask = DigitalClient.Me.Drive.Items[digitalFolderId].Request().GetAsync();
                    digitalFolderTask.Wait();
                    if (digitalFolderTask.Result != null) {
                        IDriveItemChildrenCollectionRequest foldersPageRequest = null;
                        do {
                            Task<IDriveItemChildrenCollectionPage> foldersTask;
                            if (foldersPageRequest == null) {
                                foldersTask = DigitalClient.Me.Drive.Items[digitalFolderId].Children.Request().Filter("folder ne null").GetAsync();
                            } else {
                                foldersTask = foldersPageRequest.GetAsync();
                            }
                            foldersTask.Wait();
                            var companyFolders = foldersTask.Result;
                            if (companyFolders != null && companyFolders.Any()) {
                                foreach (DriveItem companyFolder in companyFolders) {
                                    if (isCanceled != null && isCanceled()) {
                                        RollbackFiles();
                                        return false;
                                    } else {
                                        string deviceDirectoryId = GetChildIdByName(DigitalClient, deviceName, AppHelper.Application.OneDriveDigitalFolder + "\\" + companyFolder.Name);
                                        IDriveItemChildrenCollectionRequest filesPageRequest = null;
                                        do {
                                            Task<IDriveItemChildrenCollectionPage> filesTask;
                                            if (filesPageRequest == null) {
                                                // Unlike the download and count walks, this lists
                                                // the company folder itself, because that is where
                                                // new files wait.
                                                filesTask = DigitalClient.Me.Drive.Items[companyFolder.Id].Children.Request().GetAsync();
                                            } else {
                                                filesTask = filesPageRequest.GetAsync();
                                            }
                                            filesTask.Wait();
                                            var companyFiles = filesTask.Result;
                                            if (companyFiles != null) {
                                                if (companyFiles.CurrentPage.Any(DriveItem_IsGoodForFileType)) {
                                                    // If CreateFolder returns null, reading Id throws.
                                                    // The general catch then records the error and the
                                                    // method returns false.
                                                    if (deviceDirectoryId == string.Empty) {
                                                        var newDeviceDirectory = CreateFolder(DigitalClient, deviceName, deviceName, companyFolder.Id);
                                                        deviceDirectoryId = newDeviceDirectory.Id;
                                                    }
                                                    foreach (var companyFile in companyFiles.CurrentPage.Where(DriveItem_IsGoodForFileType)) {
                                                        if (isCanceled != null && isCanceled()) {
                                                            // On a cancel, all started moves are awaited first,
                                                            // so RollbackFiles sees every file that reached the
                                                            // device folder and can move it back.
                                                            Task.WaitAll(tasks.ToArray());
                                                            RollbackFiles();
                                                            return false;
                                                        } else {
                                                            tasks.Add(Task.Factory.StartNew(() => {
                                                                // Each task checks for a cancel again before calling
                                                                // MoveItem, so tasks queued after a cancel do
                                                                // nothing.
                                                                if (isCanceled != null && isCanceled()) return;
                                                                MoveItem(DigitalClient, companyFile, deviceDirectoryId, false, isCanceled);
                                                            }));
                                                        }
                                                    }
                                                }
                                            }
                                            // Moves are awaited before the next page is requested.
                                            // The tasks list is not cleared, so tasks from earlier
                                            // pages are included in this wait too.
                                            Task.WaitAll(tasks.ToArray());
                                            filesPageRequest = companyFiles.NextPageRequest;
                                        } while (filesPageRequest != null);
                                    }
                                }
                            }
                            foldersPageRequest = companyFolders.NextPageRequest;
                        } while (foldersPageRequest != null);
                    }
                    return true;
                } catch (AggregateException ae) {
                    ExceptionOutput(ae);
                    return false;
                } catch (Exception e) {
                    SetError(e);
                    Logging.Log(e);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts image and PDF files in every company's device subfolder, using the same walk as
        /// DownloadDigitalFiles, to supply its progress total. The requests go through the
        /// DigitalClient field, not through c. On an error, the count so far is returned and the
        /// error is recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] int CountDigitalFiles(GraphServiceClient c, string digitalFolderId) {
            int result = 0;
            if (string.IsNullOrEmpty(digitalFolderId)) return result;
            try {
                var digitalFolderTask = DigitalClient.Me.Drive.Items[digitalFolderId].Request().GetAsync();
                digitalFolderTask.Wait();
                if (digitalFolderTask.Result != null) {
                    IDriveItemChildrenCollectionRequest foldersPageRequest = null;
                    do {
                        Task<IDriveItemChildrenCollectionPage> foldersTask;
                        if (foldersPageRequest == null) {
                            foldersTask = DigitalClient.Me.Drive.Items[digitalFolderId].Children.Request().Filter("folder ne null").GetAsync();
                        } else {
                            foldersTask = foldersPageRequest.GetAsync();
                        }
                        foldersTask.Wait();
                        var companyFolders = foldersTask.Result;
                        if (companyFolders != null && companyFolders.Any()) {
                            foreach (DriveItem companyFolder in companyFolders) {
                                string deviceDirectoryId = GetChildIdByName(DigitalClient, deviceName, AppHelper.Application.OneDriveDigitalFolder + "\\" + companyFolder.Name);
                                if (deviceDirectoryId != string.Empty) {
                                    IDriveItemChildrenCollectionRequest filesPageRequest = null;
                                    do {
                                        Task<IDriveItemChildrenCollectionPage> filesTask;
                                        if (filesPageRequest == null) {
                                            filesTask = DigitalClient.Me.Drive.Items[deviceDirectoryId].Children.Request().GetAsync();
                                        } else {
                                            // Later pages are fetched by applying the next
                                            // request's query options, which carry the paging
                                            // token, to a fresh children request on the same
                                            // folder.
                                            filesTask = DigitalClient.Me.Drive.Items[deviceDirectoryId].Children.Request(filesPageRequest.QueryOptions).GetAsync();
                                        }
                                        filesTask.Wait();
                                        var companyFiles = filesTask.Result;
                                        if (companyFiles != null) {
                                            if (companyFiles.CurrentPage.Any(DriveItem_IsGoodForFileType)) {
                                                result += companyFiles.CurrentPage.Count(DriveItem_IsGoodForFileType);
                                            }
                                        }
                                        filesPageRequest = companyFiles.NextPageRequest;
                                    } while (filesPageRequest != null);
                                }
                            }
                        }
                        foldersPageRequest = companyFolders.NextPageRequest;
                    } while (foldersPageRequest != null);
                }
            } catch (AggregateException ae) {
                ExceptionOutput(ae);
            } catch (Exception e) {
                SetError(e);
                Logging.Log(e);
            }
            return result;
        }


        /// <summary>
        /// Moves file by sending an update that holds only the new parent reference. When rename is
        /// set, it also sends a name from GetFreeFileName that is not taken in the target folder.
        /// Errors are recorded and not thrown, so callers cannot tell whether the move worked
        /// except through Succeed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void MoveItem(GraphServiceClient c, DriveItem file, string parentId, bool rename = false, Func<bool> isCanceled = null) {
            if (c == null) return;
            try {
                if (isCanceled != null && isCanceled()) {
                    return;
                } else {
                    var updatedFileInfo = new DriveItem {
                        ParentReference = new ItemReference() {
                            Id = parentId
                        }
                    };
                    if (rename) updatedFileInfo.Name = GetFreeFileName(c, file, parentId);

                    var updateTask = c.Me.Drive.Items[file.Id].Request().UpdateAsync(updatedFileInfo);
                    updateTask.Wait();
                }
            } catch (AggregateException ae) {
                ExceptionOutput(ae);
            } catch (Exception e) {
                SetError(e);
                Logging.Log(e);
            }
        }

        /// <summary>
        /// Accepts only items with a File facet whose MIME type is TIFF, BMP, JPEG, PNG or PDF,
        /// compared in lower case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private bool DriveItem_IsGoodForFileType (DriveItem f) {
            return f.File != null && (f.File.MimeType.ToLower() == "image/tiff" || f.File.MimeType.ToLower() == "image/bmp" || f.File.MimeType.ToLower() == "image/jpeg" || f.File.MimeType.ToLower() == "image/png" || f.File.MimeType.ToLower() == "application/pdf");
        }

        /// <summary>
        /// Records a failure. The formatted exception text wins over message. If both are missing,
        /// Error keeps its previous value. The text is logged, and the error event carries the text
        /// only for manual starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void SetError(Exception e, string message = "") {
            Succeed = false;
            if (e != null) {
                Error = AppHelper.FormatException(e);
            } else if (!message.Equals(string.Empty)) {
                Error = message;
            }
            _Exception = e;
            Logging.Log(Error);
            if (StartKind == DigitalAccountingTaskStartKindEnum.Manual) {
                AppHelper.Application.MicrosoftAuthHelper.TriggerMicrosoftErrorEvent(Error, false);
            } else {
                AppHelper.Application.MicrosoftAuthHelper.TriggerMicrosoftErrorEvent(string.Empty, false);
            }
        }


        /// <summary>
        /// Records a failure to connect or get a token, using a fixed user-facing message. The
        /// notConnected flag reaches the auth-error event only for manual starts; otherwise false
        /// is sent with an empty message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void InitError(bool notConnected = false) {
            Succeed = false;
            Error = "Οι υπηρεσίες Microsoft δεν είναι συνδεδεμένες με την εφαρμογή μας, παρακαλώ προσπαθήστε ξανά να κάνετε σύνδεση με Microsoft.";
            _Exception = null;
            Logging.Log(Error);
            if (StartKind == DigitalAccountingTaskStartKindEnum.Manual) {
                AppHelper.Application.MicrosoftAuthHelper.TriggerMicrosoftAuthErrorEvent(Error, notConnected);
            } else {
                AppHelper.Application.MicrosoftAuthHelper.TriggerMicrosoftAuthErrorEvent(string.Empty, false);
            }
        }
        /// <summary>
        /// Clearing AuthToken means that later requests through the same client also get a null
        /// task from the delegate, without the scope check, until InitDigitalEnvironment fetches a
        /// new token.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void InitScopeError() {
            AuthToken = null;
            Succeed = false;
            Error = "Οι υπηρεσίες Microsoft είναι συνδεδεμένες με την εφαρμογή μας, αλλά δεν έχουν αρκετά δικαιώματα για OneDrive. Παρακαλώ προσπαθήστε ξανά να κάνετε σύνδεση με Microsoft.";
            _Exception = null;
            Logging.Log(Error);
            if (StartKind == DigitalAccountingTaskStartKindEnum.Manual) {
                AppHelper.Application.MicrosoftAuthHelper.TriggerMicrosoftScopeErrorEvent(Error, true);
            } else {
                AppHelper.Application.MicrosoftAuthHelper.TriggerMicrosoftScopeErrorEvent(Error, false);
            }
        }
        /// <summary>
        /// Records the aggregate first, then handles each flattened inner exception in turn. A
        /// DataServiceClientException with status 401 becomes InitError, and anything else becomes
        /// SetError. The last inner exception handled therefore decides the final Error and
        /// Exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private void ExceptionOutput(AggregateException ae) {
            Logging.Log(ae);
            SetError(ae);
            foreach (var e in ae.Flatten().InnerExceptions) {
                HttpStatusCode? statusCode = null;
                // The type is matched by its simple name and then cast with as. The numeric
                // StatusCode is read as an HttpStatusCode.
                if (e.GetType().Name == "DataServiceClientException") {
                    var dsce = e as DataServiceClientException;
                    if (!statusCode.HasValue && dsce != null) { statusCode = (HttpStatusCode)dsce.StatusCode; }

                    if (statusCode == HttpStatusCode.Unauthorized) {
                        InitError();
                    } else {
                        SetError(dsce);
                    }
                } else {
                    SetError(e);
                }
                Logging.Log(e);
            }
        }

        /// <summary>
        /// Synchronized locks this instance, so parallel moves choose names one at a time. It
        /// checks the target folder for the name, then for name_1, name_2 and so on, keeping the
        /// original extension. For example, with scan.pdf and scan_1.pdf present it returns
        /// scan_2.pdf. Single quotes are doubled to fit the OData string literal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)] string GetFreeFileName(GraphServiceClient c, DriveItem file, string parentId) {
            string newName = file.Name;
            Task<IDriveItemChildrenCollectionPage> existingTask = DigitalClient.Me.Drive.Items[parentId].Children.Request().Filter("name eq '" + file.Name.Replace("'", "''") + "'").GetAsync();
            existingTask.Wait();
            var filesExist = existingTask.Result;
            int i = 0;
            while (filesExist.Any()) {
                string ext = Path.GetExtension(file.Name);
                string filenameNoext = Path.GetFileNameWithoutExtension(file.Name);
                newName = $"{filenameNoext}_{++i}{ext}";
                Task<IDriveItemChildrenCollectionPage> nextTask = DigitalClient.Me.Drive.Items[parentId].Children.Request().Filter("name eq '" + newName.Replace("'", "''") + "'").GetAsync();
                nextTask.Wait();
                filesExist = nextTask.Result;
            }
            return newName;
        }

        /// <summary>
        /// For every company folder, moves each image and PDF file from the device subfolder back
        /// into the company folder, one after another and without renaming. It does nothing until
        /// DigitalClient exists, or when the digital folder cannot be resolved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void RollbackFiles() {
            if (DigitalClient == null) return;
            try {
                var outputFolderId = GetDigitalFolderId(DigitalClient);
                if (string.IsNullOrEmpty(outputFolderId)) return;
                IDriveItemChildrenCollectionRequest foldersPageRequest = null;
                do {
                    Task<IDriveItemChildrenCollectionPage> foldersTask;
                    if (foldersPageRequest == null) {
                        foldersTask = DigitalClient.Me.Drive.Items[outputFolderId].Children.Request().Filter("folder ne null").GetAsync();
                    } else {
                        foldersTask = foldersPageRequest.GetAsync();
                    }
                    foldersTask.Wait();
                    var companyFolders = foldersTask.Result;
                    if (companyFolders != null && companyFolders.Any()) {
                        foreach (DriveItem companyFolder in companyFolders) {
                            // Companies without a device subfolder have nothing to return and are
                            // skipped.
                            var transferredForUserId = GetChildIdByName(DigitalClient, deviceName, AppHelper.Application.OneDriveDigitalFolder + "\\" + companyFolder.Name);
                            if (!transferredForUserId.Equals(string.Empty)) {
                                IDriveItemChildrenCollectionRequest filesPageRequest = null;
                                do {
                                    Task<IDriveItemChildrenCollectionPage> filesTask;
                                    if (filesPageRequest == null) {
                                        filesTask = DigitalClient.Me.Drive.Items[transferredForUserId].Children.Request().GetAsync();
                                    } else {
                                        // As in CountDigitalFiles, later pages reuse the next
                                        // request's query options on a fresh request for the same
                                        // folder.
                                        filesTask = DigitalClient.Me.Drive.Items[transferredForUserId].Children.Request(filesPageRequest.QueryOptions).GetAsync();
                                    }
                                    filesTask.Wait();
                                    var companyFilesTransferred = filesTask.Result;
                                    if (companyFilesTransferred != null) {
                                        if (companyFilesTransferred.CurrentPage.Any(DriveItem_IsGoodForFileType)) {
                                            if (transferredForUserId == string.Empty) {
                                                var newDeviceDirectory = CreateFolder(DigitalClient, deviceName, deviceName, companyFolder.Id);
                                                transferredForUserId = newDeviceDirectory.Id;
                                            }
                                            foreach (var fileToMove in companyFilesTransferred.CurrentPage.Where(DriveItem_IsGoodForFileType)) {
                                                MoveItem(DigitalClient, fileToMove, companyFolder.Id);
                                            }
                                        }
                                    }
                                    filesPageRequest = companyFilesTransferred.NextPageRequest;
                                } while (filesPageRequest != null);
                            }
                        }
                    }
                    foldersPageRequest = companyFolders.NextPageRequest;
                } while (foldersPageRequest != null);
            } catch (AggregateException ae) {
                ExceptionOutput(ae);
            } catch (Exception e) {
                SetError(e);
                Logging.Log(e);
            }
        }

        /// <summary>
        /// Resolves the configured digital folder path to its item Id, or returns an empty string.
        /// A DataServiceClientException becomes InitError. A Graph ServiceException with 404 sets a
        /// fixed not-found message, and any other ServiceException is recorded as itself. Other
        /// exceptions record the whole aggregate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] string GetDigitalFolderId(GraphServiceClient c) {
            if (c == null) return string.Empty;
            try {
                var driveItemTask = c.Me.Drive.Root.ItemWithPath(AppHelper.Application.OneDriveDigitalFolder).Request().GetAsync();
                driveItemTask.Wait();
                var result = driveItemTask.Result;
                if (result != null) {
                    return result.Id;
                }
            } catch (AggregateException ae) {
                Logging.Log(ae);
                foreach (var e in ae.Flatten().InnerExceptions) {
                    if (e.GetType().Name == "DataServiceClientException") {
                        InitError();
                    } else if (e.GetType().Name == "ServiceException") {
                        if (((ServiceException)e).StatusCode != HttpStatusCode.NotFound) {
                            SetError(e);
                        } else {
                            SetError(null, "Ο φάκελος συγχρονισμού που επιλέξατε δεν βρέθηκε.");
                        }

                    } else {
                        SetError(ae);
                    }
                    Logging.Log(e);
                }
            } catch (Exception e) {
                SetError(e);
                Logging.Log(e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Moves the item into the processed folder only when both Ids are known, and renames it on
        /// a clash. With either Id empty, the item stays where it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void MoveToProcessedFolder(GraphServiceClient a, DriveItem b, string companyFolderId, string processedDirectoryId) {
            if (a == null) { return; }
            if (companyFolderId != string.Empty && processedDirectoryId != string.Empty) {
                MoveItem(a, b, processedDirectoryId, true);
            }
        }

        /// <summary>
        /// Deletes the item with the given Id. Errors are recorded through the shared error helpers
        /// rather than thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void DeleteItem(GraphServiceClient a, string itemId) {
            if (a == null) { return; }
            try {
                var deleteTask = a.Me.Drive.Items[itemId].Request().DeleteAsync();
                deleteTask.Wait();
            } catch (AggregateException ae) {
                ExceptionOutput(ae);
            } catch (Exception e) {
                SetError(e);
                Logging.Log(e);
            }
        }
    }
}
