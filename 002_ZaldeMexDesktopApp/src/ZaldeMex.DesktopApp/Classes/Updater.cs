/*
 * Checks an update server for a newer version, downloads the patch into memory and writes it to
 * patch.exe beside the application, then installs it by shutting the application down and
 * launching that file. The check and the download each run on their own BackgroundWorker, and
 * events are raised at the start, end, success, cancel and error of each phase. Check must finish
 * successfully first, because the download reads FileUrl and Length from the ProductInfo that the
 * check fills. Check and StartDownload read the IsUpdating and IsDownloadingUpdate flags of
 * AppHelper.Application.Updater rather than this instance's own. Install waits for a running sync
 * to finish before it launches the patch.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZaldeMex.DesktopApp.Classes
{
    using Helpers;
    using EvriVex.Helpers.Classic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using Forms;

    public class Updater
    {
        /// <summary>
        /// Carries the shared ProgressInfo object to OnProgress handlers.
        /// </summary>
        public class UpdaterEventArgs : EventArgs {
            public DownloadProgressInfo ProgressInfo { get; set; }
        }

        /// <summary>
        /// Filled by deserializing the server's JSON reply; Status selects the outcome after a
        /// check, and FileUrl and Length drive the download.
        /// </summary>
        public class Response
        {
            public string Serial { get; set; }
            public string Dkey { get; set; }
            public string FileUrl { get; set; }
            public int Length { get; set; }
            public string Version { get; set; }
            public int Status { get; set; }
            public string ResponseDescription { get; set; }
        }

        /// <summary>
        /// Values of Response.Status
        /// </summary>
        public static class enumUpdateErrors
        {
            public const int NoErrors = 0;
            /// <summary>
            /// A Status of 1 is the value CheckUpdatesRunWorkerCompleted tests to raise
            /// OnHasUpdate.
            /// </summary>
            public const int NewUpdateAvailable = 1;
            public const int ServerUnavailable = 10;
        }

        /// <summary>
        /// Perc is in tenths of a percent, from 0 to 1000, and TimeRemaining is re-estimated about
        /// once a second while bytes arrive.
        /// </summary>
        public class DownloadProgressInfo
        {
            public int BytesRead;
            public int Perc;
            /// <summary>
            /// Set to true once the download loop ends, whether it completed or was cancelled.
            /// </summary>
            public bool Done;

            public TimeSpan TimeRemaining;

            public DownloadProgressInfo(int inBytesRead, int inPerc)
            {
                BytesRead = inBytesRead;
                Perc = inPerc;
                Done = false;
                TimeRemaining = new TimeSpan(0);
            }
        }

        public delegate void OnProgressHandler(Updater sender, UpdaterEventArgs e);
        public delegate void OnStartCheckHandler(object sender, EventArgs e);
        public delegate void OnCompleteCheckHandler(object sender, EventArgs e);
        public delegate void OnSuccessCheckHandler(object sender, EventArgs e);
        public delegate void OnCancelCheckHandler(object sender, EventArgs e);
        public delegate void OnErrorCheckHandler(object sender, EventArgs e);
        public delegate void OnStartDownloadHandler(object sender, EventArgs e);
        public delegate void OnCompleteDownloadHandler(object sender, EventArgs e);
        public delegate void OnSuccessDownloadHandler(object sender, EventArgs e);
        public delegate void OnCancelDownloadHandler(object sender, EventArgs e);
        public delegate void OnErrorDownloadHandler(object sender, EventArgs e);
        public delegate void OnHasUpdateHandler(object sender, EventArgs e);
        public event OnProgressHandler OnProgress;
        public EventArgs e;

        public event OnStartCheckHandler OnStartCheck;
        public event OnCompleteCheckHandler OnCompleteCheck;
        public event OnSuccessCheckHandler OnSuccessCheck;
        public event OnCancelCheckHandler OnCancelCheck;
        public event OnErrorCheckHandler OnErrorCheck;

        public event OnStartDownloadHandler OnStartDownload;
        public event OnCompleteDownloadHandler OnCompleteDownload;
        public event OnSuccessDownloadHandler OnSuccessDownload;
        public event OnCancelDownloadHandler OnCancelDownload;
        public event OnErrorDownloadHandler OnErrorDownload;
        public event OnHasUpdateHandler OnHasUpdate;

        public Response ProductInfo { get; set; }
        /// <summary>
        /// Created once in the constructor and updated in place, so every OnProgress handler
        /// receives the same object, and StartDownload does not reset it between downloads.
        /// </summary>
        public DownloadProgressInfo ProgressInfo;


        private BackgroundWorker CheckUpdatesWorker, DownloadUpdatesWorker;

        /// <summary>
        /// Only blocks a second launch of patch.exe while Process.Start is running, because the
        /// finally block clears it right afterwards.
        /// </summary>
        private bool _isUpdating = false;
        public bool IsUpdating { get { return _isUpdating; } }

        private bool _isDownloading = false;
        /// <summary>
        /// Set for the whole of the download DoWork. The check's completion handler also clears it.
        /// </summary>
        public bool IsDownloadingUpdate { get { return _isDownloading; } set { _isDownloading = value; } }



        /**
         * 
         * Constructor - Initialize workers
         * 
         * */
        public Updater()
        {
            // The DoWork handlers run on thread-pool threads, so OnStartCheck, OnStartDownload and
            // OnProgress reach their subscribers off the UI thread.
            CheckUpdatesWorker = new BackgroundWorker();
            DownloadUpdatesWorker = new BackgroundWorker();

            ProgressInfo = new DownloadProgressInfo(0, 0);

            CheckUpdatesWorker.WorkerReportsProgress = true;
            CheckUpdatesWorker.WorkerSupportsCancellation = true;
            CheckUpdatesWorker.DoWork += new DoWorkEventHandler(CheckUpdatesDoWork);
            CheckUpdatesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CheckUpdatesRunWorkerCompleted);

            DownloadUpdatesWorker.WorkerReportsProgress = true;
            DownloadUpdatesWorker.WorkerSupportsCancellation = true;
            DownloadUpdatesWorker.DoWork += new DoWorkEventHandler(DownloadUpdatesDoWork);
            DownloadUpdatesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DownloadUpdatesRunWorkerCompleted);
        }



        /**
         * 
         * Clear all events
         * 
         * */
        public void ClearAllEvents() {

            #region clear handlers

            // Each handler in a snapshot of the invocation list is removed one at a time. Only the
            // success-check, progress, start-download, cancel-download and success-download events
            // are cleared; the other events keep their handlers.
            var sSuccessInvocation = OnSuccessCheck;
            if (sSuccessInvocation != null)
            {
                var invocationList = sSuccessInvocation.GetInvocationList();

                foreach (var d in invocationList)
                {
                    OnSuccessCheck -= d as OnSuccessCheckHandler;
                }
            }


            var sProgressInvocation = OnProgress;
            if (sProgressInvocation != null)
            {
                var invocationList = sProgressInvocation.GetInvocationList();

                foreach (var d in invocationList)
                {
                    OnProgress -= d as OnProgressHandler;
                }
            }


            var sStartDownloadInvocation = OnStartDownload;
            if (sStartDownloadInvocation != null)
            {
                var invocationList = sStartDownloadInvocation.GetInvocationList();

                foreach (var d in invocationList)
                {
                    OnStartDownload -= d as OnStartDownloadHandler;
                }
            }


            var sCancelDownloadInvocation = OnCancelDownload;
            if (sCancelDownloadInvocation != null)
            {
                var invocationList = sCancelDownloadInvocation.GetInvocationList();

                foreach (var d in invocationList)
                {
                    OnCancelDownload -= d as OnCancelDownloadHandler;
                }
            }


            var sSuccessDownloadInvocation = OnSuccessDownload;
            if (sSuccessDownloadInvocation != null)
            {
                var invocationList = sSuccessDownloadInvocation.GetInvocationList();

                foreach (var d in invocationList)
                {
                    OnSuccessDownload -= d as OnSuccessDownloadHandler;
                }
            }



            var sProgressInvocationDown = OnProgress;
            if (sProgressInvocationDown != null)
            {
                var invocationList = sProgressInvocationDown.GetInvocationList();

                foreach (var d in invocationList)
                {
                    OnProgress -= d as OnProgressHandler;
                }
            }

            #endregion
        }


        /**
         * 
         * Check for updates self explanatory
         * 
         * */
        public void Check() {
            // Starts nothing if either worker is running or the shared updater is installing or
            // downloading, so a call while busy is silently dropped.
            if (!DownloadUpdatesWorker.IsBusy && !CheckUpdatesWorker.IsBusy && !AppHelper.Application.Updater.IsUpdating && !AppHelper.Application.Updater.IsDownloadingUpdate)
            {
                CheckUpdatesWorker.RunWorkerAsync();
            }
        }

        /**
         * 
         * Start the files download self explanatory
         * 
         * */
        public void StartDownload() {
            if (!DownloadUpdatesWorker.IsBusy && !CheckUpdatesWorker.IsBusy && !AppHelper.Application.Updater.IsUpdating && !AppHelper.Application.Updater.IsDownloadingUpdate)
            {
                DownloadUpdatesWorker.RunWorkerAsync();
            }
        }

        /**
         * 
         * Will stop the download and also notify the download worker to cancel any downloads
         * 
         * */
        public void StopDownload()
        {
            // Only requests cancellation. The download loop sees it before reading the next chunk,
            // stops, and skips writing patch.exe.
            if (!DownloadUpdatesWorker.CancellationPending)
            {
                DownloadUpdatesWorker.CancelAsync();
            }
        }

        /**
         * 
         * Install all files and restart application
         * 
         * */
        public void Install() {
            // Installation is refused outright while a scan or OCR job runs, with only a log
            // entry.
            if (AppHelper.Application.ScanInProgress || AppHelper.Application.OCRInProgress)
            {
                Logging.Log("Patch installation will be cancelled! Scan or Ocr procedure is in progress!");
                return;
            }

            // Another copy of the application in the current session does not block the install.
            // Only a copy running in a different Windows session, meaning another logged-on user,
            // does.
            Process[] localByName = Process.GetProcessesByName("ZaldeMex");
            if (localByName.Length > 1)
            {
                if (localByName.Any<Process>(p => p.SessionId != Process.GetCurrentProcess().SessionId))
                {
                    DXMessageBox.Show("Η εφαρμογή χρησιμοποιείται αυτή τη στιγμή από άλλους χρήστες. Για να ολοκληρωθεί η αναβάθμιση πρέπει η εφαρμογή να τερματιστεί πρώτα από τους υπόλοιπους χρήστες!", "Πρόβλημα στην αναβάθμιση", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Logging.Log("Η εφαρμογή χρησιμοποιείται αυτή τη στιγμή από άλλους χρήστες. Για να ολοκληρωθεί η αναβάθμιση πρέπει η εφαρμογή να τερματιστεί από τους υπόλοιπους χρήστες!");
                    return;
                }
            }

            if (AppHelper.Application.SyncManager.IsSyncing)
            {

                // The handler is attached before CancelSync is called, so the install still
                // resumes if the sync completes during cancellation. SyncManagerCompleteSync then
                // carries out FinalInstall.
                AppHelper.Application.SyncManager.OnCompleteSync += new SyncManager.OnCompleteSyncHandler(SyncManagerCompleteSync);
                AppHelper.Application.SyncManager.CancelSync();
                AppHelper.Application.SyncManager.StopSession();
                AppHelper.Application.SystemTray.HideTrayIcon();
                AppHelper.Application.MainForm.Close();
                AppHelper.Application.NotificationFormStandalone.Close();
            }
            else
            {
                FinalInstall();
            }
        }


        private void FinalInstall()
        {
            // The application is terminated before patch.exe is started.
            AppHelper.TerminateApplication();

            CompleteInstallation();
        }

        private void CompleteInstallation()
        {
            if (_isUpdating) return;

            try
            {
                _isUpdating = true;

                Process MyProcess = new Process();
                // Runs the patch.exe that DownloadUpdatesDoWork wrote to the startup folder. A
                // missing or failing file is only logged.
                MyProcess.StartInfo.FileName = Path.Combine(Application.StartupPath, "patch.exe");

                MyProcess.Start();
            }
            catch (Exception e)
            {
                Logging.Log(e);
            }
            finally
            {
                _isUpdating = false;
            }
        }

        /**
         * 
         * Main update worker
         * */
        private void CheckUpdatesDoWork(object sender, DoWorkEventArgs e)
        {
            if(OnStartCheck != null) OnStartCheck(this, e);

            var url = getApiUrl() + string.Format("/es/UpdateFile/{1}/{0}/{1}", Application.ProductVersion, "1104");

            HttpWebRequest wr = (HttpWebRequest)HttpWebRequest.Create(url);
            // Times out after 12 seconds. A timeout, a failed request or an error status throws
            // out of DoWork, reaches the completion handler as e.Error and raises OnErrorCheck.
            wr.Timeout = 12000;

            using (HttpWebResponse wresp = (HttpWebResponse)wr.GetResponse())
            using (Stream responseStream = wresp.GetResponseStream())
            using (StreamReader httpResponseReader = new StreamReader(responseStream))
            {
                string jsonized_response = httpResponseReader.ReadToEnd().ToString();

                // Replaces ProductInfo on each successful check, so a later download uses the
                // newest reply.
                ProductInfo = JSON.FromJSON<Response>(jsonized_response);
            }

        }

        /**
         * 
         * Cleanup update worker
         * 
         * */
        private void CheckUpdatesRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // OnCompleteCheck always fires first, then exactly one of OnCancelCheck, OnErrorCheck
            // or OnSuccessCheck.
            _isDownloading = false;

            if(OnCompleteCheck != null)  OnCompleteCheck(this, e);

            if (e.Cancelled) {
                if (OnCancelCheck != null) OnCancelCheck(this, e);
            }
            else if (e.Error != null) {
                if (OnErrorCheck != null) OnErrorCheck(this, e);
            }
            else
            { 
                if(OnSuccessCheck != null) OnSuccessCheck(this, e);

                //has update!
                if (ProductInfo.Status == 1)
                {
                    // OnHasUpdate fires only after OnSuccessCheck, and only for Status 1.
                    if (OnHasUpdate != null) OnHasUpdate(this, e);
                } else {
                    try {
                        // Any exception from this tray-icon check is swallowed, so a failure here
                        // never affects the check's outcome.
                        if(AppHelper.Application.Importer.Connections.Count < 3 && !AppHelper.Application.IsSol && AppHelper.Application.SyncManager.HasInitialized){
                            AppHelper.Application.SystemTray.HidePreviewTrayIcon();
                        }
                    }catch{
                        
                    }
                }
            }
        }


        /**
         * 
         * Dowload worker main
         * 
         * */
        private void DownloadUpdatesDoWork(object sender, DoWorkEventArgs e)
        {
            _isDownloading = true;

            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;

                if (OnStartDownload != null) OnStartDownload(this, e);


                // Reads values from the last successful check. If Check has not completed,
                // ProductInfo is still null.
                var url = ProductInfo.FileUrl;

                var sw = new Stopwatch();
                sw.Start();

                TimeSpan TimeValue = TimeSpan.FromSeconds(1);

                var response = (HttpWebResponse)HttpWebRequest.Create(url).GetResponse();
                var stream = response.GetResponseStream();
                // The whole patch is buffered in memory, sized from the server-declared Length
                // rather than from the HTTP response.
                byte[] OutStream = new byte[Convert.ToInt32(ProductInfo.Length)];
                var remaining = OutStream.Length;
                var position = 0;
                var read = 0;

                // Chunks are capped at 10240 bytes. For a Length of 25000 the requests are 10240,
                // 10240, then 4520, recomputed from what remains after each read, since a read can
                // return fewer bytes than asked.
                var size = ChkSize(remaining);
                while (remaining > 0)
                {
                    if (worker != null && worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }
                    read = stream.Read(OutStream, position, size);
                    // A zero-byte read before the buffer is full means the stream ended early. The
                    // IOException is caught below and the download is treated as cancelled.
                    if (read == 0) throw new IOException("Connection closed before the download completed.");
                    if (read != 0)
                    {
                        position += read;

                        if (ProductInfo.Length != 0)
                        {
                            // Tenths of a percent: 5000 of 20000 bytes gives 250, capped at 1000.
                            var perc = Convert.ToInt32(Math.Round((Convert.ToDouble(position) / Convert.ToDouble(ProductInfo.Length)) * 1000, 0));
                            ProgressInfo.BytesRead = position;
                            ProgressInfo.Perc = Math.Min(1000, perc);
                        }
                        remaining -= (read);
                        size = ChkSize(remaining);
                    }
                    sw.Stop();
                    // TimeValue is a one-second budget that each chunk's elapsed time counts down.
                    // Once a chunk overruns what is left, the estimate is refreshed and the budget
                    // restarts at one second.
                    if ((TimeValue.Ticks - sw.Elapsed.Ticks) < 0)
                    {
                        TimeValue = TimeSpan.FromSeconds(1);

                        // Assumes the rest arrives at the rate of the last chunk: elapsed ×
                        // (Length − BytesRead) / read. A 10240-byte chunk taking 0.05 s with 51200
                        // bytes left gives 0.25 s.
                        ProgressInfo.TimeRemaining = TimeSpan.FromTicks(sw.Elapsed.Ticks * ProductInfo.Length / read) -
                        TimeSpan.FromTicks(sw.Elapsed.Ticks * ProgressInfo.BytesRead / read);
                    }
                    else
                    {
                        TimeValue = TimeSpan.FromTicks(TimeValue.Ticks - sw.Elapsed.Ticks);
                    }

                    // Reports a whole percent from 0 to 100, unlike ProgressInfo.Perc, which is in
                    // tenths.
                    DownloadUpdatesWorker.ReportProgress(Convert.ToInt32(Convert.ToDouble(ProgressInfo.BytesRead) / Convert.ToDouble(ProductInfo.Length) * 100));
                    sw.Reset();
                    sw.Start();

                    if (OnProgress != null) OnProgress(this, new UpdaterEventArgs() { ProgressInfo = ProgressInfo });


                }
                if (!e.Cancel)
                {
                    // Overwrites any earlier patch.exe with exactly the bytes received.
                    FileStream streamWriter = new FileStream(Path.Combine(Application.StartupPath, "patch.exe"), FileMode.Create, FileAccess.Write);
                    streamWriter.Write(OutStream, 0, position);
                    streamWriter.Close();
                }

                stream.Close();

                // A final OnProgress with Done set lets listeners tell that the loop has ended,
                // after a cancel as well as after completion.
                ProgressInfo.Done = true;
                if (OnProgress != null) OnProgress(this, new UpdaterEventArgs() { ProgressInfo = ProgressInfo });

            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                // Any failure inside the try block is logged and reported as a cancellation, so
                // the completion handler raises OnCancelDownload rather than OnErrorDownload.
                e.Cancel = true;
            }

            // Reached on both the success and the exception paths, so the flag never stays set
            // after DoWork returns.
            _isDownloading = false;
        }



        /**
         * 
         * Clean by dowload worker end
         * 
         * */
        private void DownloadUpdatesRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // OnCompleteDownload fires first, then exactly one of the cancel, error or success
            // events.
            if (OnCompleteDownload != null) OnCompleteDownload(this, e);

            if (e.Cancelled)
            {
                if (OnCancelDownload != null) OnCancelDownload(this, e);
            }
            else if (e.Error != null)
            {
                if (OnErrorDownload != null) OnErrorDownload(this, e);

                // After OnErrorDownload the error is rethrown from the completion handler, so it
                // surfaces on the thread running that handler.
                if (e.Error is WebException)
                    throw (WebException)e.Error;

                throw e.Error;
            }
            else
            {
                if (OnSuccessDownload != null) OnSuccessDownload(this, e);
            }
        }


        /**
         * 
         * Get Update server main url
         * 
         * */
        private string getApiUrl()
        {
            // Base address that the check path is appended to.
            return Consts.UpdateServiceURL;
        }

        /**
         * 
         * Check dowloading package size
         * 
         * */
        private int ChkSize(int a)
        {
            // Returns the smaller of the remaining count and 10240, so zero stays zero.
            if (a > 10 * 1024)
                return 10 * 1024;

            return a;
        }


        /**
         * 
         * Continue the installation once the running sync has completed
         * 
         * */
        private void SyncManagerCompleteSync(SyncManager sender, EventArgs e)
        {
            // Runs once the sync reports completion after Install has cancelled it, completing the
            // deferred installation.
            FinalInstall();
        }
    }
}
