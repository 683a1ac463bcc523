/*
 * Connects the digital accounting form to sync and ledger scheduler state held in
 * AppHelper.Application, and shows that state in the form's controls. On load it does four things:
 * it registers reload callbacks, subscribes to download, scheduler and sign-in events, styles the
 * custom buttons that replace hidden tab headers, and copies stored settings into editors and
 * labels. The two Load methods write values back to the shared state as well as reading it: they
 * compute missing next-run times and clear the "changed" flags. ExportTaskLogger writes the task
 * log grid to an Excel file, briefly swapping which columns are visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;
using System.ServiceModel;
using Microsoft.Win32;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using System.Security.Principal;




using ZaldeMex.DesktopApp.Helpers;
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
            // Plain assignment, not +=, so each load replaces the previous callback. Whoever
            // changes sync or scheduler settings can then make this form reload its controls from
            // AppHelper.Application.
            AppHelper.Application.DASyncSettingsHasChangedCallback = new Action(LoadSyncServicesSettings);
            AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback = new Action(LoadLedgerSchedulerSettings);            
            
            // Worker, scheduler and form events from the shared manager are routed to this form's
            // handlers. The subscriptions are added on every load.
            AppHelper.Application.DigitalAccountingManager.GDriveDownloaderWorkerEvent += new EventHandler<GDriveDownloaderWorkerEventArgs>(HandleGDriveDownloaderWorkerEvent);
            AppHelper.Application.DigitalAccountingManager.GMailDownloaderWorkerEvent += new EventHandler<GMailDownloaderWorkerEventArgs>(HandleGMailDownloaderWorkerEvent);
            AppHelper.Application.DigitalAccountingManager.OneDriveDownloaderWorkerEvent += new EventHandler<OneDriveDownloaderWorkerEventArgs>(HandleOneDriveDownloaderWorkerEvent);
            AppHelper.Application.DigitalAccountingManager.LedgerScehdulerEvent += new EventHandler<LedgerSchehdulerEventArgs>(HandleLedgerScehdulerEvent);
            AppHelper.Application.DigitalAccountingManager.DigitalAccountingFormEvent += new EventHandler<DigitalAccountingFormEventArgs>(HandleDigitalAccountingFormEvent);
            // One-shot request for a scheduler event. The flag is cleared before the trigger, so a
            // later load does not raise the event again unless something sets the flag anew.
            if (AppHelper.InvokeLedgerScehdulerEvent)
            {
                AppHelper.InvokeLedgerScehdulerEvent = false;
                AppHelper.Application.DigitalAccountingManager.TriggerLedgerSchedulerEvent();
            }

            AppHelper.Application.GoogleAuthHelper.GoogleAuthTokenStoredEvent += new EventHandler<GoogleEventArgs>(HandleGoogleAuthTokenStoredEvent);
            AppHelper.Application.GoogleAuthHelper.GoogleAuthTimeoutEvent += new EventHandler<GoogleEventArgs>(HandleGoogleAuthTimeoutEvent);
            AppHelper.Application.GoogleAuthHelper.GoogleAuthErrorEvent += new EventHandler<GoogleEventArgs>(HandleGoogleErrorEvent);
            // Scope errors and general auth errors share one handler. The Microsoft helper below
            // is wired the same way.
            AppHelper.Application.GoogleAuthHelper.GoogleScopeErrorEvent += new EventHandler<GoogleEventArgs>(HandleGoogleErrorEvent);

            AppHelper.Application.MicrosoftAuthHelper.MicrosoftAuthTimeoutEvent += new EventHandler<MicrosoftEventArgs>(HandleMicrosoftAuthTimeoutEvent);
            AppHelper.Application.MicrosoftAuthHelper.MicrosoftAuthErrorEvent += new EventHandler<MicrosoftEventArgs>(HandleMicrosoftErrorEvent);
            AppHelper.Application.MicrosoftAuthHelper.MicrosoftScopeErrorEvent += new EventHandler<MicrosoftEventArgs>(HandleMicrosoftErrorEvent);
            AppHelper.Application.MicrosoftAuthHelper.MicrosoftAuthTokenStoredEvent += new EventHandler<MicrosoftEventArgs>(HandleMicrosoftAuthTokenStoredEvent);

            // All three sync buttons start with the same label and blue idle look before any
            // worker event changes them.
            btnStartStopGDrive.Text = "Συγχρονισμός τώρα";
            btnStartStopGDrive.Appearance.BackColor = Color.DodgerBlue;
            btnStartStopGDrive.Appearance.BackColor2 = Color.DodgerBlue;
            btnStartStopGDrive.Appearance.BorderColor = Color.LightCyan;
            btnStartStopGMail.Text = "Συγχρονισμός τώρα";
            btnStartStopGMail.Appearance.BackColor = Color.DodgerBlue;
            btnStartStopGMail.Appearance.BackColor2 = Color.DodgerBlue;
            btnStartStopGMail.Appearance.BorderColor = Color.LightCyan;
            btnStartStopOneDrive.Text = "Συγχρονισμός τώρα";
            btnStartStopOneDrive.Appearance.BackColor = Color.DodgerBlue;
            btnStartStopOneDrive.Appearance.BackColor2 = Color.DodgerBlue;
            btnStartStopOneDrive.Appearance.BorderColor = Color.LightCyan;

            InitializeTasksGrid();

            // The setup methods below select the tab paint style by name, so the style must be
            // registered in the default collection before they run.
            PaintStyleCollection.DefaultPaintStyles.Add(new CustomFlatViewInfoRegistrator());

            // The pages are selected first because the Update*Buttons methods read SelectedTabPage
            // to decide which button to highlight.
            tabControlDigitalAccounting.SelectedTabPage = tabTransferLedger;
            pageServices.SelectedTabPage = tabServicesMicrosoft;
            SetupMainTabControl();
            SetupSubTabControl();
            UpdateMainTabButtons();
            UpdateSubTabButtons();

            // Uses the same active palette as UpdateSubTabButtons: dark grey (77,79,82) with white
            // text for Microsoft, light grey (215,216,219) with grey text for Google.
            btnMicrosoftServices.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
            btnMicrosoftServices.Appearance.BackColor = Color.FromArgb(77, 79, 82);
            btnMicrosoftServices.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
            panelMsServices.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
            panelMsServices.Appearance.BackColor = Color.FromArgb(77, 79, 82);
            panelMsServices.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
            btnGoogleServices.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnGoogleServices.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnGoogleServices.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);

            // Settings are loaded after the event wiring and styling. Both methods end by updating
            // dependent controls through CheckServicesStatus and CheckLedgerSchedulerContainer.
            LoadSyncServicesSettings();
            LoadLedgerSchedulerSettings();

            // This runs after LoadSyncServicesSettings, so the Google checkboxes and next-run
            // labels already hold the stored values. The Google groups are then disabled, the
            // Google button hidden, and both Google flags in the shared state set to false.
            groupGoogleDrive.Enabled = false;
            groupGoogleMail.Enabled = false;
            btnGoogleServices.Visible = false;
            AppHelper.Application.GDriveEnabled = false;
            AppHelper.Application.GMailEnabled = false;
        }

        /// <summary>
        /// Public so it can serve as the settings-changed callback. Each service follows the same
        /// pattern: the last run is always shown, and the next run is shown only when the service
        /// is enabled. Otherwise a placeholder is shown.
        /// </summary>
        public void LoadSyncServicesSettings()
        {
            //Google Drive Sync Settings
            lblGDriveLastRun.Text = AppHelper.Application.GDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
            // A next run of DateTime.MinValue means none is scheduled yet. It is then set to now
            // plus the interval in milliseconds and stored back into the shared state. For
            // example, at 10:00:00 with an interval of 3,600,000 the next run is 11:00:00.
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

            // The folder and interval editors are filled for every service, whether or not it is
            // enabled.
            edtGDriveDigitalFolder.Text = AppHelper.Application.GDriveDigitalFolder;
            edtGMailDigitalFolder.Text = AppHelper.Application.GMailDigitalFolder;
            edtOneDriveDigitalFolder.Text = AppHelper.Application.OneDriveDigitalFolder;

            // Intervals are stored in milliseconds. For example, 900000 shows as a 15-minute
            // TimeSpan.
            gDriveIntervalTimeSpan.TimeSpan = System.TimeSpan.FromMilliseconds(AppHelper.Application.GDriveInterval);
            gMailIntervalTimeSpan.TimeSpan = System.TimeSpan.FromMilliseconds(AppHelper.Application.GMailInterval);
            oneDriveIntervalTimeSpan.TimeSpan = System.TimeSpan.FromMilliseconds(AppHelper.Application.OneDriveInterval);

            chkEnableGoogleDrive.Checked = AppHelper.Application.GDriveEnabled;
            chkEnableGoogleMail.Checked = AppHelper.Application.GMailEnabled;
            chkEnableOneDrive.Checked = AppHelper.Application.OneDriveEnabled;

            // The changed flags are cleared only after every control holds the stored values, so
            // they start clean for what was just loaded.
            AppHelper.Application.GDriveSettingsChanged = false;
            AppHelper.Application.GMailSettingsChanged = false;
            AppHelper.Application.OneDriveSettingsChanged = false;

            CheckServicesStatus();
        }

        /// <summary>
        /// Mirrors the stored scheduler settings into the scheduler tab and clears its changed
        /// flag.
        /// </summary>
        private void LoadLedgerSchedulerSettings()
        {
            // The stored start time is used directly as a combo item index, so it must lie within
            // the combo's item range.
            cmbFromInit.SelectedIndex = AppHelper.Application.LedgerSchedulerStartTime;
            chkSchedulerEnabled.Checked = AppHelper.Application.LedgerSchedulerEnabled;
            // The scheduler group is enabled or disabled to match the checkbox just loaded.
            groupLedgerScheduler.Enabled = chkSchedulerEnabled.Checked;
            schedulerIntervalTimeSpan.TimeSpan = System.TimeSpan.FromMilliseconds(AppHelper.Application.LedgerSchedulerInterval);
            // The day array is indexed like DayOfWeek: 0 is Sunday and 6 is Saturday, which is why
            // Sunday reads index 0. Only the value 1 checks a box. The array needs at least seven
            // entries.
            chkMonday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[1] == 1 ? true : false;
            chkTuesday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[2] == 1 ? true : false;
            chkWednesday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[3] == 1 ? true : false;
            chkThursday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[4] == 1 ? true : false;
            chkFriday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[5] == 1 ? true : false;
            chkSaturday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[6] == 1 ? true : false;
            chkSunday.Checked = AppHelper.Application.LedgerSchedulerEnabledOnDays[0] == 1 ? true : false;

            // Cleared after the controls are filled, matching how the sync flags are handled.
            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = false;

            CheckLedgerSchedulerContainer();
        }
        
        /// <summary>
        /// Restyles the main tab control and hides its headers, so switching pages is driven by the
        /// buttons that UpdateMainTabButtons colours.
        /// </summary>
        private void SetupMainTabControl()
        {
            // Sets a 5-pixel content margin on the tab-header element of the skin obtained for
            // this control's active look and feel.
            DevExpress.Skins.TabSkins.GetSkin(tabControlDigitalAccounting.LookAndFeel.ActiveLookAndFeel)[DevExpress.Skins.TabSkins.SkinTabHeader].ContentMargins.All = 5;
            tabControlDigitalAccounting.LookAndFeel.UseDefaultLookAndFeel = true;
            tabControlDigitalAccounting.AppearancePage.Header.BorderColor = Color.FromArgb(215, 216, 219);
            tabControlDigitalAccounting.AppearancePage.Header.BackColor = Color.FromArgb(215, 216, 219);
            tabControlDigitalAccounting.AppearancePage.Header.BackColor2 = Color.FromArgb(215, 216, 219);
            tabControlDigitalAccounting.AppearancePage.Header.ForeColor = Color.FromArgb(164, 165, 167);
            // Hot-tracked colours match the idle header, so hovering over an inactive tab shows no
            // change. Only the active header uses the dark palette.
            tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.BorderColor = Color.FromArgb(215, 216, 219);
            tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.BackColor = Color.FromArgb(215, 216, 219);
            tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.BackColor2 = Color.FromArgb(215, 216, 219);
            tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.ForeColor = Color.FromArgb(164, 165, 167);
            tabControlDigitalAccounting.AppearancePage.HeaderActive.BorderColor = Color.FromArgb(77, 79, 82);
            tabControlDigitalAccounting.AppearancePage.HeaderActive.BackColor = Color.FromArgb(77, 79, 82);
            tabControlDigitalAccounting.AppearancePage.HeaderActive.BackColor2 = Color.FromArgb(77, 79, 82);
            tabControlDigitalAccounting.AppearancePage.HeaderActive.ForeColor = Color.White;
            tabControlDigitalAccounting.PaintStyleName = "MyFlat";
            // With headers hidden, the button styling is the only visible sign of which page is
            // selected.
            tabControlDigitalAccounting.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            // LayoutChanged makes the control recalculate its layout with the new style and
            // appearance.
            tabControlDigitalAccounting.LayoutChanged();
        }

        /// <summary>
        /// Same styling as SetupMainTabControl, applied to the nested services tab control.
        /// </summary>
        private void SetupSubTabControl()
        {
            DevExpress.Skins.TabSkins.GetSkin(pageServices.LookAndFeel.ActiveLookAndFeel)[DevExpress.Skins.TabSkins.SkinTabHeader].ContentMargins.All = 5;
            pageServices.LookAndFeel.UseDefaultLookAndFeel = true;
            pageServices.AppearancePage.Header.BorderColor = Color.FromArgb(215, 216, 219);
            pageServices.AppearancePage.Header.BackColor = Color.FromArgb(215, 216, 219);
            pageServices.AppearancePage.Header.BackColor2 = Color.FromArgb(215, 216, 219);
            pageServices.AppearancePage.Header.ForeColor = Color.FromArgb(164, 165, 167);
            pageServices.AppearancePage.HeaderHotTracked.BorderColor = Color.FromArgb(215, 216, 219);
            pageServices.AppearancePage.HeaderHotTracked.BackColor = Color.FromArgb(215, 216, 219);
            pageServices.AppearancePage.HeaderHotTracked.BackColor2 = Color.FromArgb(215, 216, 219);
            pageServices.AppearancePage.HeaderHotTracked.ForeColor = Color.FromArgb(164, 165, 167);
            pageServices.AppearancePage.HeaderActive.BorderColor = Color.FromArgb(77, 79, 82);
            pageServices.AppearancePage.HeaderActive.BackColor = Color.FromArgb(77, 79, 82);
            pageServices.AppearancePage.HeaderActive.BackColor2 = Color.FromArgb(77, 79, 82);
            pageServices.AppearancePage.HeaderActive.ForeColor = Color.White;
            pageServices.PaintStyleName = "MyFlat";
            pageServices.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            pageServices.LayoutChanged();
        }

        /// <summary>
        /// Resets all four navigation buttons to the inactive palette, then paints only the button
        /// whose page is selected. If no listed page is selected, every button stays inactive.
        /// </summary>
        private void UpdateMainTabButtons()
        {
            XtraTabPage selectedTabPage = tabControlDigitalAccounting.SelectedTabPage;
            btnTransferToLedger.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnTransferToLedger.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnTransferToLedger.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            btnLedgerScheduler.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnLedgerScheduler.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnLedgerScheduler.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            btnSyncServices.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnSyncServices.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnSyncServices.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            btnLogs.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnLogs.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnLogs.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            // The page checks are independent ifs rather than else-ifs, but the selected page can
            // match at most one of them.
            if (selectedTabPage == tabTransferLedger) { btnTransferToLedger.Appearance.ForeColor = Color.FromArgb(255, 255, 255); btnTransferToLedger.Appearance.BackColor = Color.FromArgb(77, 79, 82); btnTransferToLedger.Appearance.BackColor2 = Color.FromArgb(77, 79, 82); }
            if (selectedTabPage == tabLedgerScheduler) { btnLedgerScheduler.Appearance.ForeColor = Color.FromArgb(255, 255, 255); btnLedgerScheduler.Appearance.BackColor = Color.FromArgb(77, 79, 82); btnLedgerScheduler.Appearance.BackColor2 = Color.FromArgb(77, 79, 82); }
            if (selectedTabPage == tabPageServices) { btnSyncServices.Appearance.ForeColor = Color.FromArgb(255, 255, 255); btnSyncServices.Appearance.BackColor = Color.FromArgb(77, 79, 82); btnSyncServices.Appearance.BackColor2 = Color.FromArgb(77, 79, 82); }
            if (selectedTabPage == tabLog) { btnLogs.Appearance.ForeColor = Color.FromArgb(255, 255, 255); btnLogs.Appearance.BackColor = Color.FromArgb(77, 79, 82); btnLogs.Appearance.BackColor2 = Color.FromArgb(77, 79, 82); }
        }

        /// <summary>
        /// Same reset-then-highlight scheme for the services buttons. panelMsServices shares the
        /// Microsoft button's colours so the two read as one element.
        /// </summary>
        private void UpdateSubTabButtons()
        {
            XtraTabPage selectedTabPage = pageServices.SelectedTabPage;
            btnGoogleServices.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnGoogleServices.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnGoogleServices.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            btnMicrosoftServices.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            btnMicrosoftServices.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnMicrosoftServices.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            panelMsServices.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
            panelMsServices.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            panelMsServices.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);

            if (selectedTabPage == tabServicesGoogle)
            {
                btnGoogleServices.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                btnGoogleServices.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                btnGoogleServices.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
            }
            if (selectedTabPage == tabServicesMicrosoft)
            {
                btnMicrosoftServices.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                btnMicrosoftServices.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                btnMicrosoftServices.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
                panelMsServices.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                panelMsServices.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                panelMsServices.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);

            }
        }

        /// <summary>
        /// Exports the task log grid to an xlsx file at the given path. Export failures are logged
        /// and not rethrown, so the caller gets no signal that the export failed.
        /// </summary>
        public void ExportTaskLogger(string filename)
        {            
            // BeginUpdate suspends redraw while the columns are swapped, so the user does not see
            // the temporary layout.
            gridViewTaskLogger.BeginUpdate();

            try
            {
                // For the file, the Error text column is shown and the HasError column hidden, so
                // the exported rows carry the message rather than the flag.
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
                // The finally block restores the on-screen column layout and pairs EndUpdate with
                // BeginUpdate even if a column swap or the export throws.
                gridViewTaskLogger.Columns["HasError"].Visible = true;
                gridViewTaskLogger.Columns["Error"].Visible = false;
                gridViewTaskLogger.EndUpdate();
            }
        }

    }
}
