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
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StartOCR(bool Dialog = true, bool checkUsers = true) {
            AppHelper.Application.AlreadyConnected = true;
            AppHelper.Application.ScanInProgress = true;

            if (Dialog)
            {
                try { EmmQuWMwRi = OcrScanHelper.Get("Provider=SQLOLEDB.1;Data Source=" + (string)AppHelper.Application.DbHost + ";Initial Catalog=" + (string)AppHelper.Application.DbName + ";User Id=" + (string)AppHelper.Application.DbUser + ";Password=" + (string)AppHelper.Application.DbPass + ";Persist Security Info=True;"); }
                catch (Exception ex)
                {
                    this.ShowMessageBox(ex.Message, true);
                    return false;
                }
                EmmQuWMwRi.OCRUserConnect(19771990);
                this.HasModule79520 = EmmQuWMwRi.HasModule79520();
                if (!EmmQuWMwRi.HasOcrPort())
                {
                    this.ShowMessageBox(Consts.DigitalSaclSettingsMsg, true);
                    return false;
                }
                if (checkUsers && EmmQuWMwRi.CheckUsers())
                {
                    string str = string.Empty;
                    int allowedUsers = EmmQuWMwRi.GetAllowedUsers();
                    if (allowedUsers > 0)
                        str = string.Format(Consts.DigitalCuConnectedMsg, (object)allowedUsers.ToString(), (object)EmmQuWMwRi.GetConnectedWorkstations().Aggregate<string>((Func<string, string, string>)((a, b) => a + " - " + b)));
                    else
                        str = Consts.DigitalCuOneMsg;
                    this.ShowMessageBox(str, true);
                    return false;
                }
            }
            this.DisableProgress();
            GrGNQ7wQ80.Enabled = false;
            HvAQFbKP8D.Enabled = false;
            MtUQtZ6o6j.Enabled = false;
            SkLJTPZIyD.Enabled = false;
            MJtQyv1eQy.Enabled = false;
            n8rQY4e4H6.Enabled = false;
            fWANg0aQ0E.Enabled = false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScanOcr_Click(object sender, EventArgs e) {
            this.BeginTransferToLedger(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginTransferToLedger(bool directScan = false) {
            if (!this.fWANg0aQ0E.Enabled) {
                AppHelper.Application.DigitalAccountingManager.ShowMessage("Η διαδικασία μεταφοράς στη λογιστική ήδη εκτελείται.", true);
                return;
            }
            string scanFolder = AppHelper.Application.ScanFolder;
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
                AppHelper.Application.DigitalAccountingManager.ShowMessage(Consts.DigitalAccountingSettingsMsg, true);            
                return;
            }

            if (!StartOCR(true, !HasModule79520)) {
                return;
            }
            AppHelper.Application.ProcessedDocuments = 0;
            if (directScan) {
                AppHelper.Application.DigitalAccountingManager.TransferToLedger(new DoWorkEventHandler(OcrWorker_DoWork), new RunWorkerCompletedEventHandler(OcrWorker_CompletedDirectScan), true);
            } else {
                AppHelper.Application.DigitalAccountingManager.TransferToLedger(new DoWorkEventHandler(this.OcrWorker_DoWork), new RunWorkerCompletedEventHandler(this.OcrWorker_Completed), false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OcrWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            AppHelper.Application.OCRInProgress = false;
            int processedDocuments = AppHelper.Application.ProcessedDocuments;
            string str1 = processedDocuments != 1 ? (object)processedDocuments.ToString() + Consts.DigitalFilesRegisteredMsg : Consts.DigitalOneFileRegisteredMsg;
            this.ShowMessageBox(string.Format(Consts.DigitalProcessFinishedMsg, (object)str1), !AppHelper.Application.ClosingApplication);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OcrWorker_CompletedDirectScan(object sender, RunWorkerCompletedEventArgs e)
        {
            AppHelper.Application.OCRInProgress = false;
            int processedDocuments = AppHelper.Application.ProcessedDocuments;
            string str1 = processedDocuments != 1 ? (object)processedDocuments.ToString() + Consts.DigitalFilesRegisteredMsg : Consts.DigitalOneFileRegisteredMsg;
            this.ShowMessageBox(string.Format(Consts.DigitalProcessFinishedMsg, (object)str1), false);
        }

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
            if (sender != null && ((BackgroundWorker) sender).CancellationPending)
                e.Cancel = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopTimer() {
            this.pVPQXeBJgp.Stop();
            this.TNeQcIKoj8.Enabled = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartTimer() {
            this.pVPQXeBJgp.Reset();
            this.pVPQXeBJgp.Start();
            this.TNeQcIKoj8.Interval = 1000.0;
            this.TNeQcIKoj8.Elapsed += new ElapsedEventHandler(this.App_timer_Elapsed);
            this.TNeQcIKoj8.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DXfDigitalAccounting_Activated(object sender, EventArgs e) {
            if (AppHelper.Application.AlreadyConnected) {
                this.StartOCR(false, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OCWForm_FormClosed(object sender, FormClosedEventArgs e) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void App_timer_Elapsed(object sender, ElapsedEventArgs e) {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form => this.ScanOCRImagesToChart()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleProcessDocumentsEvent(object sender, ProcessDocumentEventArgs args) {
            if (args.Worker != null)
                args.Worker.ReportProgress(args.ProcessedDocuments * 100 / args.TotalDocuments);
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form => form.Title = AppHelper.Application.VendorName + " - " + this.Text + " @ " + args.DocumentName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleProcessFolderEvent(object sender, ProcessFolderEventArgs args) {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form => form.Title = AppHelper.Application.VendorName + " - " + this.Text + " @ " + args.FolderName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void daProgressBar_CustomDisplayText(object sender, CustomDisplayTextEventArgs e) {
            int num = AppHelper.Application.ProcessedDocuments + 1;
            e.DisplayText = num > this.ASbNVms9RK.Properties.Maximum ? Consts.Completed : string.Format(Consts.DigitalProgressShowFormat, (object)num.ToString(), (object)this.ASbNVms9RK.Properties.Maximum.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableProgress() {
            this.ASbNVms9RK.Reset();
            this.ASbNVms9RK.EditValue = "";
            this.ASbNVms9RK.Position = 0;
            this.ASbNVms9RK.Properties.Step = 1;
            this.ASbNVms9RK.Properties.Minimum = 0;
            this.ASbNVms9RK.Properties.Maximum = 0;
            this.ASbNVms9RK.CustomDisplayText += new CustomDisplayTextEventHandler(this.daProgressBar_CustomDisplayText);
            this.ASbNVms9RK.Increment(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ScanOCRImagesToChart(int StartOcrIn = 0, int processedDocs = 0, TimeSpan m_elapsed = default(TimeSpan))
        {
            if (!AppHelper.Application.OCRInProgress)
                return;
            int num1 = this.ASbNVms9RK.Properties.Maximum - this.ASbNVms9RK.Position;
            TimeSpan timeSpan1 = TimeSpan.FromSeconds(m_elapsed.TotalSeconds * (double) num1);
            TimeSpan timeSpan2 = DateTime.Now.TimeOfDay.Add(timeSpan1);
            int int32_1 = Convert.ToInt32(Math.Round(timeSpan1.TotalMinutes, 0).ToString());
            DateTime dateTime = DateTime.Now.Add(TimeSpan.FromMinutes((double) int32_1));
            string str = int32_1 != 1 ? " " + Consts.Minutes : " " + Consts.Minute;
            this.oy2QK95Ihv.Text = Convert.ToInt32((object) m_elapsed.TotalMinutes) >= 60 ? m_elapsed.ToString("hh\\:mm\\:ss") : m_elapsed.ToString("mm\\:ss");
            if (processedDocs > 0)
            {
                this.ilDQz9hpSh.Text = dateTime.ToString("HH:mm");
                this.WfSNrEp9pQ.Text = int32_1.ToString() + str;
            }
            else
            {
                this.oy2QK95Ihv.Text = Consts.Elipsis;
                this.ilDQz9hpSh.Text = Consts.Elipsis;
                this.WfSNrEp9pQ.Text = Consts.Elipsis;
            }
            this.ShowProgressLabels(false);
            this.ASbNVms9RK.EditValue = (object)string.Format(Consts.DigitalProgressShowFormat, (object) processedDocs.ToString(), (object)this.ASbNVms9RK.Properties.Maximum.ToString());
            this.ASbNVms9RK.Increment(AppHelper.Application.ProcessedDocuments);
            if (AppHelper.Application.ProcessedDocuments + 1 <= this.ASbNVms9RK.Properties.Maximum)
                return;
            this.p1dQlHfTMa.Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HideProgress()
        {
            this.ASbNVms9RK.Hide();
            this.p1dQlHfTMa.Hide();
            this.HideProgressLabels();
            this.ScENnSYGKE.Text = string.Empty;
            this.oy2QK95Ihv.Text = string.Empty;
            this.WfSNrEp9pQ.Text = string.Empty;
            this.ilDQz9hpSh.Text = string.Empty;
            this.HideProgressLabels();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowProgressLabels(bool ClearStatusLabels = false) {
            if (ClearStatusLabels) {
                ScENnSYGKE.Text = string.Empty;
                oy2QK95Ihv.Text = string.Empty;
                this.ilDQz9hpSh.Text = string.Empty;
                this.WfSNrEp9pQ.Text = string.Empty;
            }
            this.n2GNWnHZN1.Show();
            this.VywNBoS8TG.Show();
            this.sMiN6DqvOH.Show();
            this.EFNNkXId3M.Show();
            this.ScENnSYGKE.Show();
            this.oy2QK95Ihv.Show();
            this.ilDQz9hpSh.Show();
            this.WfSNrEp9pQ.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HideProgressLabels() {
            this.n2GNWnHZN1.Hide();
            this.VywNBoS8TG.Hide();
            this.sMiN6DqvOH.Hide();
            this.EFNNkXId3M.Hide();
            this.ScENnSYGKE.Hide();
            this.oy2QK95Ihv.Hide();
            this.ilDQz9hpSh.Hide();
            this.WfSNrEp9pQ.Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Placing()
        {
            this.HVsQ1paRvv = this.Handle.ToInt32();
            if (this.OueQHJCbwi == null)
                return;
            try
            {
                if (this.Controls.Find("fjScan", true).Length == 0)
                    this.Controls.Add((Control) this.OueQHJCbwi);
            }
            catch
            {
                this.OueQHJCbwi = (AxFiScn) null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartScanning(bool preCheck = true)
        {
            Placing();
            try { EmmQuWMwRi = OcrScanHelper.Get("Provider=SQLOLEDB.1;Data Source=" + (string)AppHelper.Application.DbHost + ";Initial Catalog=" + (string)AppHelper.Application.DbName + ";User Id=" + (string)AppHelper.Application.DbUser + ";Password=" + (string)AppHelper.Application.DbPass + ";Persist Security Info=True;"); }
            catch (Exception ex) {
                Logging.Log(ex);
            }
             this.HasModule79520 = this.EmmQuWMwRi.HasModule79520();
            using (DXfCompanies frmCompanies = new DXfCompanies(this.HasModule79520, this.EmmQuWMwRi.HasModuleDigitalAccount(), preCheck))
            {
                frmCompanies.TopLevel = true;
                frmCompanies.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                DialogResult dialogResult = frmCompanies.ShowDialog();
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
                    if (!StartOCR(true, frmCompanies.IsCheckConcurrentUsers)) {
                        return;
                    }
                    LRaQEpiige.Show();
                    sDFQZBd9iS.Show();
                    AppHelper.Application.ScannedDocuments = 0;
                    ScannerWorker scannerWorker = new ScannerWorker();
                    scannerWorker.DoWork += new DoWorkEventHandler(this.ScannerWorker_DoWork);
                    scannerWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ScannerWorker_Completed);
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowGDriveDownloadedFile(GDriveDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form =>
            {
                string str;
                if (!string.IsNullOrEmpty(args.Error))
                {
                    str = Consts.DigitalDownloadFailed;
                }
                else
                {
                    str = args.Status != ApiDownloadStatus.AlreadyExists ? Consts.DigitalDownloadCompleted : Consts.DigitalAlreadyDownloaded;
                    if (args.Total > 0 && args.ItemCount != args.Total)
                        args.Progress = (int)((double)args.ItemCount * 100.0 / (double)args.Total);
                }
                string empty = string.Empty;
                if (args.Progress == 0)
                    args.Progress = 9;
                FileView fileView = new FileView()
                {
                    FileName = args.LocalFilePath,
                    Status = str,
                    Id = args.Id,
                    Digital_Scanner_ID = args.Digital_Scanner_ID,
                    Progress = args.Progress,
                    ProgressTotal = args.Total,
                    ProgressValue = args.ItemCount,
                    Desc = args.Error
                };
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowGMailDownloadedFile(GMailDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form =>
            {
                string str;
                if (!string.IsNullOrEmpty(args.Error))
                {
                    str = Consts.DigitalDownloadFailed;
                }
                else
                {
                    str = args.Status != ApiDownloadStatus.AlreadyExists ? Consts.DigitalDownloadCompleted : Consts.DigitalAlreadyDownloaded;
                    if (args.Total > 0 && args.ItemCount != args.Total)
                        args.Progress = (int)((double)args.ItemCount * 100.0 / (double)args.Total);
                }
                string empty = string.Empty;
                if (args.Progress == 0)
                    args.Progress = 9;
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowOneDriveDownloadedFile(OneDriveDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form =>
            {
                string str;
                if (!string.IsNullOrEmpty(args.Error))
                {
                    str = Consts.DigitalDownloadFailed;
                }
                else
                {
                    str = args.Status != ApiDownloadStatus.AlreadyExists ? Consts.DigitalDownloadCompleted : Consts.DigitalAlreadyDownloaded;
                    if (args.Total > 0 && args.ItemCount != args.Total)
                        args.Progress = (int)((double)args.ItemCount * 100.0 / (double)args.Total);
                }
                string empty = string.Empty;
                if (args.Progress == 0)
                    args.Progress = 9;
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleDigitalAccountingFormEvent(object sender, DigitalAccountingFormEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form =>
            {
                if (args.ScanningActive)
                    form.xtraTabPageAC.Enabled = false;
                form.ScanningActive = args.ScanningActive;
                form.DatasetListChanged = args.DatasetListChanged;
                form.AutoRefreshDataset();
                form.OcrDatasource.DataBindGridView();
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGDriveDownloaderWorkerEvent(object sender, GDriveDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form => form.ShowGDriveDownloadedFile(args)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGMailDownloaderWorkerEvent(object sender, GMailDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form => form.ShowGMailDownloadedFile(args)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleOneDriveDownloaderWorkerEvent(object sender, OneDriveDownloaderWorkerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form => form.ShowOneDriveDownloadedFile(args)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleLedgerScehdulerEvent(object sender, LedgerSchehdulerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>) (form =>
            {
                LedgerSchedulerEventResponse schedulerEventResponse = new LedgerSchedulerEventResponse(args, sender);
                OcrScanHelper ocrScanHelper = OcrScanHelper.Get("Provider=SQLOLEDB.1;Data Source=" + AppHelper.Application.DbHost + ";Initial Catalog=" + AppHelper.Application.DbName + ";User Id=" + AppHelper.Application.DbUser + ";Password=" + AppHelper.Application.DbPass + ";Persist Security Info=True;");
                Company localCompany = new LedgerWebSupport(ocrScanHelper).GetLocalCompany();
                bool flag = args.UserId > 0 && args.UserId != ocrScanHelper.OCRUserConnect(AppHelper.Application.LoggedUser.AccountUserName, AppHelper.Application.LoggedUser.AccountUserPass);
                foreach (QueueItemDetail item_1 in args.Data.Select(a => a.Action).Distinct())
                {
                    switch (item_1)
                    {
                        case QueueItemDetail.DigitalDownload:
                            using (IEnumerator<LedgerSchedulerItemMetaData> e = args.Data.Where<LedgerSchedulerItemMetaData>((Func<LedgerSchedulerItemMetaData, bool>) (a => a.Action == QueueItemDetail.DigitalDownload)).GetEnumerator())
                            {
                                while (e.MoveNext())
                                {
                                    LedgerSchedulerItemMetaData current = e.Current;
                                    AppHelper.Application.ProcessedDocuments = 0;
                                    AppHelper.Application.DigitalAccountingManager.ImportScanFiles(localCompany, Enumerable.Repeat<int>(current.Id, 1), false, true, false, int.Parse(current.ScanDir));
                                }
                                continue;
                            }
                        case QueueItemDetail.DigitalTransferToLedger:
                        case QueueItemDetail.SalaryTransfetToLedger:
                        case QueueItemDetail.DigitalTransferToAttachment:
                            string POST = "&1.-&" + schedulerEventResponse.Batch + "." + schedulerEventResponse.Process + "@" + item_1 + "#create";
                            if (flag)
                                POST = POST + (object)ocrScanHelper.OCRUserConnect(schedulerEventResponse.Username, schedulerEventResponse.Password);
                            AppHelper.Application.DigitalAccountingManager.TransferToLedger((List<string>) null, (List<int>) null, true, true, true, POST);
                            ocrScanHelper.AddNotice(localCompany.CountryID, POST, "", "", "", false, "", "Απ' ευθείας Μεταφορά", "", "");
                            continue;
                        default:
                            continue;
                    }
                }
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGoogleAuthTimeoutEvent(object sender, GoogleEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form =>
            {
                MessageBox.Show(Consts.GoogleAuthTimeoutMsg, "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGoogleAuthTokenStoredEvent(object sender, GoogleEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>(form => form.btnSync.Enabled = true);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleMicrosoftAuthTokenStoredEvent(object sender, MicrosoftEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>(form => form.btnSync.Enabled = true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleGoogleErrorEvent(object sender, GoogleEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke<DXfMain>((System.Action<DXfMain>)(form =>
            {
                MessageBox.Show(string.Format(Consts.GoogleErrorMsg, (object)args.Message), "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                this.FileDownloadStatus.Add(args.Message);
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
                MessageBox.Show(string.Format(Consts.MicrosoftErrorMsg, (object)args.Message), "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                this.FileDownloadStatus.Add(args.Message);
            }));
        }
    }
}
