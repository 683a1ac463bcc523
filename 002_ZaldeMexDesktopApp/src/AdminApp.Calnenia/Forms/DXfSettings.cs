using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : RibbonForm
    {
        /// <summary>
        /// Builds the layout of the settings form
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.XtraSettingsTaxTab = new DevExpress.XtraTab.XtraTabPage();
            this.pnlTaxMsg = new System.Windows.Forms.TableLayoutPanel();
            this.XtraSettingsHrmTab = new DevExpress.XtraTab.XtraTabPage();
            this.pnlHrmMsg = new System.Windows.Forms.TableLayoutPanel();
            this.lblHrmMsg = new DevExpress.XtraEditors.LabelControl();
            this.txtHrmUsername = new DevExpress.XtraEditors.TextEdit();
            this.txtHrmDb = new DevExpress.XtraEditors.TextEdit();
            this.txtHrmHost = new DevExpress.XtraEditors.TextEdit();
            this.txtHrmPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblHrmPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblHrmUsername = new DevExpress.XtraEditors.LabelControl();
            this.lblHrmDb = new DevExpress.XtraEditors.LabelControl();
            this.lblHrmHost = new DevExpress.XtraEditors.LabelControl();
            this.XtraSettingsLogTab = new DevExpress.XtraTab.XtraTabPage();
            this.pnlLogMsg = new System.Windows.Forms.TableLayoutPanel();
            this.btnSettingsSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnSettingsCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblLine = new System.Windows.Forms.Label();
            this.btnSystemSettings = new DevExpress.XtraEditors.SimpleButton();
            this.btnAppSettings = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanelSimpleAppSettings = new System.Windows.Forms.TableLayoutPanel();
            this.panelControlHrmSync = new DevExpress.XtraEditors.PanelControl();
            this.labelControlHrmEntry = new DevExpress.XtraEditors.LabelControl();
            this.pictureEditHrmEntry = new DevExpress.XtraEditors.PictureEdit();
            this.simpleButtonHrmEntry = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxHrmSync = new System.Windows.Forms.ComboBox();
            this.labelControlHrmNotifications = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHrmSimple = new DevExpress.XtraEditors.LabelControl();
            this.panelControlLogSync = new DevExpress.XtraEditors.PanelControl();
            this.labelControlLogEntry = new DevExpress.XtraEditors.LabelControl();
            this.pictureEditLogEntry = new DevExpress.XtraEditors.PictureEdit();
            this.simpleButtonLogEntry = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxLogSync = new System.Windows.Forms.ComboBox();
            this.labelControlLogNotifications = new DevExpress.XtraEditors.LabelControl();
            this.labelControlLogSimple = new DevExpress.XtraEditors.LabelControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pictureEditAdvancedAppSettings = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlSimpleSettingsSubtitle = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSimpleSettingsTitle = new DevExpress.XtraEditors.LabelControl();
            this.panelControlHeader = new DevExpress.XtraEditors.PanelControl();
            this.labelControlNotifications = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSync = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSettings = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControlTaxEntry = new DevExpress.XtraEditors.LabelControl();
            this.pictureEditTaxEntry = new DevExpress.XtraEditors.PictureEdit();
            this.simpleButtonTaxEntry = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxTaxSync = new System.Windows.Forms.ComboBox();
            this.labelControlTaxNotifications = new DevExpress.XtraEditors.LabelControl();
            this.labelControlTaxSimple = new DevExpress.XtraEditors.LabelControl();
            this.bodyLayout = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.tableLayoutPanelFooter = new System.Windows.Forms.TableLayoutPanel();
            this.btnLocate = new DevExpress.XtraEditors.SimpleButton();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanelSimpleAppsFooter = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButtonAppSettingsSave = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAppSettingsCancel = new DevExpress.XtraEditors.SimpleButton();
            this.checkBoxGeneralNotifications = new System.Windows.Forms.CheckBox();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlHrmCheck = new System.Windows.Forms.Panel();
            this.pbHrmYes = new System.Windows.Forms.PictureBox();
            this.pbHrmNo = new System.Windows.Forms.PictureBox();
            this.pnlLogCheck = new System.Windows.Forms.Panel();
            this.pbLogYes = new System.Windows.Forms.PictureBox();
            this.pbLogNo = new System.Windows.Forms.PictureBox();
            this.pnlTaxCheck = new System.Windows.Forms.Panel();
            this.pbTaxNo = new System.Windows.Forms.PictureBox();
            this.pbTaxYes = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanelSystemSettings = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rdbAdvanced = new System.Windows.Forms.RadioButton();
            this.rdbIdle = new System.Windows.Forms.RadioButton();
            this.rdbScheduler = new System.Windows.Forms.RadioButton();
            this.rdbRealTime = new System.Windows.Forms.RadioButton();
            this.lblPriorityInit = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmbFromInit = new System.Windows.Forms.ComboBox();
            this.chkInitSync = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbPriority2 = new System.Windows.Forms.ComboBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblPriority2 = new System.Windows.Forms.Label();
            this.cmbTo = new System.Windows.Forms.ComboBox();
            this.cmbFrom = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmbHours = new System.Windows.Forms.ComboBox();
            this.lblPriorityDescr2nd = new System.Windows.Forms.Label();
            this.cmbFrom2 = new System.Windows.Forms.ComboBox();
            this.lblPriorityDescr = new System.Windows.Forms.Label();
            this.lblDefaultPriority = new System.Windows.Forms.Label();
            this.cmbPriority = new System.Windows.Forms.ComboBox();
            this.lblPriority = new System.Windows.Forms.Label();
            this.chkAutoRun = new System.Windows.Forms.CheckBox();
            this.chkIgnoreInitSync = new System.Windows.Forms.CheckBox();
            this.lblStartWithWindows = new System.Windows.Forms.Label();
            this.tableLayoutPanelAdvancedAppSettings = new System.Windows.Forms.TableLayoutPanel();
            this.lblHrmMsg1 = new DevExpress.XtraEditors.LabelControl();
            this.txtHrmPassword1 = new DevExpress.XtraEditors.TextEdit();
            this.lblHrmPassword1 = new DevExpress.XtraEditors.LabelControl();
            this.txtHrmUsername1 = new DevExpress.XtraEditors.TextEdit();
            this.lblHrmUsername1 = new DevExpress.XtraEditors.LabelControl();
            this.txtHrmDb1 = new DevExpress.XtraEditors.TextEdit();
            this.lblHrmDb1 = new DevExpress.XtraEditors.LabelControl();
            this.txtHrmHost1 = new DevExpress.XtraEditors.TextEdit();
            this.lblHrmHost1 = new DevExpress.XtraEditors.LabelControl();
            this.pnlHeaderMisthodosia = new System.Windows.Forms.Panel();
            this.comboBoxHrmSelectApp = new System.Windows.Forms.ComboBox();
            this.pbHrmCheck = new System.Windows.Forms.PictureBox();
            this.lblHeaderMisthodosia = new System.Windows.Forms.Label();
            this.divHeaderLogistiki1 = new System.Windows.Forms.Label();
            this.lblLogHost = new DevExpress.XtraEditors.LabelControl();
            this.pnlHeaderLogistiki = new System.Windows.Forms.Panel();
            this.pbLogCheck = new System.Windows.Forms.PictureBox();
            this.lblHeaderLogistiki = new System.Windows.Forms.Label();
            this.divHeaderLogistiki = new System.Windows.Forms.Label();
            this.lblTaxtHost = new DevExpress.XtraEditors.LabelControl();
            this.txtTaxHost = new DevExpress.XtraEditors.TextEdit();
            this.pnlHeaderTaxSystem = new System.Windows.Forms.Panel();
            this.comboBoxSolSelectApp = new System.Windows.Forms.ComboBox();
            this.pbTaxCheck = new System.Windows.Forms.PictureBox();
            this.divHeaderTaxSystem = new System.Windows.Forms.Label();
            this.lblHeaderTaxSystem = new System.Windows.Forms.Label();
            this.lblTaxPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblTaxUsername = new DevExpress.XtraEditors.LabelControl();
            this.txtTaxUsername = new DevExpress.XtraEditors.TextEdit();
            this.txtTaxDb = new DevExpress.XtraEditors.TextEdit();
            this.lblTaxDb = new DevExpress.XtraEditors.LabelControl();
            this.txtTaxPassword = new DevExpress.XtraEditors.TextEdit();
            this.txtLogUsername = new DevExpress.XtraEditors.TextEdit();
            this.txtLogPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblLogPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblLogUsername = new DevExpress.XtraEditors.LabelControl();
            this.lblLogDb = new DevExpress.XtraEditors.LabelControl();
            this.txtLogHost = new DevExpress.XtraEditors.TextEdit();
            this.txtLogDb = new DevExpress.XtraEditors.TextEdit();
            this.lblLogMsg = new DevExpress.XtraEditors.LabelControl();
            this.lblTaxMsg = new DevExpress.XtraEditors.LabelControl();
            this.pictureEditSimpleAppSettings = new DevExpress.XtraEditors.PictureEdit();
            this.schedulerDataStorage1 = new DevExpress.XtraScheduler.SchedulerDataStorage(this.components);
            this.gridProgressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.XtraSettingsTaxTab.SuspendLayout();
            this.XtraSettingsHrmTab.SuspendLayout();
            this.pnlHrmMsg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmDb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmPassword.Properties)).BeginInit();
            this.XtraSettingsLogTab.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.tableLayoutPanelSimpleAppSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlHrmSync)).BeginInit();
            this.panelControlHrmSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditHrmEntry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLogSync)).BeginInit();
            this.panelControlLogSync.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditLogEntry.Properties)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditAdvancedAppSettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlHeader)).BeginInit();
            this.panelControlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditTaxEntry.Properties)).BeginInit();
            this.bodyLayout.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.tableLayoutPanelFooter.SuspendLayout();
            this.tableLayoutPanelSimpleAppsFooter.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlHrmCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHrmYes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHrmNo)).BeginInit();
            this.pnlLogCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogYes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogNo)).BeginInit();
            this.pnlTaxCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTaxNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTaxYes)).BeginInit();
            this.tableLayoutPanelSystemSettings.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanelAdvancedAppSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmPassword1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmUsername1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmDb1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmHost1.Properties)).BeginInit();
            this.pnlHeaderMisthodosia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHrmCheck)).BeginInit();
            this.pnlHeaderLogistiki.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaxHost.Properties)).BeginInit();
            this.pnlHeaderTaxSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTaxCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaxUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaxDb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaxPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogDb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSimpleAppSettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerDataStorage1)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
            this.xtraTabControl1.Location = new System.Drawing.Point(10, 10);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.PageImagePosition = DevExpress.XtraTab.TabPageImagePosition.Center;
            this.xtraTabControl1.SelectedTabPage = this.XtraSettingsTaxTab;
            this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.xtraTabControl1.Size = new System.Drawing.Size(672, 296);
            this.xtraTabControl1.TabIndex = 15;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.XtraSettingsTaxTab,
            this.XtraSettingsHrmTab,
            this.XtraSettingsLogTab});
            // 
            // XtraSettingsTaxTab
            // 
            this.XtraSettingsTaxTab.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.XtraSettingsTaxTab.Appearance.Header.Options.UseFont = true;
            this.XtraSettingsTaxTab.Controls.Add(this.pnlTaxMsg);
            this.XtraSettingsTaxTab.Name = "XtraSettingsTaxTab";
            this.XtraSettingsTaxTab.Size = new System.Drawing.Size(666, 267);
            this.XtraSettingsTaxTab.Text = "Tax System";
            // 
            // pnlTaxMsg
            // 
            this.pnlTaxMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTaxMsg.AutoSize = true;
            this.pnlTaxMsg.ColumnCount = 1;
            this.pnlTaxMsg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlTaxMsg.Location = new System.Drawing.Point(2310, 150);
            this.pnlTaxMsg.Name = "pnlTaxMsg";
            this.pnlTaxMsg.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.pnlTaxMsg.RowCount = 1;
            this.pnlTaxMsg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTaxMsg.Size = new System.Drawing.Size(283, 26);
            this.pnlTaxMsg.TabIndex = 29;
            // 
            // XtraSettingsHrmTab
            // 
            this.XtraSettingsHrmTab.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.XtraSettingsHrmTab.Appearance.Header.Options.UseFont = true;
            this.XtraSettingsHrmTab.Controls.Add(this.pnlHrmMsg);
            this.XtraSettingsHrmTab.Controls.Add(this.txtHrmUsername);
            this.XtraSettingsHrmTab.Controls.Add(this.txtHrmDb);
            this.XtraSettingsHrmTab.Controls.Add(this.txtHrmHost);
            this.XtraSettingsHrmTab.Controls.Add(this.txtHrmPassword);
            this.XtraSettingsHrmTab.Controls.Add(this.lblHrmPassword);
            this.XtraSettingsHrmTab.Controls.Add(this.lblHrmUsername);
            this.XtraSettingsHrmTab.Controls.Add(this.lblHrmDb);
            this.XtraSettingsHrmTab.Controls.Add(this.lblHrmHost);
            this.XtraSettingsHrmTab.Name = "XtraSettingsHrmTab";
            this.XtraSettingsHrmTab.PageVisible = false;
            this.XtraSettingsHrmTab.Size = new System.Drawing.Size(666, 267);
            this.XtraSettingsHrmTab.Text = "Μισθοδοσία";
            // 
            // pnlHrmMsg
            // 
            this.pnlHrmMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHrmMsg.AutoSize = true;
            this.pnlHrmMsg.ColumnCount = 1;
            this.pnlHrmMsg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlHrmMsg.Controls.Add(this.lblHrmMsg, 0, 0);
            this.pnlHrmMsg.Location = new System.Drawing.Point(2363, 150);
            this.pnlHrmMsg.Name = "pnlHrmMsg";
            this.pnlHrmMsg.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.pnlHrmMsg.RowCount = 1;
            this.pnlHrmMsg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlHrmMsg.Size = new System.Drawing.Size(283, 26);
            this.pnlHrmMsg.TabIndex = 30;
            // 
            // lblHrmMsg
            // 
            this.lblHrmMsg.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblHrmMsg.Location = new System.Drawing.Point(280, 3);
            this.lblHrmMsg.Name = "lblHrmMsg";
            this.lblHrmMsg.Size = new System.Drawing.Size(0, 13);
            this.lblHrmMsg.TabIndex = 29;
            // 
            // txtHrmUsername
            // 
            this.txtHrmUsername.Location = new System.Drawing.Point(124, 88);
            this.txtHrmUsername.Name = "txtHrmUsername";
            this.txtHrmUsername.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHrmUsername.Properties.Appearance.Options.UseFont = true;
            this.txtHrmUsername.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHrmUsername.Size = new System.Drawing.Size(283, 24);
            this.txtHrmUsername.TabIndex = 11;
            // 
            // txtHrmDb
            // 
            this.txtHrmDb.Location = new System.Drawing.Point(124, 56);
            this.txtHrmDb.Name = "txtHrmDb";
            this.txtHrmDb.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHrmDb.Properties.Appearance.Options.UseFont = true;
            this.txtHrmDb.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHrmDb.Size = new System.Drawing.Size(283, 24);
            this.txtHrmDb.TabIndex = 10;
            // 
            // txtHrmHost
            // 
            this.txtHrmHost.Location = new System.Drawing.Point(124, 24);
            this.txtHrmHost.Name = "txtHrmHost";
            this.txtHrmHost.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHrmHost.Properties.Appearance.Options.UseFont = true;
            this.txtHrmHost.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHrmHost.Size = new System.Drawing.Size(283, 24);
            this.txtHrmHost.TabIndex = 9;
            // 
            // txtHrmPassword
            // 
            this.txtHrmPassword.Location = new System.Drawing.Point(124, 120);
            this.txtHrmPassword.Name = "txtHrmPassword";
            this.txtHrmPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHrmPassword.Properties.Appearance.Options.UseFont = true;
            this.txtHrmPassword.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHrmPassword.Properties.PasswordChar = '*';
            this.txtHrmPassword.Size = new System.Drawing.Size(283, 24);
            this.txtHrmPassword.TabIndex = 12;
            // 
            // lblHrmPassword
            // 
            this.lblHrmPassword.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHrmPassword.Appearance.Options.UseFont = true;
            this.lblHrmPassword.Location = new System.Drawing.Point(27, 127);
            this.lblHrmPassword.Name = "lblHrmPassword";
            this.lblHrmPassword.Size = new System.Drawing.Size(63, 17);
            this.lblHrmPassword.TabIndex = 17;
            this.lblHrmPassword.Text = "Password:";
            // 
            // lblHrmUsername
            // 
            this.lblHrmUsername.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHrmUsername.Appearance.Options.UseFont = true;
            this.lblHrmUsername.Location = new System.Drawing.Point(27, 95);
            this.lblHrmUsername.Name = "lblHrmUsername";
            this.lblHrmUsername.Size = new System.Drawing.Size(66, 17);
            this.lblHrmUsername.TabIndex = 16;
            this.lblHrmUsername.Text = "Username:";
            // 
            // lblHrmDb
            // 
            this.lblHrmDb.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHrmDb.Appearance.Options.UseFont = true;
            this.lblHrmDb.Location = new System.Drawing.Point(25, 63);
            this.lblHrmDb.Name = "lblHrmDb";
            this.lblHrmDb.Size = new System.Drawing.Size(62, 17);
            this.lblHrmDb.TabIndex = 15;
            this.lblHrmDb.Text = "Database:";
            // 
            // lblHrmHost
            // 
            this.lblHrmHost.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHrmHost.Appearance.Options.UseFont = true;
            this.lblHrmHost.Location = new System.Drawing.Point(26, 31);
            this.lblHrmHost.Name = "lblHrmHost";
            this.lblHrmHost.Size = new System.Drawing.Size(33, 17);
            this.lblHrmHost.TabIndex = 14;
            this.lblHrmHost.Text = "Host:";
            // 
            // XtraSettingsLogTab
            // 
            this.XtraSettingsLogTab.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.XtraSettingsLogTab.Appearance.Header.Options.UseFont = true;
            this.XtraSettingsLogTab.Controls.Add(this.pnlLogMsg);
            this.XtraSettingsLogTab.Name = "XtraSettingsLogTab";
            this.XtraSettingsLogTab.Size = new System.Drawing.Size(666, 267);
            this.XtraSettingsLogTab.Text = "Λογιστική";
            // 
            // pnlLogMsg
            // 
            this.pnlLogMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLogMsg.AutoSize = true;
            this.pnlLogMsg.ColumnCount = 1;
            this.pnlLogMsg.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlLogMsg.Location = new System.Drawing.Point(2122, 150);
            this.pnlLogMsg.Name = "pnlLogMsg";
            this.pnlLogMsg.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.pnlLogMsg.RowCount = 1;
            this.pnlLogMsg.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlLogMsg.Size = new System.Drawing.Size(283, 26);
            this.pnlLogMsg.TabIndex = 30;
            // 
            // btnSettingsSave
            // 
            this.btnSettingsSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettingsSave.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnSettingsSave.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnSettingsSave.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.btnSettingsSave.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSettingsSave.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnSettingsSave.Appearance.Options.UseBackColor = true;
            this.btnSettingsSave.Appearance.Options.UseBorderColor = true;
            this.btnSettingsSave.Appearance.Options.UseFont = true;
            this.btnSettingsSave.Appearance.Options.UseForeColor = true;
            this.btnSettingsSave.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnSettingsSave.Location = new System.Drawing.Point(433, 3);
            this.btnSettingsSave.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnSettingsSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSettingsSave.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnSettingsSave.Name = "btnSettingsSave";
            this.btnSettingsSave.Size = new System.Drawing.Size(97, 34);
            this.btnSettingsSave.TabIndex = 22;
            this.btnSettingsSave.Text = "Αποθήκευση";
            this.btnSettingsSave.Click += new System.EventHandler(this.btnSettingsSave_Click);
            // 
            // btnSettingsCancel
            // 
            this.btnSettingsCancel.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnSettingsCancel.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnSettingsCancel.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnSettingsCancel.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSettingsCancel.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnSettingsCancel.Appearance.Options.UseBackColor = true;
            this.btnSettingsCancel.Appearance.Options.UseBorderColor = true;
            this.btnSettingsCancel.Appearance.Options.UseFont = true;
            this.btnSettingsCancel.Appearance.Options.UseForeColor = true;
            this.btnSettingsCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnSettingsCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSettingsCancel.Location = new System.Drawing.Point(550, 3);
            this.btnSettingsCancel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnSettingsCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSettingsCancel.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnSettingsCancel.Name = "btnSettingsCancel";
            this.btnSettingsCancel.Size = new System.Drawing.Size(99, 34);
            this.btnSettingsCancel.TabIndex = 23;
            this.btnSettingsCancel.Text = "Ακύρωση";
            this.btnSettingsCancel.Click += new System.EventHandler(this.btnSettingsCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.xtraTabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 10, 10, 80);
            this.panel1.Size = new System.Drawing.Size(692, 386);
            this.panel1.TabIndex = 7;
            // 
            // pnlHeader
            // 
            this.pnlHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlHeader.Controls.Add(this.lblLine);
            this.pnlHeader.Controls.Add(this.btnSystemSettings);
            this.pnlHeader.Controls.Add(this.btnAppSettings);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Location = new System.Drawing.Point(20, 10);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(20, 10, 20, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(652, 50);
            this.pnlHeader.TabIndex = 24;
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(79)))), ((int)(((byte)(82)))));
            this.lblLine.Location = new System.Drawing.Point(0, 47);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(718, 1);
            this.lblLine.TabIndex = 26;
            // 
            // btnSystemSettings
            // 
            this.btnSystemSettings.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnSystemSettings.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnSystemSettings.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnSystemSettings.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSystemSettings.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(165)))), ((int)(((byte)(167)))));
            this.btnSystemSettings.Appearance.Options.UseBackColor = true;
            this.btnSystemSettings.Appearance.Options.UseBorderColor = true;
            this.btnSystemSettings.Appearance.Options.UseFont = true;
            this.btnSystemSettings.Appearance.Options.UseForeColor = true;
            this.btnSystemSettings.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnSystemSettings.Location = new System.Drawing.Point(173, 15);
            this.btnSystemSettings.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnSystemSettings.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSystemSettings.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnSystemSettings.Name = "btnSystemSettings";
            this.btnSystemSettings.Size = new System.Drawing.Size(174, 33);
            this.btnSystemSettings.TabIndex = 25;
            this.btnSystemSettings.Text = "Ρυθμίσεις Συστήματος";
            this.btnSystemSettings.Click += new System.EventHandler(this.btnSystemSettings_Click);
            // 
            // btnAppSettings
            // 
            this.btnAppSettings.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnAppSettings.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnAppSettings.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnAppSettings.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnAppSettings.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnAppSettings.Appearance.Options.UseBackColor = true;
            this.btnAppSettings.Appearance.Options.UseBorderColor = true;
            this.btnAppSettings.Appearance.Options.UseFont = true;
            this.btnAppSettings.Appearance.Options.UseForeColor = true;
            this.btnAppSettings.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnAppSettings.Location = new System.Drawing.Point(0, 15);
            this.btnAppSettings.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnAppSettings.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnAppSettings.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnAppSettings.Name = "btnAppSettings";
            this.btnAppSettings.Size = new System.Drawing.Size(174, 33);
            this.btnAppSettings.TabIndex = 24;
            this.btnAppSettings.Text = "Ρυθμίσεις Εφαρμογών";
            this.btnAppSettings.Click += new System.EventHandler(this.btnAppSettings_Click);
            // 
            // tableLayoutPanelSimpleAppSettings
            // 
            this.tableLayoutPanelSimpleAppSettings.ColumnCount = 1;
            this.tableLayoutPanelSimpleAppSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSimpleAppSettings.Controls.Add(this.panelControlHrmSync, 0, 4);
            this.tableLayoutPanelSimpleAppSettings.Controls.Add(this.panelControlLogSync, 0, 3);
            this.tableLayoutPanelSimpleAppSettings.Controls.Add(this.panel5, 0, 0);
            this.tableLayoutPanelSimpleAppSettings.Controls.Add(this.panelControlHeader, 0, 1);
            this.tableLayoutPanelSimpleAppSettings.Controls.Add(this.panelControl1, 0, 2);
            this.tableLayoutPanelSimpleAppSettings.Location = new System.Drawing.Point(-20, -1);
            this.tableLayoutPanelSimpleAppSettings.Name = "tableLayoutPanelSimpleAppSettings";
            this.tableLayoutPanelSimpleAppSettings.RowCount = 5;
            this.tableLayoutPanelSimpleAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSimpleAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanelSimpleAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanelSimpleAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanelSimpleAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanelSimpleAppSettings.Size = new System.Drawing.Size(692, 250);
            this.tableLayoutPanelSimpleAppSettings.TabIndex = 27;
            // 
            // panelControlHrmSync
            // 
            this.panelControlHrmSync.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.panelControlHrmSync.Controls.Add(this.labelControlHrmEntry);
            this.panelControlHrmSync.Controls.Add(this.pictureEditHrmEntry);
            this.panelControlHrmSync.Controls.Add(this.simpleButtonHrmEntry);
            this.panelControlHrmSync.Controls.Add(this.comboBoxHrmSync);
            this.panelControlHrmSync.Controls.Add(this.labelControlHrmNotifications);
            this.panelControlHrmSync.Controls.Add(this.labelControlHrmSimple);
            this.panelControlHrmSync.Location = new System.Drawing.Point(3, 205);
            this.panelControlHrmSync.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.panelControlHrmSync.Name = "panelControlHrmSync";
            this.panelControlHrmSync.Size = new System.Drawing.Size(686, 42);
            this.panelControlHrmSync.TabIndex = 7;
            // 
            // labelControlHrmEntry
            // 
            this.labelControlHrmEntry.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.labelControlHrmEntry.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControlHrmEntry.Appearance.Options.UseFont = true;
            this.labelControlHrmEntry.Appearance.Options.UseForeColor = true;
            this.labelControlHrmEntry.Location = new System.Drawing.Point(243, 9);
            this.labelControlHrmEntry.Name = "labelControlHrmEntry";
            this.labelControlHrmEntry.Size = new System.Drawing.Size(6, 19);
            this.labelControlHrmEntry.TabIndex = 28;
            this.labelControlHrmEntry.Text = "-";
            this.labelControlHrmEntry.Visible = false;
            // 
            // pictureEditHrmEntry
            // 
            this.pictureEditHrmEntry.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.check_light;
            this.pictureEditHrmEntry.Location = new System.Drawing.Point(237, 8);
            this.pictureEditHrmEntry.Name = "pictureEditHrmEntry";
            this.pictureEditHrmEntry.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditHrmEntry.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditHrmEntry.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditHrmEntry.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditHrmEntry.Size = new System.Drawing.Size(20, 23);
            this.pictureEditHrmEntry.TabIndex = 26;
            // 
            // simpleButtonHrmEntry
            // 
            this.simpleButtonHrmEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonHrmEntry.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.simpleButtonHrmEntry.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.simpleButtonHrmEntry.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.simpleButtonHrmEntry.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButtonHrmEntry.Appearance.ForeColor = System.Drawing.Color.White;
            this.simpleButtonHrmEntry.Appearance.Options.UseBackColor = true;
            this.simpleButtonHrmEntry.Appearance.Options.UseBorderColor = true;
            this.simpleButtonHrmEntry.Appearance.Options.UseFont = true;
            this.simpleButtonHrmEntry.Appearance.Options.UseForeColor = true;
            this.simpleButtonHrmEntry.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButtonHrmEntry.Location = new System.Drawing.Point(197, 4);
            this.simpleButtonHrmEntry.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.simpleButtonHrmEntry.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButtonHrmEntry.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.simpleButtonHrmEntry.Name = "simpleButtonHrmEntry";
            this.simpleButtonHrmEntry.Size = new System.Drawing.Size(95, 30);
            this.simpleButtonHrmEntry.TabIndex = 24;
            this.simpleButtonHrmEntry.Click += new System.EventHandler(this.simpleButtonHrmEntry_Click);
            // 
            // comboBoxHrmSync
            // 
            this.comboBoxHrmSync.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHrmSync.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.comboBoxHrmSync.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.comboBoxHrmSync.FormattingEnabled = true;
            this.comboBoxHrmSync.Location = new System.Drawing.Point(356, 8);
            this.comboBoxHrmSync.Name = "comboBoxHrmSync";
            this.comboBoxHrmSync.Size = new System.Drawing.Size(121, 24);
            this.comboBoxHrmSync.TabIndex = 10;
            this.comboBoxHrmSync.Tag = "CbNull";
            this.comboBoxHrmSync.SelectedIndexChanged += new System.EventHandler(this.comboBoxHrmSync_SelectedIndexChanged);
            // 
            // labelControlHrmNotifications
            // 
            this.labelControlHrmNotifications.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlHrmNotifications.Appearance.Font = new System.Drawing.Font("Verdana", 12F);
            this.labelControlHrmNotifications.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.labelControlHrmNotifications.Appearance.Options.UseFont = true;
            this.labelControlHrmNotifications.Appearance.Options.UseForeColor = true;
            this.labelControlHrmNotifications.Appearance.Options.UseTextOptions = true;
            this.labelControlHrmNotifications.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlHrmNotifications.Location = new System.Drawing.Point(530, 12);
            this.labelControlHrmNotifications.Name = "labelControlHrmNotifications";
            this.labelControlHrmNotifications.Size = new System.Drawing.Size(109, 18);
            this.labelControlHrmNotifications.TabIndex = 7;
            this.labelControlHrmNotifications.Text = "labelControl1";
            // 
            // labelControlHrmSimple
            // 
            this.labelControlHrmSimple.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlHrmSimple.Appearance.Font = new System.Drawing.Font("Verdana", 12F);
            this.labelControlHrmSimple.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.labelControlHrmSimple.Appearance.Options.UseFont = true;
            this.labelControlHrmSimple.Appearance.Options.UseForeColor = true;
            this.labelControlHrmSimple.Location = new System.Drawing.Point(20, 14);
            this.labelControlHrmSimple.Name = "labelControlHrmSimple";
            this.labelControlHrmSimple.Size = new System.Drawing.Size(109, 18);
            this.labelControlHrmSimple.TabIndex = 4;
            this.labelControlHrmSimple.Text = "labelControl1";
            // 
            // panelControlLogSync
            // 
            this.panelControlLogSync.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.panelControlLogSync.Controls.Add(this.labelControlLogEntry);
            this.panelControlLogSync.Controls.Add(this.pictureEditLogEntry);
            this.panelControlLogSync.Controls.Add(this.simpleButtonLogEntry);
            this.panelControlLogSync.Controls.Add(this.comboBoxLogSync);
            this.panelControlLogSync.Controls.Add(this.labelControlLogNotifications);
            this.panelControlLogSync.Controls.Add(this.labelControlLogSimple);
            this.panelControlLogSync.Location = new System.Drawing.Point(3, 160);
            this.panelControlLogSync.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panelControlLogSync.Name = "panelControlLogSync";
            this.panelControlLogSync.Size = new System.Drawing.Size(686, 45);
            this.panelControlLogSync.TabIndex = 6;
            // 
            // labelControlLogEntry
            // 
            this.labelControlLogEntry.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.labelControlLogEntry.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControlLogEntry.Appearance.Options.UseFont = true;
            this.labelControlLogEntry.Appearance.Options.UseForeColor = true;
            this.labelControlLogEntry.Location = new System.Drawing.Point(243, 13);
            this.labelControlLogEntry.Name = "labelControlLogEntry";
            this.labelControlLogEntry.Size = new System.Drawing.Size(6, 19);
            this.labelControlLogEntry.TabIndex = 27;
            this.labelControlLogEntry.Text = "-";
            this.labelControlLogEntry.Visible = false;
            // 
            // pictureEditLogEntry
            // 
            this.pictureEditLogEntry.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.check_light;
            this.pictureEditLogEntry.Location = new System.Drawing.Point(237, 12);
            this.pictureEditLogEntry.Name = "pictureEditLogEntry";
            this.pictureEditLogEntry.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditLogEntry.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditLogEntry.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditLogEntry.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditLogEntry.Size = new System.Drawing.Size(20, 23);
            this.pictureEditLogEntry.TabIndex = 26;
            // 
            // simpleButtonLogEntry
            // 
            this.simpleButtonLogEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonLogEntry.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.simpleButtonLogEntry.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.simpleButtonLogEntry.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.simpleButtonLogEntry.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButtonLogEntry.Appearance.ForeColor = System.Drawing.Color.White;
            this.simpleButtonLogEntry.Appearance.Options.UseBackColor = true;
            this.simpleButtonLogEntry.Appearance.Options.UseBorderColor = true;
            this.simpleButtonLogEntry.Appearance.Options.UseFont = true;
            this.simpleButtonLogEntry.Appearance.Options.UseForeColor = true;
            this.simpleButtonLogEntry.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButtonLogEntry.Location = new System.Drawing.Point(197, 7);
            this.simpleButtonLogEntry.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.simpleButtonLogEntry.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButtonLogEntry.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.simpleButtonLogEntry.Name = "simpleButtonLogEntry";
            this.simpleButtonLogEntry.Size = new System.Drawing.Size(95, 30);
            this.simpleButtonLogEntry.TabIndex = 23;
            this.simpleButtonLogEntry.Click += new System.EventHandler(this.simpleButtonLogEntry_Click);
            // 
            // comboBoxLogSync
            // 
            this.comboBoxLogSync.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogSync.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.comboBoxLogSync.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.comboBoxLogSync.FormattingEnabled = true;
            this.comboBoxLogSync.Location = new System.Drawing.Point(356, 8);
            this.comboBoxLogSync.Name = "comboBoxLogSync";
            this.comboBoxLogSync.Size = new System.Drawing.Size(121, 24);
            this.comboBoxLogSync.TabIndex = 9;
            this.comboBoxLogSync.Tag = "CbNull";
            this.comboBoxLogSync.SelectedIndexChanged += new System.EventHandler(this.comboBoxLogSync_SelectedIndexChanged);
            // 
            // labelControlLogNotifications
            // 
            this.labelControlLogNotifications.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlLogNotifications.Appearance.Font = new System.Drawing.Font("Verdana", 12F);
            this.labelControlLogNotifications.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.labelControlLogNotifications.Appearance.Options.UseFont = true;
            this.labelControlLogNotifications.Appearance.Options.UseForeColor = true;
            this.labelControlLogNotifications.Appearance.Options.UseTextOptions = true;
            this.labelControlLogNotifications.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlLogNotifications.Location = new System.Drawing.Point(530, 12);
            this.labelControlLogNotifications.Name = "labelControlLogNotifications";
            this.labelControlLogNotifications.Size = new System.Drawing.Size(109, 18);
            this.labelControlLogNotifications.TabIndex = 7;
            this.labelControlLogNotifications.Text = "labelControl1";
            // 
            // labelControlLogSimple
            // 
            this.labelControlLogSimple.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlLogSimple.Appearance.Font = new System.Drawing.Font("Verdana", 12F);
            this.labelControlLogSimple.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.labelControlLogSimple.Appearance.Options.UseFont = true;
            this.labelControlLogSimple.Appearance.Options.UseForeColor = true;
            this.labelControlLogSimple.Location = new System.Drawing.Point(20, 12);
            this.labelControlLogSimple.Name = "labelControlLogSimple";
            this.labelControlLogSimple.Size = new System.Drawing.Size(109, 18);
            this.labelControlLogSimple.TabIndex = 4;
            this.labelControlLogSimple.Text = "labelControl1";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.pictureEditAdvancedAppSettings);
            this.panel5.Controls.Add(this.labelControlSimpleSettingsSubtitle);
            this.panel5.Controls.Add(this.labelControlSimpleSettingsTitle);
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(669, 64);
            this.panel5.TabIndex = 0;
            // 
            // pictureEditAdvancedAppSettings
            // 
            this.pictureEditAdvancedAppSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureEditAdvancedAppSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEditAdvancedAppSettings.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.advanced_view_open;
            this.pictureEditAdvancedAppSettings.Location = new System.Drawing.Point(625, -4);
            this.pictureEditAdvancedAppSettings.Name = "pictureEditAdvancedAppSettings";
            this.pictureEditAdvancedAppSettings.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditAdvancedAppSettings.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditAdvancedAppSettings.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditAdvancedAppSettings.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditAdvancedAppSettings.Size = new System.Drawing.Size(37, 28);
            this.pictureEditAdvancedAppSettings.TabIndex = 3;
            this.pictureEditAdvancedAppSettings.Click += new System.EventHandler(this.pictureEditAdvancedAppSettings_Click);
            // 
            // labelControlSimpleSettingsSubtitle
            // 
            this.labelControlSimpleSettingsSubtitle.Appearance.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.labelControlSimpleSettingsSubtitle.Appearance.Options.UseFont = true;
            this.labelControlSimpleSettingsSubtitle.AppearancePressed.Options.UseTextOptions = true;
            this.labelControlSimpleSettingsSubtitle.AppearancePressed.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.labelControlSimpleSettingsSubtitle.AppearancePressed.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelControlSimpleSettingsSubtitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlSimpleSettingsSubtitle.LineVisible = true;
            this.labelControlSimpleSettingsSubtitle.Location = new System.Drawing.Point(21, 31);
            this.labelControlSimpleSettingsSubtitle.Name = "labelControlSimpleSettingsSubtitle";
            this.labelControlSimpleSettingsSubtitle.Size = new System.Drawing.Size(630, 13);
            this.labelControlSimpleSettingsSubtitle.TabIndex = 1;
            this.labelControlSimpleSettingsSubtitle.Text = "labelControl2";
            // 
            // labelControlSimpleSettingsTitle
            // 
            this.labelControlSimpleSettingsTitle.Appearance.Font = new System.Drawing.Font("Verdana", 13F);
            this.labelControlSimpleSettingsTitle.Appearance.ForeColor = System.Drawing.Color.DodgerBlue;
            this.labelControlSimpleSettingsTitle.Appearance.Options.UseFont = true;
            this.labelControlSimpleSettingsTitle.Appearance.Options.UseForeColor = true;
            this.labelControlSimpleSettingsTitle.Location = new System.Drawing.Point(20, 5);
            this.labelControlSimpleSettingsTitle.Name = "labelControlSimpleSettingsTitle";
            this.labelControlSimpleSettingsTitle.Size = new System.Drawing.Size(114, 20);
            this.labelControlSimpleSettingsTitle.TabIndex = 0;
            this.labelControlSimpleSettingsTitle.Text = "labelControl1";
            // 
            // panelControlHeader
            // 
            this.panelControlHeader.Appearance.BackColor = System.Drawing.Color.LightGray;
            this.panelControlHeader.Appearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this.panelControlHeader.Appearance.Options.UseBackColor = true;
            this.panelControlHeader.Appearance.Options.UseBorderColor = true;
            this.panelControlHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlHeader.Controls.Add(this.labelControlNotifications);
            this.panelControlHeader.Controls.Add(this.labelControlSync);
            this.panelControlHeader.Controls.Add(this.labelControlSettings);
            this.panelControlHeader.Location = new System.Drawing.Point(3, 73);
            this.panelControlHeader.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelControlHeader.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControlHeader.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.panelControlHeader.Name = "panelControlHeader";
            this.panelControlHeader.Size = new System.Drawing.Size(686, 42);
            this.panelControlHeader.TabIndex = 1;
            // 
            // labelControlNotifications
            // 
            this.labelControlNotifications.Appearance.Font = new System.Drawing.Font("Verdana", 11F);
            this.labelControlNotifications.Appearance.Options.UseFont = true;
            this.labelControlNotifications.Location = new System.Drawing.Point(532, 8);
            this.labelControlNotifications.Name = "labelControlNotifications";
            this.labelControlNotifications.Size = new System.Drawing.Size(98, 18);
            this.labelControlNotifications.TabIndex = 2;
            this.labelControlNotifications.Text = "labelControl2";
            // 
            // labelControlSync
            // 
            this.labelControlSync.Appearance.Font = new System.Drawing.Font("Verdana", 11F);
            this.labelControlSync.Appearance.Options.UseFont = true;
            this.labelControlSync.Location = new System.Drawing.Point(366, 9);
            this.labelControlSync.Name = "labelControlSync";
            this.labelControlSync.Size = new System.Drawing.Size(98, 18);
            this.labelControlSync.TabIndex = 1;
            this.labelControlSync.Text = "labelControl1";
            // 
            // labelControlSettings
            // 
            this.labelControlSettings.Appearance.Font = new System.Drawing.Font("Verdana", 11F);
            this.labelControlSettings.Appearance.Options.UseFont = true;
            this.labelControlSettings.Location = new System.Drawing.Point(198, 8);
            this.labelControlSettings.Name = "labelControlSettings";
            this.labelControlSettings.Size = new System.Drawing.Size(98, 18);
            this.labelControlSettings.TabIndex = 0;
            this.labelControlSettings.Text = "labelControl1";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.panelControl1.Controls.Add(this.labelControlTaxEntry);
            this.panelControl1.Controls.Add(this.pictureEditTaxEntry);
            this.panelControl1.Controls.Add(this.simpleButtonTaxEntry);
            this.panelControl1.Controls.Add(this.comboBoxTaxSync);
            this.panelControl1.Controls.Add(this.labelControlTaxNotifications);
            this.panelControl1.Controls.Add(this.labelControlTaxSimple);
            this.panelControl1.Location = new System.Drawing.Point(3, 115);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(686, 45);
            this.panelControl1.TabIndex = 5;
            // 
            // labelControlTaxEntry
            // 
            this.labelControlTaxEntry.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.labelControlTaxEntry.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelControlTaxEntry.Appearance.Options.UseFont = true;
            this.labelControlTaxEntry.Appearance.Options.UseForeColor = true;
            this.labelControlTaxEntry.Location = new System.Drawing.Point(243, 11);
            this.labelControlTaxEntry.Name = "labelControlTaxEntry";
            this.labelControlTaxEntry.Size = new System.Drawing.Size(6, 19);
            this.labelControlTaxEntry.TabIndex = 26;
            this.labelControlTaxEntry.Text = "-";
            this.labelControlTaxEntry.Visible = false;
            // 
            // pictureEditTaxEntry
            // 
            this.pictureEditTaxEntry.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.check_light;
            this.pictureEditTaxEntry.Location = new System.Drawing.Point(237, 9);
            this.pictureEditTaxEntry.Name = "pictureEditTaxEntry";
            this.pictureEditTaxEntry.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditTaxEntry.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditTaxEntry.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditTaxEntry.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditTaxEntry.Size = new System.Drawing.Size(20, 23);
            this.pictureEditTaxEntry.TabIndex = 25;
            // 
            // simpleButtonTaxEntry
            // 
            this.simpleButtonTaxEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonTaxEntry.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.simpleButtonTaxEntry.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.simpleButtonTaxEntry.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.simpleButtonTaxEntry.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButtonTaxEntry.Appearance.ForeColor = System.Drawing.Color.White;
            this.simpleButtonTaxEntry.Appearance.Options.UseBackColor = true;
            this.simpleButtonTaxEntry.Appearance.Options.UseBorderColor = true;
            this.simpleButtonTaxEntry.Appearance.Options.UseFont = true;
            this.simpleButtonTaxEntry.Appearance.Options.UseForeColor = true;
            this.simpleButtonTaxEntry.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButtonTaxEntry.Location = new System.Drawing.Point(197, 6);
            this.simpleButtonTaxEntry.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.simpleButtonTaxEntry.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButtonTaxEntry.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.simpleButtonTaxEntry.Name = "simpleButtonTaxEntry";
            this.simpleButtonTaxEntry.Size = new System.Drawing.Size(95, 30);
            this.simpleButtonTaxEntry.TabIndex = 27;
            this.simpleButtonTaxEntry.Click += new System.EventHandler(this.simpleButtonTaxEntry_Click);
            // 
            // comboBoxTaxSync
            // 
            this.comboBoxTaxSync.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTaxSync.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.comboBoxTaxSync.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.comboBoxTaxSync.FormattingEnabled = true;
            this.comboBoxTaxSync.Location = new System.Drawing.Point(356, 8);
            this.comboBoxTaxSync.Name = "comboBoxTaxSync";
            this.comboBoxTaxSync.Size = new System.Drawing.Size(121, 24);
            this.comboBoxTaxSync.TabIndex = 8;
            this.comboBoxTaxSync.Tag = "CbNull";
            this.comboBoxTaxSync.SelectedIndexChanged += new System.EventHandler(this.comboBoxTaxSync_SelectedIndexChanged);
            // 
            // labelControlTaxNotifications
            // 
            this.labelControlTaxNotifications.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlTaxNotifications.Appearance.Font = new System.Drawing.Font("Verdana", 12F);
            this.labelControlTaxNotifications.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.labelControlTaxNotifications.Appearance.Options.UseFont = true;
            this.labelControlTaxNotifications.Appearance.Options.UseForeColor = true;
            this.labelControlTaxNotifications.Appearance.Options.UseTextOptions = true;
            this.labelControlTaxNotifications.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControlTaxNotifications.Location = new System.Drawing.Point(530, 12);
            this.labelControlTaxNotifications.Name = "labelControlTaxNotifications";
            this.labelControlTaxNotifications.Size = new System.Drawing.Size(109, 18);
            this.labelControlTaxNotifications.TabIndex = 7;
            this.labelControlTaxNotifications.Text = "labelControl1";
            // 
            // labelControlTaxSimple
            // 
            this.labelControlTaxSimple.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControlTaxSimple.Appearance.Font = new System.Drawing.Font("Verdana", 12F);
            this.labelControlTaxSimple.Appearance.ForeColor = System.Drawing.Color.DimGray;
            this.labelControlTaxSimple.Appearance.Options.UseFont = true;
            this.labelControlTaxSimple.Appearance.Options.UseForeColor = true;
            this.labelControlTaxSimple.Location = new System.Drawing.Point(20, 12);
            this.labelControlTaxSimple.Name = "labelControlTaxSimple";
            this.labelControlTaxSimple.Size = new System.Drawing.Size(109, 18);
            this.labelControlTaxSimple.TabIndex = 4;
            this.labelControlTaxSimple.Text = "labelControl1";
            // 
            // bodyLayout
            // 
            this.bodyLayout.AutoSize = true;
            this.bodyLayout.ColumnCount = 1;
            this.bodyLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyLayout.Controls.Add(this.pnlHeader, 0, 0);
            this.bodyLayout.Controls.Add(this.pnlFooter, 0, 2);
            this.bodyLayout.Controls.Add(this.pnlMain, 0, 1);
            this.bodyLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyLayout.Location = new System.Drawing.Point(0, 0);
            this.bodyLayout.Name = "bodyLayout";
            this.bodyLayout.RowCount = 4;
            this.bodyLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.bodyLayout.Size = new System.Drawing.Size(692, 386);
            this.bodyLayout.TabIndex = 24;
            // 
            // pnlFooter
            // 
            this.pnlFooter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlFooter.Controls.Add(this.tableLayoutPanelFooter);
            this.pnlFooter.Controls.Add(this.tableLayoutPanelSimpleAppsFooter);
            this.pnlFooter.Location = new System.Drawing.Point(20, 340);
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(20, 10, 20, 20);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(652, 40);
            this.pnlFooter.TabIndex = 0;
            // 
            // tableLayoutPanelFooter
            // 
            this.tableLayoutPanelFooter.AutoSize = true;
            this.tableLayoutPanelFooter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelFooter.ColumnCount = 5;
            this.tableLayoutPanelFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tableLayoutPanelFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanelFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanelFooter.Controls.Add(this.btnSettingsSave, 3, 0);
            this.tableLayoutPanelFooter.Controls.Add(this.btnSettingsCancel, 4, 0);
            this.tableLayoutPanelFooter.Controls.Add(this.btnLocate, 0, 0);
            this.tableLayoutPanelFooter.Controls.Add(this.btnTest, 1, 0);
            this.tableLayoutPanelFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelFooter.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelFooter.Name = "tableLayoutPanelFooter";
            this.tableLayoutPanelFooter.RowCount = 1;
            this.tableLayoutPanelFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelFooter.Size = new System.Drawing.Size(652, 40);
            this.tableLayoutPanelFooter.TabIndex = 24;
            // 
            // btnLocate
            // 
            this.btnLocate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLocate.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnLocate.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnLocate.Appearance.BorderColor = System.Drawing.Color.LightCyan;
            this.btnLocate.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnLocate.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnLocate.Appearance.Options.UseBackColor = true;
            this.btnLocate.Appearance.Options.UseBorderColor = true;
            this.btnLocate.Appearance.Options.UseFont = true;
            this.btnLocate.Appearance.Options.UseForeColor = true;
            this.btnLocate.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnLocate.Location = new System.Drawing.Point(3, 3);
            this.btnLocate.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnLocate.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnLocate.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnLocate.Name = "btnLocate";
            this.btnLocate.Size = new System.Drawing.Size(150, 34);
            this.btnLocate.TabIndex = 7;
            this.btnLocate.Text = "Εντοπισμός Ρυθμίσεων";
            this.btnLocate.Click += new System.EventHandler(this.btnLocate_Click);
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTest.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnTest.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnTest.Appearance.BorderColor = System.Drawing.Color.LightCyan;
            this.btnTest.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnTest.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnTest.Appearance.Options.UseBackColor = true;
            this.btnTest.Appearance.Options.UseBorderColor = true;
            this.btnTest.Appearance.Options.UseFont = true;
            this.btnTest.Appearance.Options.UseForeColor = true;
            this.btnTest.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnTest.Location = new System.Drawing.Point(173, 3);
            this.btnTest.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnTest.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnTest.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(150, 34);
            this.btnTest.TabIndex = 8;
            this.btnTest.Text = "Έλεγχος Συνδέσεων";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // tableLayoutPanelSimpleAppsFooter
            // 
            this.tableLayoutPanelSimpleAppsFooter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelSimpleAppsFooter.ColumnCount = 3;
            this.tableLayoutPanelSimpleAppsFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66F));
            this.tableLayoutPanelSimpleAppsFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanelSimpleAppsFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tableLayoutPanelSimpleAppsFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelSimpleAppsFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelSimpleAppsFooter.Controls.Add(this.simpleButtonAppSettingsSave, 1, 0);
            this.tableLayoutPanelSimpleAppsFooter.Controls.Add(this.simpleButtonAppSettingsCancel, 2, 0);
            this.tableLayoutPanelSimpleAppsFooter.Controls.Add(this.checkBoxGeneralNotifications, 0, 0);
            this.tableLayoutPanelSimpleAppsFooter.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelSimpleAppsFooter.Name = "tableLayoutPanelSimpleAppsFooter";
            this.tableLayoutPanelSimpleAppsFooter.RowCount = 1;
            this.tableLayoutPanelSimpleAppsFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSimpleAppsFooter.Size = new System.Drawing.Size(652, 40);
            this.tableLayoutPanelSimpleAppsFooter.TabIndex = 25;
            // 
            // simpleButtonAppSettingsSave
            // 
            this.simpleButtonAppSettingsSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonAppSettingsSave.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.simpleButtonAppSettingsSave.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.simpleButtonAppSettingsSave.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.simpleButtonAppSettingsSave.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButtonAppSettingsSave.Appearance.ForeColor = System.Drawing.Color.White;
            this.simpleButtonAppSettingsSave.Appearance.Options.UseBackColor = true;
            this.simpleButtonAppSettingsSave.Appearance.Options.UseBorderColor = true;
            this.simpleButtonAppSettingsSave.Appearance.Options.UseFont = true;
            this.simpleButtonAppSettingsSave.Appearance.Options.UseForeColor = true;
            this.simpleButtonAppSettingsSave.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButtonAppSettingsSave.Location = new System.Drawing.Point(433, 3);
            this.simpleButtonAppSettingsSave.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.simpleButtonAppSettingsSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButtonAppSettingsSave.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.simpleButtonAppSettingsSave.Name = "simpleButtonAppSettingsSave";
            this.simpleButtonAppSettingsSave.Size = new System.Drawing.Size(97, 34);
            this.simpleButtonAppSettingsSave.TabIndex = 22;
            this.simpleButtonAppSettingsSave.Text = "Αποθήκευση";
            this.simpleButtonAppSettingsSave.Click += new System.EventHandler(this.btnSettingsSave_Click);
            // 
            // simpleButtonAppSettingsCancel
            // 
            this.simpleButtonAppSettingsCancel.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.simpleButtonAppSettingsCancel.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.simpleButtonAppSettingsCancel.Appearance.BorderColor = System.Drawing.Color.White;
            this.simpleButtonAppSettingsCancel.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButtonAppSettingsCancel.Appearance.ForeColor = System.Drawing.Color.White;
            this.simpleButtonAppSettingsCancel.Appearance.Options.UseBackColor = true;
            this.simpleButtonAppSettingsCancel.Appearance.Options.UseBorderColor = true;
            this.simpleButtonAppSettingsCancel.Appearance.Options.UseFont = true;
            this.simpleButtonAppSettingsCancel.Appearance.Options.UseForeColor = true;
            this.simpleButtonAppSettingsCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButtonAppSettingsCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleButtonAppSettingsCancel.Location = new System.Drawing.Point(550, 3);
            this.simpleButtonAppSettingsCancel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.simpleButtonAppSettingsCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButtonAppSettingsCancel.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.simpleButtonAppSettingsCancel.Name = "simpleButtonAppSettingsCancel";
            this.simpleButtonAppSettingsCancel.Size = new System.Drawing.Size(99, 34);
            this.simpleButtonAppSettingsCancel.TabIndex = 23;
            this.simpleButtonAppSettingsCancel.Text = "Ακύρωση";
            this.simpleButtonAppSettingsCancel.Click += new System.EventHandler(this.btnSettingsCancel_Click);
            // 
            // checkBoxGeneralNotifications
            // 
            this.checkBoxGeneralNotifications.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBoxGeneralNotifications.AutoSize = true;
            this.checkBoxGeneralNotifications.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.checkBoxGeneralNotifications.Location = new System.Drawing.Point(3, 13);
            this.checkBoxGeneralNotifications.Name = "checkBoxGeneralNotifications";
            this.checkBoxGeneralNotifications.Size = new System.Drawing.Size(15, 14);
            this.checkBoxGeneralNotifications.TabIndex = 24;
            this.checkBoxGeneralNotifications.Tag = "CbNull";
            this.checkBoxGeneralNotifications.UseVisualStyleBackColor = true;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlHrmCheck);
            this.pnlMain.Controls.Add(this.pnlLogCheck);
            this.pnlMain.Controls.Add(this.pnlTaxCheck);
            this.pnlMain.Controls.Add(this.tableLayoutPanelSystemSettings);
            this.pnlMain.Controls.Add(this.tableLayoutPanelAdvancedAppSettings);
            this.pnlMain.Controls.Add(this.tableLayoutPanelSimpleAppSettings);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(20, 70);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(20, 10, 20, 10);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(652, 250);
            this.pnlMain.TabIndex = 25;
            // 
            // pnlHrmCheck
            // 
            this.pnlHrmCheck.Controls.Add(this.pbHrmYes);
            this.pnlHrmCheck.Controls.Add(this.pbHrmNo);
            this.pnlHrmCheck.Location = new System.Drawing.Point(595, 30);
            this.pnlHrmCheck.Name = "pnlHrmCheck";
            this.pnlHrmCheck.Size = new System.Drawing.Size(44, 45);
            this.pnlHrmCheck.TabIndex = 29;
            this.pnlHrmCheck.Visible = false;
            // 
            // pbHrmYes
            // 
            this.pbHrmYes.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbHrmYes.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbHrmYes.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbHrmYes.Location = new System.Drawing.Point(0, 0);
            this.pbHrmYes.Name = "pbHrmYes";
            this.pbHrmYes.Size = new System.Drawing.Size(44, 23);
            this.pbHrmYes.TabIndex = 5;
            this.pbHrmYes.TabStop = false;
            this.pbHrmYes.Click += new System.EventHandler(this.pbHrmYes_Click);
            // 
            // pbHrmNo
            // 
            this.pbHrmNo.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbHrmNo.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbHrmNo.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbHrmNo.Location = new System.Drawing.Point(0, 22);
            this.pbHrmNo.Name = "pbHrmNo";
            this.pbHrmNo.Size = new System.Drawing.Size(44, 22);
            this.pbHrmNo.TabIndex = 6;
            this.pbHrmNo.TabStop = false;
            this.pbHrmNo.Click += new System.EventHandler(this.pbHrmNo_Click);
            // 
            // pnlLogCheck
            // 
            this.pnlLogCheck.Controls.Add(this.pbLogYes);
            this.pnlLogCheck.Controls.Add(this.pbLogNo);
            this.pnlLogCheck.Location = new System.Drawing.Point(378, 30);
            this.pnlLogCheck.Name = "pnlLogCheck";
            this.pnlLogCheck.Size = new System.Drawing.Size(44, 45);
            this.pnlLogCheck.TabIndex = 4;
            this.pnlLogCheck.Visible = false;
            // 
            // pbLogYes
            // 
            this.pbLogYes.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbLogYes.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbLogYes.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbLogYes.Location = new System.Drawing.Point(0, 0);
            this.pbLogYes.Name = "pbLogYes";
            this.pbLogYes.Size = new System.Drawing.Size(44, 23);
            this.pbLogYes.TabIndex = 5;
            this.pbLogYes.TabStop = false;
            this.pbLogYes.Click += new System.EventHandler(this.pbLogYes_Click);
            // 
            // pbLogNo
            // 
            this.pbLogNo.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbLogNo.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbLogNo.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbLogNo.Location = new System.Drawing.Point(0, 23);
            this.pbLogNo.Name = "pbLogNo";
            this.pbLogNo.Size = new System.Drawing.Size(44, 22);
            this.pbLogNo.TabIndex = 6;
            this.pbLogNo.TabStop = false;
            this.pbLogNo.Click += new System.EventHandler(this.pbLogNo_Click);
            // 
            // pnlTaxCheck
            // 
            this.pnlTaxCheck.Controls.Add(this.pbTaxNo);
            this.pnlTaxCheck.Controls.Add(this.pbTaxYes);
            this.pnlTaxCheck.Location = new System.Drawing.Point(163, 30);
            this.pnlTaxCheck.Name = "pnlTaxCheck";
            this.pnlTaxCheck.Size = new System.Drawing.Size(44, 45);
            this.pnlTaxCheck.TabIndex = 3;
            this.pnlTaxCheck.Visible = false;
            // 
            // pbTaxNo
            // 
            this.pbTaxNo.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbTaxNo.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbTaxNo.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenNo;
            this.pbTaxNo.Location = new System.Drawing.Point(0, 23);
            this.pbTaxNo.Name = "pbTaxNo";
            this.pbTaxNo.Size = new System.Drawing.Size(44, 22);
            this.pbTaxNo.TabIndex = 5;
            this.pbTaxNo.TabStop = false;
            this.pbTaxNo.Click += new System.EventHandler(this.pbTaxNo_Click);
            // 
            // pbTaxYes
            // 
            this.pbTaxYes.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbTaxYes.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbTaxYes.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbTaxYes.Location = new System.Drawing.Point(0, 0);
            this.pbTaxYes.Name = "pbTaxYes";
            this.pbTaxYes.Size = new System.Drawing.Size(44, 23);
            this.pbTaxYes.TabIndex = 4;
            this.pbTaxYes.TabStop = false;
            this.pbTaxYes.Click += new System.EventHandler(this.pbTaxYes_Click);
            // 
            // tableLayoutPanelSystemSettings
            // 
            this.tableLayoutPanelSystemSettings.ColumnCount = 1;
            this.tableLayoutPanelSystemSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSystemSettings.Controls.Add(this.panel4, 0, 6);
            this.tableLayoutPanelSystemSettings.Controls.Add(this.lblPriorityInit, 0, 2);
            this.tableLayoutPanelSystemSettings.Controls.Add(this.panel2, 0, 3);
            this.tableLayoutPanelSystemSettings.Controls.Add(this.tableLayoutPanel4, 0, 8);
            this.tableLayoutPanelSystemSettings.Controls.Add(this.panel3, 0, 7);
            this.tableLayoutPanelSystemSettings.Controls.Add(this.lblPriority, 0, 5);
            this.tableLayoutPanelSystemSettings.Controls.Add(this.chkAutoRun, 0, 1);
            this.tableLayoutPanelSystemSettings.Controls.Add(this.chkIgnoreInitSync, 0, 4);
            this.tableLayoutPanelSystemSettings.Controls.Add(this.lblStartWithWindows, 0, 0);
            this.tableLayoutPanelSystemSettings.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelSystemSettings.Name = "tableLayoutPanelSystemSettings";
            this.tableLayoutPanelSystemSettings.RowCount = 9;
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanelSystemSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanelSystemSettings.Size = new System.Drawing.Size(652, 250);
            this.tableLayoutPanelSystemSettings.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rdbAdvanced);
            this.panel4.Controls.Add(this.rdbIdle);
            this.panel4.Controls.Add(this.rdbScheduler);
            this.panel4.Controls.Add(this.rdbRealTime);
            this.panel4.Location = new System.Drawing.Point(3, 165);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(646, 19);
            this.panel4.TabIndex = 10;
            // 
            // rdbAdvanced
            // 
            this.rdbAdvanced.AutoSize = true;
            this.rdbAdvanced.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.rdbAdvanced.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.rdbAdvanced.Location = new System.Drawing.Point(420, 3);
            this.rdbAdvanced.Name = "rdbAdvanced";
            this.rdbAdvanced.Size = new System.Drawing.Size(148, 18);
            this.rdbAdvanced.TabIndex = 2;
            this.rdbAdvanced.TabStop = true;
            this.rdbAdvanced.Text = "Για προχωρημένους";
            this.rdbAdvanced.UseVisualStyleBackColor = true;
            this.rdbAdvanced.CheckedChanged += new System.EventHandler(this.rdbAdvanced_CheckedChanged);
            // 
            // rdbIdle
            // 
            this.rdbIdle.AutoSize = true;
            this.rdbIdle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.rdbIdle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.rdbIdle.Location = new System.Drawing.Point(420, 3);
            this.rdbIdle.Name = "rdbIdle";
            this.rdbIdle.Size = new System.Drawing.Size(82, 18);
            this.rdbIdle.TabIndex = 3;
            this.rdbIdle.TabStop = true;
            this.rdbIdle.Text = "Ανενεργό";
            this.rdbIdle.UseVisualStyleBackColor = true;
            this.rdbIdle.CheckedChanged += new System.EventHandler(this.rdbIdle_CheckedChanged);
            // 
            // rdbScheduler
            // 
            this.rdbScheduler.AutoSize = true;
            this.rdbScheduler.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.rdbScheduler.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.rdbScheduler.Location = new System.Drawing.Point(198, 3);
            this.rdbScheduler.Name = "rdbScheduler";
            this.rdbScheduler.Size = new System.Drawing.Size(188, 18);
            this.rdbScheduler.TabIndex = 1;
            this.rdbScheduler.TabStop = true;
            this.rdbScheduler.Text = "Με χρονοπρογραμματισμό";
            this.rdbScheduler.UseVisualStyleBackColor = true;
            this.rdbScheduler.CheckedChanged += new System.EventHandler(this.rdbScheduler_CheckedChanged);
            // 
            // rdbRealTime
            // 
            this.rdbRealTime.AutoSize = true;
            this.rdbRealTime.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.rdbRealTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.rdbRealTime.Location = new System.Drawing.Point(7, 3);
            this.rdbRealTime.Name = "rdbRealTime";
            this.rdbRealTime.Size = new System.Drawing.Size(158, 18);
            this.rdbRealTime.TabIndex = 0;
            this.rdbRealTime.TabStop = true;
            this.rdbRealTime.Text = "Σε πραγματικό χρόνο";
            this.rdbRealTime.UseVisualStyleBackColor = true;
            this.rdbRealTime.CheckedChanged += new System.EventHandler(this.rdbRealTime_CheckedChanged);
            // 
            // lblPriorityInit
            // 
            this.lblPriorityInit.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblPriorityInit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblPriorityInit.Location = new System.Drawing.Point(3, 50);
            this.lblPriorityInit.Name = "lblPriorityInit";
            this.lblPriorityInit.Size = new System.Drawing.Size(646, 25);
            this.lblPriorityInit.TabIndex = 5;
            this.lblPriorityInit.Text = "Αρχικός Συγχρονισμός Δεδομένων";
            this.lblPriorityInit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmbFromInit);
            this.panel2.Controls.Add(this.chkInitSync);
            this.panel2.Location = new System.Drawing.Point(3, 78);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(646, 25);
            this.panel2.TabIndex = 13;
            // 
            // cmbFromInit
            // 
            this.cmbFromInit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFromInit.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.cmbFromInit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.cmbFromInit.FormattingEnabled = true;
            this.cmbFromInit.Items.AddRange(new object[] {
            "00:00", "01:00", "02:00", "03:00", "04:00", "05:00", "06:00", "07:00",
            "08:00", "09:00", "10:00", "11:00", "12:00", "13:00", "14:00", "15:00",
            "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00", "23:00"});
            this.cmbFromInit.Location = new System.Drawing.Point(356, 0);
            this.cmbFromInit.Name = "cmbFromInit";
            this.cmbFromInit.Size = new System.Drawing.Size(90, 24);
            this.cmbFromInit.TabIndex = 13;
            // 
            // chkInitSync
            // 
            this.chkInitSync.AutoSize = true;
            this.chkInitSync.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.chkInitSync.Location = new System.Drawing.Point(7, 3);
            this.chkInitSync.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkInitSync.Name = "chkInitSync";
            this.chkInitSync.Size = new System.Drawing.Size(346, 18);
            this.chkInitSync.TabIndex = 12;
            this.chkInitSync.Text = "Θα τεθεί αυτόματα σε χρονοπρογραμματισμό  στις:";
            this.chkInitSync.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 6;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel4.Controls.Add(this.cmbPriority2, 5, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblFrom, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblTo, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblPriority2, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.cmbTo, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.cmbFrom, 1, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 227);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(639, 20);
            this.tableLayoutPanel4.TabIndex = 8;
            // 
            // cmbPriority2
            // 
            this.cmbPriority2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbPriority2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPriority2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.cmbPriority2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.cmbPriority2.FormattingEnabled = true;
            this.cmbPriority2.Items.AddRange(new object[] {
            "Above Normal",
            "Normal",
            "Below Normal",
            "Idle"});
            this.cmbPriority2.Location = new System.Drawing.Point(446, 11);
            this.cmbPriority2.Margin = new System.Windows.Forms.Padding(3, 11, 3, 3);
            this.cmbPriority2.Name = "cmbPriority2";
            this.cmbPriority2.Size = new System.Drawing.Size(190, 24);
            this.cmbPriority2.TabIndex = 9;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFrom.Font = new System.Drawing.Font("Verdana", 9F);
            this.lblFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblFrom.Location = new System.Drawing.Point(3, 0);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(57, 20);
            this.lblFrom.TabIndex = 6;
            this.lblFrom.Text = "από:";
            this.lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTo.Font = new System.Drawing.Font("Verdana", 9F);
            this.lblTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblTo.Location = new System.Drawing.Point(161, 0);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(57, 20);
            this.lblTo.TabIndex = 7;
            this.lblTo.Text = "έως:";
            this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPriority2
            // 
            this.lblPriority2.AutoSize = true;
            this.lblPriority2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPriority2.Font = new System.Drawing.Font("Verdana", 9F);
            this.lblPriority2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblPriority2.Location = new System.Drawing.Point(319, 0);
            this.lblPriority2.Name = "lblPriority2";
            this.lblPriority2.Size = new System.Drawing.Size(121, 20);
            this.lblPriority2.TabIndex = 8;
            this.lblPriority2.Text = "προτεραιότητα:";
            this.lblPriority2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbTo
            // 
            this.cmbTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTo.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cmbTo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.cmbTo.FormattingEnabled = true;
            this.cmbTo.Items.AddRange(new object[] {
            "00:00", "01:00", "02:00", "03:00", "04:00", "05:00", "06:00", "07:00",
            "08:00", "09:00", "10:00", "11:00", "12:00", "13:00", "14:00", "15:00",
            "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00", "23:00"});
            this.cmbTo.Location = new System.Drawing.Point(224, 11);
            this.cmbTo.Margin = new System.Windows.Forms.Padding(3, 11, 3, 3);
            this.cmbTo.Name = "cmbTo";
            this.cmbTo.Size = new System.Drawing.Size(89, 24);
            this.cmbTo.TabIndex = 10;
            // 
            // cmbFrom
            // 
            this.cmbFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrom.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cmbFrom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.cmbFrom.FormattingEnabled = true;
            this.cmbFrom.Items.AddRange(new object[] {
            "00:00", "01:00", "02:00", "03:00", "04:00", "05:00", "06:00", "07:00",
            "08:00", "09:00", "10:00", "11:00", "12:00", "13:00", "14:00", "15:00",
            "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00", "23:00"});
            this.cmbFrom.Location = new System.Drawing.Point(66, 11);
            this.cmbFrom.Margin = new System.Windows.Forms.Padding(3, 11, 3, 3);
            this.cmbFrom.Name = "cmbFrom";
            this.cmbFrom.Size = new System.Drawing.Size(89, 24);
            this.cmbFrom.TabIndex = 11;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmbHours);
            this.panel3.Controls.Add(this.lblPriorityDescr2nd);
            this.panel3.Controls.Add(this.cmbFrom2);
            this.panel3.Controls.Add(this.lblPriorityDescr);
            this.panel3.Controls.Add(this.lblDefaultPriority);
            this.panel3.Controls.Add(this.cmbPriority);
            this.panel3.Location = new System.Drawing.Point(3, 190);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(646, 28);
            this.panel3.TabIndex = 9;
            // 
            // cmbHours
            // 
            this.cmbHours.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHours.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.cmbHours.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.cmbHours.FormattingEnabled = true;
            this.cmbHours.Items.AddRange(new object[] {
            "00:00", "01:00", "02:00", "03:00", "04:00", "05:00", "06:00", "07:00",
            "08:00", "09:00", "10:00", "11:00", "12:00", "13:00", "14:00", "15:00",
            "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00", "23:00"});
            this.cmbHours.Location = new System.Drawing.Point(425, 3);
            this.cmbHours.Name = "cmbHours";
            this.cmbHours.Size = new System.Drawing.Size(74, 24);
            this.cmbHours.TabIndex = 13;
            // 
            // lblPriorityDescr2nd
            // 
            this.lblPriorityDescr2nd.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblPriorityDescr2nd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblPriorityDescr2nd.Location = new System.Drawing.Point(502, 7);
            this.lblPriorityDescr2nd.Name = "lblPriorityDescr2nd";
            this.lblPriorityDescr2nd.Size = new System.Drawing.Size(57, 14);
            this.lblPriorityDescr2nd.TabIndex = 12;
            this.lblPriorityDescr2nd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbFrom2
            // 
            this.cmbFrom2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrom2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.cmbFrom2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.cmbFrom2.FormattingEnabled = true;
            this.cmbFrom2.Items.AddRange(new object[] {
            "00:00", "01:00", "02:00", "03:00", "04:00", "05:00", "06:00", "07:00",
            "08:00", "09:00", "10:00", "11:00", "12:00", "13:00", "14:00", "15:00",
            "16:00", "17:00", "18:00", "19:00", "20:00", "21:00", "22:00", "23:00"});
            this.cmbFrom2.Location = new System.Drawing.Point(560, 3);
            this.cmbFrom2.Name = "cmbFrom2";
            this.cmbFrom2.Size = new System.Drawing.Size(70, 24);
            this.cmbFrom2.TabIndex = 11;
            // 
            // lblPriorityDescr
            // 
            this.lblPriorityDescr.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblPriorityDescr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblPriorityDescr.Location = new System.Drawing.Point(10, 8);
            this.lblPriorityDescr.Name = "lblPriorityDescr";
            this.lblPriorityDescr.Size = new System.Drawing.Size(411, 14);
            this.lblPriorityDescr.TabIndex = 10;
            this.lblPriorityDescr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDefaultPriority
            // 
            this.lblDefaultPriority.AutoSize = true;
            this.lblDefaultPriority.Font = new System.Drawing.Font("Verdana", 9F);
            this.lblDefaultPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblDefaultPriority.Location = new System.Drawing.Point(6, 8);
            this.lblDefaultPriority.Name = "lblDefaultPriority";
            this.lblDefaultPriority.Size = new System.Drawing.Size(215, 14);
            this.lblDefaultPriority.TabIndex = 9;
            this.lblDefaultPriority.Text = "Προκαθορισμένη προτεραιότητα:";
            this.lblDefaultPriority.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbPriority
            // 
            this.cmbPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPriority.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.cmbPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.cmbPriority.FormattingEnabled = true;
            this.cmbPriority.Items.AddRange(new object[] {
            "Above Normal",
            "Normal",
            "Below Normal",
            "Idle"});
            this.cmbPriority.Location = new System.Drawing.Point(229, 4);
            this.cmbPriority.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.cmbPriority.Name = "cmbPriority";
            this.cmbPriority.Size = new System.Drawing.Size(159, 24);
            this.cmbPriority.TabIndex = 7;
            // 
            // lblPriority
            // 
            this.lblPriority.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblPriority.Location = new System.Drawing.Point(3, 137);
            this.lblPriority.Name = "lblPriority";
            this.lblPriority.Size = new System.Drawing.Size(646, 22);
            this.lblPriority.TabIndex = 12;
            this.lblPriority.Text = "Προτεραιότητα Εκτέλεσης Εφαρμογής";
            this.lblPriority.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAutoRun
            // 
            this.chkAutoRun.AutoSize = true;
            this.chkAutoRun.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkAutoRun.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkAutoRun.Location = new System.Drawing.Point(10, 28);
            this.chkAutoRun.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkAutoRun.Name = "chkAutoRun";
            this.chkAutoRun.Size = new System.Drawing.Size(47, 19);
            this.chkAutoRun.TabIndex = 4;
            this.chkAutoRun.Text = "Ναι";
            this.chkAutoRun.UseVisualStyleBackColor = true;
            // 
            // chkIgnoreInitSync
            // 
            this.chkIgnoreInitSync.AutoSize = true;
            this.chkIgnoreInitSync.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkIgnoreInitSync.Location = new System.Drawing.Point(10, 110);
            this.chkIgnoreInitSync.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkIgnoreInitSync.Name = "chkIgnoreInitSync";
            this.chkIgnoreInitSync.Size = new System.Drawing.Size(551, 20);
            this.chkIgnoreInitSync.TabIndex = 5;
            this.chkIgnoreInitSync.Text = "Εκτέλεση το συντομότερο δυνατό εάν ο παραπάνω χρόνος συγχρονισμού χαθεί";
            this.chkIgnoreInitSync.UseVisualStyleBackColor = true;
            // 
            // lblStartWithWindows
            // 
            this.lblStartWithWindows.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblStartWithWindows.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.lblStartWithWindows.Location = new System.Drawing.Point(3, 0);
            this.lblStartWithWindows.Name = "lblStartWithWindows";
            this.lblStartWithWindows.Size = new System.Drawing.Size(646, 22);
            this.lblStartWithWindows.TabIndex = 2;
            this.lblStartWithWindows.Text = "Έναρξη με τα Windows";
            this.lblStartWithWindows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanelAdvancedAppSettings
            // 
            this.tableLayoutPanelAdvancedAppSettings.AutoSize = true;
            this.tableLayoutPanelAdvancedAppSettings.ColumnCount = 3;
            this.tableLayoutPanelAdvancedAppSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelAdvancedAppSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanelAdvancedAppSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblHrmMsg1, 2, 10);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtHrmPassword1, 2, 9);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblHrmPassword1, 2, 8);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtHrmUsername1, 2, 7);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblHrmUsername1, 2, 6);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtHrmDb1, 2, 5);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblHrmDb1, 2, 4);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtHrmHost1, 2, 3);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblHrmHost1, 2, 2);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.pnlHeaderMisthodosia, 2, 1);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblLogHost, 1, 2);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.pnlHeaderLogistiki, 1, 1);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblTaxtHost, 0, 2);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtTaxHost, 0, 3);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.pnlHeaderTaxSystem, 0, 1);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblTaxPassword, 0, 8);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblTaxUsername, 0, 6);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtTaxUsername, 0, 7);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtTaxDb, 0, 5);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblTaxDb, 0, 4);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtTaxPassword, 0, 9);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtLogUsername, 1, 7);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtLogPassword, 1, 9);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblLogPassword, 1, 8);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblLogUsername, 1, 6);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblLogDb, 1, 4);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtLogHost, 1, 3);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.txtLogDb, 1, 5);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblLogMsg, 1, 10);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.lblTaxMsg, 0, 10);
            this.tableLayoutPanelAdvancedAppSettings.Controls.Add(this.pictureEditSimpleAppSettings, 2, 0);
            this.tableLayoutPanelAdvancedAppSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelAdvancedAppSettings.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelAdvancedAppSettings.Name = "tableLayoutPanelAdvancedAppSettings";
            this.tableLayoutPanelAdvancedAppSettings.RowCount = 11;
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.73469F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.26531F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.73469F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.26531F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.73469F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.26531F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.73469F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.26531F));
            this.tableLayoutPanelAdvancedAppSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanelAdvancedAppSettings.Size = new System.Drawing.Size(652, 250);
            this.tableLayoutPanelAdvancedAppSettings.TabIndex = 0;
            // 
            // lblHrmMsg1
            // 
            this.lblHrmMsg1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblHrmMsg1.Location = new System.Drawing.Point(437, 221);
            this.lblHrmMsg1.Name = "lblHrmMsg1";
            this.lblHrmMsg1.Size = new System.Drawing.Size(0, 13);
            this.lblHrmMsg1.TabIndex = 39;
            // 
            // txtHrmPassword1
            // 
            this.txtHrmPassword1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtHrmPassword1.Location = new System.Drawing.Point(437, 197);
            this.txtHrmPassword1.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtHrmPassword1.Name = "txtHrmPassword1";
            this.txtHrmPassword1.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtHrmPassword1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHrmPassword1.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtHrmPassword1.Properties.Appearance.Options.UseBorderColor = true;
            this.txtHrmPassword1.Properties.Appearance.Options.UseFont = true;
            this.txtHrmPassword1.Properties.Appearance.Options.UseForeColor = true;
            this.txtHrmPassword1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHrmPassword1.Properties.PasswordChar = '*';
            this.txtHrmPassword1.Size = new System.Drawing.Size(205, 24);
            this.txtHrmPassword1.TabIndex = 38;
            // 
            // lblHrmPassword1
            // 
            this.lblHrmPassword1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHrmPassword1.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHrmPassword1.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblHrmPassword1.Appearance.Options.UseFont = true;
            this.lblHrmPassword1.Appearance.Options.UseForeColor = true;
            this.lblHrmPassword1.Location = new System.Drawing.Point(437, 181);
            this.lblHrmPassword1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblHrmPassword1.Name = "lblHrmPassword1";
            this.lblHrmPassword1.Size = new System.Drawing.Size(62, 16);
            this.lblHrmPassword1.TabIndex = 37;
            this.lblHrmPassword1.Text = "Password";
            // 
            // txtHrmUsername1
            // 
            this.txtHrmUsername1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtHrmUsername1.Location = new System.Drawing.Point(437, 157);
            this.txtHrmUsername1.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtHrmUsername1.Name = "txtHrmUsername1";
            this.txtHrmUsername1.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtHrmUsername1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHrmUsername1.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtHrmUsername1.Properties.Appearance.Options.UseBorderColor = true;
            this.txtHrmUsername1.Properties.Appearance.Options.UseFont = true;
            this.txtHrmUsername1.Properties.Appearance.Options.UseForeColor = true;
            this.txtHrmUsername1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHrmUsername1.Size = new System.Drawing.Size(205, 24);
            this.txtHrmUsername1.TabIndex = 36;
            // 
            // lblHrmUsername1
            // 
            this.lblHrmUsername1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHrmUsername1.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHrmUsername1.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblHrmUsername1.Appearance.Options.UseFont = true;
            this.lblHrmUsername1.Appearance.Options.UseForeColor = true;
            this.lblHrmUsername1.Location = new System.Drawing.Point(437, 141);
            this.lblHrmUsername1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblHrmUsername1.Name = "lblHrmUsername1";
            this.lblHrmUsername1.Size = new System.Drawing.Size(64, 16);
            this.lblHrmUsername1.TabIndex = 35;
            this.lblHrmUsername1.Text = "Username";
            // 
            // txtHrmDb1
            // 
            this.txtHrmDb1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtHrmDb1.Location = new System.Drawing.Point(437, 117);
            this.txtHrmDb1.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtHrmDb1.Name = "txtHrmDb1";
            this.txtHrmDb1.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtHrmDb1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHrmDb1.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtHrmDb1.Properties.Appearance.Options.UseBorderColor = true;
            this.txtHrmDb1.Properties.Appearance.Options.UseFont = true;
            this.txtHrmDb1.Properties.Appearance.Options.UseForeColor = true;
            this.txtHrmDb1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHrmDb1.Size = new System.Drawing.Size(205, 24);
            this.txtHrmDb1.TabIndex = 34;
            // 
            // lblHrmDb1
            // 
            this.lblHrmDb1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHrmDb1.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHrmDb1.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblHrmDb1.Appearance.Options.UseFont = true;
            this.lblHrmDb1.Appearance.Options.UseForeColor = true;
            this.lblHrmDb1.Location = new System.Drawing.Point(437, 101);
            this.lblHrmDb1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblHrmDb1.Name = "lblHrmDb1";
            this.lblHrmDb1.Size = new System.Drawing.Size(62, 16);
            this.lblHrmDb1.TabIndex = 33;
            this.lblHrmDb1.Text = "Database";
            // 
            // txtHrmHost1
            // 
            this.txtHrmHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtHrmHost1.Location = new System.Drawing.Point(437, 77);
            this.txtHrmHost1.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtHrmHost1.Name = "txtHrmHost1";
            this.txtHrmHost1.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtHrmHost1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtHrmHost1.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtHrmHost1.Properties.Appearance.Options.UseBorderColor = true;
            this.txtHrmHost1.Properties.Appearance.Options.UseFont = true;
            this.txtHrmHost1.Properties.Appearance.Options.UseForeColor = true;
            this.txtHrmHost1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtHrmHost1.Size = new System.Drawing.Size(205, 24);
            this.txtHrmHost1.TabIndex = 32;
            // 
            // lblHrmHost1
            // 
            this.lblHrmHost1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblHrmHost1.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHrmHost1.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblHrmHost1.Appearance.Options.UseFont = true;
            this.lblHrmHost1.Appearance.Options.UseForeColor = true;
            this.lblHrmHost1.Location = new System.Drawing.Point(437, 61);
            this.lblHrmHost1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblHrmHost1.Name = "lblHrmHost1";
            this.lblHrmHost1.Size = new System.Drawing.Size(30, 16);
            this.lblHrmHost1.TabIndex = 31;
            this.lblHrmHost1.Text = "Host";
            // 
            // pnlHeaderMisthodosia
            // 
            this.pnlHeaderMisthodosia.Controls.Add(this.comboBoxHrmSelectApp);
            this.pnlHeaderMisthodosia.Controls.Add(this.pbHrmCheck);
            this.pnlHeaderMisthodosia.Controls.Add(this.lblHeaderMisthodosia);
            this.pnlHeaderMisthodosia.Controls.Add(this.divHeaderLogistiki1);
            this.pnlHeaderMisthodosia.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderMisthodosia.Location = new System.Drawing.Point(444, 26);
            this.pnlHeaderMisthodosia.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pnlHeaderMisthodosia.Name = "pnlHeaderMisthodosia";
            this.pnlHeaderMisthodosia.Size = new System.Drawing.Size(205, 29);
            this.pnlHeaderMisthodosia.TabIndex = 30;
            // 
            // comboBoxHrmSelectApp
            // 
            this.comboBoxHrmSelectApp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHrmSelectApp.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.comboBoxHrmSelectApp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.comboBoxHrmSelectApp.FormattingEnabled = true;
            this.comboBoxHrmSelectApp.Location = new System.Drawing.Point(0, 2);
            this.comboBoxHrmSelectApp.Name = "comboBoxHrmSelectApp";
            this.comboBoxHrmSelectApp.Size = new System.Drawing.Size(156, 24);
            this.comboBoxHrmSelectApp.TabIndex = 4;
            this.comboBoxHrmSelectApp.Visible = false;
            this.comboBoxHrmSelectApp.SelectedIndexChanged += new System.EventHandler(this.comboBoxHrmSelectApp_SelectedIndexChanged);
            // 
            // pbHrmCheck
            // 
            this.pbHrmCheck.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbHrmCheck.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbHrmCheck.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbHrmCheck.Location = new System.Drawing.Point(151, 5);
            this.pbHrmCheck.Name = "pbHrmCheck";
            this.pbHrmCheck.Size = new System.Drawing.Size(44, 22);
            this.pbHrmCheck.TabIndex = 3;
            this.pbHrmCheck.TabStop = false;
            this.pbHrmCheck.Tag = "CbNull";
            this.pbHrmCheck.Click += new System.EventHandler(this.pbHrmCheck_Click);
            this.pbHrmCheck.MouseHover += new System.EventHandler(this.pbHrmCheck_MouseHover);
            // 
            // lblHeaderMisthodosia
            // 
            this.lblHeaderMisthodosia.AutoSize = true;
            this.lblHeaderMisthodosia.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderMisthodosia.ForeColor = System.Drawing.Color.Gray;
            this.lblHeaderMisthodosia.Location = new System.Drawing.Point(3, 1);
            this.lblHeaderMisthodosia.Name = "lblHeaderMisthodosia";
            this.lblHeaderMisthodosia.Size = new System.Drawing.Size(103, 18);
            this.lblHeaderMisthodosia.TabIndex = 2;
            this.lblHeaderMisthodosia.Text = "Μισθοδοσία";
            // 
            // divHeaderLogistiki1
            // 
            this.divHeaderLogistiki1.BackColor = System.Drawing.Color.Silver;
            this.divHeaderLogistiki1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.divHeaderLogistiki1.Location = new System.Drawing.Point(0, 27);
            this.divHeaderLogistiki1.Name = "divHeaderLogistiki1";
            this.divHeaderLogistiki1.Size = new System.Drawing.Size(205, 2);
            this.divHeaderLogistiki1.TabIndex = 1;
            // 
            // lblLogHost
            // 
            this.lblLogHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLogHost.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLogHost.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblLogHost.Appearance.Options.UseFont = true;
            this.lblLogHost.Appearance.Options.UseForeColor = true;
            this.lblLogHost.Location = new System.Drawing.Point(220, 61);
            this.lblLogHost.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblLogHost.Name = "lblLogHost";
            this.lblLogHost.Size = new System.Drawing.Size(30, 16);
            this.lblLogHost.TabIndex = 14;
            this.lblLogHost.Text = "Host";
            // 
            // pnlHeaderLogistiki
            // 
            this.pnlHeaderLogistiki.Controls.Add(this.pbLogCheck);
            this.pnlHeaderLogistiki.Controls.Add(this.lblHeaderLogistiki);
            this.pnlHeaderLogistiki.Controls.Add(this.divHeaderLogistiki);
            this.pnlHeaderLogistiki.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderLogistiki.Location = new System.Drawing.Point(227, 26);
            this.pnlHeaderLogistiki.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.pnlHeaderLogistiki.Name = "pnlHeaderLogistiki";
            this.pnlHeaderLogistiki.Size = new System.Drawing.Size(204, 29);
            this.pnlHeaderLogistiki.TabIndex = 5;
            // 
            // pbLogCheck
            // 
            this.pbLogCheck.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbLogCheck.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbLogCheck.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbLogCheck.Location = new System.Drawing.Point(151, 5);
            this.pbLogCheck.Name = "pbLogCheck";
            this.pbLogCheck.Size = new System.Drawing.Size(44, 22);
            this.pbLogCheck.TabIndex = 3;
            this.pbLogCheck.TabStop = false;
            this.pbLogCheck.Tag = "CbNull";
            this.pbLogCheck.Click += new System.EventHandler(this.pbLogCheck_Click);
            this.pbLogCheck.MouseHover += new System.EventHandler(this.pbLogCheck_MouseHover);
            // 
            // lblHeaderLogistiki
            // 
            this.lblHeaderLogistiki.AutoSize = true;
            this.lblHeaderLogistiki.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderLogistiki.ForeColor = System.Drawing.Color.Gray;
            this.lblHeaderLogistiki.Location = new System.Drawing.Point(3, 1);
            this.lblHeaderLogistiki.Name = "lblHeaderLogistiki";
            this.lblHeaderLogistiki.Size = new System.Drawing.Size(87, 18);
            this.lblHeaderLogistiki.TabIndex = 2;
            this.lblHeaderLogistiki.Text = "Λογιστική";
            // 
            // divHeaderLogistiki
            // 
            this.divHeaderLogistiki.BackColor = System.Drawing.Color.Silver;
            this.divHeaderLogistiki.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.divHeaderLogistiki.Location = new System.Drawing.Point(0, 27);
            this.divHeaderLogistiki.Name = "divHeaderLogistiki";
            this.divHeaderLogistiki.Size = new System.Drawing.Size(204, 2);
            this.divHeaderLogistiki.TabIndex = 1;
            // 
            // lblTaxtHost
            // 
            this.lblTaxtHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTaxtHost.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(161)));
            this.lblTaxtHost.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblTaxtHost.Appearance.Options.UseFont = true;
            this.lblTaxtHost.Appearance.Options.UseForeColor = true;
            this.lblTaxtHost.Location = new System.Drawing.Point(3, 61);
            this.lblTaxtHost.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblTaxtHost.Name = "lblTaxtHost";
            this.lblTaxtHost.Size = new System.Drawing.Size(30, 16);
            this.lblTaxtHost.TabIndex = 3;
            this.lblTaxtHost.Text = "Host";
            // 
            // txtTaxHost
            // 
            this.txtTaxHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTaxHost.Location = new System.Drawing.Point(3, 77);
            this.txtTaxHost.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtTaxHost.Name = "txtTaxHost";
            this.txtTaxHost.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtTaxHost.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTaxHost.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtTaxHost.Properties.Appearance.Options.UseBorderColor = true;
            this.txtTaxHost.Properties.Appearance.Options.UseFont = true;
            this.txtTaxHost.Properties.Appearance.Options.UseForeColor = true;
            this.txtTaxHost.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtTaxHost.Size = new System.Drawing.Size(204, 24);
            this.txtTaxHost.TabIndex = 2;
            // 
            // pnlHeaderTaxSystem
            // 
            this.pnlHeaderTaxSystem.Controls.Add(this.comboBoxSolSelectApp);
            this.pnlHeaderTaxSystem.Controls.Add(this.pbTaxCheck);
            this.pnlHeaderTaxSystem.Controls.Add(this.divHeaderTaxSystem);
            this.pnlHeaderTaxSystem.Controls.Add(this.lblHeaderTaxSystem);
            this.pnlHeaderTaxSystem.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderTaxSystem.Location = new System.Drawing.Point(3, 26);
            this.pnlHeaderTaxSystem.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.pnlHeaderTaxSystem.Name = "pnlHeaderTaxSystem";
            this.pnlHeaderTaxSystem.Size = new System.Drawing.Size(204, 29);
            this.pnlHeaderTaxSystem.TabIndex = 1;
            // 
            // comboBoxSolSelectApp
            // 
            this.comboBoxSolSelectApp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSolSelectApp.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.comboBoxSolSelectApp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.comboBoxSolSelectApp.FormattingEnabled = true;
            this.comboBoxSolSelectApp.Location = new System.Drawing.Point(0, 3);
            this.comboBoxSolSelectApp.Name = "comboBoxSolSelectApp";
            this.comboBoxSolSelectApp.Size = new System.Drawing.Size(162, 24);
            this.comboBoxSolSelectApp.TabIndex = 1;
            this.comboBoxSolSelectApp.Visible = false;
            this.comboBoxSolSelectApp.SelectedIndexChanged += new System.EventHandler(this.comboBoxSolSelectApp_SelectedIndexChanged);
            // 
            // pbTaxCheck
            // 
            this.pbTaxCheck.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbTaxCheck.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbTaxCheck.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxNull;
            this.pbTaxCheck.Location = new System.Drawing.Point(160, 5);
            this.pbTaxCheck.Name = "pbTaxCheck";
            this.pbTaxCheck.Size = new System.Drawing.Size(44, 22);
            this.pbTaxCheck.TabIndex = 2;
            this.pbTaxCheck.TabStop = false;
            this.pbTaxCheck.Tag = "CbNull";
            this.pbTaxCheck.Click += new System.EventHandler(this.pbTaxCheck_Click);
            this.pbTaxCheck.MouseHover += new System.EventHandler(this.pbTaxCheck_MouseHover);
            // 
            // divHeaderTaxSystem
            // 
            this.divHeaderTaxSystem.BackColor = System.Drawing.Color.Silver;
            this.divHeaderTaxSystem.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.divHeaderTaxSystem.ForeColor = System.Drawing.Color.Silver;
            this.divHeaderTaxSystem.Location = new System.Drawing.Point(0, 27);
            this.divHeaderTaxSystem.Margin = new System.Windows.Forms.Padding(0);
            this.divHeaderTaxSystem.Name = "divHeaderTaxSystem";
            this.divHeaderTaxSystem.Size = new System.Drawing.Size(204, 2);
            this.divHeaderTaxSystem.TabIndex = 1;
            // 
            // lblHeaderTaxSystem
            // 
            this.lblHeaderTaxSystem.AutoSize = true;
            this.lblHeaderTaxSystem.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderTaxSystem.ForeColor = System.Drawing.Color.Gray;
            this.lblHeaderTaxSystem.Location = new System.Drawing.Point(4, 1);
            this.lblHeaderTaxSystem.Name = "lblHeaderTaxSystem";
            this.lblHeaderTaxSystem.Size = new System.Drawing.Size(106, 18);
            this.lblHeaderTaxSystem.TabIndex = 0;
            this.lblHeaderTaxSystem.Text = "Tax System";
            // 
            // lblTaxPassword
            // 
            this.lblTaxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTaxPassword.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTaxPassword.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblTaxPassword.Appearance.Options.UseFont = true;
            this.lblTaxPassword.Appearance.Options.UseForeColor = true;
            this.lblTaxPassword.Location = new System.Drawing.Point(3, 181);
            this.lblTaxPassword.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblTaxPassword.Name = "lblTaxPassword";
            this.lblTaxPassword.Size = new System.Drawing.Size(62, 16);
            this.lblTaxPassword.TabIndex = 6;
            this.lblTaxPassword.Text = "Password";
            // 
            // lblTaxUsername
            // 
            this.lblTaxUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTaxUsername.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTaxUsername.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblTaxUsername.Appearance.Options.UseFont = true;
            this.lblTaxUsername.Appearance.Options.UseForeColor = true;
            this.lblTaxUsername.Location = new System.Drawing.Point(3, 141);
            this.lblTaxUsername.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblTaxUsername.Name = "lblTaxUsername";
            this.lblTaxUsername.Size = new System.Drawing.Size(64, 16);
            this.lblTaxUsername.TabIndex = 5;
            this.lblTaxUsername.Text = "Username";
            // 
            // txtTaxUsername
            // 
            this.txtTaxUsername.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTaxUsername.Location = new System.Drawing.Point(3, 157);
            this.txtTaxUsername.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtTaxUsername.Name = "txtTaxUsername";
            this.txtTaxUsername.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtTaxUsername.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTaxUsername.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtTaxUsername.Properties.Appearance.Options.UseBorderColor = true;
            this.txtTaxUsername.Properties.Appearance.Options.UseFont = true;
            this.txtTaxUsername.Properties.Appearance.Options.UseForeColor = true;
            this.txtTaxUsername.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtTaxUsername.Size = new System.Drawing.Size(204, 24);
            this.txtTaxUsername.TabIndex = 4;
            // 
            // txtTaxDb
            // 
            this.txtTaxDb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTaxDb.Location = new System.Drawing.Point(3, 117);
            this.txtTaxDb.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtTaxDb.Name = "txtTaxDb";
            this.txtTaxDb.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtTaxDb.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTaxDb.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtTaxDb.Properties.Appearance.Options.UseBorderColor = true;
            this.txtTaxDb.Properties.Appearance.Options.UseFont = true;
            this.txtTaxDb.Properties.Appearance.Options.UseForeColor = true;
            this.txtTaxDb.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtTaxDb.Size = new System.Drawing.Size(204, 24);
            this.txtTaxDb.TabIndex = 3;
            // 
            // lblTaxDb
            // 
            this.lblTaxDb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTaxDb.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTaxDb.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblTaxDb.Appearance.Options.UseFont = true;
            this.lblTaxDb.Appearance.Options.UseForeColor = true;
            this.lblTaxDb.Location = new System.Drawing.Point(3, 101);
            this.lblTaxDb.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblTaxDb.Name = "lblTaxDb";
            this.lblTaxDb.Size = new System.Drawing.Size(62, 16);
            this.lblTaxDb.TabIndex = 4;
            this.lblTaxDb.Text = "Database";
            // 
            // txtTaxPassword
            // 
            this.txtTaxPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTaxPassword.Location = new System.Drawing.Point(3, 197);
            this.txtTaxPassword.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtTaxPassword.Name = "txtTaxPassword";
            this.txtTaxPassword.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtTaxPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtTaxPassword.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtTaxPassword.Properties.Appearance.Options.UseBorderColor = true;
            this.txtTaxPassword.Properties.Appearance.Options.UseFont = true;
            this.txtTaxPassword.Properties.Appearance.Options.UseForeColor = true;
            this.txtTaxPassword.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtTaxPassword.Properties.PasswordChar = '*';
            this.txtTaxPassword.Size = new System.Drawing.Size(204, 24);
            this.txtTaxPassword.TabIndex = 5;
            // 
            // txtLogUsername
            // 
            this.txtLogUsername.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLogUsername.Location = new System.Drawing.Point(220, 157);
            this.txtLogUsername.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtLogUsername.Name = "txtLogUsername";
            this.txtLogUsername.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtLogUsername.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtLogUsername.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtLogUsername.Properties.Appearance.Options.UseBorderColor = true;
            this.txtLogUsername.Properties.Appearance.Options.UseFont = true;
            this.txtLogUsername.Properties.Appearance.Options.UseForeColor = true;
            this.txtLogUsername.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtLogUsername.Size = new System.Drawing.Size(204, 24);
            this.txtLogUsername.TabIndex = 18;
            // 
            // txtLogPassword
            // 
            this.txtLogPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLogPassword.Location = new System.Drawing.Point(220, 197);
            this.txtLogPassword.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtLogPassword.Name = "txtLogPassword";
            this.txtLogPassword.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtLogPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtLogPassword.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtLogPassword.Properties.Appearance.Options.UseBorderColor = true;
            this.txtLogPassword.Properties.Appearance.Options.UseFont = true;
            this.txtLogPassword.Properties.Appearance.Options.UseForeColor = true;
            this.txtLogPassword.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtLogPassword.Properties.PasswordChar = '*';
            this.txtLogPassword.Size = new System.Drawing.Size(204, 24);
            this.txtLogPassword.TabIndex = 19;
            // 
            // lblLogPassword
            // 
            this.lblLogPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLogPassword.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLogPassword.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblLogPassword.Appearance.Options.UseFont = true;
            this.lblLogPassword.Appearance.Options.UseForeColor = true;
            this.lblLogPassword.Location = new System.Drawing.Point(220, 181);
            this.lblLogPassword.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblLogPassword.Name = "lblLogPassword";
            this.lblLogPassword.Size = new System.Drawing.Size(62, 16);
            this.lblLogPassword.TabIndex = 17;
            this.lblLogPassword.Text = "Password";
            // 
            // lblLogUsername
            // 
            this.lblLogUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLogUsername.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLogUsername.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblLogUsername.Appearance.Options.UseFont = true;
            this.lblLogUsername.Appearance.Options.UseForeColor = true;
            this.lblLogUsername.Location = new System.Drawing.Point(220, 141);
            this.lblLogUsername.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblLogUsername.Name = "lblLogUsername";
            this.lblLogUsername.Size = new System.Drawing.Size(64, 16);
            this.lblLogUsername.TabIndex = 16;
            this.lblLogUsername.Text = "Username";
            // 
            // lblLogDb
            // 
            this.lblLogDb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLogDb.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLogDb.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblLogDb.Appearance.Options.UseFont = true;
            this.lblLogDb.Appearance.Options.UseForeColor = true;
            this.lblLogDb.Location = new System.Drawing.Point(220, 101);
            this.lblLogDb.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblLogDb.Name = "lblLogDb";
            this.lblLogDb.Size = new System.Drawing.Size(62, 16);
            this.lblLogDb.TabIndex = 15;
            this.lblLogDb.Text = "Database";
            // 
            // txtLogHost
            // 
            this.txtLogHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLogHost.Location = new System.Drawing.Point(220, 77);
            this.txtLogHost.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtLogHost.Name = "txtLogHost";
            this.txtLogHost.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtLogHost.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtLogHost.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtLogHost.Properties.Appearance.Options.UseBorderColor = true;
            this.txtLogHost.Properties.Appearance.Options.UseFont = true;
            this.txtLogHost.Properties.Appearance.Options.UseForeColor = true;
            this.txtLogHost.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtLogHost.Size = new System.Drawing.Size(204, 24);
            this.txtLogHost.TabIndex = 16;
            // 
            // txtLogDb
            // 
            this.txtLogDb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLogDb.Location = new System.Drawing.Point(220, 117);
            this.txtLogDb.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtLogDb.Name = "txtLogDb";
            this.txtLogDb.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtLogDb.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtLogDb.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtLogDb.Properties.Appearance.Options.UseBorderColor = true;
            this.txtLogDb.Properties.Appearance.Options.UseFont = true;
            this.txtLogDb.Properties.Appearance.Options.UseForeColor = true;
            this.txtLogDb.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtLogDb.Size = new System.Drawing.Size(204, 24);
            this.txtLogDb.TabIndex = 17;
            // 
            // lblLogMsg
            // 
            this.lblLogMsg.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblLogMsg.Location = new System.Drawing.Point(220, 221);
            this.lblLogMsg.Name = "lblLogMsg";
            this.lblLogMsg.Size = new System.Drawing.Size(0, 13);
            this.lblLogMsg.TabIndex = 29;
            // 
            // lblTaxMsg
            // 
            this.lblTaxMsg.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblTaxMsg.Location = new System.Drawing.Point(3, 221);
            this.lblTaxMsg.Name = "lblTaxMsg";
            this.lblTaxMsg.Size = new System.Drawing.Size(0, 13);
            this.lblTaxMsg.TabIndex = 28;
            // 
            // pictureEditSimpleAppSettings
            // 
            this.pictureEditSimpleAppSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureEditSimpleAppSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEditSimpleAppSettings.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.advanced_view_close;
            this.pictureEditSimpleAppSettings.Location = new System.Drawing.Point(620, 3);
            this.pictureEditSimpleAppSettings.Name = "pictureEditSimpleAppSettings";
            this.pictureEditSimpleAppSettings.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditSimpleAppSettings.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditSimpleAppSettings.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditSimpleAppSettings.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEditSimpleAppSettings.Size = new System.Drawing.Size(29, 17);
            this.pictureEditSimpleAppSettings.TabIndex = 40;
            this.pictureEditSimpleAppSettings.Click += new System.EventHandler(this.pictureEditSimpleAppSettings_Click);
            // 
            // schedulerDataStorage1
            // 
            this.schedulerDataStorage1.AppointmentDependencies.AutoReload = false;
            this.schedulerDataStorage1.Labels.ColorSaving = DevExpress.XtraScheduler.DXColorSavingType.ColorInstance;
            // 
            // gridProgressPanel
            // 
            this.gridProgressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gridProgressPanel.Appearance.Options.UseBackColor = true;
            this.gridProgressPanel.BarAnimationElementThickness = 2;
            this.gridProgressPanel.Location = new System.Drawing.Point(217, 121);
            this.gridProgressPanel.Name = "gridProgressPanel";
            this.gridProgressPanel.Size = new System.Drawing.Size(258, 144);
            this.gridProgressPanel.TabIndex = 25;
            this.gridProgressPanel.Text = "progressPanel1";
            this.gridProgressPanel.Visible = false;
            this.gridProgressPanel.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Ring;
            // 
            // DXfSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(692, 386);
            this.Controls.Add(this.gridProgressPanel);
            this.Controls.Add(this.bodyLayout);
            this.Controls.Add(this.panel1);
            this.Name = "DXfSettings";
            this.Text = "User Settings";
            this.Load += new System.EventHandler(this.DXfSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.XtraSettingsTaxTab.ResumeLayout(false);
            this.XtraSettingsTaxTab.PerformLayout();
            this.XtraSettingsHrmTab.ResumeLayout(false);
            this.XtraSettingsHrmTab.PerformLayout();
            this.pnlHrmMsg.ResumeLayout(false);
            this.pnlHrmMsg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmDb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmPassword.Properties)).EndInit();
            this.XtraSettingsLogTab.ResumeLayout(false);
            this.XtraSettingsLogTab.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.tableLayoutPanelSimpleAppSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlHrmSync)).EndInit();
            this.panelControlHrmSync.ResumeLayout(false);
            this.panelControlHrmSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditHrmEntry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLogSync)).EndInit();
            this.panelControlLogSync.ResumeLayout(false);
            this.panelControlLogSync.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditLogEntry.Properties)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditAdvancedAppSettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlHeader)).EndInit();
            this.panelControlHeader.ResumeLayout(false);
            this.panelControlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditTaxEntry.Properties)).EndInit();
            this.bodyLayout.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.tableLayoutPanelFooter.ResumeLayout(false);
            this.tableLayoutPanelSimpleAppsFooter.ResumeLayout(false);
            this.tableLayoutPanelSimpleAppsFooter.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlHrmCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbHrmYes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbHrmNo)).EndInit();
            this.pnlLogCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogYes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogNo)).EndInit();
            this.pnlTaxCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbTaxNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTaxYes)).EndInit();
            this.tableLayoutPanelSystemSettings.ResumeLayout(false);
            this.tableLayoutPanelSystemSettings.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tableLayoutPanelAdvancedAppSettings.ResumeLayout(false);
            this.tableLayoutPanelAdvancedAppSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmPassword1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmUsername1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmDb1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHrmHost1.Properties)).EndInit();
            this.pnlHeaderMisthodosia.ResumeLayout(false);
            this.pnlHeaderMisthodosia.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHrmCheck)).EndInit();
            this.pnlHeaderLogistiki.ResumeLayout(false);
            this.pnlHeaderLogistiki.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaxHost.Properties)).EndInit();
            this.pnlHeaderTaxSystem.ResumeLayout(false);
            this.pnlHeaderTaxSystem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTaxCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaxUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaxDb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTaxPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogDb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSimpleAppSettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerDataStorage1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
