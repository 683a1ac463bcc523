/*
 * Runs the OCR transfer of scanned documents to the ledger and the scanner workflow for the
 * digital accounting form, and passes worker and cloud-downloader events on to the form. A
 * transfer starts at ScanOcr_Click or BeginTransferToLedger. That method checks the scan folder
 * and runs StartOCR, which connects and refuses to start on module, port or user checks. It then
 * hands OcrWorker_DoWork and a completion handler to the digital accounting manager. While the
 * work runs, OcrImport raises folder and document events, and their handlers pass progress through
 * SafeInvoke into ScanOCRImagesToChart; a one-second timer repeats the last known figures between
 * those events. State is shared through AppHelper.Application flags and counters such as
 * OCRInProgress and ProcessedDocuments, which the worker, the timer and the progress bar all read.
 */
namespace ZaldeMex.DesktopApp.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Timers;
    using System.Windows.Forms;
    using AxFiScnLib;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using ZaldeMex.DesktopApp.Classes;
    using ZaldeMex.DesktopApp.Events;
    using ZaldeMex.DesktopApp.Helpers;
    using EvriVex.Helpers;

    public partial class DXfDigitalAccounting : XtraForm
    {
        /// <summary>
        /// Sets the connected and scanning flags first, so they are set even when the method later
        /// returns false. When Dialog is true, it opens the OCR helper from the stored database
        /// settings and refuses to start if opening throws, if no OCR port is configured, or, when
        /// checkUsers is true, if CheckUsers reports a conflict. Each refusal shows a message and
        /// returns false. On success it resets the progress bar and disables the editing, folder
        /// and start buttons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StartOCR(bool Dialog = true, bool checkUsers = true) {
            AppHelper.Application.AlreadyConnected = true;
            AppHelper.Application.ScanInProgress = true;

            if (Dialog)
            {
                try { _ocrHelper = OcrScanHelper.Get("Provider=SQLOLEDB.1;Data Source=" + (string)AppHelper.Application.DbHost + ";Initial Catalog=" + (string)AppHelper.Application.DbName + ";User Id=" + (string)AppHelper.Application.DbUser + ";Password=" + (string)AppHelper.Application.DbPass + ";Persist Security Info=True;"); }
                catch (Exception ex)
                {
                    this.showMessage(ex.Message, true);
                    return false;
                }
                // The connect call comes before the module and port queries, which run on the same
                // helper.
                _ocrHelper.OCRUserConnect(19771990);
                // Cached on the form; BeginTransferToLedger reads it to decide whether concurrent
                // users are checked.
                this.HasModule79520 = _ocrHelper.HasModule79520();
                if (!_ocrHelper.HasOcrPort())
                {
                    this.showMessage(Consts.DigitalSaclSettingsMsg, true);
                    return false;
                }
                // If GetAllowedUsers is positive, the message names the limit and the connected
                // workstations joined with " - ". For example, a limit of 2 with stations A and B
                // gives "A - B". Otherwise the single-user message is shown.
                if (checkUsers && _ocrHelper.CheckUsers())
                {
                    string str = string.Empty;
                    int allowedUsers = _ocrHelper.GetAllowedUsers();
                    if (allowedUsers > 0)
                        str = string.Format(Consts.DigitalCuConnectedMsg, (object)allowedUsers.ToString(), (object)_ocrHelper.GetConnectedWorkstations().Aggregate<string>((Func<string, string, string>)((a, b) => a + " - " + b)));
                    else
                        str = Consts.DigitalCuOneMsg;
                    this.showMessage(str, true);
                    return false;
                }
            }
            // Reached on both paths; with Dialog false every connection check is skipped and only
            // the UI is locked.
            this.DisableProgress();
            btnDbEdit.Enabled = false;
            btnDbCancel.Enabled = false;
            btnDbSave.Enabled = false;
            chkPreProcess.Enabled = false;
            pbSelectFolder.Enabled = false;
            btnStart.Enabled = false;
            // Disabling btnDoOcr is what the guard in BeginTransferToLedger reads as a transfer
            // already running.
            btnDoOcr.Enabled = false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScanOcr_Click(object sender, EventArgs e) {
            // A manual click takes the non-direct path: it shows a message box when the scan
            // folder is missing and completes through OcrWorker_Completed.
            this.BeginTransferToLedger(false);
        }

        /// <summary>
        /// Checks the preconditions and starts a ledger transfer through the digital accounting
        /// manager. directScan picks the completion handler and is passed on as the manager's last
        /// argument. When it is true, no message box appears for a missing folder, and the error
        /// goes only to the scheduler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginTransferToLedger(bool directScan = false) {
            // StartOCR disables btnDoOcr. While it stays disabled, a new request is reported to
            // the scheduler as an already-running error and dropped.
            if (!this.btnDoOcr.Enabled) {
                AppHelper.Application.DigitalAccountingManager.CreateLedgerSchedulerError("Η διαδικασία μεταφοράς στη λογιστική ήδη εκτελείται.", true);
                return;
            }
            string scanFolder = AppHelper.Application.ScanFolder;
            // Only the built-in local folder under the executable folder is created on demand; any
            // other missing folder stays missing and fails the next check.
            if (!Directory.Exists(scanFolder)) {
                var digitalLocalFolder = AppHelper.Application.ExecutableFolder + Path.DirectorySeparatorChar.ToString() + GDriveHelper.DIGITAL_LOCAL_FOLDER;
                if (scanFolder.Equals(digitalLocalFolder)) {
                    Directory.CreateDirectory(digitalLocalFolder);
                }
            }
            if (!Directory.Exists(scanFolder)) {
                if (!directScan) {
                    MessageBox.Show(Consts.DigitalAccountingSettingsMsg);
                }
                AppHelper.Application.DigitalAccountingManager.CreateLedgerSchedulerError(Consts.DigitalAccountingSettingsMsg, true);            
                return;
            }

            // Concurrent users are checked only when the module flag from the previous connection
            // is clear; StartOCR then refreshes that flag.
            if (!StartOCR(true, !HasModule79520)) {
                return;
            }
            // Reset before the worker starts, because the progress handlers, the timer and the
            // completion message all read this counter.
            AppHelper.Application.ProcessedDocuments = 0;
            if (directScan) {
                AppHelper.Application.DigitalAccountingManager.TransferToLedger(new DoWorkEventHandler(OcrWorker_DoWork), new RunWorkerCompletedEventHandler(OcrWorker_CompletedDirectScan), true);
            } else {
                AppHelper.Application.DigitalAccountingManager.TransferToLedger(new DoWorkEventHandler(this.OcrWorker_DoWork), new RunWorkerCompletedEventHandler(this.OcrWorker_Completed), false);
            }
        }

        /// <summary>
        /// Clears OCRInProgress, which stops further updates in ScanOCRImagesToChart, then reports
        /// the count. Exactly one document uses the singular message. Any other count, including 0,
        /// is the number followed by the plural text, so 3 gives "3" plus
        /// DigitalFilesRegisteredMsg. The second showMessage argument turns false once the
        /// application is closing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OcrWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            AppHelper.Application.OCRInProgress = false;
            int processedDocuments = AppHelper.Application.ProcessedDocuments;
            string str1 = processedDocuments != 1 ? (object)processedDocuments.ToString() + Consts.DigitalFilesRegisteredMsg : Consts.DigitalOneFileRegisteredMsg;
            this.showMessage(string.Format(Consts.DigitalProcessFinishedMsg, (object)str1), !AppHelper.Application.ClosingApplication);
        }

        /// <summary>
        /// Same as OcrWorker_Completed, except that the second showMessage argument is always
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OcrWorker_CompletedDirectScan(object sender, RunWorkerCompletedEventArgs e)
        {
            AppHelper.Application.OCRInProgress = false;
            int processedDocuments = AppHelper.Application.ProcessedDocuments;
            string str1 = processedDocuments != 1 ? (object)processedDocuments.ToString() + Consts.DigitalFilesRegisteredMsg : Consts.DigitalOneFileRegisteredMsg;
            this.showMessage(string.Format(Consts.DigitalProcessFinishedMsg, (object)str1), false);
        }

        /// <summary>
        /// Runs as the worker's job. It throws DirectoryNotFoundException if the scan folder
        /// disappeared after the start checks. Otherwise it sets OCRInProgress, wires OcrImport's
        /// events to this form's handlers and processes the folder synchronously between StartTimer
        /// and StopTimer. The cast requires sender to be a TransferToLedgerWorker or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OcrWorker_DoWork(object sender, DoWorkEventArgs e) {
            string scanFolder = AppHelper.Application.ScanFolder;
            if (!Directory.Exists(scanFolder)) {
                throw new DirectoryNotFoundException(string.Format(Consts.OCRFolderNotFoundErrorMessage, (object)scanFolder));
            }

            AppHelper.Application.OCRInProgress = true;
            OcrImport ocrImport = new OcrImport((TransferToLedgerWorker) sender);
            ocrImport.ProcessedDocumentEvent += new EventHandler<ProcessDocumentEventArgs>(this.HandleProcessDocumentsEvent);
            ocrImport.ProcessFolderEvent += new EventHandler<ProcessFolderEventArgs>(this.HandleProcessFolderEvent);
            this.StartTimer();
            ocrImport.DoOcr(scanFolder, true);
            this.StopTimer();
            // The cancel request is checked only after DoOcr returns, and setting e.Cancel marks
            // the finished run as cancelled in the completion arguments.
            if (sender != null && ((BackgroundWorker) sender).CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Freezes the stopwatch and stops the one-second refresh ticks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopTimer() {
            this.stopwatch.Stop();
            this.timer.Enabled = false;
        }

        /// <summary>
        /// Restarts the stopwatch from zero and arms a one-second System.Timers.Timer whose ticks
        /// call App_timer_Elapsed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartTimer() {
            this.stopwatch.Reset();
            this.stopwatch.Start();
            this.timer.Interval = 1000.0;
            this.timer.Elapsed += new ElapsedEventHandler(this.App_timer_Elapsed);
            this.timer.Enabled = true;
        }

        /// <summary>
        /// Each time the form is activated after a connection, StartOCR runs without any connection
        /// check, so it only resets the progress bar and relocks the controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DXfDigitalAccounting_Activated(object sender, EventArgs e) {
            if (AppHelper.Application.AlreadyConnected) {
                this.StartOCR(false, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OCWForm_FormClosed(object sender, FormClosedEventArgs e) {
        }

        /// <summary>
        /// Redraws progress once a second with the last mean time from HandleProcessDocumentsEvent,
        /// so the estimate moves between document events. SafeInvoke on the main form runs the
        /// update on that form's thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void App_timer_Elapsed(object sender, ElapsedEventArgs e) {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form => this.ScanOCRImagesToChart(0, AppHelper.Application.ProcessedDocuments, this.lastMeanProcessTime)));
        }

        /// <summary>
        /// Mean time per document from the latest document event; it is written inside the
        /// SafeInvoke callback and read by each timer tick.
        /// </summary>
        private TimeSpan lastMeanProcessTime;

        /// <summary>
        /// Reports percent progress to the worker as processed times 100 divided by total, in
        /// integer arithmetic; multiplying first keeps the fraction, so 7 of 20 gives 700 / 20 =
        /// 35. It then records the mean time and updates the chart through SafeInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleProcessDocumentsEvent(object sender, ProcessDocumentEventArgs args) {
            if (args.Worker != null)
                args.Worker.ReportProgress(args.ProcessedDocuments * 100 / args.TotalDocuments);
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form => { this.lastMeanProcessTime = args.MeanProcessTime; this.ScanOCRImagesToChart(0, args.ProcessedDocuments, args.MeanProcessTime); }));
        }

        /// <summary>
        /// Sets the bar maximum to the folder's document count, which the remaining-time estimate
        /// and the display text both measure against.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleProcessFolderEvent(object sender, ProcessFolderEventArgs args) {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form => this.daProgressBar.Properties.Maximum = args.TotalDocumentsCount));
        }

        /// <summary>
        /// Shows the one-based number of the document in progress against the maximum: 4 processed
        /// of 10 shows 5 and 10 in DigitalProgressShowFormat. Once the next number would exceed the
        /// maximum, such as 10 of 10 giving 11, it shows the completed text instead. With the
        /// maximum still 0, it shows the completed text too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void daProgressBar_CustomDisplayText(object sender, CustomDisplayTextEventArgs e) {
            int num = AppHelper.Application.ProcessedDocuments + 1;
            e.DisplayText = num > this.daProgressBar.Properties.Maximum ? Consts.Completed : string.Format(Consts.DigitalProgressShowFormat, (object)num.ToString(), (object)this.daProgressBar.Properties.Maximum.ToString());
        }

        /// <summary>
        /// Empties the bar to a 0..0 range with step 1 and hooks the custom display text. Until
        /// HandleProcessFolderEvent sets a real maximum, the text stays at the completed form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableProgress() {
            this.daProgressBar.Reset();
            this.daProgressBar.EditValue = "";
            this.daProgressBar.Position = 0;
            this.daProgressBar.Properties.Step = 1;
            this.daProgressBar.Properties.Minimum = 0;
            this.daProgressBar.Properties.Maximum = 0;
            this.daProgressBar.CustomDisplayText += new CustomDisplayTextEventHandler(this.daProgressBar_CustomDisplayText);
            this.daProgressBar.Increment(0);
        }

        /// <summary>
        /// Does nothing unless OCRInProgress is set. Remaining time is the mean time per document
        /// multiplied by the documents left, rounded to whole minutes. For example, a 30-second
        /// mean with 5 left gives 150 seconds, or 2.5 minutes. Math.Round rounds halves to even, so
        /// that becomes 2, and the end time is now plus 2 minutes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScanOCRImagesToChart(int StartOcrIn = 0, int processedDocs = 0, TimeSpan m_elapsed = default(TimeSpan))
        {
            if (!AppHelper.Application.OCRInProgress)
                return;
            // Position still holds the value from the previous update here, because it is
            // refreshed further down.
            int num1 = this.daProgressBar.Properties.Maximum - this.daProgressBar.Position;
            TimeSpan timeSpan1 = TimeSpan.FromSeconds(m_elapsed.TotalSeconds * (double) num1);
            TimeSpan timeSpan2 = DateTime.Now.TimeOfDay.Add(timeSpan1);
            int int32_1 = Convert.ToInt32(Math.Round(timeSpan1.TotalMinutes, 0).ToString());
            DateTime dateTime = DateTime.Now.Add(TimeSpan.FromMinutes((double) int32_1));
            string str = int32_1 != 1 ? " " + Consts.Minutes : " " + Consts.Minute;
            // The mean time switches to hh:mm:ss at one hour and uses mm:ss below that.
            // Convert.ToInt32 rounds the minutes, so a mean of 59.5 minutes already counts as 60.
            this.lblStatsMeanTime.Text = Convert.ToInt32((object) m_elapsed.TotalMinutes) >= 60 ? m_elapsed.ToString("hh\\:mm\\:ss") : m_elapsed.ToString("mm\\:ss");
            // With no processed documents there is no usable mean, so all three value labels,
            // including the mean just set above, show an ellipsis.
            if (processedDocs > 0)
            {
                this.lblStatsEndTime.Text = dateTime.ToString("HH:mm");
                this.lblStatsRemainTime.Text = int32_1.ToString() + str;
            }
            else
            {
                this.lblStatsMeanTime.Text = Consts.Elipsis;
                this.lblStatsEndTime.Text = Consts.Elipsis;
                this.lblStatsRemainTime.Text = Consts.Elipsis;
            }
            // Passing false keeps the values just written instead of blanking them.
            this.ShowProgressLabels(false);
            this.daProgressBar.EditValue = (object)string.Format(Consts.DigitalProgressShowFormat, (object) processedDocs.ToString(), (object)this.daProgressBar.Properties.Maximum.ToString());
            // The bar position follows the shared ProcessedDocuments counter, not the
            // processedDocs argument.
            this.daProgressBar.Position = AppHelper.Application.ProcessedDocuments;
            // The wait image is hidden only once the count reaches the maximum, as with 10 of 10,
            // where 11 exceeds 10; before that the method returns here.
            if (AppHelper.Application.ProcessedDocuments + 1 <= this.daProgressBar.Properties.Maximum)
                return;
            this.imgWait.Hide();
        }

        /// <summary>
        /// Hides the bar, the wait image and the statistics labels, and blanks the four value
        /// labels, including the total time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HideProgress()
        {
            this.daProgressBar.Hide();
            this.imgWait.Hide();
            this.HideProgressLabels();
            this.lblStatsTotalTime.Text = string.Empty;
            this.lblStatsMeanTime.Text = string.Empty;
            this.lblStatsRemainTime.Text = string.Empty;
            this.lblStatsEndTime.Text = string.Empty;
            this.HideProgressLabels();
        }

        /// <summary>
        /// Shows the four caption labels and the four value labels; passing true first blanks the
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowProgressLabels(bool ClearStatusLabels = false) {
            if (ClearStatusLabels) {
                lblStatsTotalTime.Text = string.Empty;
                lblStatsMeanTime.Text = string.Empty;
                this.lblStatsEndTime.Text = string.Empty;
                this.lblStatsRemainTime.Text = string.Empty;
            }
            this.lblProgressStatistics1.Show();
            this.lblProgressStatistics2.Show();
            this.lblProgressStatistics3.Show();
            this.lblProgressStatistics4.Show();
            this.lblStatsTotalTime.Show();
            this.lblStatsMeanTime.Show();
            this.lblStatsEndTime.Show();
            this.lblStatsRemainTime.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HideProgressLabels() {
            this.lblProgressStatistics1.Hide();
            this.lblProgressStatistics2.Hide();
            this.lblProgressStatistics3.Hide();
            this.lblProgressStatistics4.Hide();
            this.lblStatsTotalTime.Hide();
            this.lblStatsMeanTime.Hide();
            this.lblStatsEndTime.Hide();
            this.lblStatsRemainTime.Hide();
        }

        /// <summary>
        /// Stores the form's window handle as an int. When a scanner control exists, it is added to
        /// the form unless a control named fjScan is already found anywhere among its child
        /// controls. If adding throws, the scanner control is set to null, and later steps see no
        /// scanner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Placing()
        {
            this.scanWindowHandle = this.Handle.ToInt32();
            if (this.axFiScan == null)
                return;
            try
            {
                if (this.Controls.Find("fjScan", true).Length == 0)
                    this.Controls.Add((Control) this.axFiScan);
            }
            catch
            {
                this.axFiScan = (AxFiScn) null;
            }
        }

        /// <summary>
        /// Opens the OCR helper and shows the companies dialog with both module flags and preCheck.
        /// On OK it stores the chosen company, scanner and review values, checks the scan folder
        /// and runs StartOCR, then starts a ScannerWorker with its work and completion handlers.
        /// Abort and Retry each show their own message; any other result ends without action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartScanning(bool preCheck = true)
        {
            Placing();
            try { _ocrHelper = OcrScanHelper.Get("Provider=SQLOLEDB.1;Data Source=" + (string)AppHelper.Application.DbHost + ";Initial Catalog=" + (string)AppHelper.Application.DbName + ";User Id=" + (string)AppHelper.Application.DbUser + ";Password=" + (string)AppHelper.Application.DbPass + ";Persist Security Info=True;"); }
            catch (Exception ex) {
                Logging.Log(ex);
                this.showMessage(ex.Message, true);
                return;
            }
             this.HasModule79520 = this._ocrHelper.HasModule79520();
            using (DXfCompanies frmCompanies = new DXfCompanies(this.HasModule79520, this._ocrHelper.HasModuleDigitalAccount(), preCheck))
            {
                frmCompanies.TopLevel = true;
                frmCompanies.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                DialogResult dialogResult = frmCompanies.ShowDialog();
                // Checked after the modal dialog closes: if a ledger transfer is running by then,
                // nothing from the dialog is applied.
                if (AppHelper.Application.DigitalAccountingManager.IsTransferringToLedger) {
                    return;
                }
                if (dialogResult == DialogResult.OK) {
                     this.cmpid = frmCompanies.ReturnVal;
                     this.scnid = frmCompanies.ScannerID;
                     this.reviewVal = frmCompanies.ReviewVal;
                     if (!Directory.Exists(AppHelper.Application.ScanFolder)) {
                        MessageBox.Show(Consts.ScannerDontExist);
                        return;
                     }
                    // The dialog's concurrent-user setting decides whether StartOCR checks users.
                    if (!StartOCR(true, frmCompanies.IsCheckConcurrentUsers)) {
                        return;
                    }
                    lblScanInProgress.Show();
                    imgSpinner.Show();
                    // The scanned-document counter starts from zero for each scanning run.
                    AppHelper.Application.ScannedDocuments = 0;
                    ScannerWorker scannerWorker = new ScannerWorker();
                    scannerWorker.DoWork += new DoWorkEventHandler(this.scannerWorkerDoWork);
                    scannerWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.scannerWorkerRunWorkerCompleted);
                     scannerWorker.StartAsync(false);
                } else
                {
                    if (dialogResult == DialogResult.Abort)
                    {
                        MessageBox.Show(Consts.DigitalScanAbortMsg);
                        return;
                    }
                    if (dialogResult == DialogResult.Retry)
                    {
                        MessageBox.Show(Consts.DigitalScanRetryMsg);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// These three pass a downloaded-file event to the matching form handler with this form as
        /// the sender; the Handle...WorkerEvent methods below call them through SafeInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowGDriveDownloadedFile(GDriveDownloaderWorkerEventArgs args)
        {
            this.googleDriveDownloader_GDriveFormEvent(this, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowGMailDownloadedFile(GMailDownloaderWorkerEventArgs args)
        {
            this.googleMailDownloader_GMailFormEvent(this, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowOneDriveDownloadedFile(OneDriveDownloaderWorkerEventArgs args)
        {
            this.oneDriveDownloader_OneDriveFormEvent(this, args);
        }

        /// <summary>
        /// Forwards the event unchanged to the manager event handler, without SafeInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleDigitalAccountingFormEvent(object sender, DigitalAccountingFormEventArgs args)
        {
            this.digitalAccountingManager_DigitalAccountingFormEvent(sender, args);
        }

        /// <summary>
        /// The downloader handlers below send each event through the main form's SafeInvoke before
        /// the form handler touches any control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGDriveDownloaderWorkerEvent(object sender, GDriveDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form => this.ShowGDriveDownloadedFile(args)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGMailDownloaderWorkerEvent(object sender, GMailDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form => this.ShowGMailDownloadedFile(args)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleOneDriveDownloaderWorkerEvent(object sender, OneDriveDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form => this.ShowOneDriveDownloadedFile(args)));
        }

        /// <summary>
        /// Forwards the scheduler event unchanged, without SafeInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleLedgerScehdulerEvent(object sender, LedgerSchehdulerEventArgs args)
        {
            this.ledgerSchehduler_DigitalAccountingFormEvent(sender, args);
        }

        /// <summary>
        /// Auth timeouts and service errors are shown as warning boxes through SafeInvoke; the two
        /// error handlers also log the message text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGoogleAuthTimeoutEvent(object sender, GoogleEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form =>
            {
                MessageBox.Show(Consts.GoogleAuthTimeoutMsg, "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }));
        }

        /// <summary>
        /// A stored Google token enables the Google Drive start/stop button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGoogleAuthTokenStoredEvent(object sender, GoogleEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>(form => this.btnStartStopGDrive.Enabled = true);

        }

        /// <summary>
        /// A stored Microsoft token enables the OneDrive start/stop button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleMicrosoftAuthTokenStoredEvent(object sender, MicrosoftEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>(form => this.btnStartStopOneDrive.Enabled = true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGoogleErrorEvent(object sender, GoogleEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form =>
            {
                MessageBox.Show(string.Format(Consts.GoogleErrorMsg, (object)args.message), "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                Logging.Log(args.message);
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleMicrosoftAuthTimeoutEvent(object sender, MicrosoftEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form =>
            {
                MessageBox.Show(Consts.MicrosoftAuthTimeoutMsg, "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleMicrosoftErrorEvent(object sender, MicrosoftEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form =>
            {
                MessageBox.Show(string.Format(Consts.MicrosoftErrorMsg, (object)args.message), "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                Logging.Log(args.message);
            }));
        }
    }
}
