using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;
using System.ServiceModel;
using System.Data.SQLite;
using Microsoft.Win32;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using System.Security.Principal;
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Gmail.v1;
using Microsoft.Graph;
using Microsoft.Identity.Client;

using Google.Apis.Services;
using Fenvovia.Base.Framework;
using Fenvovia.Base.Framework.Results;
using Fenvovia.Base.System;

using ZaldeMex.Storage;
using ZaldeMex.Storage.Azure;
using ZaldeMex.Resources;

using ZaldeMex.Libs.DigitalAccounting;
using ZaldeMex.Libs.Integra;

using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.ManagementClasses;
using ZaldeMex.DesktopApp.Events;
using DevExpress.XtraTab;
using DevExpress.XtraTab.Registrator;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.Skins;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfDigitalAccounting : DevExpress.XtraEditors.XtraForm
    {

        private void DXfDigitalAccounting_Load(object sender, EventArgs e)
        {
            AppHelper.Application.DASyncSettingsHasChangedCallback = new Action(LoadSyncServicesSettings);
            AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback = new Action(LoadLedgerSchedulerSettings);            
            
            AppHelper.Application.DigitalAccountingManager.GDriveDownloaderWorkerEvent += new EventHandler<GDriveDownloaderWorkerEventArgs>(HandleGDriveDownloaderWorkerEvent);
            AppHelper.Application.DigitalAccountingManager.GMailDownloaderWorkerEvent += new EventHandler<GMailDownloaderWorkerEventArgs>(HandleGMailDownloaderWorkerEvent);
            AppHelper.Application.DigitalAccountingManager.OneDriveDownloaderWorkerEvent += new EventHandler<OneDriveDownloaderWorkerEventArgs>(HandleOneDriveDownloaderWorkerEvent);
            AppHelper.Application.DigitalAccountingManager.LedgerScehdulerEvent += new EventHandler<LedgerSchehdulerEventArgs>(HandleLedgerScehdulerEvent);
            AppHelper.Application.DigitalAccountingManager.DigitalAccountingFormEvent += new EventHandler<DigitalAccountingFormEventArgs>(HandleDigitalAccountingFormEvent);
            if (AppHelper.InvokeLedgerScehdulerEvent)
            {
                AppHelper.InvokeLedgerScehdulerEvent = false;
                AppHelper.Application.DigitalAccountingManager.TriggerLedgerSchedulerEvent();
            }

            AppHelper.Application.GoogleAuthHelper.GoogleAuthTokenStoredEvent += new EventHandler<GoogleEventArgs>(HandleGoogleAuthTokenStoredEvent);
            AppHelper.Application.GoogleAuthHelper.GoogleAuthTimeoutEvent += new EventHandler<GoogleEventArgs>(HandleGoogleAuthTimeoutEvent);
            AppHelper.Application.GoogleAuthHelper.GoogleAuthErrorEvent += new EventHandler<GoogleEventArgs>(HandleGoogleErrorEvent);
            AppHelper.Application.GoogleAuthHelper.GoogleScopeErrorEvent += new EventHandler<GoogleEventArgs>(HandleGoogleErrorEvent);

            AppHelper.Application.MicrosoftAuthHelper.MicrosoftAuthTimeoutEvent += new EventHandler<MicrosoftEventArgs>(HandleMicrosoftAuthTimeoutEvent);
            AppHelper.Application.MicrosoftAuthHelper.MicrosoftAuthErrorEvent += new EventHandler<MicrosoftEventArgs>(HandleMicrosoftErrorEvent);
            AppHelper.Application.MicrosoftAuthHelper.MicrosoftScopeErrorEvent += new EventHandler<MicrosoftEventArgs>(HandleMicrosoftErrorEvent);
            AppHelper.Application.MicrosoftAuthHelper.MicrosoftAuthTokenStoredEvent += new EventHandler<MicrosoftEventArgs>(HandleMicrosoftAuthTokenStoredEvent);

            btnGDriveSyncNow.Text = "Συγχρονισμός τώρα";
            btnGDriveSyncNow.Appearance.BackColor = Color.DodgerBlue;
            btnGDriveSyncNow.Appearance.BackColor2 = Color.DodgerBlue;
            btnGDriveSyncNow.Appearance.BorderColor = Color.LightCyan;
            btnGMailSyncNow.Text = "Συγχρονισμός τώρα";
            btnGMailSyncNow.Appearance.BackColor = Color.DodgerBlue;
            btnGMailSyncNow.Appearance.BackColor2 = Color.DodgerBlue;
            btnGMailSyncNow.Appearance.BorderColor = Color.LightCyan;
            btnOneDriveSyncNow.Text = "Συγχρονισμός τώρα";
            btnOneDriveSyncNow.Appearance.BackColor = Color.DodgerBlue;
            btnOneDriveSyncNow.Appearance.BackColor2 = Color.DodgerBlue;
            btnOneDriveSyncNow.Appearance.BorderColor = Color.LightCyan;

            InitializeControls();

            PaintStyleCollection.DefaultPaintStyles.Add(new CustomFlatViewInfoRegistrator());

            tabControlMain.SelectedTabPage = tabPageMain1;
            tabControlSub.SelectedTabPage = tabPageSub2;
            SetupMainTabControl();
            SetupSubTabControl();
            UpdateMainTabButtons();
            UpdateSubTabButtons();

            btnTabSub2.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
            btnTabSub2.Appearance.BackColor = Color.FromArgb(77, 79, 82);
            btnTabSub2.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
            pnlTabSub2.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
            pnlTabSub2.Appearance.BackColor = Color.FromArgb(77, 79, 82);
            pnlTabSub2.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
            btnTabSub1.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnTabSub1.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnTabSub1.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);

            LoadSyncServicesSettings();
            LoadLedgerSchedulerSettings();

            grpGDrive.Enabled = false;
            grpGMail.Enabled = false;
            btnTabSub1.Visible = false;
            AppHelper.Application.GDriveEnabled = false;
            AppHelper.Application.GMailEnabled = false;
        }

        public void LoadSyncServicesSettings()
        {
            //Google Drive Sync Settings
            lblGDriveLastRun.Text = AppHelper.Application.GDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
            if (AppHelper.Application.GDriveEnabled)
            {
                if (AppHelper.Application.GDriveNextRun != DateTime.MinValue)
                {
                    lblGDriveNextRun.Text = AppHelper.Application.GDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                }
                else
                {
                    AppHelper.Application.GDriveNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GDriveInterval);
                    lblGDriveNextRun.Text = AppHelper.Application.GDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                }
            }
            else lblGDriveNextRun.Text = "-/-/- -:-:-";

            //Gmail Sync Settings
            lblGMailLastRun.Text = AppHelper.Application.GMailLastRun.ToString("dd/MM/yyyy HH:mm:ss");
            if (AppHelper.Application.GMailEnabled)
            {
                if (AppHelper.Application.GMailNextRun != DateTime.MinValue)
                {
                    lblGMailNextRun.Text = AppHelper.Application.GMailNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                }
                else
                {
                    AppHelper.Application.GMailNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GMailInterval);
                    lblGMailNextRun.Text = AppHelper.Application.GMailNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                }
            }
            else lblGMailNextRun.Text = "-/-/- -:-:-"; 

            //OneDrive Sync Settings
            lblOneDriveLastRun.Text = AppHelper.Application.OneDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
            if (AppHelper.Application.OneDriveEnabled)
            {
                if (AppHelper.Application.OneDriveNextRun != DateTime.MinValue)
                {
                    lblOneDriveNextRun.Text = AppHelper.Application.OneDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                }
                else
                {
                    AppHelper.Application.OneDriveNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.OneDriveInterval);
                    lblOneDriveNextRun.Text = AppHelper.Application.OneDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                }
            }
            else lblOneDriveNextRun.Text = "-/-/- -:-:-";

            txtGDriveDigitalFolder.Text = AppHelper.Application.GDriveDigitalFolder;
            txtGMailDigitalFolder.Text = AppHelper.Application.GMailDigitalFolder;
            txtOneDriveDigitalFolder.Text = AppHelper.Application.OneDriveDigitalFolder;

            tsGDriveInterval.TimeSpan = System.TimeSpan.FromMilliseconds(AppHelper.Application.GDriveInterval);
            tsGMailInterval.TimeSpan = System.TimeSpan.FromMilliseconds(AppHelper.Application.GMailInterval);
            tsOneDriveInterval.TimeSpan = System.TimeSpan.FromMilliseconds(AppHelper.Application.OneDriveInterval);

            chkGDriveEnabled.Checked = AppHelper.Application.GDriveEnabled;
            chkGMailEnabled.Checked = AppHelper.Application.GMailEnabled;
            chkOneDriveEnabled.Checked = AppHelper.Application.OneDriveEnabled;

            AppHelper.Application.GDriveSettingsChanged = false;
            AppHelper.Application.GMailSettingsChanged = false;
            AppHelper.Application.OneDriveSettingsChanged = false;

            RefreshSyncServicesState();
        }

        private void LoadLedgerSchedulerSettings()
        {
            cmbLedgerSchedulerStartTime.SelectedIndex = AppHelper.Application.LedgerSchedulerStartTime;
            chkLedgerSchedulerEnabled.Checked = AppHelper.Application.LedgerSchedulerEnabled;
            pnlLedgerScheduler.Enabled = chkLedgerSchedulerEnabled.Checked;
            tsLedgerSchedulerInterval.TimeSpan = System.TimeSpan.FromMilliseconds(AppHelper.Application.LedgerSchedulerInterval);
            chkMonday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[1] == 1 ? true : false;
            chkTuesday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[2] == 1 ? true : false;
            chkWednesday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[3] == 1 ? true : false;
            chkThursday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[4] == 1 ? true : false;
            chkFriday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[5] == 1 ? true : false;
            chkSaturday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[6] == 1 ? true : false;
            chkSunday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[0] == 1 ? true : false;

            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = false;

            RefreshLedgerSchedulerState();
        }
        
        private void SetupMainTabControl()
        {
            DevExpress.Skins.TabSkins.GetSkin(tabControlMain.LookAndFeel.ActiveLookAndFeel)[DevExpress.Skins.TabSkins.SkinTabHeader].ContentMargins.All = 5;
            tabControlMain.LookAndFeel.UseDefaultLookAndFeel = true;
            tabControlMain.AppearancePage.Header.BorderColor = Color.FromArgb(215, 216, 219);
            tabControlMain.AppearancePage.Header.BackColor = Color.FromArgb(215, 216, 219);
            tabControlMain.AppearancePage.Header.BackColor2 = Color.FromArgb(215, 216, 219);
            tabControlMain.AppearancePage.Header.ForeColor = Color.FromArgb(164, 165, 167);
            tabControlMain.AppearancePage.HeaderHotTracked.BorderColor = Color.FromArgb(215, 216, 219);
            tabControlMain.AppearancePage.HeaderHotTracked.BackColor = Color.FromArgb(215, 216, 219);
            tabControlMain.AppearancePage.HeaderHotTracked.BackColor2 = Color.FromArgb(215, 216, 219);
            tabControlMain.AppearancePage.HeaderHotTracked.ForeColor = Color.FromArgb(164, 165, 167);
            tabControlMain.AppearancePage.HeaderActive.BorderColor = Color.FromArgb(77, 79, 82);
            tabControlMain.AppearancePage.HeaderActive.BackColor = Color.FromArgb(77, 79, 82);
            tabControlMain.AppearancePage.HeaderActive.BackColor2 = Color.FromArgb(77, 79, 82);
            tabControlMain.AppearancePage.HeaderActive.ForeColor = Color.White;
            tabControlMain.PaintStyleName = "MyFlat";
            tabControlMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            tabControlMain.LayoutChanged();
        }

        private void SetupSubTabControl()
        {
            DevExpress.Skins.TabSkins.GetSkin(tabControlSub.LookAndFeel.ActiveLookAndFeel)[DevExpress.Skins.TabSkins.SkinTabHeader].ContentMargins.All = 5;
            tabControlSub.LookAndFeel.UseDefaultLookAndFeel = true;
            tabControlSub.AppearancePage.Header.BorderColor = Color.FromArgb(215, 216, 219);
            tabControlSub.AppearancePage.Header.BackColor = Color.FromArgb(215, 216, 219);
            tabControlSub.AppearancePage.Header.BackColor2 = Color.FromArgb(215, 216, 219);
            tabControlSub.AppearancePage.Header.ForeColor = Color.FromArgb(164, 165, 167);
            tabControlSub.AppearancePage.HeaderHotTracked.BorderColor = Color.FromArgb(215, 216, 219);
            tabControlSub.AppearancePage.HeaderHotTracked.BackColor = Color.FromArgb(215, 216, 219);
            tabControlSub.AppearancePage.HeaderHotTracked.BackColor2 = Color.FromArgb(215, 216, 219);
            tabControlSub.AppearancePage.HeaderHotTracked.ForeColor = Color.FromArgb(164, 165, 167);
            tabControlSub.AppearancePage.HeaderActive.BorderColor = Color.FromArgb(77, 79, 82);
            tabControlSub.AppearancePage.HeaderActive.BackColor = Color.FromArgb(77, 79, 82);
            tabControlSub.AppearancePage.HeaderActive.BackColor2 = Color.FromArgb(77, 79, 82);
            tabControlSub.AppearancePage.HeaderActive.ForeColor = Color.White;
            tabControlSub.PaintStyleName = "MyFlat";
            tabControlSub.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            tabControlSub.LayoutChanged();
        }

        private void UpdateMainTabButtons()
        {
            XtraTabPage selectedTabPage = tabControlMain.SelectedTabPage;
            btnTabMain1.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnTabMain1.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnTabMain1.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            btnTabMain2.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnTabMain2.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnTabMain2.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            btnTabMain3.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnTabMain3.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnTabMain3.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            btnTabMain4.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnTabMain4.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnTabMain4.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            if (selectedTabPage == tabPageMain1) { btnTabMain1.Appearance.ForeColor = Color.FromArgb(255, 255, 255); btnTabMain1.Appearance.BackColor = Color.FromArgb(77, 79, 82); btnTabMain1.Appearance.BackColor2 = Color.FromArgb(77, 79, 82); }
            if (selectedTabPage == tabPageMain2) { btnTabMain2.Appearance.ForeColor = Color.FromArgb(255, 255, 255); btnTabMain2.Appearance.BackColor = Color.FromArgb(77, 79, 82); btnTabMain2.Appearance.BackColor2 = Color.FromArgb(77, 79, 82); }
            if (selectedTabPage == tabPageMain3) { btnTabMain3.Appearance.ForeColor = Color.FromArgb(255, 255, 255); btnTabMain3.Appearance.BackColor = Color.FromArgb(77, 79, 82); btnTabMain3.Appearance.BackColor2 = Color.FromArgb(77, 79, 82); }
            if (selectedTabPage == tabPageMain4) { btnTabMain4.Appearance.ForeColor = Color.FromArgb(255, 255, 255); btnTabMain4.Appearance.BackColor = Color.FromArgb(77, 79, 82); btnTabMain4.Appearance.BackColor2 = Color.FromArgb(77, 79, 82); }
        }

        private void UpdateSubTabButtons()
        {
            XtraTabPage selectedTabPage = tabControlSub.SelectedTabPage;
            btnTabSub1.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnTabSub1.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnTabSub1.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            btnTabSub2.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnTabSub2.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnTabSub2.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            pnlTabSub2.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            pnlTabSub2.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            pnlTabSub2.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);

            if (selectedTabPage == tabPageSub1)
            {
                btnTabSub1.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                btnTabSub1.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                btnTabSub1.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
            }
            if (selectedTabPage == tabPageSub2)
            {
                btnTabSub2.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                btnTabSub2.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                btnTabSub2.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
                pnlTabSub2.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                pnlTabSub2.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                pnlTabSub2.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);

            }
        }

        public void ExportTaskLogger(string filename)
        {            
            gridViewTaskLogger.BeginUpdate();

            try
            {
                gridViewTaskLogger.Columns["Error"].Visible = true;
                gridViewTaskLogger.Columns["HasError"].Visible = false;
                try
                {                    
                    gridControlTaskLogger.ExportToXlsx(filename);
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                }
            }
            finally
            {
                gridViewTaskLogger.Columns["HasError"].Visible = true;
                gridViewTaskLogger.Columns["Error"].Visible = false;
                gridViewTaskLogger.EndUpdate();
            }
        }

    }
}
