/*
 * Sets up the digital accounting form's read-only task log grid and handles the settings pages for
 * Google Drive, Gmail, OneDrive and the ledger scheduler. Settings handlers write control values
 * into AppHelper.Application properties and then persist them through SetSyncServicesSettings or
 * SetLedgerSchedulerSettings. Sync workers and the scheduler are started and stopped through
 * DigitalAccountingManager. Connect, disconnect and stop actions are refused or confirmed while
 * the matching worker is running. Page navigation buttons call ConfirmDiscardChanges only when
 * their target tab is not already selected.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using Calnenia.API.Digital.Models;
using Newtonsoft.Json;
using EvriVex;
using EvriVex.Helpers;
using EvriVex.ModelObjects;
using System;
using System.Windows.Forms;
using CheckButton = DevExpress.XtraEditors.CheckButton;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfDigitalAccounting : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Runs its setup only once: it builds the editors and columns, binds the grid to the
        /// logger's Tasks collection, then shows the progress panel and asks the logger to fill the
        /// tasks.
        /// </summary>
        private void InitializeTasksGrid()
        {
            // A non-null DataSource means setup has already run, so later calls return here and
            // the event handlers below are never attached twice.
            if (gridControlTaskLogger.DataSource != null)
            {
                return;
            }

            // Both the control and the view enter init/update mode, and the finally block leaves
            // it in reverse order, so an exception during setup cannot leave the grid stuck in
            // update mode.
            gridControlTaskLogger.BeginInit();
            gridControlTaskLogger.BeginUpdate();
            gridViewTaskLogger.BeginInit();
            gridViewTaskLogger.BeginUpdate();
            try
            {
                // Column auto-population is off, so binding Tasks later shows only the columns
                // added below; editing, adding and deleting rows are all disabled.
                gridViewTaskLogger.OptionsBehavior.AutoPopulateColumns = false;
                gridViewTaskLogger.OptionsBehavior.Editable = false;
                gridViewTaskLogger.OptionsBehavior.ReadOnly = true;
                gridViewTaskLogger.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
                gridViewTaskLogger.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
                gridViewTaskLogger.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
                gridViewTaskLogger.OptionsView.ShowAutoFilterRow = false;
                gridViewTaskLogger.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
                gridViewTaskLogger.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
                gridViewTaskLogger.OptionsView.ShowFooter = false;
                gridViewTaskLogger.OptionsView.ShowGroupPanel = false;
                gridViewTaskLogger.OptionsView.ShowIndicator = true;
                gridViewTaskLogger.OptionsCustomization.AllowColumnMoving = false;
                gridViewTaskLogger.OptionsCustomization.AllowColumnResizing = true;
                gridViewTaskLogger.OptionsCustomization.AllowGroup = false;
                gridViewTaskLogger.OptionsCustomization.AllowSort = true;
                gridViewTaskLogger.OptionsCustomization.AllowQuickHideColumns = false;
                gridViewTaskLogger.OptionsSelection.EnableAppearanceFocusedCell = false;
                gridViewTaskLogger.OptionsSelection.EnableAppearanceFocusedRow = false;
                gridViewTaskLogger.OptionsView.ColumnAutoWidth = false;
                gridViewTaskLogger.OptionsView.AnimationType = GridAnimationType.AnimateAllContent;
                gridViewTaskLogger.OptionsDetail.ShowDetailTabs = true;
                gridViewTaskLogger.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
                gridViewTaskLogger.OptionsDetail.AllowExpandEmptyDetails = true;

                // Image combo box whose dropdown and text editor are hidden, so a cell shows the
                // entry for its enum value; the third argument of each item is its image index (0
                // to 4).
                RepositoryItemImageComboBox taskTypeRepo = new RepositoryItemImageComboBox();
                taskTypeRepo.ShowDropDown = ShowDropDown.Never;
                taskTypeRepo.TextEditStyle = TextEditStyles.HideTextEditor;
                taskTypeRepo.Items.Add("Σάρωση Παραστατικών", DigitalAccountingTaskTypeEnum.Scanner, 0);
                taskTypeRepo.Items.Add("Μεταφορά στη Λογιστική", DigitalAccountingTaskTypeEnum.TransferToLedger, 1);
                taskTypeRepo.Items.Add("GMail", DigitalAccountingTaskTypeEnum.SyncFromGMail, 2);
                taskTypeRepo.Items.Add("Google Drive", DigitalAccountingTaskTypeEnum.SyncFromGDrive, 3);
                taskTypeRepo.Items.Add("One Drive", DigitalAccountingTaskTypeEnum.SyncFromΟneDrive, 4);
                gridControlTaskLogger.RepositoryItems.Add(taskTypeRepo);

                // Same pattern for task status: four enum values map to captions with image
                // indexes 0 to 3.
                RepositoryItemImageComboBox taskStatusRepo = new RepositoryItemImageComboBox();
                taskStatusRepo.ShowDropDown = ShowDropDown.Never;
                taskStatusRepo.TextEditStyle = TextEditStyles.HideTextEditor;
                taskStatusRepo.Items.Add("Δημιουργήθηκε", DigitalAccountingTaskStatusEnum.Created, 0);
                taskStatusRepo.Items.Add("Σε εξέλιξη", DigitalAccountingTaskStatusEnum.Running, 1);
                taskStatusRepo.Items.Add("Ολοκληρώθηκε", DigitalAccountingTaskStatusEnum.Completed, 2);
                taskStatusRepo.Items.Add("Ακυρώθηκε", DigitalAccountingTaskStatusEnum.Cancelled, 3);
                gridControlTaskLogger.RepositoryItems.Add(taskStatusRepo);

                // The two progress editors are stored in form fields rather than locals, so other
                // members of the form can reach them. DevExpress's CustomRowCellEdit, wired below,
                // lets a handler assign either editor to a given cell.
                taskProgressRepo = new RepositoryItemProgressBar();
                taskProgressRepo.PercentView = true;
                taskProgressRepo.ShowTitle = true;
                gridControlTaskLogger.RepositoryItems.Add(taskProgressRepo);

                taskMarqueeProgressRepo = new RepositoryItemMarqueeProgressBar();
                taskMarqueeProgressRepo.ProgressAnimationMode = ProgressAnimationMode.Cycle;
                taskMarqueeProgressRepo.MarqueeAnimationSpeed = 100;
                taskMarqueeProgressRepo.MarqueeWidth = 60;
                gridControlTaskLogger.RepositoryItems.Add(taskMarqueeProgressRepo);

                // The HasError cell's text is produced by FormatErrorDisplayText through
                // CustomDisplayText, not taken from the raw field value.
                RepositoryItemCenteredTextEdit errorRepo = new RepositoryItemCenteredTextEdit();
                errorRepo.CustomDisplayText += FormatErrorDisplayText;
                gridControlTaskLogger.RepositoryItems.Add(errorRepo);

                // Event wiring sits inside the one-time setup, so each handler is subscribed
                // exactly once per form.
                gridControlTaskLogger.DefaultViewChanged += gvResults_CustomDrawGroupRow;
                gridViewTaskLogger.CustomRowCellEdit += taskLoggerView_CustomRowCellEdit;
                gridViewTaskLogger.RowCellClick += gvResults_RowCellClick;
                gridViewTaskLogger.RowClick += gvResults_MasterRowClick;
                gridViewTaskLogger.MasterRowExpanded += gvResults_MasterRowExpanded;
                gridViewTaskLogger.PopupMenuShowing += columnViewSettings_PopupMenuShowing;

                GridColumn taskTypeColumn = gridViewTaskLogger.Columns.AddVisible("TaskType", "Εργασία");
                taskTypeColumn.ColumnEdit = taskTypeRepo;
                taskTypeColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                taskTypeColumn.OptionsColumn.AllowSize = false;
                taskTypeColumn.Width = 150;

                // Narrow fixed 24-pixel column with no caption. FormatType.None means no format
                // string is applied before CustomDisplayText runs.
                GridColumn hasErrorColumn = gridViewTaskLogger.Columns.AddVisible("HasError", "Σφάλμα");
                hasErrorColumn.DisplayFormat.FormatType = FormatType.None;
                hasErrorColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
                hasErrorColumn.OptionsColumn.ShowCaption = false;
                hasErrorColumn.OptionsColumn.FixedWidth = true;
                hasErrorColumn.Width = 24;
                hasErrorColumn.ColumnEdit = errorRepo;

                // AddField creates the Error column without showing it. The field belongs to the
                // view's columns but takes no screen space.
                GridColumn errorColumn = gridViewTaskLogger.Columns.AddField("Error");
                errorColumn.Caption = "Σφάλμα";
                errorColumn.Visible = false;

                GridColumn scheduledColumn = gridViewTaskLogger.Columns.AddVisible("Scheduled", "Χρονοπρογ/μένη");
                scheduledColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                scheduledColumn.OptionsColumn.AllowSize = false;
                scheduledColumn.Width = 90;

                GridColumn statusColumn = gridViewTaskLogger.Columns.AddVisible("Status", "Κατάσταση");
                statusColumn.ColumnEdit = taskStatusRepo;
                statusColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                statusColumn.OptionsColumn.AllowSize = false;
                statusColumn.Width = 100;

                GridColumn progressColumn = gridViewTaskLogger.Columns.AddVisible("Progress", "Πρόοδος");
                progressColumn.ColumnEdit = taskProgressRepo;
                progressColumn.OptionsFilter.AllowFilter = false;
                progressColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                progressColumn.OptionsColumn.AllowSize = false;
                progressColumn.Width = 60;

                // The HH:mm:ss format takes effect when DurationDisplay yields a DateTime; for
                // example, a value at 1 hour, 2 minutes and 3 seconds displays as 01:02:03.
                GridColumn durationColumn = gridViewTaskLogger.Columns.AddVisible("DurationDisplay", "Διάρκεια");
                durationColumn.DisplayFormat.FormatType = FormatType.DateTime;
                durationColumn.DisplayFormat.FormatString = "HH:mm:ss";
                durationColumn.OptionsColumn.AllowSize = false;
                durationColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                durationColumn.Width = 60;

                // 12-hour clock without a leading zero on the hour, followed by the culture's
                // AM/PM designator; for example, a value at 15:05:09 shows its time as 3:05:09 PM.
                GridColumn startedColumn = gridViewTaskLogger.Columns.AddVisible("StartedDisplay", "Ξεκίνησε");
                startedColumn.DisplayFormat.FormatString = "dd/MM/yyyy h:mm:ss tt";
                startedColumn.DisplayFormat.FormatType = FormatType.DateTime;
                startedColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                startedColumn.OptionsColumn.AllowSize = false;
                startedColumn.Width = 125;

                // Binding comes last inside the update block, so every column and editor exists
                // before rows arrive.
                gridControlTaskLogger.DataSource = DigitalAccountingLogger.Get().Tasks;
            }
            finally
            {
                gridViewTaskLogger.EndUpdate();
                gridViewTaskLogger.EndInit();
                gridControlTaskLogger.EndUpdate();
                gridControlTaskLogger.EndInit();
            }

            // The progress panel covers the grid while tasks load. BeginDataUpdate keeps the view
            // in data-update mode until EndDataUpdate is called; FillTasks receives
            // bBackupDB_UpdateFinished as its callback.
            gridProgressPanel.Dock = DockStyle.Fill;
            gridProgressPanel.Visible = true;
            gridViewTaskLogger.BeginDataUpdate();
            DigitalAccountingLogger.Get().FillTasks(bBackupDB_UpdateFinished);
        }

        /// <summary>
        /// With saveSettings true, each Google enabled flag is stored as true only when its
        /// checkbox is checked and the account is connected. For example, checked but disconnected
        /// stores false. The settings are then persisted and reloaded into the controls. With
        /// false, only the status is refreshed.
        /// </summary>
        private void UpdateGoogleServices(bool saveSettings = true)
        {
            bool connected = AppHelper.Application.GoogleAuthHelper.IsConnected();
            if (saveSettings)
            {
                AppHelper.Application.GDriveEnabled = chkEnableGoogleDrive.Checked & connected;
                AppHelper.Application.GMailEnabled = chkEnableGoogleMail.Checked & connected;
                AppHelper.Application.SetSyncServicesSettings();
                LoadSyncServicesSettings();
            }
            CheckServicesStatus();
        }

        /// <summary>
        /// Same as UpdateGoogleServices for OneDrive: the stored flag is the checkbox ANDed with
        /// the Microsoft connection state, then persisted and reloaded when saveSettings is true.
        /// </summary>
        private void UpdateMicrosoftServices(bool saveSettings = true)
        {
            bool connected = AppHelper.Application.MicrosoftAuthHelper.IsConnected();
            if (saveSettings)
            {
                AppHelper.Application.OneDriveEnabled = chkEnableOneDrive.Checked & connected;
                AppHelper.Application.SetSyncServicesSettings();
                LoadSyncServicesSettings();
            }
            CheckServicesStatus();
        }

        /// <summary>
        /// Refreshes the status first, then does nothing but show a message while either Google
        /// worker runs. Otherwise it either starts a connection or, when already connected, offers
        /// to disconnect.
        /// </summary>
        private void GoogleConnectButton_Click(object sender, EventArgs e)
        {
            CheckServicesStatus();
            if (!AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning() && !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning())
            {
                if (!AppHelper.Application.GoogleAuthHelper.IsConnected())
                {
                    // The button is disabled while the connection attempt is pending. The callback
                    // ignores its connected argument and hops to the main thread through
                    // Util.ExecuteOnMainThread before calling bFixDB_UpdateFinished.
                    btnConnectGoogleAccount.Enabled = false;
                    AppHelper.Application.GoogleAuthHelper.Connect(connected => Util.ExecuteOnMainThread(d => bFixDB_UpdateFinished()));
                    return;
                }
                // Any answer other than No disconnects; UpdateGoogleServices(true) then stores
                // both Google flags as false, because the account is no longer connected.
                if (DXMessageBox.Show("Θέλετε να αποσυνδεθείτε από τις υπηρεσίες της Google;", "Επιβεβαίωση", MessageBoxButtons.YesNo) != DialogResult.No)
                {
                    AppHelper.Application.GoogleAuthHelper.Disconnect();
                    UpdateGoogleServices(true);
                }
            }
            else
            {
                DXMessageBox.Show("Η διαδικασία συγχρονισμού με τις υπηρεσίες της Google τρέχει αυτή τη στιγμή, παρακαλώ δοκιμάστε μόλις τελειώσει.", "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Persists all sync settings straight from the controls. Unlike UpdateGoogleServices, the
        /// enabled flags are not checked against the connection state here.
        /// </summary>
        private void SaveSyncSettingsButton_Click(object sender, EventArgs e)
        {
            // An empty folder box falls back to "digital"; any other text, including whitespace,
            // is stored as typed.
            AppHelper.Application.GDriveDigitalFolder = !edtGDriveDigitalFolder.Text.Equals(string.Empty) ? edtGDriveDigitalFolder.Text : "digital";
            AppHelper.Application.GMailDigitalFolder = !edtGMailDigitalFolder.Text.Equals(string.Empty) ? edtGMailDigitalFolder.Text : "digital";
            AppHelper.Application.OneDriveDigitalFolder = !edtOneDriveDigitalFolder.Text.Equals(string.Empty) ? edtOneDriveDigitalFolder.Text : "digital";
            AppHelper.Application.GDriveEnabled = chkEnableGoogleDrive.Checked;
            // Intervals are in milliseconds with a floor of 60000: a 30-second span stores 60000,
            // and a 5-minute span stores 300000.
            AppHelper.Application.GDriveInterval = gDriveIntervalTimeSpan.TimeSpan.TotalMilliseconds >= 60000d ? gDriveIntervalTimeSpan.TimeSpan.TotalMilliseconds : 60000d;
            AppHelper.Application.GMailEnabled = chkEnableGoogleMail.Checked;
            AppHelper.Application.GMailInterval = gMailIntervalTimeSpan.TimeSpan.TotalMilliseconds >= 60000d ? gMailIntervalTimeSpan.TimeSpan.TotalMilliseconds : 60000d;
            AppHelper.Application.OneDriveEnabled = chkEnableOneDrive.Checked;
            AppHelper.Application.OneDriveInterval = oneDriveIntervalTimeSpan.TimeSpan.TotalMilliseconds >= 60000d ? oneDriveIntervalTimeSpan.TimeSpan.TotalMilliseconds : 60000d;
            // Persisting happens before the save button is disabled and the status is refreshed,
            // so CheckServicesStatus sees the saved values.
            AppHelper.Application.SetSyncServicesSettings();
            DXMessageBox.Show("Όλες οι ρυθμίσεις αποθηκεύτηκαν με επιτυχία", "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
            btnSettingsSave.Enabled = false;
            CheckServicesStatus();
        }

        /// <summary>
        /// Acts as a start/stop toggle. While the Drive worker runs, the button is disabled and
        /// shows a waiting caption during the confirmation. After Yes, the stop is requested and
        /// this method leaves the button disabled. After No, the button and its caption are
        /// restored.
        /// </summary>
        private void GDriveSyncButton_Click(object sender, EventArgs e)
        {
            if (AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning())
            {
                btnStartStopGDrive.Enabled = false;
                btnStartStopGDrive.Text = "Περιμένετε...";
                if (DXMessageBox.Show("Θέλετε να κάνετε διακοπή του συγχρονισμού με Google Drive;", "Επιβεβαίωση", MessageBoxButtons.YesNo) != DialogResult.No)
                {
                    AppHelper.Application.DigitalAccountingManager.StopGDriveWorker();
                    return;
                }
                btnStartStopGDrive.Enabled = true;
                btnStartStopGDrive.Text = "Διακοπή";
                return;
            }
            // Not running, so start the worker, passing true.
            AppHelper.Application.DigitalAccountingManager.StartGDriveWorker(true);
        }

        /// <summary>
        /// Same toggle as GDriveSyncButton_Click, applied to the Gmail worker and
        /// btnStartStopGMail.
        /// </summary>
        private void GMailSyncButton_Click(object sender, EventArgs e)
        {
            if (AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning())
            {
                btnStartStopGMail.Enabled = false;
                btnStartStopGMail.Text = "Περιμένετε...";
                if (DXMessageBox.Show("Θέλετε να κάνετε διακοπή του συγχρονισμού με Google Mail;", "Επιβεβαίωση", MessageBoxButtons.YesNo) != DialogResult.No)
                {
                    AppHelper.Application.DigitalAccountingManager.StopGMailWorker();
                    return;
                }
                btnStartStopGMail.Enabled = true;
                btnStartStopGMail.Text = "Διακοπή";
                return;
            }
            AppHelper.Application.DigitalAccountingManager.StartGMailWorker(true);
        }

        /// <summary>
        /// The start time is stored as the combo's selected index. The interval is stored in
        /// milliseconds with no lower limit, unlike the sync intervals.
        /// </summary>
        private void SaveLedgerSchedulerButton_Click(object sender, EventArgs e)
        {
            AppHelper.Application.LedgerSchedulerStartTime = cmbFromInit.SelectedIndex;
            AppHelper.Application.LedgerSchedulerEnabled = chkSchedulerEnabled.Checked;
            AppHelper.Application.LedgerSchedulerInterval = schedulerIntervalTimeSpan.TimeSpan.TotalMilliseconds;
            // Seven flags, Sunday first: index 0 is Sunday and index 6 is Saturday, with 1 meaning
            // enabled. Checking Monday to Friday gives {0,1,1,1,1,1,0}.
            AppHelper.Application.LedgerSchedulerEnabledOnDays = new int[]
            {
                chkSunday.Checked ? 1 : 0,
                chkMonday.Checked ? 1 : 0,
                chkTuesday.Checked ? 1 : 0,
                chkWednesday.Checked ? 1 : 0,
                chkThursday.Checked ? 1 : 0,
                chkFriday.Checked ? 1 : 0,
                chkSaturday.Checked ? 1 : 0
            };
            // Settings are persisted before the scheduler is started or stopped according to the
            // enabled flag.
            AppHelper.Application.SetLedgerSchedulerSettings();
            if (AppHelper.Application.LedgerSchedulerEnabled)
            {
                AppHelper.Application.DigitalAccountingManager.StartLedgerScheduler(false);
            }
            else
            {
                AppHelper.Application.DigitalAccountingManager.StopLedgerScheduler();
            }
            // Clears the dirty flag set by LedgerSchedulerSetting_Changed, now that the values are
            // saved.
            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = false;
            DXMessageBox.Show("Όλες οι ρυθμίσεις αποθηκεύτηκαν με επιτυχία", "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
            btnSchedulerSettingsSave.Enabled = false;
        }

        /// <summary>
        /// Unlike the Google handler, only the OneDrive worker is checked, and the status is not
        /// refreshed first.
        /// </summary>
        private void MicrosoftConnectButton_Click(object sender, EventArgs e)
        {
            if (!AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning())
            {
                if (!AppHelper.Application.MicrosoftAuthHelper.IsConnected())
                {
                    // The button is disabled during the attempt, and Connect receives 120000 as
                    // its second argument. The callback returns to the main thread and calls
                    // bHealthCheck_UpdateFinished.
                    btnConnectMicrosoftAccount.Enabled = false;
                    AppHelper.Application.MicrosoftAuthHelper.Connect(connected => Util.ExecuteOnMainThread(d => bHealthCheck_UpdateFinished()), 120000);
                    return;
                }
                // Any answer other than No disconnects; UpdateMicrosoftServices(true) then stores
                // OneDriveEnabled as false.
                if (DXMessageBox.Show("Θέλετε να αποσυνδεθείτε από τις υπηρεσίες της Microsoft;", "Επιβεβαίωση", MessageBoxButtons.YesNo) != DialogResult.No)
                {
                    AppHelper.Application.MicrosoftAuthHelper.Disconnect();
                    UpdateMicrosoftServices(true);
                }
            }
            else
            {
                DXMessageBox.Show("Η διαδικασία συγχρονισμού με τις υπηρεσίες της Microsoft τρέχει αυτή τη στιγμή, παρακαλώ δοκιμάστε μόλις τελειώσει.", "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Same start/stop toggle as GDriveSyncButton_Click, applied to the OneDrive worker and
        /// btnStartStopOneDrive.
        /// </summary>
        private void OneDriveSyncButton_Click(object sender, EventArgs e)
        {
            if (AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning())
            {
                btnStartStopOneDrive.Enabled = false;
                btnStartStopOneDrive.Text = "Περιμένετε...";
                if (DXMessageBox.Show("Θέλετε να κάνετε διακοπή του συγχρονισμού με One Drive;", "Επιβεβαίωση", MessageBoxButtons.YesNo) != DialogResult.No)
                {
                    AppHelper.Application.DigitalAccountingManager.StopOneDriveWorker();
                    return;
                }
                btnStartStopOneDrive.Enabled = true;
                btnStartStopOneDrive.Text = "Διακοπή";
                return;
            }
            AppHelper.Application.DigitalAccountingManager.StartOneDriveWorker(true);
        }

        /// <summary>
        /// Each navigation handler does nothing when its target tab is already selected. Otherwise
        /// it passes its own handler, with null, to ConfirmDiscardChanges. Here the target is
        /// tabTransferLedger with bMaintenance_UpdateStarted.
        /// </summary>
        private void FirstPageNavigation_Click(object sender, EventArgs e)
        {
            if (tabControlDigitalAccounting.SelectedTabPage != tabTransferLedger)
            {
                ConfirmDiscardChanges(bMaintenance_UpdateStarted, null);
            }
        }

        /// <summary>
        /// Target tabLedgerScheduler, passing bPrintouts_UpdateStarted.
        /// </summary>
        private void SecondPageNavigation_Click(object sender, EventArgs e)
        {
            if (tabControlDigitalAccounting.SelectedTabPage != tabLedgerScheduler)
            {
                ConfirmDiscardChanges(bPrintouts_UpdateStarted, null);
            }
        }

        /// <summary>
        /// Target tabPageServices, passing bMessages_UpdateStarted.
        /// </summary>
        private void ThirdPageNavigation_Click(object sender, EventArgs e)
        {
            if (tabControlDigitalAccounting.SelectedTabPage != tabPageServices)
            {
                ConfirmDiscardChanges(bMessages_UpdateStarted, null);
            }
        }

        /// <summary>
        /// Target tabLog, passing bResults_UpdateStarted.
        /// </summary>
        private void FourthPageNavigation_Click(object sender, EventArgs e)
        {
            if (tabControlDigitalAccounting.SelectedTabPage != tabLog)
            {
                ConfirmDiscardChanges(bResults_UpdateStarted, null);
            }
        }

        /// <summary>
        /// Shows the Google sub-tab and refreshes the status without saving, but only when neither
        /// Google worker is running.
        /// </summary>
        private void GoogleSettingsItem_Click(object sender, EventArgs e)
        {
            pageServices.SelectedTabPage = tabServicesGoogle;
            UpdateSubTabButtons();
            if (!AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning() && !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning())
            {
                UpdateGoogleServices(false);
            }
        }

        /// <summary>
        /// Shows the Microsoft sub-tab and refreshes the status without saving, but only when the
        /// OneDrive worker is not running.
        /// </summary>
        private void MicrosoftSettingsItem_Click(object sender, EventArgs e)
        {
            pageServices.SelectedTabPage = tabServicesMicrosoft;
            UpdateSubTabButtons();
            if (!AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning())
            {
                UpdateMicrosoftServices(false);
            }
        }

        /// <summary>
        /// Marks the scheduler settings as unsaved; SaveLedgerSchedulerButton_Click clears the flag
        /// again.
        /// </summary>
        private void LedgerSchedulerSetting_Changed(object sender, EventArgs e)
        {
            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = true;
            CheckLedgerSchedulerContainer();
        }

        private void SyncSettingA_Changed(object sender, EventArgs e)
        {
        }

        private void SyncSettingB_Changed(object sender, EventArgs e)
        {
        }

        private void SyncSettingC_Changed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The change flag is true only when the checkbox differs from the Drive group's Enabled
        /// state. With the group enabled, unchecking sets true, and re-checking sets false again.
        /// </summary>
        private void GDriveEnabledCheck_CheckedChanged(object sender, EventArgs e)
        {
            AppHelper.Application.GDriveSettingsChanged = groupGoogleDrive.Enabled != chkEnableGoogleDrive.Checked;
            CheckServicesStatus();
        }

        /// <summary>
        /// Same comparison for Gmail, using groupGoogleMail and chkEnableGoogleMail.
        /// </summary>
        private void GMailEnabledCheck_CheckedChanged(object sender, EventArgs e)
        {
            AppHelper.Application.GMailSettingsChanged = groupGoogleMail.Enabled != chkEnableGoogleMail.Checked;
            CheckServicesStatus();
        }
    }
}
