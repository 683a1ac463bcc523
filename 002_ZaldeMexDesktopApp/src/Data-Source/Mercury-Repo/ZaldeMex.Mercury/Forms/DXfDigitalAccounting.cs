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
using Fenvovia.Libs.Base.Enums;
using EvriVex;
using EvriVex.Helpers;
using EvriVex.ModelObjects;
using EvriVex.Obj.PublicKeys;
using System;
using System.Windows.Forms;
using CheckButton = DevExpress.XtraEditors.CheckButton;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfDigitalAccounting : DevExpress.XtraEditors.XtraForm
    {
        private void InitializeTasksGrid()
        {
            if (tasksGrid.DataSource != null)
            {
                return;
            }

            tasksGrid.BeginInit();
            tasksGrid.BeginUpdate();
            tasksView.BeginInit();
            tasksView.BeginUpdate();
            try
            {
                tasksView.OptionsBehavior.AutoPopulateColumns = false;
                tasksView.OptionsBehavior.Editable = false;
                tasksView.OptionsBehavior.ReadOnly = true;
                tasksView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
                tasksView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
                tasksView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
                tasksView.OptionsView.ShowAutoFilterRow = false;
                tasksView.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
                tasksView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
                tasksView.OptionsView.ShowFooter = false;
                tasksView.OptionsView.ShowGroupPanel = false;
                tasksView.OptionsView.ShowIndicator = true;
                tasksView.OptionsCustomization.AllowColumnMoving = false;
                tasksView.OptionsCustomization.AllowColumnResizing = true;
                tasksView.OptionsCustomization.AllowGroup = false;
                tasksView.OptionsCustomization.AllowSort = true;
                tasksView.OptionsCustomization.AllowQuickHideColumns = false;
                tasksView.OptionsSelection.EnableAppearanceFocusedCell = false;
                tasksView.OptionsSelection.EnableAppearanceFocusedRow = false;
                tasksView.OptionsView.ColumnAutoWidth = false;
                tasksView.OptionsView.AnimationType = GridAnimationType.AnimateAllContent;
                tasksView.OptionsDetail.ShowDetailTabs = true;
                tasksView.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
                tasksView.OptionsDetail.AllowExpandEmptyDetails = true;

                RepositoryItemImageComboBox taskTypeRepo = new RepositoryItemImageComboBox();
                taskTypeRepo.ShowDropDown = ShowDropDown.Never;
                taskTypeRepo.TextEditStyle = TextEditStyles.HideTextEditor;
                taskTypeRepo.Items.Add("Σάρωση Παραστατικών", DigitalAccountingTaskTypeEnum.Scanner, 0);
                taskTypeRepo.Items.Add("Μεταφορά στη Λογιστική", DigitalAccountingTaskTypeEnum.TransferToLedger, 1);
                taskTypeRepo.Items.Add("GMail", DigitalAccountingTaskTypeEnum.SyncFromGMail, 2);
                taskTypeRepo.Items.Add("Google Drive", DigitalAccountingTaskTypeEnum.SyncFromGDrive, 3);
                taskTypeRepo.Items.Add("One Drive", DigitalAccountingTaskTypeEnum.SyncFromΟneDrive, 4);
                tasksGrid.RepositoryItems.Add(taskTypeRepo);

                RepositoryItemImageComboBox taskStatusRepo = new RepositoryItemImageComboBox();
                taskStatusRepo.ShowDropDown = ShowDropDown.Never;
                taskStatusRepo.TextEditStyle = TextEditStyles.HideTextEditor;
                taskStatusRepo.Items.Add("Δημιουργήθηκε", DigitalAccountingTaskStatusEnum.Created, 0);
                taskStatusRepo.Items.Add("Σε εξέλιξη", DigitalAccountingTaskStatusEnum.Running, 1);
                taskStatusRepo.Items.Add("Ολοκληρώθηκε", DigitalAccountingTaskStatusEnum.Completed, 2);
                taskStatusRepo.Items.Add("Ακυρώθηκε", DigitalAccountingTaskStatusEnum.Cancelled, 3);
                tasksGrid.RepositoryItems.Add(taskStatusRepo);

                RepositoryItemProgressBar taskProgressRepo = new RepositoryItemProgressBar();
                taskProgressRepo.PercentView = true;
                taskProgressRepo.ShowTitle = true;
                tasksGrid.RepositoryItems.Add(taskProgressRepo);

                RepositoryItemMarqueeProgressBar taskMarqueeProgressRepo = new RepositoryItemMarqueeProgressBar();
                taskMarqueeProgressRepo.ProgressAnimationMode = ProgressAnimationMode.Cycle;
                taskMarqueeProgressRepo.MarqueeAnimationSpeed = 100;
                taskMarqueeProgressRepo.MarqueeWidth = 60;
                tasksGrid.RepositoryItems.Add(taskMarqueeProgressRepo);

                RepositoryItemCenteredTextEdit errorRepo = new RepositoryItemCenteredTextEdit();
                errorRepo.CustomDisplayText += FormatErrorDisplayText;
                tasksGrid.RepositoryItems.Add(errorRepo);

                tasksGrid.DefaultViewChanged += TasksGrid_DefaultViewChanged;
                tasksView.CustomRowCellEdit += (sender, args) => SetTaskProgressEditor(args, taskProgressRepo, taskMarqueeProgressRepo);
                tasksView.RowCellClick += TasksView_RowCellClick;
                tasksView.RowClick += TasksView_RowClick;
                tasksView.MasterRowExpanded += TasksView_MasterRowExpanded;
                tasksView.PopupMenuShowing += TasksView_PopupMenuShowing;

                GridColumn taskTypeColumn = tasksView.Columns.AddVisible("TaskType", "Εργασία");
                taskTypeColumn.ColumnEdit = taskTypeRepo;
                taskTypeColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                taskTypeColumn.OptionsColumn.AllowSize = false;
                taskTypeColumn.Width = 150;

                GridColumn hasErrorColumn = tasksView.Columns.AddVisible("HasError", "Σφάλμα");
                hasErrorColumn.DisplayFormat.FormatType = FormatType.None;
                hasErrorColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
                hasErrorColumn.OptionsColumn.ShowCaption = false;
                hasErrorColumn.OptionsColumn.FixedWidth = true;
                hasErrorColumn.Width = 24;
                hasErrorColumn.ColumnEdit = errorRepo;

                GridColumn errorColumn = tasksView.Columns.AddField("Error");
                errorColumn.Caption = "Σφάλμα";
                errorColumn.Visible = false;

                GridColumn scheduledColumn = tasksView.Columns.AddVisible("Scheduled", "Χρονοπρογ/μένη");
                scheduledColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                scheduledColumn.OptionsColumn.AllowSize = false;
                scheduledColumn.Width = 90;

                GridColumn statusColumn = tasksView.Columns.AddVisible("Status", "Κατάσταση");
                statusColumn.ColumnEdit = taskStatusRepo;
                statusColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                statusColumn.OptionsColumn.AllowSize = false;
                statusColumn.Width = 100;

                GridColumn progressColumn = tasksView.Columns.AddVisible("Progress", "Πρόοδος");
                progressColumn.ColumnEdit = taskProgressRepo;
                progressColumn.OptionsFilter.AllowFilter = false;
                progressColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                progressColumn.OptionsColumn.AllowSize = false;
                progressColumn.Width = 60;

                GridColumn durationColumn = tasksView.Columns.AddVisible("DurationDisplay", "Διάρκεια");
                durationColumn.DisplayFormat.FormatType = FormatType.DateTime;
                durationColumn.DisplayFormat.FormatString = "HH:mm:ss";
                durationColumn.OptionsColumn.AllowSize = false;
                durationColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                durationColumn.Width = 60;

                GridColumn startedColumn = tasksView.Columns.AddVisible("StartedDisplay", "Ξεκίνησε");
                startedColumn.DisplayFormat.FormatString = "dd/MM/yyyy h:mm:ss tt";
                startedColumn.DisplayFormat.FormatType = FormatType.DateTime;
                startedColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
                startedColumn.OptionsColumn.AllowSize = false;
                startedColumn.Width = 125;

                tasksGrid.DataSource = DigitalAccountingLogger.Get().Tasks;
            }
            finally
            {
                tasksView.EndUpdate();
                tasksView.EndInit();
                tasksGrid.EndUpdate();
                tasksGrid.EndInit();
            }

            tasksContainer.Dock = DockStyle.Fill;
            tasksContainer.Visible = true;
            tasksView.BeginDataUpdate();
            DigitalAccountingLogger.Get().FillTasks(OnTasksFilled);
        }

        private void UpdateGoogleServices(bool saveSettings = true)
        {
            bool connected = AppHelper.Application.GoogleAuthHelper.IsConnected();
            if (saveSettings)
            {
                AppHelper.Application.GDriveEnabled = gDriveEnabledCheck.Checked & connected;
                AppHelper.Application.GMailEnabled = gMailEnabledCheck.Checked & connected;
                AppHelper.Application.SetSyncServicesSettings();
                LoadSyncServicesSettings();
            }
            RefreshSyncServicesState();
        }

        private void UpdateMicrosoftServices(bool saveSettings = true)
        {
            bool connected = AppHelper.Application.MicrosoftAuthHelper.IsConnected();
            if (saveSettings)
            {
                AppHelper.Application.OneDriveEnabled = oneDriveEnabledCheck.Checked & connected;
                AppHelper.Application.SetSyncServicesSettings();
                LoadSyncServicesSettings();
            }
            RefreshSyncServicesState();
        }

        private void GoogleConnectButton_Click(object sender, EventArgs e)
        {
            RefreshSyncServicesState();
            if (!AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning() && !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning())
            {
                if (!AppHelper.Application.GoogleAuthHelper.IsConnected())
                {
                    googleConnectButton.Enabled = false;
                    AppHelper.Application.GoogleAuthHelper.Connect(OnGoogleConnected);
                    return;
                }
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

        private void SaveSyncSettingsButton_Click(object sender, EventArgs e)
        {
            AppHelper.Application.GDriveDigitalFolder = !gDriveFolderEdit.Text.Equals(string.Empty) ? gDriveFolderEdit.Text : "digital";
            AppHelper.Application.GMailDigitalFolder = !gMailFolderEdit.Text.Equals(string.Empty) ? gMailFolderEdit.Text : "digital";
            AppHelper.Application.OneDriveDigitalFolder = !oneDriveFolderEdit.Text.Equals(string.Empty) ? oneDriveFolderEdit.Text : "digital";
            AppHelper.Application.GDriveEnabled = gDriveEnabledCheck.Checked;
            AppHelper.Application.GDriveInterval = gDriveIntervalEdit.TimeSpan.TotalMilliseconds >= 60000d ? gDriveIntervalEdit.TimeSpan.TotalMilliseconds : 60000d;
            AppHelper.Application.GMailEnabled = gMailEnabledCheck.Checked;
            AppHelper.Application.GMailInterval = gMailIntervalEdit.TimeSpan.TotalMilliseconds >= 60000d ? gMailIntervalEdit.TimeSpan.TotalMilliseconds : 60000d;
            AppHelper.Application.OneDriveEnabled = oneDriveEnabledCheck.Checked;
            AppHelper.Application.OneDriveInterval = oneDriveIntervalEdit.TimeSpan.TotalMilliseconds >= 60000d ? oneDriveIntervalEdit.TimeSpan.TotalMilliseconds : 60000d;
            AppHelper.Application.SetSyncServicesSettings();
            DXMessageBox.Show("Όλες οι ρυθμίσεις αποθηκεύτηκαν με επιτυχία", "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
            saveSyncSettingsButton.Enabled = false;
            RefreshSyncServicesState();
        }

        private void GDriveSyncButton_Click(object sender, EventArgs e)
        {
            if (AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning())
            {
                gDriveSyncButton.Enabled = false;
                gDriveSyncButton.Text = "Περιμένετε...";
                if (DXMessageBox.Show("Θέλετε να κάνετε διακοπή του συγχρονισμού με Google Drive;", "Επιβεβαίωση", MessageBoxButtons.YesNo) != DialogResult.No)
                {
                    AppHelper.Application.DigitalAccountingManager.StopGDriveWorker();
                    return;
                }
                gDriveSyncButton.Enabled = true;
                gDriveSyncButton.Text = "Διακοπή";
                return;
            }
            AppHelper.Application.DigitalAccountingManager.StartGDriveWorker(true);
        }

        private void GMailSyncButton_Click(object sender, EventArgs e)
        {
            if (AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning())
            {
                gMailSyncButton.Enabled = false;
                gMailSyncButton.Text = "Περιμένετε...";
                if (DXMessageBox.Show("Θέλετε να κάνετε διακοπή του συγχρονισμού με Google Mail;", "Επιβεβαίωση", MessageBoxButtons.YesNo) != DialogResult.No)
                {
                    AppHelper.Application.DigitalAccountingManager.StopGMailWorker();
                    return;
                }
                gMailSyncButton.Enabled = true;
                gMailSyncButton.Text = "Διακοπή";
                return;
            }
            AppHelper.Application.DigitalAccountingManager.StartGMailWorker(true);
        }

        private void SaveLedgerSchedulerButton_Click(object sender, EventArgs e)
        {
            AppHelper.Application.LedgerSchedulerStartTime = ledgerStartTimeCombo.SelectedIndex;
            AppHelper.Application.LedgerSchedulerEnabled = ledgerSchedulerEnabledCheck.Checked;
            AppHelper.Application.LedgerSchedulerInterval = ledgerIntervalEdit.TimeSpan.TotalMilliseconds;
            AppHelper.Application.LedgerSchedulerEnabledOnDays = new int[]
            {
                ledgerDay1Check.Checked ? 1 : 0,
                ledgerDay2Check.Checked ? 1 : 0,
                ledgerDay3Check.Checked ? 1 : 0,
                ledgerDay4Check.Checked ? 1 : 0,
                ledgerDay5Check.Checked ? 1 : 0,
                ledgerDay6Check.Checked ? 1 : 0,
                ledgerDay7Check.Checked ? 1 : 0
            };
            AppHelper.Application.SetLedgerSchedulerSettings();
            if (AppHelper.Application.LedgerSchedulerEnabled)
            {
                AppHelper.Application.DigitalAccountingManager.StartLedgerScheduler(false);
            }
            else
            {
                AppHelper.Application.DigitalAccountingManager.StopLedgerScheduler();
            }
            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = false;
            DXMessageBox.Show("Όλες οι ρυθμίσεις αποθηκεύτηκαν με επιτυχία", "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
            saveLedgerSchedulerButton.Enabled = false;
        }

        private void MicrosoftConnectButton_Click(object sender, EventArgs e)
        {
            if (!AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning())
            {
                if (!AppHelper.Application.MicrosoftAuthHelper.IsConnected())
                {
                    microsoftConnectButton.Enabled = false;
                    AppHelper.Application.MicrosoftAuthHelper.Connect(OnMicrosoftConnected, 120000);
                    return;
                }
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

        private void OneDriveSyncButton_Click(object sender, EventArgs e)
        {
            if (AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning())
            {
                oneDriveSyncButton.Enabled = false;
                oneDriveSyncButton.Text = "Περιμένετε...";
                if (DXMessageBox.Show("Θέλετε να κάνετε διακοπή του συγχρονισμού με One Drive;", "Επιβεβαίωση", MessageBoxButtons.YesNo) != DialogResult.No)
                {
                    AppHelper.Application.DigitalAccountingManager.StopOneDriveWorker();
                    return;
                }
                oneDriveSyncButton.Enabled = true;
                oneDriveSyncButton.Text = "Διακοπή";
                return;
            }
            AppHelper.Application.DigitalAccountingManager.StartOneDriveWorker(true);
        }

        private void FirstPageNavigation_Click(object sender, EventArgs e)
        {
            if (mainTabControl.SelectedTabPage != firstTabPage)
            {
                SwitchPage(ShowFirstTabPage, null);
            }
        }

        private void SecondPageNavigation_Click(object sender, EventArgs e)
        {
            if (mainTabControl.SelectedTabPage != secondTabPage)
            {
                SwitchPage(ShowSecondTabPage, null);
            }
        }

        private void ThirdPageNavigation_Click(object sender, EventArgs e)
        {
            if (mainTabControl.SelectedTabPage != thirdTabPage)
            {
                SwitchPage(ShowThirdTabPage, null);
            }
        }

        private void FourthPageNavigation_Click(object sender, EventArgs e)
        {
            if (mainTabControl.SelectedTabPage != fourthTabPage)
            {
                SwitchPage(ShowFourthTabPage, null);
            }
        }

        private void GoogleSettingsItem_Click(object sender, EventArgs e)
        {
            settingsTabControl.SelectedTabPage = googleSettingsTabPage;
            ShowSettings();
            if (!AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning() && !AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning())
            {
                UpdateGoogleServices(false);
            }
        }

        private void MicrosoftSettingsItem_Click(object sender, EventArgs e)
        {
            settingsTabControl.SelectedTabPage = microsoftSettingsTabPage;
            ShowSettings();
            if (!AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning())
            {
                UpdateMicrosoftServices(false);
            }
        }

        private void LedgerSchedulerSetting_Changed(object sender, EventArgs e)
        {
            AppHelper.Application.DALedgerSchedulerSettingsHasChanged = true;
            RefreshLedgerSchedulerState();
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

        private void GDriveEnabledCheck_CheckedChanged(object sender, EventArgs e)
        {
            AppHelper.Application.GDriveSettingsChanged = gDriveSettingsPanel.Enabled != gDriveEnabledCheck.Checked;
            RefreshSyncServicesState();
        }

        private void GMailEnabledCheck_CheckedChanged(object sender, EventArgs e)
        {
            AppHelper.Application.GMailSettingsChanged = gMailSettingsPanel.Enabled != gMailEnabledCheck.Checked;
            RefreshSyncServicesState();
        }
    }
}
