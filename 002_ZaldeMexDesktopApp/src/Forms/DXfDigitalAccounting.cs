/*
 * Keeps the digital accounting form's cloud sync and ledger scheduler controls in step with the
 * application's shared settings and background workers. Event handlers set "changed" flags on
 * AppHelper.Application and then call CheckServicesStatus or CheckLedgerSchedulerContainer, which
 * read those flags, the Google and Microsoft connection state, and the worker state to enable
 * controls, fill labels, and schedule, deschedule or stop the Google Drive, Gmail and OneDrive
 * workers. The reschedule fields are written at the end of CheckServicesStatus and only read on
 * its next call, so scheduling lags one call behind the control edits. ConfirmDiscardChanges asks
 * before unsaved edits on the selected tab are dropped, and the scanner handler tags and renames
 * each scanned file.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using System.IO;
using WIA;
using System.Drawing;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfDigitalAccounting: DevExpress.XtraEditors.XtraForm
    {
        #region Events

        void cbOneDriveEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is true only when the OneDrive group's enabled state differs from the
            // checkbox, so unticking and re-ticking before a save clears it again. For example,
            // with the group enabled and the box unticked, Enabled == Checked is false, so the
            // flag becomes true.
            AppHelper.Application.OneDriveSettingsChanged = !(groupOneDrive.Enabled == chkEnableOneDrive.Checked);

            CheckServicesStatus();
        }

        void GDriveSettings_Changed(object sender, EventArgs e)
        {
            AppHelper.Application.GDriveSettingsChanged = true;
            CheckServicesStatus();
        }

        void GMailSettings_Changed(object sender, EventArgs e)
        {
            AppHelper.Application.GMailSettingsChanged = true;
            CheckServicesStatus();
        }

        void cbOneDriveEnabled_CheckedChanging(object sender, EventArgs e)
        {
            // Unlike the CheckedChanged handler, this marks OneDrive as changed with no
            // comparison, so any pending change disables its start/stop button until the flag is
            // cleared elsewhere.
            AppHelper.Application.OneDriveSettingsChanged = true;

            CheckServicesStatus();
        }

        void cbLedgerInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = true;

            CheckLedgerSchedulerContainer();
        }

        void LedgerSchedulerSettings_Changed(object sender, EventArgs e)
        {
            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = true;
            CheckLedgerSchedulerContainer();
        }

        void cb_CheckedChanged(object sender, EventArgs e)
        {
            // The new state is stored and passed to SetScanFolderSettings before the worker is
            // started or stopped, so the worker is switched only after the setting it depends on
            // is updated.
            AppHelper.Application.PreProcessEnabled = chkPreProcess.Checked;

            AppHelper.Application.SetScanFolderSettings();

            // Unticking stops the pre-processing worker at once, and ticking starts it again.
            // Repeated toggles call Stop or Start each time with no guard here.
            if (!AppHelper.Application.PreProcessEnabled)
                AppHelper.Application.DigitalAccountingManager.StopPreProcessFilesWorker();
            else
                AppHelper.Application.DigitalAccountingManager.StartPreProcessFilesWorker(false);
        }

        void LedgerSchedulerService_CheckedChanged(object sender, EventArgs e)
        {
            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = true;
            CheckLedgerSchedulerContainer();
        }

        void OneDriveAccountSettings_ButtonClick(object sender, EventArgs e)
        {
            AppHelper.Application.OneDriveSettingsChanged = true;

            CheckServicesStatus();
        }

        void GDriveAccountSettings_ButtonClick(object sender, EventArgs e)
        {
            AppHelper.Application.GDriveSettingsChanged = true;

            CheckServicesStatus();
        }

        void GMailAccountSettings_ButtonClick(object sender, EventArgs e)
        {
            AppHelper.Application.GMailSettingsChanged = true;

            CheckServicesStatus();
        }

        #endregion

        #region Methods

        /// <param name="e">Action to execute if user chooses to discard any changes</param>
        void ConfirmDiscardChanges(Action e, Action d = null)
        {
            // Only the tab that is currently selected is checked for unsaved edits. Edits on the
            // Services tab are not prompted for while the ledger tab is showing, and the reverse
            // is also true. The Services tab is tested first.
            if (AppHelper.Application.DASyncSettingsChanged && tabControlDigitalAccounting.SelectedTabPage == tabPageServices)
            {
                if (DXMessageBox.Show(Consts.DiscardChangesConfirmation, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // On Yes, the saved settings are reloaded into the controls before the action
                    // runs, so the discarded edits do not stay on screen after the switch. On No,
                    // only the optional d callback runs and e is skipped.
                    LoadSyncServicesSettings();
                    e?.Invoke();
                }
                else
                {
                    d?.Invoke();
                }
            }
            else if (AppHelper.Application.DALedgerSchedulerSettingsHasChanged && tabControlDigitalAccounting.SelectedTabPage == tabLedgerScheduler)
            {
                if (DXMessageBox.Show(Consts.DiscardChangesConfirmation, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    LoadLedgerSchedulerSettings();
                    e?.Invoke();
                }
                else
                {
                    d?.Invoke();
                }
            }
            else
            {
                // With nothing unsaved on the selected tab, e runs without a prompt. Both
                // callbacks may be null, and the ?. calls then do nothing.
                e?.Invoke();
            }
        }

        void CheckServicesStatus()
        {


            //Check google authentication status
            if (AppHelper.Application.GoogleAuthHelper.IsConnected())
            {
                //Google Drive
                //if gdrive has been enabled and gdrive google auth has changed
                //run gdrive worker

                //else
                //we should deschedule it and stop it

                if (AppHelper.Application.GDriveEnabled)
                {
                    // rescheduleGDrive holds the value computed at the end of the previous call.
                    // The worker is rescheduled only when that earlier call saw the checkbox or
                    // interval differ from the stored settings.
                    if (rescheduleGDrive)
                        AppHelper.Application.DigitalAccountingManager.ScheduleGDriveWorker();
                }
                else
                {
                    AppHelper.Application.DigitalAccountingManager.DescheduleGDriveWorker();
                }

                //Gmail
                //if gmail has been enabled and gmail google auth has changed
                //run gmail worker

                //else
                //we should deschedule it and stop it

                if (AppHelper.Application.GMailEnabled)
                {
                    if (rescheduleGMail)
                        AppHelper.Application.DigitalAccountingManager.ScheduleGMailWorker();
                }
                else
                {
                    AppHelper.Application.DigitalAccountingManager.DescheduleGMailWorker();
                }

                //Services have been enabled so buttons t connect
                //should be changed

                btnConnectGoogleAccount.Text = "Αποσύνδεση από Google";
                // The connected state turns the button red with a disconnect caption. The
                // disconnected branch turns it blue with a connect caption, so its look always
                // matches the current auth state.
                btnConnectGoogleAccount.Appearance.BackColor = Color.FromArgb(225, 77, 67);
                btnConnectGoogleAccount.Appearance.BackColor2 = Color.FromArgb(225, 77, 67);
                btnConnectGoogleAccount.Appearance.BorderColor = Color.MistyRose;

                //Top service settings
                chkEnableGoogleDrive.Enabled = !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning();
                // While the Drive worker is running, its settings controls are locked so the
                // schedule cannot be edited mid-run.
                gDriveIntervalTimeSpan.Enabled = !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning();
                edtGDriveDigitalFolder.Enabled = !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning();

                btnStartStopGDrive.Enabled = AppHelper.Application.GDriveEnabled && !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsCancelling();

                ////Bottom service settings
                groupGoogleDrive.Enabled = chkEnableGoogleDrive.Checked;

                // This replaces the value set a few lines above: the start/stop button now depends
                // on the checkbox and the stored enabled flag. Cancellation is checked again in
                // the final gating at the end of the method.
                btnStartStopGDrive.Enabled = chkEnableGoogleDrive.Checked && AppHelper.Application.GDriveEnabled;

                //Top service settings
                chkEnableGoogleMail.Enabled = !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning();
                gMailIntervalTimeSpan.Enabled = !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning();
                edtGMailDigitalFolder.Enabled = !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning();

                btnStartStopGMail.Enabled = AppHelper.Application.GMailEnabled && !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsCancelling();

                //Bottom service setttings
                groupGoogleMail.Enabled = chkEnableGoogleMail.Checked;

                btnStartStopGMail.Enabled = chkEnableGoogleMail.Checked && AppHelper.Application.GMailEnabled;

                lblGDriveLastRun.Text = AppHelper.Application.GDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");

                if (AppHelper.Application.GDriveEnabled)
                {
                    // DateTime.MinValue means no next run has been stored. It is then set to now
                    // plus the interval in milliseconds, so an interval of 3600000 shows a time
                    // one hour ahead.
                    if (AppHelper.Application.GDriveNextRun != DateTime.MinValue)
                        lblGDriveNextRun.Text = AppHelper.Application.GDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    else
                    {
                        AppHelper.Application.GDriveNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GDriveInterval);

                        lblGDriveNextRun.Text = AppHelper.Application.GDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    }

                }
                else
                {
                    lblGDriveNextRun.Text = "-/-/- -:-:-";
                }

                lblGMailLastRun.Text = AppHelper.Application.GMailLastRun.ToString("dd/MM/yyyy HH:mm:ss");

                if (AppHelper.Application.GMailEnabled)
                {
                    if (AppHelper.Application.GMailNextRun != DateTime.MinValue)
                        lblGMailNextRun.Text = AppHelper.Application.GMailNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    else
                    {
                        AppHelper.Application.GMailNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GMailInterval);

                        lblGMailNextRun.Text = AppHelper.Application.GMailNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    }

                }
                else
                {
                    lblGMailNextRun.Text = "-/-/- -:-:-";
                }
            }
            else
            {
                // When Google is not connected, both Google services are forced off. Their
                // checkboxes are unticked and locked, and both workers are stopped and descheduled
                // below.
                btnConnectGoogleAccount.Text = "Σύνδεση με Google";
                btnConnectGoogleAccount.Appearance.BackColor = Color.DodgerBlue;
                btnConnectGoogleAccount.Appearance.BackColor2 = Color.DodgerBlue;
                btnConnectGoogleAccount.Appearance.BorderColor = Color.LightCyan;

                //Top service settings
                chkEnableGoogleDrive.Enabled = false;
                // Forcing Checked to false means the reschedule tests at the end of the method
                // compare the stored enabled flags against an unticked box.
                chkEnableGoogleDrive.Checked = false;
                gDriveIntervalTimeSpan.Enabled = false;
                edtGDriveDigitalFolder.Enabled = false;

                btnStartStopGDrive.Enabled = false;

                //Bottom service setttings
                groupGoogleDrive.Enabled = false;

                btnStartStopGDrive.Enabled = false;

                //Top service settings
                chkEnableGoogleMail.Enabled = false;
                chkEnableGoogleMail.Checked = false;
                gMailIntervalTimeSpan.Enabled = false;
                edtGMailDigitalFolder.Enabled = false;

                btnStartStopGMail.Enabled = false;

                //Bottom service setttings
                groupGoogleMail.Enabled = false;

                btnStartStopGMail.Enabled = false;

                lblGDriveLastRun.Text = AppHelper.Application.GDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                lblGDriveNextRun.Text = "-/-/- -:-:-";
                lblGMailLastRun.Text = AppHelper.Application.GMailLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                lblGMailNextRun.Text = "-/-/- -:-:-";

                //if we are not connected to google discard
                //google services manually
                AppHelper.Application.DigitalAccountingManager.StopGDriveWorker();
                // Stopping ends any run in progress. Descheduling comes after, so the worker is
                // not started again on its timer while disconnected.
                AppHelper.Application.DigitalAccountingManager.StopGMailWorker();

                //Even if we are not connected to google we should
                //deschedule google services in order to trigger them
                //again once the google services are enabled again
                AppHelper.Application.DigitalAccountingManager.DescheduleGDriveWorker();
                AppHelper.Application.DigitalAccountingManager.DescheduleGMailWorker();
            }

            //Check Microsoft connection status
            lblMsConnectedAccountTitle.Enabled = true;
            lblMicrosoftConnectedAccount.Enabled = false;

            if (AppHelper.Application.MicrosoftAuthHelper.IsConnected())
            {

                //OneDrive
                //if onedrive has been enabled and onedrive microsoft auth has changed
                //run onedrive worker

                //else
                //we should deschedule it and stop it

                lblMsConnectedAccountTitle.Text = "Λογ.Σύνδεσης";
                // The label shows the OneDrive username stored on the application, not a value
                // read back from the auth helper.
                lblMicrosoftConnectedAccount.Text = AppHelper.Application.OneDriveUsername;

                if (AppHelper.Application.OneDriveEnabled)
                {
                    if (rescheduleOneDrive)
                        AppHelper.Application.DigitalAccountingManager.ScheduleOneDriveWorker();
                }
                else
                {
                    AppHelper.Application.DigitalAccountingManager.DescheduleOneDriveWorker();
                }

                //Services have been enabled so buttons t connect
                //should be changed

                btnConnectMicrosoftAccount.Text = "Αποσύνδεση από Microsoft";
                btnConnectMicrosoftAccount.Appearance.BackColor = Color.FromArgb(225, 77, 67);
                btnConnectMicrosoftAccount.Appearance.BackColor2 = Color.FromArgb(225, 77, 67);
                btnConnectMicrosoftAccount.Appearance.BorderColor = Color.MistyRose;

                //Top service settings
                chkEnableOneDrive.Enabled = !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning();
                oneDriveIntervalTimeSpan.Enabled = !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning();
                edtOneDriveDigitalFolder.Enabled = !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning();

                ////Bottom service settings
                groupOneDrive.Enabled = chkEnableOneDrive.Checked;

                // The OneDrive button is gated in one expression on the checkbox, the stored flag
                // and worker cancellation. The Google buttons reach the same result in two steps.
                btnStartStopOneDrive.Enabled = chkEnableOneDrive.Checked && AppHelper.Application.OneDriveEnabled && !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsCancelling();

                lblOneDriveLastRun.Text = AppHelper.Application.OneDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");

                if (AppHelper.Application.OneDriveEnabled)
                {
                    if (AppHelper.Application.OneDriveNextRun != DateTime.MinValue)
                        lblOneDriveNextRun.Text = AppHelper.Application.OneDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    else
                    {
                        // The same fallback as for Drive and Gmail: a MinValue next run is
                        // replaced with now plus OneDriveInterval milliseconds.
                        AppHelper.Application.OneDriveNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.OneDriveInterval);

                        lblOneDriveNextRun.Text = AppHelper.Application.OneDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    }

                }
                else
                {
                    lblOneDriveNextRun.Text = "-/-/- -:-:-";
                }
            }
            else
            {

                lblMsConnectedAccountTitle.Text = string.Empty;
                lblMicrosoftConnectedAccount.Text = string.Empty;

                btnConnectMicrosoftAccount.Text = "Σύνδεση με Microsoft";
                btnConnectMicrosoftAccount.Appearance.BackColor = Color.DodgerBlue;
                btnConnectMicrosoftAccount.Appearance.BackColor2 = Color.DodgerBlue;
                btnConnectMicrosoftAccount.Appearance.BorderColor = Color.LightCyan;

                //Top service settings
                chkEnableOneDrive.Enabled = false;
                chkEnableOneDrive.Checked = false;
                oneDriveIntervalTimeSpan.Enabled = false;
                edtOneDriveDigitalFolder.Enabled = false;

                //Bottom service setttings
                groupOneDrive.Enabled = false;

                btnStartStopOneDrive.Enabled = false;

                lblOneDriveLastRun.Text = AppHelper.Application.OneDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                lblOneDriveNextRun.Text = "-/-/- -:-:-";

                //if we are not connected to OneDrive discard
                //OneDrive service manually
                AppHelper.Application.DigitalAccountingManager.StopOneDriveWorker();

                //Even if we are not connected to OneDrive we should
                //deschedule OneDrive services in order to trigger them
                //again once the OneDrive service is enabled again
                AppHelper.Application.DigitalAccountingManager.DescheduleOneDriveWorker();
            }

            // Intervals are stored in milliseconds and compared with the picker's
            // TotalMilliseconds. For example, a stored 900000 against a picker set to 00:20:00
            // (1200000) sets the flag. The flag is also set when the enabled state differs, and it
            // is always false while Google is disconnected.
            rescheduleGDrive =  AppHelper.Application.GoogleAuthHelper.IsConnected() && (AppHelper.Application.GDriveEnabled != chkEnableGoogleDrive.Checked || AppHelper.Application.GDriveInterval != gDriveIntervalTimeSpan.TimeSpan.TotalMilliseconds);

            rescheduleGMail = AppHelper.Application.GoogleAuthHelper.IsConnected() && (AppHelper.Application.GMailEnabled != chkEnableGoogleMail.Checked || AppHelper.Application.GMailInterval != gMailIntervalTimeSpan.TimeSpan.TotalMilliseconds);

            // OneDrive uses the same rule as the Google services but depends on the Microsoft
            // connection. All three flags take effect on the next call of this method.
            rescheduleOneDrive = AppHelper.Application.MicrosoftAuthHelper.IsConnected() && (AppHelper.Application.OneDriveEnabled != chkEnableOneDrive.Checked || AppHelper.Application.OneDriveInterval != oneDriveIntervalTimeSpan.TimeSpan.TotalMilliseconds);

            //Check whether we can save settings or upload
            //files manually, if any background service is running
            //or if an action is being cancelled it means that any
            //settings have not actually been changed due to the fact
            //that the last and recent settings are the same, which should
            //mean that no action should be prompted nor allowed at this
            //point

            btnSettingsSave.Enabled = AppHelper.Application.DASyncSettingsChanged;
            // Each start/stop button keeps the state worked out above and is additionally turned
            // off while its settings are unsaved or its worker is cancelling. This way a manual
            // run cannot use settings that differ from the stored ones.
            btnStartStopGDrive.Enabled = btnStartStopGDrive.Enabled && !AppHelper.Application.GDriveSettingsChanged && !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsCancelling();
            btnStartStopGMail.Enabled = btnStartStopGMail.Enabled && !AppHelper.Application.GMailSettingsChanged && !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsCancelling();
            btnStartStopOneDrive.Enabled = btnStartStopOneDrive.Enabled && !AppHelper.Application.OneDriveSettingsChanged && !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsCancelling();
        }

        void CheckLedgerSchedulerContainer()
        {
            // Unticking the scheduler disables the whole group of day and time controls, but the
            // checkbox itself stays usable.
            groupLedgerScheduler.Enabled = chkSchedulerEnabled.Checked;

            //If setings have changed then we should be able to save them
            btnSchedulerSettingsSave.Enabled = AppHelper.Application.DALedgerSchedulerSettingsHasChanged;

            //If Ledger scheduler is enabled then we should
            //make sure that at least one generation service
            //is enabled else we cannot save a ledger scheduler
            //without a service enabled

            if (groupLedgerScheduler.Enabled && !chkMonday.Checked && !chkTuesday.Checked && !chkWednesday.Checked &&
                !chkThursday.Checked && !chkFriday.Checked  && !chkSaturday.Checked  && !chkSunday.Checked)
            {
                // An enabled scheduler with no weekday ticked cannot be saved. In every other case
                // the if/else enables the save button, which replaces the value assigned from the
                // changed flag just above.
                btnSchedulerSettingsSave.Enabled = false;
            }
            else
            {
                btnSchedulerSettingsSave.Enabled = true;
            }
        }

        void LoadTasks()
        {
            // The progress panel is docked to fill the grid area and shown while tasks are
            // loading.
            gridProgressPanel.Dock = DockStyle.Fill;
            gridProgressPanel.Visible = true;

            // Grid view updates are suspended here and are not resumed in this method. Loading
            // then passes to FillTasks, which receives bBackupDB_UpdateFinished as its callback.
            gridViewTaskLogger.BeginDataUpdate();

            DigitalAccountingLogger.Get().FillTasks(bBackupDB_UpdateFinished);
        }

        void Scanner_ScanToFile(object sender, AxFiScnLib._DFiScnEvents_ScanToFileEvent e)
        {
            // Each file the scanner writes raises the shared scanned-document counter by one.
            AppHelper.Application.ScannedDocuments++;

            var directory = Path.GetDirectoryName(e.fileName);
            // The document type is taken from the name of the folder the scanner wrote into. For
            // example, a file in ...\Invoices gives the type "Invoices".
            var docType = (new DirectoryInfo(directory)).Name;

            // The review value is written into the file's EXIF data before the rename, while the
            // file is still at the path the scanner reported.
            ScannerHelper.Get().SetSendForReviewExif(e.fileName, reviewVal);

            // The file is renamed in place to type_ticks.jpg, such as Invoices_<ticks>.jpg. Using
            // DateTime.Now.Ticks makes names from scans at different moments unique, and the
            // extension is always jpg whatever the scanner produced.
            File.Move(e.fileName, Path.Combine(directory, docType + "_" + DateTime.Now.Ticks + ".jpg"));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose call. On
            // the finalizer path (disposing false), only the base class cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
