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
        private System.ComponentModel.IContainer components;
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
        private Panel panel1;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel4;
        private Panel panel3;
        private Panel panel4;
        private TableLayoutPanel tableLayoutPanel5;
        private SimpleButton simpleButton3;
        private SimpleButton simpleButton4;
        private TableLayoutPanel tableLayoutPanel6;
        private LabelControl labelControl6;
        private Panel panel5;
        private Label label1;
        private LabelControl labelControl7;
        private TextEdit textEdit5;
        private Panel panel6;
        private Label label2;
        private Label label3;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private TextEdit textEdit6;
        private TextEdit textEdit7;
        private LabelControl labelControl10;
        private TextEdit textEdit8;
        private TextEdit textEdit9;
        private TextEdit textEdit10;
        private LabelControl labelControl11;
        private LabelControl labelControl12;
        private LabelControl labelControl13;
        private TextEdit textEdit11;
        private TextEdit textEdit12;
        private LabelControl labelControl14;
        private LabelControl labelControl15;
        private TableLayoutPanel tableLayoutPanel7;
        private Label label4;
        private CheckBox autoRunCheckBox;
        private ComboBox priorityComboBox;
        private TableLayoutPanel scheduledPeriodTableLayoutPanel;
        private ComboBox elsePriorityComboBox;
        private Label label5;
        private Label label6;
        private Label label7;
        private ComboBox toTimeComboBox;
        private ComboBox fromTimeComboBox;
        private Label label8;
        private Panel panel7;
        private Label priorityLabel;
        private Panel panel8;
        private RadioButton scheduledRadioButton;
        private RadioButton idleBelowNormalRadioButton;
        private RadioButton belowNormalRadioButton;
        private Label priorityDescriptionLabel;
        private ComboBox periodStartComboBox;
        private Label label10;
        private Label label11;
        private Panel panel9;
        private ComboBox initSyncTimeComboBox;
        private CheckBox initSyncCheckBox;
        private CheckBox ignoreInitSyncCheckBox;
        private Label label12;
        private TextEdit textEdit13;
        private LabelControl labelControl16;
        private TextEdit textEdit14;
        private LabelControl labelControl17;
        private TextEdit textEdit15;
        private LabelControl labelControl18;
        private TextEdit textEdit16;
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
        private ComboBox periodDurationComboBox;
        private Label label15;
        private TableLayoutPanel tableLayoutPanel8;
        private Panel panel13;
        private LabelControl labelControl21;
        private LabelControl labelControl22;
        private PictureEdit pictureEdit1;
        private PictureEdit pictureEdit2;
        private PanelControl panelControl1;
        private LabelControl settingsHeaderLabel;
        private LabelControl notificationsHeaderLabel;
        private LabelControl syncHeaderLabel;
        private PanelControl panelControl2;
        private LabelControl taxSystemLabel;
        private PanelControl panelControl3;
        private LabelControl statusLabel2;
        private LabelControl payrollLabel;
        private PanelControl panelControl4;
        private LabelControl statusLabel3;
        private LabelControl accountingLabel;
        private LabelControl statusLabel1;
        private ComboBox yesNoComboBox3;
        private ComboBox yesNoComboBox2;
        private ComboBox yesNoComboBox1;
        private SimpleButton registerButton2;
        private SimpleButton registerButton1;
        private SimpleButton registerButton3;
        private PictureEdit statusPictureEdit3;
        private PictureEdit statusPictureEdit1;
        private PictureEdit statusPictureEdit2;
        private TableLayoutPanel notificationsTableLayoutPanel;
        private SimpleButton simpleButton5;
        private SimpleButton simpleButton6;
        private SimpleButton simpleButton7;
        private SimpleButton simpleButton8;
        private CheckBox generalNotificationsCheckBox;
        private LabelControl infoLabel3;
        private LabelControl infoLabel2;
        private LabelControl infoLabel1;
        private ComboBox productTypeComboBox;
        private RadioButton idleRadioButton;
        private ComboBox payrollTypeComboBox;
        private DevExpress.XtraScheduler.SchedulerDataStorage schedulerDataStorage;
        private Panel panel14;
        private PictureBox pictureBox8;
        private PictureBox pictureBox9;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel;

        public bool? TaxSettings { get; set; }
        public bool? LogSettings { get; set; }
        public bool? HrmSettings { get; set; }

        public DXfSettings()
        {
            InitializeComponent();
            Enabled = false;
        }

        protected override FormShowMode ShowMode
        {
            get { return FormShowMode.AfterInitialization; }
        }

        private void LoadData()
        {
            InitializeTax();
            if (AppHelper.Application.SyncManager.HasInitialized)
            {
                if (!AppHelper.Application.IsSol)
                {
                    payrollTypeComboBox.Visible = true;
                    InitializeSyncFromTypes();
                    LoadForms();
                    LocateDbSettings(false);
                }
                else
                {
                    productTypeComboBox.Visible = true;
                    InitializeSyncProductTypes();
                    LoadFormsSol();
                    LocateDbSettingsSol(false);
                }
            }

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
            scheduledRadioButton.Visible = false;
            idleRadioButton.Visible = AppHelper.Application.IsSol;
            autoRunCheckBox.Checked = AppHelper.Application.AutoRun;
            initSyncCheckBox.Checked = AppHelper.Application.InitSync;
            ignoreInitSyncCheckBox.Checked = AppHelper.Application.IgnoreInitSync;
            textEdit5.TextChanged += TextChanged;
            textEdit7.TextChanged += TextChanged;
            textEdit6.TextChanged += TextChanged;
            textEdit8.TextChanged += TextChanged;
            textEdit11.TextChanged += TextChanged;
            textEdit12.TextChanged += TextChanged;
            textEdit9.TextChanged += TextChanged;
            textEdit10.TextChanged += TextChanged;
            textEdit16.TextChanged += TextChanged;
            textEdit15.TextChanged += TextChanged;
            textEdit14.TextChanged += TextChanged;
            textEdit13.TextChanged += TextChanged;
            autoRunCheckBox.CheckedChanged += TextChanged;
            priorityComboBox.SelectedIndexChanged += TextChanged;
            elsePriorityComboBox.SelectedIndexChanged += TextChanged;
            periodStartComboBox.SelectedIndexChanged += TextChanged;
            initSyncTimeComboBox.SelectedIndexChanged += TextChanged;
            periodDurationComboBox.SelectedIndexChanged += TextChanged;
            initSyncCheckBox.CheckedChanged += TextChanged;
            ignoreInitSyncCheckBox.CheckedChanged += TextChanged;

            fromTimeComboBox.DisplayMember = "Text";
            fromTimeComboBox.ValueMember = "Value";
            toTimeComboBox.DisplayMember = "Text";
            toTimeComboBox.ValueMember = "Value";
            periodStartComboBox.DisplayMember = "Text";
            periodStartComboBox.ValueMember = "Value";
            initSyncTimeComboBox.DisplayMember = "Text";
            initSyncTimeComboBox.ValueMember = "Value";
            periodDurationComboBox.DisplayMember = "Text";
            periodDurationComboBox.ValueMember = "Value";
            var data = new System.Collections.Generic.List<Data>();
            var data2 = new System.Collections.Generic.List<Data>();
            var data3 = new System.Collections.Generic.List<Data>();
            var data4 = new System.Collections.Generic.List<Data>();
            var data6 = new System.Collections.Generic.List<Data>();
            var dataItem = new Data();
            for (var i = 0; i < 25; i++)
            {
                dataItem = new Data();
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

            for (var i = 0; i < 8; i++)
            {
                dataItem = new Data();
                if (i > 0)
                    dataItem.Text = (i + 1) + " ώρες";
                else
                {
                    dataItem.Text = (i + 1) + " ώρα";
                }

                dataItem.Value = (i + 1).ToString();
                data6.Add(dataItem);
            }

            fromTimeComboBox.DataSource = data;
            toTimeComboBox.DataSource = data2;
            periodStartComboBox.DataSource = data3;
            initSyncTimeComboBox.DataSource = data4;
            periodDurationComboBox.DataSource = data6;

            switch (AppHelper.Application.PriorityType)
            {
                case "1":
                    idleBelowNormalRadioButton.Checked = false;
                    scheduledRadioButton.Checked = false;
                    belowNormalRadioButton.Checked = true;
                    idleRadioButton.Checked = false;
                    scheduledPeriodTableLayoutPanel.Visible = false;
                    priorityDescriptionLabel.Visible = true;
                    priorityDescriptionLabel.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
                    periodStartComboBox.Visible = false;
                    periodDurationComboBox.Visible = false;
                    priorityLabel.Visible = false;
                    priorityComboBox.Visible = false;
                    break;
                case "2":
                    belowNormalRadioButton.Checked = false;
                    scheduledRadioButton.Checked = false;
                    idleBelowNormalRadioButton.Checked = true;
                    idleRadioButton.Checked = false;
                    scheduledPeriodTableLayoutPanel.Visible = false;
                    priorityDescriptionLabel.Visible = true;
                    priorityDescriptionLabel.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα και \"Below Normal\" για μία ώρα από τις:";
                    periodStartComboBox.Visible = true;
                    periodDurationComboBox.Visible = true;
                    priorityLabel.Visible = false;
                    priorityComboBox.Visible = false;
                    break;
                case "3":
                    belowNormalRadioButton.Checked = false;
                    idleBelowNormalRadioButton.Checked = false;
                    scheduledRadioButton.Checked = true;
                    idleRadioButton.Checked = false;
                    scheduledPeriodTableLayoutPanel.Visible = true;
                    priorityDescriptionLabel.Visible = false;
                    periodStartComboBox.Visible = false;
                    periodDurationComboBox.Visible = false;
                    break;
                case "4":
                    belowNormalRadioButton.Checked = false;
                    idleBelowNormalRadioButton.Checked = false;
                    scheduledRadioButton.Checked = false;
                    idleRadioButton.Checked = true;
                    scheduledPeriodTableLayoutPanel.Visible = false;
                    priorityDescriptionLabel.Visible = true;
                    priorityDescriptionLabel.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα.";
                    periodStartComboBox.Visible = false;
                    periodDurationComboBox.Visible = false;
                    priorityLabel.Visible = false;
                    priorityComboBox.Visible = false;
                    break;
                default:
                    idleBelowNormalRadioButton.Checked = false;
                    scheduledRadioButton.Checked = false;
                    belowNormalRadioButton.Checked = true;
                    idleRadioButton.Checked = false;
                    scheduledPeriodTableLayoutPanel.Visible = false;
                    priorityDescriptionLabel.Visible = true;
                    priorityDescriptionLabel.Visible = true;
                    priorityDescriptionLabel.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
                    periodStartComboBox.Visible = false;
                    periodDurationComboBox.Visible = false;
                    priorityLabel.Visible = false;
                    priorityComboBox.Visible = false;
                    break;
            }

            priorityComboBox.SelectedIndex = priorityComboBox.FindStringExact(GetPriority(AppHelper.Application.Priority));
            elsePriorityComboBox.SelectedIndex = elsePriorityComboBox.FindStringExact(GetPriority(AppHelper.Application.ElsePriority));
            fromTimeComboBox.SelectedIndex = AppHelper.Application.FromTime;
            toTimeComboBox.SelectedIndex = AppHelper.Application.ToTime;
            periodStartComboBox.SelectedIndex = AppHelper.Application.FromTime;
            initSyncTimeComboBox.SelectedIndex = AppHelper.Application.FromTimeInit;
            periodDurationComboBox.SelectedIndex = AppHelper.Application.ToTime > AppHelper.Application.FromTime ? AppHelper.Application.ToTime - AppHelper.Application.FromTime - 1 : AppHelper.Application.ToTime + 24 - AppHelper.Application.FromTime - 1;

            fromTimeComboBox.SelectedIndexChanged += fromTimeComboBox_SelectedIndexChanged;
            toTimeComboBox.SelectedIndexChanged += toTimeComboBox_SelectedIndexChanged;


            simpleButton4.Appearance.BackColor = Color.FromArgb(77, 79, 82);
            simpleButton4.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);

            simpleButton3.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            simpleButton3.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);

            tableLayoutPanel7.CellPaint += tableLayoutPanel7_CellPaint;
            scheduledPeriodTableLayoutPanel.CellPaint += SchaduledPeriod_CellPaint;

            label5.BackColor = Color.FromArgb(227, 227, 230);
            label6.BackColor = Color.FromArgb(227, 227, 230);
            label7.BackColor = Color.FromArgb(227, 227, 230);

            tableLayoutPanel6.Visible = false;
            tableLayoutPanel7.Visible = false;
            InitializeSystemsPanel();

            AppHelper.Application.GenerateInstallationFile();
            AppHelper.Application.SettingsChanged = false;
            LoadData();
            Enabled = true;
        }

        private void InitializeSyncProductTypes()
        {
            productTypeComboBox.DisplayMember = "Text";
            productTypeComboBox.ValueMember = "Value";
            var formTypes = new System.Collections.Generic.List<Data>();
            formTypes.Add(new Data() { Text = "Calnenia Λογιστική", Value = ProductTypeEnum.Log });
            formTypes.Add(new Data() { Text = "XLine", Value = ProductTypeEnum.XLine });
            formTypes.Add(new Data() { Text = "SingularLogic Control", Value = ProductTypeEnum.Singular });
            formTypes.Add(new Data() { Text = "SoftOne", Value = ProductTypeEnum.SoftOne });
            productTypeComboBox.DataSource = formTypes;
            productTypeComboBox.SelectedIndex = 0;
        }

        private void InitializeSyncFromTypes()
        {
            payrollTypeComboBox.DisplayMember = "Text";
            payrollTypeComboBox.ValueMember = "Value";
            var formTypes = new System.Collections.Generic.List<Data>();
            formTypes.Add(new Data() { Text = "Μισθοδοσία Calnenia", Value = ProductTypeEnum.Hrm });
            formTypes.Add(new Data() { Text = "Μισθοδοσία Scan HRMS", Value = ProductTypeEnum.ScanHrm });
            payrollTypeComboBox.DataSource = formTypes;
            payrollTypeComboBox.SelectedIndex = 0;
        }

        private void InitializeSystemsPanel()
        {
            PrepareSystemsPanel();
            taxSystemLabel.Text = "Tax System";
            if (AppHelper.Application.IsSol)
            {
                taxSystemLabel.Text = "Calnenia Λογιστική";
            }

            accountingLabel.Text = "Λογιστική";
            payrollLabel.Text = "Μισθοδοσία";
            settingsHeaderLabel.Text = "Ρυθμίσεις";
            notificationsHeaderLabel.Text = "Ειδοποιήσεις";
            syncHeaderLabel.Text = "Συγχρονισμός";
            statusLabel1.Text = "Όχι";
            statusLabel2.Text = "Όχι";
            statusLabel3.Text = "Όχι";
            registerButton1.Text = "Καταχώρηση";
            registerButton2.Text = "Καταχώρηση";
            registerButton3.Text = "Καταχώρηση";
            statusPictureEdit1.Visible = false;
            statusPictureEdit2.Visible = false;
            statusPictureEdit3.Visible = false;
            infoLabel1.Visible = false;
            infoLabel2.Visible = false;
            infoLabel3.Visible = false;
            notificationsTableLayoutPanel.Visible = true;
            generalNotificationsCheckBox.Text = "Να λαμβάνω γενικές ειδοποιήσεις της Calnenia Net";
            tableLayoutPanel5.Visible = false;

            yesNoComboBox1.Items.AddRange(new object[] { "Ναι", "Όχι" });
            yesNoComboBox2.Items.AddRange(new object[] { "Ναι", "Όχι" });
            yesNoComboBox3.Items.AddRange(new object[] { "Ναι", "Όχι" });
            yesNoComboBox1.SelectedIndex = 1;
            yesNoComboBox2.SelectedIndex = 1;
            yesNoComboBox3.SelectedIndex = 1;
            yesNoComboBox1.Enabled = false;
            yesNoComboBox2.Enabled = false;
            yesNoComboBox3.Enabled = false;
            yesNoComboBox1.SelectedIndexChanged += TextChanged;
            yesNoComboBox2.SelectedIndexChanged += TextChanged;
            yesNoComboBox3.SelectedIndexChanged += TextChanged;

            AppHelper.Application.InitializeGeneralNotifications();
            generalNotificationsCheckBox.Checked = AppHelper.Application.ShowGeneralNotifications;
        }
    }
}
