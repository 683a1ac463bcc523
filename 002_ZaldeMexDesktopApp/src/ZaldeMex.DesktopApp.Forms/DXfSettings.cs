/*
 * A DevExpress ribbon settings dialog that loads the application's saved sync, schedule and
 * process-priority options into its editors. The constructor builds the controls and leaves the
 * form disabled. The Load handler fills the hour and duration lists and reflects the stored
 * priority mode in the radio buttons and visible controls. It then points most editors at one
 * shared change handler, prepares the systems panel, clears SettingsChanged, and calls LoadData
 * before enabling the form. LoadData chooses the product lists, forms and database settings for
 * one of two modes, decided by IsSol, and then recomputes SettingsChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private int step = 1;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPage1;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private DevExpress.XtraTab.XtraTabPage tabPage2;
        private DevExpress.XtraTab.XtraTabPage tabPage3;
        private TextEdit textEdit1;
        private TextEdit textEdit2;
        private TextEdit textEdit3;
        private TextEdit textEdit4;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private Label label1;
        private LabelControl labelControl7;
        private Panel panel6;
        private Label label2;
        private Label label3;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        private LabelControl labelControl11;
        private LabelControl labelControl12;
        private LabelControl labelControl13;
        private LabelControl labelControl14;
        private LabelControl labelControl15;
        private Label label4;
        private Label label8;
        private Panel panel7;
        private Panel panel8;
        private Label label10;
        private Label label11;
        private Panel panel9;
        private Label label12;
        private LabelControl labelControl16;
        private LabelControl labelControl17;
        private LabelControl labelControl18;
        private LabelControl labelControl19;
        private Panel panel10;
        private Label label13;
        private Label label14;
        private LabelControl labelControl20;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private Panel panel11;
        private Panel panel12;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private Label label15;
        private TableLayoutPanel tableLayoutPanel8;
        private Panel panel13;
        private LabelControl labelControl21;
        private LabelControl labelControl22;
        private PictureEdit pictureEdit1;
        private PictureEdit pictureEdit2;
        private PanelControl panelControl2;
        private PanelControl panelControl3;
        private PanelControl panelControl4;
        private SimpleButton simpleButton5;
        private SimpleButton simpleButton6;
        private SimpleButton simpleButton7;
        private SimpleButton simpleButton8;
        private DevExpress.XtraScheduler.SchedulerDataStorage schedulerDataStorage;
        private Panel panel14;
        private PictureBox pictureBox8;
        private PictureBox pictureBox9;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel;

        public bool? TaxSettings { get; set; }
        public bool? LogSettings { get; set; }
        public bool? HrmSettings { get; set; }

        /// <summary>
        /// The form stays disabled after construction; DXfSettings_Load re-enables it only as its
        /// last step, so the user cannot edit while the controls are still being filled.
        /// </summary>
        public DXfSettings()
        {
            InitializeComponent();
            InitializeExtendComponent();
            Enabled = false;
        }

        /// <summary>
        /// Overrides the DevExpress RibbonForm hook so that it always returns
        /// FormShowMode.AfterInitialization.
        /// </summary>
        protected override FormShowMode ShowMode
        {
            get { return FormShowMode.AfterInitialization; }
        }

        /// <summary>
        /// Runs at the end of DXfSettings_Load, after SettingsChanged has been cleared there.
        /// InitializeTax runs in every case. The product-specific combo box, forms and database
        /// settings load only once the sync manager has initialized, and IsSol picks between the
        /// two sets of methods.
        /// </summary>
        private void LoadData()
        {
            InitializeTax();
            if (AppHelper.Application.SyncManager.HasInitialized)
            {
                if (!AppHelper.Application.IsSol)
                {
                    comboBoxHrmSelectApp.Visible = true;
                    InitializeSyncFromTypes();
                    LoadForms();
                    // Passes false to LocateDbSettings, as the Sol branch does with
                    // LocateDbSettingsSol.
                    LocateDbSettings(false);
                }
                else
                {
                    comboBoxSolSelectApp.Visible = true;
                    InitializeSyncProductTypes();
                    LoadFormsSol();
                    LocateDbSettingsSol(false);
                }
            }

            // The flag is set to true only outside Sol mode, and only when the importer has fewer
            // than three connections. For example, two connections in non-Sol mode give true; in
            // Sol mode it is always false, whatever the count.
            if (AppHelper.Application.Importer.Connections.Count < 3 && !AppHelper.Application.IsSol)
            {
                AppHelper.Application.SettingsChanged = true;
            }
            else
            {
                AppHelper.Application.SettingsChanged = false;
            }
        }

        private void DXfSettings_Load(object sender, EventArgs e)
        {
            // The advanced radio button is always hidden here, and the idle one is shown only in
            // Sol mode. Case "3" below can still check the hidden advanced button.
            rdbAdvanced.Visible = false;
            rdbIdle.Visible = AppHelper.Application.IsSol;
            chkAutoRun.Checked = AppHelper.Application.AutoRun;
            chkInitSync.Checked = AppHelper.Application.InitSync;
            chkIgnoreInitSync.Checked = AppHelper.Application.IgnoreInitSync;
            // Every text box, check box and selector in this group feeds the same handler,
            // txtHostSol_EditValueChanged. It is subscribed before the SelectedIndex assignments
            // further down, so those programmatic selections also raise it.
            txtTaxHost.TextChanged += txtHostSol_EditValueChanged;
            txtTaxUsername.TextChanged += txtHostSol_EditValueChanged;
            txtTaxDb.TextChanged += txtHostSol_EditValueChanged;
            txtTaxPassword.TextChanged += txtHostSol_EditValueChanged;
            txtLogUsername.TextChanged += txtHostSol_EditValueChanged;
            txtLogPassword.TextChanged += txtHostSol_EditValueChanged;
            txtLogHost.TextChanged += txtHostSol_EditValueChanged;
            txtLogDb.TextChanged += txtHostSol_EditValueChanged;
            txtHrmPassword1.TextChanged += txtHostSol_EditValueChanged;
            txtHrmUsername1.TextChanged += txtHostSol_EditValueChanged;
            txtHrmDb1.TextChanged += txtHostSol_EditValueChanged;
            txtHrmHost1.TextChanged += txtHostSol_EditValueChanged;
            chkAutoRun.CheckedChanged += txtHostSol_EditValueChanged;
            cmbPriority.SelectedIndexChanged += txtHostSol_EditValueChanged;
            cmbPriority2.SelectedIndexChanged += txtHostSol_EditValueChanged;
            cmbFrom2.SelectedIndexChanged += txtHostSol_EditValueChanged;
            cmbFromInit.SelectedIndexChanged += txtHostSol_EditValueChanged;
            cmbHours.SelectedIndexChanged += txtHostSol_EditValueChanged;
            chkInitSync.CheckedChanged += txtHostSol_EditValueChanged;
            chkIgnoreInitSync.CheckedChanged += txtHostSol_EditValueChanged;

            // DisplayMember and ValueMember are set before DataSource so each list binds to the
            // Text and Value properties of ComboBoxItem.
            cmbFrom.DisplayMember = "Text";
            cmbFrom.ValueMember = "Value";
            cmbTo.DisplayMember = "Text";
            cmbTo.ValueMember = "Value";
            cmbFrom2.DisplayMember = "Text";
            cmbFrom2.ValueMember = "Value";
            cmbFromInit.DisplayMember = "Text";
            cmbFromInit.ValueMember = "Value";
            cmbHours.DisplayMember = "Text";
            cmbHours.ValueMember = "Value";
            var data = new System.Collections.Generic.List<ComboBoxItem>();
            var data2 = new System.Collections.Generic.List<ComboBoxItem>();
            var data3 = new System.Collections.Generic.List<ComboBoxItem>();
            var data4 = new System.Collections.Generic.List<ComboBoxItem>();
            var data6 = new System.Collections.Generic.List<ComboBoxItem>();
            var dataItem = new ComboBoxItem();
            // Builds hour entries 0 through 24. Hours below ten get a leading zero, so 7 gives
            // "07:00" and 13 gives "13:00". Entry 24, "24:00", goes only into data2, the list for
            // cmbTo. The three start-time lists stop at 23:00, so each index equals its hour. The
            // same item objects are shared among the lists.
            for (var i = 0; i < 25; i++)
            {
                dataItem = new ComboBoxItem();
                dataItem.Text = i < 10 ? "0" + i + ":00" : i + ":00";
                dataItem.Value = i.ToString();
                if (i != 24)
                {
                    data.Add(dataItem);
                    data3.Add(dataItem);
                    data4.Add(dataItem);
                }
                data2.Add(dataItem);
            }

            // Builds eight duration entries with values 1 to 8. The first uses the singular Greek
            // word for hour and the rest use the plural.
            for (var i = 0; i < 8; i++)
            {
                dataItem = new ComboBoxItem();
                if (i > 0)
                    dataItem.Text = (i + 1) + " ώρες";
                else
                {
                    dataItem.Text = (i + 1) + " ώρα";
                }

                dataItem.Value = (i + 1).ToString();
                data6.Add(dataItem);
            }

            cmbFrom.DataSource = data;
            cmbTo.DataSource = data2;
            cmbFrom2.DataSource = data3;
            cmbFromInit.DataSource = data4;
            cmbHours.DataSource = data6;

            // PriorityType is a string code. "1" and any unrecognised value give the same layout;
            // "2" also shows the start-hour and duration selectors; "4" selects the idle option.
            // "3" shows tableLayoutPanel4 and hides the description. It leaves the visibility of
            // lblDefaultPriority and cmbPriority as it was.
            switch (AppHelper.Application.PriorityType)
            {
                case "1":
                    rdbScheduler.Checked = false;
                    rdbAdvanced.Checked = false;
                    rdbRealTime.Checked = true;
                    rdbIdle.Checked = false;
                    tableLayoutPanel4.Visible = false;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
                    cmbFrom2.Visible = false;
                    cmbHours.Visible = false;
                    lblDefaultPriority.Visible = false;
                    cmbPriority.Visible = false;
                    break;
                case "2":
                    rdbRealTime.Checked = false;
                    rdbAdvanced.Checked = false;
                    rdbScheduler.Checked = true;
                    rdbIdle.Checked = false;
                    tableLayoutPanel4.Visible = false;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα και \"Below Normal\" για μία ώρα από τις:";
                    cmbFrom2.Visible = true;
                    cmbHours.Visible = true;
                    lblDefaultPriority.Visible = false;
                    cmbPriority.Visible = false;
                    break;
                case "3":
                    rdbRealTime.Checked = false;
                    rdbScheduler.Checked = false;
                    rdbAdvanced.Checked = true;
                    rdbIdle.Checked = false;
                    tableLayoutPanel4.Visible = true;
                    lblPriorityDescr.Visible = false;
                    cmbFrom2.Visible = false;
                    cmbHours.Visible = false;
                    break;
                case "4":
                    rdbRealTime.Checked = false;
                    rdbScheduler.Checked = false;
                    rdbAdvanced.Checked = false;
                    rdbIdle.Checked = true;
                    tableLayoutPanel4.Visible = false;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα.";
                    cmbFrom2.Visible = false;
                    cmbHours.Visible = false;
                    lblDefaultPriority.Visible = false;
                    cmbPriority.Visible = false;
                    break;
                default:
                    rdbScheduler.Checked = false;
                    rdbAdvanced.Checked = false;
                    rdbRealTime.Checked = true;
                    rdbIdle.Checked = false;
                    tableLayoutPanel4.Visible = false;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
                    cmbFrom2.Visible = false;
                    cmbHours.Visible = false;
                    lblDefaultPriority.Visible = false;
                    cmbPriority.Visible = false;
                    break;
            }

            // Both priority selectors are matched by their exact display text. The list items must
            // therefore read exactly as GetPriorityDisplayName returns them for the stored
            // priorities.
            cmbPriority.SelectedIndex = cmbPriority.FindStringExact(GetPriorityDisplayName(AppHelper.Application.Priority));
            cmbPriority2.SelectedIndex = cmbPriority2.FindStringExact(GetPriorityDisplayName(AppHelper.Application.ElsePriority));
            // The saved hours are used directly as indexes, which works because each list starts
            // at 00:00 in one-hour steps.
            cmbFrom.SelectedIndex = AppHelper.Application.FromTime;
            cmbTo.SelectedIndex = AppHelper.Application.ToTime;
            cmbFrom2.SelectedIndex = AppHelper.Application.FromTime;
            cmbFromInit.SelectedIndex = AppHelper.Application.FromTimeInit;
            // The duration index is the number of hours from FromTime to ToTime minus one, with a
            // wrap across midnight and a cap at the last entry. From 9 to 12 gives 12-9-1 = 2,
            // shown as 3 hours. From 22 to 2 gives 2+24-22-1 = 3, shown as 4 hours. Equal hours
            // give 23, which is capped to 7, shown as 8 hours.
            cmbHours.SelectedIndex = Math.Min(AppHelper.Application.ToTime > AppHelper.Application.FromTime ? AppHelper.Application.ToTime - AppHelper.Application.FromTime - 1 : AppHelper.Application.ToTime + 24 - AppHelper.Application.FromTime - 1, data6.Count - 1);

            // These handlers are attached after cmbFrom and cmbTo were given their saved indexes,
            // so the initial selection does not raise FromTime_ValueChanged or
            // ToTime_ValueChanged.
            cmbFrom.SelectedIndexChanged += FromTime_ValueChanged;
            cmbTo.SelectedIndexChanged += ToTime_ValueChanged;


            // On load, the application-settings button gets the darker flat colour and the
            // system-settings button the lighter one, with BackColor2 matching BackColor so
            // neither button shows a gradient.
            btnAppSettings.Appearance.BackColor = Color.FromArgb(77, 79, 82);
            btnAppSettings.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);

            btnSystemSettings.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            btnSystemSettings.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);

            // The system-settings table and tableLayoutPanel4 use separate cell-painting handlers.
            tableLayoutPanelSystemSettings.CellPaint += PriorityTable_CellPaint;
            tableLayoutPanel4.CellPaint += Table_CellPaint;

            lblFrom.BackColor = Color.FromArgb(227, 227, 230);
            lblTo.BackColor = Color.FromArgb(227, 227, 230);
            lblPriority2.BackColor = Color.FromArgb(227, 227, 230);

            // Both the advanced and the system settings tables start hidden.
            tableLayoutPanelAdvancedAppSettings.Visible = false;
            tableLayoutPanelSystemSettings.Visible = false;
            // Runs before LoadData, so the systems panel labels and sync selectors already exist
            // when the product-specific settings load.
            InitializeSystemsPanel();

            // The installation file is generated on every load. SettingsChanged is cleared after
            // all the programmatic selections above, and LoadData may then set it again.
            AppHelper.Application.GenerateInstallationFile();
            AppHelper.Application.SettingsChanged = false;
            LoadData();
            Enabled = true;
        }

        /// <summary>
        /// Used only in Sol mode. Each of the four entries carries a ProductTypeEnum as its value,
        /// and the first entry is selected by default.
        /// </summary>
        private void InitializeSyncProductTypes()
        {
            comboBoxSolSelectApp.DisplayMember = "Text";
            comboBoxSolSelectApp.ValueMember = "Value";
            var formTypes = new System.Collections.Generic.List<ComboBoxItem>();
            formTypes.Add(new ComboBoxItem() { Text = "Calnenia Λογιστική", Value = ProductTypeEnum.Log });
            formTypes.Add(new ComboBoxItem() { Text = "XLine", Value = ProductTypeEnum.XLine });
            formTypes.Add(new ComboBoxItem() { Text = "SingularLogic Control", Value = ProductTypeEnum.Singular });
            formTypes.Add(new ComboBoxItem() { Text = "SoftOne", Value = ProductTypeEnum.SoftOne });
            comboBoxSolSelectApp.DataSource = formTypes;
            comboBoxSolSelectApp.SelectedIndex = 0;
        }

        /// <summary>
        /// Used only outside Sol mode. It offers two payroll product types, and the first is
        /// selected by default.
        /// </summary>
        private void InitializeSyncFromTypes()
        {
            comboBoxHrmSelectApp.DisplayMember = "Text";
            comboBoxHrmSelectApp.ValueMember = "Value";
            var formTypes = new System.Collections.Generic.List<ComboBoxItem>();
            formTypes.Add(new ComboBoxItem() { Text = "Μισθοδοσία Calnenia", Value = ProductTypeEnum.Hrm });
            formTypes.Add(new ComboBoxItem() { Text = "Μισθοδοσία Scan HRMS", Value = ProductTypeEnum.ScanHrm });
            comboBoxHrmSelectApp.DataSource = formTypes;
            comboBoxHrmSelectApp.SelectedIndex = 0;
        }

        /// <summary>
        /// PrepareSystemsPanel runs first, and then the labels get their fixed texts. The tax label
        /// is overwritten with a product name in Sol mode. Notifications start at "no", the entry
        /// icons and labels are hidden, and the simple footer is shown in place of the general one.
        /// </summary>
        private void InitializeSystemsPanel()
        {
            PrepareSystemsPanel();
            labelControlTaxSimple.Text = "Tax System";
            if (AppHelper.Application.IsSol)
            {
                labelControlTaxSimple.Text = "Calnenia Λογιστική";
            }

            labelControlLogSimple.Text = "Λογιστική";
            labelControlHrmSimple.Text = "Μισθοδοσία";
            labelControlSettings.Text = "Ρυθμίσεις";
            labelControlNotifications.Text = "Ειδοποιήσεις";
            labelControlSync.Text = "Συγχρονισμός";
            labelControlTaxNotifications.Text = "Όχι";
            labelControlHrmNotifications.Text = "Όχι";
            labelControlLogNotifications.Text = "Όχι";
            simpleButtonTaxEntry.Text = "Καταχώρηση";
            simpleButtonHrmEntry.Text = "Καταχώρηση";
            simpleButtonLogEntry.Text = "Καταχώρηση";
            pictureEditTaxEntry.Visible = false;
            pictureEditHrmEntry.Visible = false;
            pictureEditLogEntry.Visible = false;
            labelControlTaxEntry.Visible = false;
            labelControlHrmEntry.Visible = false;
            labelControlLogEntry.Visible = false;
            tableLayoutPanelSimpleAppsFooter.Visible = true;
            checkBoxGeneralNotifications.Text = "Να λαμβάνω γενικές ειδοποιήσεις της Calnenia Net";
            tableLayoutPanelFooter.Visible = false;

            // Each sync selector gets two entries, yes at index 0 and no at index 1.
            // Items.AddRange appends, so the lists grow if this runs again. All three start on
            // "no" and disabled.
            comboBoxTaxSync.Items.AddRange(new object[] { "Ναι", "Όχι" });
            comboBoxHrmSync.Items.AddRange(new object[] { "Ναι", "Όχι" });
            comboBoxLogSync.Items.AddRange(new object[] { "Ναι", "Όχι" });
            comboBoxTaxSync.SelectedIndex = 1;
            comboBoxHrmSync.SelectedIndex = 1;
            comboBoxLogSync.SelectedIndex = 1;
            comboBoxTaxSync.Enabled = false;
            comboBoxHrmSync.Enabled = false;
            comboBoxLogSync.Enabled = false;
            // The shared change handler is attached after the default selection, so setting index
            // 1 above does not raise it.
            comboBoxTaxSync.SelectedIndexChanged += txtHostSol_EditValueChanged;
            comboBoxHrmSync.SelectedIndexChanged += txtHostSol_EditValueChanged;
            comboBoxLogSync.SelectedIndexChanged += txtHostSol_EditValueChanged;

            // The general-notification setting is initialized before its value is read into the
            // check box.
            AppHelper.Application.InitializeGeneralNotifications();
            checkBoxGeneralNotifications.Checked = AppHelper.Application.ShowGeneralNotifications;
        }
    }
}
