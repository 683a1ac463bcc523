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
            AppHelper.Application.OneDriveSettingsChanged = !(qfQN2NYJWV.Enabled == bqKN5yo98Y.Checked);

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
            AppHelper.Application.PreProcessEnabled = SkLJTPZIyD.Checked;

            AppHelper.Application.SetScanFolderSettings();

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
            if (AppHelper.Application.DASyncSettingsChanged && TJwQouuBrK.SelectedTabPage == Y5ZN7FBKLI)
            {
                if (DXMessageBox.Show(Consts.DiscardChangesConfirmation, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    LoadSyncServicesSettings();
                    e?.Invoke();
                }
                else
                {
                    d?.Invoke();
                }
            }
            else if (AppHelper.Application.DALedgerSchedulerSettingsHasChanged && TJwQouuBrK.SelectedTabPage == iTINNlOoHo)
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
                    if (Oi2QmTpLje)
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
                    if (l5EQORfiub)
                        AppHelper.Application.DigitalAccountingManager.ScheduleGMailWorker();
                }
                else
                {
                    AppHelper.Application.DigitalAccountingManager.DescheduleGMailWorker();
                }

                //Services have been enabled so buttons t connect
                //should be changed

                mbeNyWENVe.Text = "Αποσύνδεση από Google";
                mbeNyWENVe.Appearance.BackColor = Color.FromArgb(225, 77, 67);
                mbeNyWENVe.Appearance.BackColor2 = Color.FromArgb(225, 77, 67);
                mbeNyWENVe.Appearance.BorderColor = Color.MistyRose;

                //Top service settings
                rbMNbGIFpl.Enabled = !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning();
                Rq8N1EkxcV.Enabled = !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning();
                G8JJJI3kfs.Enabled = !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning();

                B6SNcHXL3S.Enabled = AppHelper.Application.GDriveEnabled && !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsCancelling();

                ////Bottom service settings
                n0UNRVl2d6.Enabled = rbMNbGIFpl.Checked;

                B6SNcHXL3S.Enabled = rbMNbGIFpl.Checked && AppHelper.Application.GDriveEnabled;

                //Top service settings
                LGDN80JEah.Enabled = !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning();
                udTNYBRgeI.Enabled = !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning();
                VA5JQAyDbf.Enabled = !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning();

                V92Nt4NllF.Enabled = AppHelper.Application.GMailEnabled && !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsCancelling();

                //Bottom service setttings
                nbrNHHFXsG.Enabled = LGDN80JEah.Checked;

                V92Nt4NllF.Enabled = LGDN80JEah.Checked && AppHelper.Application.GMailEnabled;

                evqNFwatkI.Text = AppHelper.Application.GDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");

                if (AppHelper.Application.GDriveEnabled)
                {
                    if (AppHelper.Application.GDriveNextRun != DateTime.MinValue)
                        BxMNx8TF7E.Text = AppHelper.Application.GDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    else
                    {
                        AppHelper.Application.GDriveNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GDriveInterval);

                        BxMNx8TF7E.Text = AppHelper.Application.GDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    }

                }
                else
                {
                    BxMNx8TF7E.Text = "-/-/- -:-:-";
                }

                n1YNomDPDp.Text = AppHelper.Application.GMailLastRun.ToString("dd/MM/yyyy HH:mm:ss");

                if (AppHelper.Application.GMailEnabled)
                {
                    if (AppHelper.Application.GMailNextRun != DateTime.MinValue)
                        hSINAw5bgV.Text = AppHelper.Application.GMailNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    else
                    {
                        AppHelper.Application.GMailNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GMailInterval);

                        hSINAw5bgV.Text = AppHelper.Application.GMailNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    }

                }
                else
                {
                    hSINAw5bgV.Text = "-/-/- -:-:-";
                }
            }
            else
            {
                mbeNyWENVe.Text = "Σύνδεση με Google";
                mbeNyWENVe.Appearance.BackColor = Color.DodgerBlue;
                mbeNyWENVe.Appearance.BackColor2 = Color.DodgerBlue;
                mbeNyWENVe.Appearance.BorderColor = Color.LightCyan;

                //Top service settings
                rbMNbGIFpl.Enabled = false;
                rbMNbGIFpl.Checked = false;
                Rq8N1EkxcV.Enabled = false;
                G8JJJI3kfs.Enabled = false;

                B6SNcHXL3S.Enabled = false;

                //Bottom service setttings
                n0UNRVl2d6.Enabled = false;

                B6SNcHXL3S.Enabled = false;

                //Top service settings
                LGDN80JEah.Enabled = false;
                LGDN80JEah.Checked = false;
                udTNYBRgeI.Enabled = false;
                VA5JQAyDbf.Enabled = false;

                V92Nt4NllF.Enabled = false;

                //Bottom service setttings
                nbrNHHFXsG.Enabled = false;

                V92Nt4NllF.Enabled = false;

                evqNFwatkI.Text = AppHelper.Application.GDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                BxMNx8TF7E.Text = "-/-/- -:-:-";
                n1YNomDPDp.Text = AppHelper.Application.GMailLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                hSINAw5bgV.Text = "-/-/- -:-:-";

                //if we are not connected to google discard
                //google services manually
                AppHelper.Application.DigitalAccountingManager.StopGDriveWorker();
                AppHelper.Application.DigitalAccountingManager.StopGMailWorker();

                //Even if we are not connected to google we should
                //deschedule google services in order to trigger them
                //again once the google services are enabled again
                AppHelper.Application.DigitalAccountingManager.DescheduleGDriveWorker();
                AppHelper.Application.DigitalAccountingManager.DescheduleGMailWorker();
            }

            //Check Microsoft connection status
            wRRJe3Vs2c.Enabled = true;
            HxLJshMRAG.Enabled = false;

            if (AppHelper.Application.MicrosoftAuthHelper.IsConnected())
            {

                //OneDrive
                //if onedrive has been enabled and onedrive microsoft auth has changed
                //run onedrive worker

                //else
                //we should deschedule it and stop it

                wRRJe3Vs2c.Text = "Λογ.Σύνδεσης";
                HxLJshMRAG.Text = AppHelper.Application.OneDriveUsername;

                if (AppHelper.Application.OneDriveEnabled)
                {
                    if (jr5QRMwglT)
                        AppHelper.Application.DigitalAccountingManager.ScheduleOneDriveWorker();
                }
                else
                {
                    AppHelper.Application.DigitalAccountingManager.DescheduleOneDriveWorker();
                }

                //Services have been enabled so buttons t connect
                //should be changed

                eIHNvvgS1J.Text = "Αποσύνδεση από Microsoft";
                eIHNvvgS1J.Appearance.BackColor = Color.FromArgb(225, 77, 67);
                eIHNvvgS1J.Appearance.BackColor2 = Color.FromArgb(225, 77, 67);
                eIHNvvgS1J.Appearance.BorderColor = Color.MistyRose;

                //Top service settings
                bqKN5yo98Y.Enabled = !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning();
                QipNqkRBKF.Enabled = !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning();
                WBnJwVE14u.Enabled = !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning();

                ////Bottom service settings
                qfQN2NYJWV.Enabled = bqKN5yo98Y.Checked;

                nAHNa4YHio.Enabled = bqKN5yo98Y.Checked && AppHelper.Application.OneDriveEnabled && !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsCancelling();

                cTlNUORNAN.Text = AppHelper.Application.OneDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");

                if (AppHelper.Application.OneDriveEnabled)
                {
                    if (AppHelper.Application.OneDriveNextRun != DateTime.MinValue)
                        AprNLonwE7.Text = AppHelper.Application.OneDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    else
                    {
                        AppHelper.Application.OneDriveNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.OneDriveInterval);

                        AprNLonwE7.Text = AppHelper.Application.OneDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    }

                }
                else
                {
                    AprNLonwE7.Text = "-/-/- -:-:-";
                }
            }
            else
            {

                wRRJe3Vs2c.Text = string.Empty;
                HxLJshMRAG.Text = string.Empty;

                eIHNvvgS1J.Text = "Σύνδεση με Microsoft";
                eIHNvvgS1J.Appearance.BackColor = Color.DodgerBlue;
                eIHNvvgS1J.Appearance.BackColor2 = Color.DodgerBlue;
                eIHNvvgS1J.Appearance.BorderColor = Color.LightCyan;

                //Top service settings
                bqKN5yo98Y.Enabled = false;
                bqKN5yo98Y.Checked = false;
                QipNqkRBKF.Enabled = false;
                WBnJwVE14u.Enabled = false;

                //Bottom service setttings
                qfQN2NYJWV.Enabled = false;

                nAHNa4YHio.Enabled = false;

                cTlNUORNAN.Text = AppHelper.Application.OneDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                AprNLonwE7.Text = "-/-/- -:-:-";

                //if we are not connected to OneDrive discard
                //OneDrive service manually
                AppHelper.Application.DigitalAccountingManager.StopOneDriveWorker();

                //Even if we are not connected to OneDrive we should
                //deschedule OneDrive services in order to trigger them
                //again once the OneDrive service is enabled again
                AppHelper.Application.DigitalAccountingManager.DescheduleOneDriveWorker();
            }

            Oi2QmTpLje =  AppHelper.Application.GoogleAuthHelper.IsConnected() && (AppHelper.Application.GDriveEnabled != rbMNbGIFpl.Checked || AppHelper.Application.GDriveInterval != Rq8N1EkxcV.TimeSpan.TotalMilliseconds);

            l5EQORfiub = AppHelper.Application.GoogleAuthHelper.IsConnected() && (AppHelper.Application.GMailEnabled != LGDN80JEah.Checked || AppHelper.Application.GMailInterval != udTNYBRgeI.TimeSpan.TotalMilliseconds);

            jr5QRMwglT = AppHelper.Application.MicrosoftAuthHelper.IsConnected() && (AppHelper.Application.OneDriveEnabled != bqKN5yo98Y.Checked || AppHelper.Application.OneDriveInterval != QipNqkRBKF.TimeSpan.TotalMilliseconds);

            //Check whether we can save settings or upload
            //files manually, if any background service is running
            //or if an action is being cancelled it means that any
            //settings have not actually been changed due to the fact
            //that the last and recent settings are the same, which should
            //mean that no action should be prompted nor allowed at this
            //point

            VIoNpmX9Tu.Enabled = AppHelper.Application.DASyncSettingsChanged;
            B6SNcHXL3S.Enabled = B6SNcHXL3S.Enabled && !AppHelper.Application.GDriveSettingsChanged && !AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsCancelling();
            V92Nt4NllF.Enabled = V92Nt4NllF.Enabled && !AppHelper.Application.GMailSettingsChanged && !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsCancelling();
            nAHNa4YHio.Enabled = nAHNa4YHio.Enabled && !AppHelper.Application.OneDriveSettingsChanged && !AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsCancelling();
        }

        void CheckLedgerSchedulerContainer()
        {
            QTQNZc4767.Enabled = As8Ndc3wKJ.Checked;

            //If setings have changed then we should be able to save them
            XdnNK9UUxN.Enabled = AppHelper.Application.DALedgerSchedulerSettingsHasChanged;

            //If Ledger scheduler is enabled then we should
            //make sure that at least one generation service
            //is enabled else we cannot save a ledger scheduler
            //without a service enabled

            if (QTQNZc4767.Enabled && !o4CNlxE56r.Checked && !GWQJnpkYjD.Checked && !f5LJBt5yJM.Checked &&
                !xgmJ6Wb5d3.Checked && !qrDJrBl69P.Checked  && !Q8jJkK1kdd.Checked  && !sb4NzsoDVQ.Checked)
            {
                XdnNK9UUxN.Enabled = false;
            }
            else
            {
                XdnNK9UUxN.Enabled = true;
            }
        }

        void LoadTasks()
        {
            SSmJgcpIOD.Dock = DockStyle.Fill;
            SSmJgcpIOD.Visible = true;

            HVwNwa1hH3.BeginDataUpdate();

            DigitalAccountingLogger.Get().FillTasks(OnTasksFilled);
        }

        void Scanner_ScanToFile(object sender, AxFiScnLib._DFiScnEvents_ScanToFileEvent e)
        {
            AppHelper.Application.ScannedDocuments++;

            var directory = Path.GetDirectoryName(e.fileName);
            var docType = (new DirectoryInfo(directory)).Name;

            ScannerHelper.Get().SetSendForReviewExif(e.fileName, reviewVal);

            File.Move(e.fileName, Path.Combine(directory, docType + "_" + DateTime.Now.Ticks + ".jpg"));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (aWTQbScCxC != null))
            {
                aWTQbScCxC.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
