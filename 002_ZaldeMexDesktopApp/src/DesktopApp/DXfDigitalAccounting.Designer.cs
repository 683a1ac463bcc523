namespace ZaldeMex.DesktopApp.Forms
{
    partial class DXfDigitalAccounting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DXfDigitalAccounting));
            this.pnlDigitalAccounting = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.btnLogs = new DevExpress.XtraEditors.SimpleButton();
            this.btnLedgerScheduler = new DevExpress.XtraEditors.SimpleButton();
            this.btnSyncServices = new DevExpress.XtraEditors.SimpleButton();
            this.btnTransferToLedger = new DevExpress.XtraEditors.SimpleButton();
            this.tabControlDigitalAccounting = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageServices = new DevExpress.XtraTab.XtraTabPage();
            this.panelMsServices = new DevExpress.XtraEditors.PanelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.btnMicrosoftServices = new DevExpress.XtraEditors.SimpleButton();
            this.btnGoogleServices = new DevExpress.XtraEditors.SimpleButton();
            this.btnSettingsSave = new DevExpress.XtraEditors.SimpleButton();
            this.pageServices = new DevExpress.XtraTab.XtraTabControl();
            this.tabServicesMicrosoft = new DevExpress.XtraTab.XtraTabPage();
            this.lblMsConnectedAccountTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblMicrosoftConnectedAccount = new DevExpress.XtraEditors.LabelControl();
            this.chkEnableOneDrive = new System.Windows.Forms.CheckBox();
            this.btnConnectMicrosoftAccount = new DevExpress.XtraEditors.SimpleButton();
            this.groupOneDrive = new DevExpress.XtraEditors.GroupControl();
            this.infoOneDriveDigitalFolder = new DevExpress.XtraEditors.PictureEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController();
            this.edtOneDriveDigitalFolder = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.btnStartStopOneDrive = new DevExpress.XtraEditors.SimpleButton();
            this.oneDriveIntervalTimeSpan = new DevExpress.XtraEditors.TimeSpanEdit();
            this.lblOneDriveNextRun = new DevExpress.XtraEditors.LabelControl();
            this.lblOneDriveLastRun = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.tabServicesGoogle = new DevExpress.XtraTab.XtraTabPage();
            this.btnConnectGoogleAccount = new DevExpress.XtraEditors.SimpleButton();
            this.chkEnableGoogleMail = new System.Windows.Forms.CheckBox();
            this.chkEnableGoogleDrive = new System.Windows.Forms.CheckBox();
            this.groupGoogleMail = new DevExpress.XtraEditors.GroupControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.edtGMailDigitalFolder = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.lblGMailNextRun = new DevExpress.XtraEditors.LabelControl();
            this.lblGMailLastRun = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.btnStartStopGMail = new DevExpress.XtraEditors.SimpleButton();
            this.gMailIntervalTimeSpan = new DevExpress.XtraEditors.TimeSpanEdit();
            this.groupGoogleDrive = new DevExpress.XtraEditors.GroupControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.edtGDriveDigitalFolder = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.lblGDriveNextRun = new DevExpress.XtraEditors.LabelControl();
            this.lblGDriveLastRun = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lblLastRun = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnStartStopGDrive = new DevExpress.XtraEditors.SimpleButton();
            this.gDriveIntervalTimeSpan = new DevExpress.XtraEditors.TimeSpanEdit();
            this.tabTransferLedger = new DevExpress.XtraTab.XtraTabPage();
            this.layoutBody = new System.Windows.Forms.TableLayoutPanel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.btnDbEdit = new DevExpress.XtraEditors.SimpleButton();
            this.btnDbSave = new DevExpress.XtraEditors.SimpleButton();
            this.lblScanTitle = new System.Windows.Forms.Label();
            this.btnDbCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnlDatabase = new System.Windows.Forms.Panel();
            this.txtDbUsername = new DevExpress.XtraEditors.TextEdit();
            this.txtDbHost = new DevExpress.XtraEditors.TextEdit();
            this.txtDbName = new DevExpress.XtraEditors.TextEdit();
            this.txtDbPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblDbName = new System.Windows.Forms.Label();
            this.lblDbPassword = new System.Windows.Forms.Label();
            this.lblDbUsername = new System.Windows.Forms.Label();
            this.lblDbHost = new System.Windows.Forms.Label();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.chkPreProcess = new DevExpress.XtraEditors.CheckEdit();
            this.pbSelectFolder = new System.Windows.Forms.PictureBox();
            this.txtSelectFolder = new System.Windows.Forms.TextBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.lblStatsMeanTime = new System.Windows.Forms.Label();
            this.lblScanInProgress = new System.Windows.Forms.Label();
            this.imgSpinner = new System.Windows.Forms.PictureBox();
            this.imgWait = new System.Windows.Forms.PictureBox();
            this.lblStatsEndTime = new System.Windows.Forms.Label();
            this.lblProgressStatistics4 = new System.Windows.Forms.Label();
            this.lblStatsRemainTime = new System.Windows.Forms.Label();
            this.lblProgressStatistics3 = new System.Windows.Forms.Label();
            this.lblProgressStatistics2 = new System.Windows.Forms.Label();
            this.lblStatsTotalTime = new System.Windows.Forms.Label();
            this.lblProgressStatistics1 = new System.Windows.Forms.Label();
            this.daProgressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblProgressDescription = new System.Windows.Forms.Label();
            this.pnlScan = new System.Windows.Forms.Panel();
            this.btnDoOcr = new DevExpress.XtraEditors.SimpleButton();
            this.btnStart = new DevExpress.XtraEditors.SimpleButton();
            this.tabLedgerScheduler = new DevExpress.XtraTab.XtraTabPage();
            this.chkSchedulerEnabled = new System.Windows.Forms.CheckBox();
            this.btnSchedulerSettingsSave = new DevExpress.XtraEditors.SimpleButton();
            this.groupLedgerScheduler = new DevExpress.XtraEditors.GroupControl();
            this.cmbFromInit = new System.Windows.Forms.ComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.schedulerIntervalTimeSpan = new DevExpress.XtraEditors.TimeSpanEdit();
            this.tabLog = new DevExpress.XtraTab.XtraTabPage();
            this.gridProgressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.gridControlTaskLogger = new DevExpress.XtraGrid.GridControl();
            this.gridViewTaskLogger = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblFooter = new System.Windows.Forms.Label();
            this.pnlDigitalAccounting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlDigitalAccounting)).BeginInit();
            this.tabControlDigitalAccounting.SuspendLayout();
            this.tabPageServices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelMsServices)).BeginInit();
            this.panelMsServices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageServices)).BeginInit();
            this.pageServices.SuspendLayout();
            this.tabServicesMicrosoft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupOneDrive)).BeginInit();
            this.groupOneDrive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoOneDriveDigitalFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtOneDriveDigitalFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oneDriveIntervalTimeSpan.Properties)).BeginInit();
            this.tabServicesGoogle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupGoogleMail)).BeginInit();
            this.groupGoogleMail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtGMailDigitalFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gMailIntervalTimeSpan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupGoogleDrive)).BeginInit();
            this.groupGoogleDrive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtGDriveDigitalFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gDriveIntervalTimeSpan.Properties)).BeginInit();
            this.tabTransferLedger.SuspendLayout();
            this.layoutBody.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbPassword.Properties)).BeginInit();
            this.pnlSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreProcess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSelectFolder)).BeginInit();
            this.pnlProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSpinner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.daProgressBar.Properties)).BeginInit();
            this.pnlScan.SuspendLayout();
            this.tabLedgerScheduler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupLedgerScheduler)).BeginInit();
            this.groupLedgerScheduler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerIntervalTimeSpan.Properties)).BeginInit();
            this.tabLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTaskLogger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTaskLogger)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlDigitalAccounting
            // 
            this.pnlDigitalAccounting.Controls.Add(this.label6);
            this.pnlDigitalAccounting.Controls.Add(this.btnLogs);
            this.pnlDigitalAccounting.Controls.Add(this.btnLedgerScheduler);
            this.pnlDigitalAccounting.Controls.Add(this.btnSyncServices);
            this.pnlDigitalAccounting.Controls.Add(this.btnTransferToLedger);
            this.pnlDigitalAccounting.Controls.Add(this.tabControlDigitalAccounting);
            this.pnlDigitalAccounting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDigitalAccounting.Location = new System.Drawing.Point(0, 0);
            this.pnlDigitalAccounting.Name = "pnlDigitalAccounting";
            this.pnlDigitalAccounting.Size = new System.Drawing.Size(684, 423);
            this.pnlDigitalAccounting.TabIndex = 81;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(79)))), ((int)(((byte)(82)))));
            this.label6.Location = new System.Drawing.Point(-17, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(718, 1);
            this.label6.TabIndex = 85;
            // 
            // btnLogs
            // 
            this.btnLogs.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnLogs.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnLogs.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnLogs.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnLogs.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(165)))), ((int)(((byte)(167)))));
            this.btnLogs.Appearance.Options.UseBackColor = true;
            this.btnLogs.Appearance.Options.UseBorderColor = true;
            this.btnLogs.Appearance.Options.UseFont = true;
            this.btnLogs.Appearance.Options.UseForeColor = true;
            this.btnLogs.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnLogs.Location = new System.Drawing.Point(524, 4);
            this.btnLogs.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnLogs.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnLogs.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnLogs.Name = "btnLogs";
            this.btnLogs.Size = new System.Drawing.Size(154, 33);
            this.btnLogs.TabIndex = 89;
            this.btnLogs.Text = "Εργασίες";
            this.btnLogs.Click += new System.EventHandler(this.FourthPageNavigation_Click);
            // 
            // btnLedgerScheduler
            // 
            this.btnLedgerScheduler.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnLedgerScheduler.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnLedgerScheduler.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnLedgerScheduler.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnLedgerScheduler.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(165)))), ((int)(((byte)(167)))));
            this.btnLedgerScheduler.Appearance.Options.UseBackColor = true;
            this.btnLedgerScheduler.Appearance.Options.UseBorderColor = true;
            this.btnLedgerScheduler.Appearance.Options.UseFont = true;
            this.btnLedgerScheduler.Appearance.Options.UseForeColor = true;
            this.btnLedgerScheduler.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnLedgerScheduler.Location = new System.Drawing.Point(176, 4);
            this.btnLedgerScheduler.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnLedgerScheduler.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnLedgerScheduler.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnLedgerScheduler.Name = "btnLedgerScheduler";
            this.btnLedgerScheduler.Size = new System.Drawing.Size(174, 33);
            this.btnLedgerScheduler.TabIndex = 87;
            this.btnLedgerScheduler.Text = "Χρονοπρογραμματισμός";
            this.btnLedgerScheduler.Click += new System.EventHandler(this.SecondPageNavigation_Click);
            // 
            // btnSyncServices
            // 
            this.btnSyncServices.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnSyncServices.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnSyncServices.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnSyncServices.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSyncServices.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(165)))), ((int)(((byte)(167)))));
            this.btnSyncServices.Appearance.Options.UseBackColor = true;
            this.btnSyncServices.Appearance.Options.UseBorderColor = true;
            this.btnSyncServices.Appearance.Options.UseFont = true;
            this.btnSyncServices.Appearance.Options.UseForeColor = true;
            this.btnSyncServices.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnSyncServices.Location = new System.Drawing.Point(350, 4);
            this.btnSyncServices.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnSyncServices.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSyncServices.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnSyncServices.Name = "btnSyncServices";
            this.btnSyncServices.Size = new System.Drawing.Size(174, 33);
            this.btnSyncServices.TabIndex = 88;
            this.btnSyncServices.Text = "Υπηρεσίες Συγχρονισμού";
            this.btnSyncServices.Click += new System.EventHandler(this.ThirdPageNavigation_Click);
            // 
            // btnTransferToLedger
            // 
            this.btnTransferToLedger.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnTransferToLedger.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnTransferToLedger.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnTransferToLedger.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnTransferToLedger.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnTransferToLedger.Appearance.Options.UseBackColor = true;
            this.btnTransferToLedger.Appearance.Options.UseBorderColor = true;
            this.btnTransferToLedger.Appearance.Options.UseFont = true;
            this.btnTransferToLedger.Appearance.Options.UseForeColor = true;
            this.btnTransferToLedger.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnTransferToLedger.Location = new System.Drawing.Point(2, 4);
            this.btnTransferToLedger.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnTransferToLedger.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnTransferToLedger.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnTransferToLedger.Name = "btnTransferToLedger";
            this.btnTransferToLedger.Size = new System.Drawing.Size(174, 33);
            this.btnTransferToLedger.TabIndex = 86;
            this.btnTransferToLedger.Text = "Μεταφορά στη Λογιστική";
            this.btnTransferToLedger.Click += new System.EventHandler(this.FirstPageNavigation_Click);
            // 
            // tabControlDigitalAccounting
            // 
            this.tabControlDigitalAccounting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlDigitalAccounting.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabControlDigitalAccounting.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabControlDigitalAccounting.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabControlDigitalAccounting.Appearance.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabControlDigitalAccounting.Appearance.Options.UseBackColor = true;
            this.tabControlDigitalAccounting.Appearance.Options.UseBorderColor = true;
            this.tabControlDigitalAccounting.Appearance.Options.UseFont = true;
            this.tabControlDigitalAccounting.AppearancePage.Header.BackColor = System.Drawing.Color.Transparent;
            this.tabControlDigitalAccounting.AppearancePage.Header.BackColor2 = System.Drawing.Color.Transparent;
            this.tabControlDigitalAccounting.AppearancePage.Header.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.tabControlDigitalAccounting.AppearancePage.Header.Options.UseBackColor = true;
            this.tabControlDigitalAccounting.AppearancePage.Header.Options.UseFont = true;
            this.tabControlDigitalAccounting.AppearancePage.HeaderActive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(79)))), ((int)(((byte)(82)))));
            this.tabControlDigitalAccounting.AppearancePage.HeaderActive.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(79)))), ((int)(((byte)(82)))));
            this.tabControlDigitalAccounting.AppearancePage.HeaderActive.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabControlDigitalAccounting.AppearancePage.HeaderActive.Options.UseBackColor = true;
            this.tabControlDigitalAccounting.AppearancePage.HeaderActive.Options.UseFont = true;
            this.tabControlDigitalAccounting.AppearancePage.HeaderDisabled.BackColor = System.Drawing.Color.Transparent;
            this.tabControlDigitalAccounting.AppearancePage.HeaderDisabled.BackColor2 = System.Drawing.Color.Transparent;
            this.tabControlDigitalAccounting.AppearancePage.HeaderDisabled.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabControlDigitalAccounting.AppearancePage.HeaderDisabled.Options.UseBackColor = true;
            this.tabControlDigitalAccounting.AppearancePage.HeaderDisabled.Options.UseFont = true;
            this.tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.BackColor = System.Drawing.Color.Transparent;
            this.tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.BackColor2 = System.Drawing.Color.Transparent;
            this.tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.Options.UseBackColor = true;
            this.tabControlDigitalAccounting.AppearancePage.HeaderHotTracked.Options.UseFont = true;
            this.tabControlDigitalAccounting.AppearancePage.PageClient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabControlDigitalAccounting.AppearancePage.PageClient.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabControlDigitalAccounting.AppearancePage.PageClient.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabControlDigitalAccounting.AppearancePage.PageClient.Options.UseBackColor = true;
            this.tabControlDigitalAccounting.AppearancePage.PageClient.Options.UseBorderColor = true;
            this.tabControlDigitalAccounting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tabControlDigitalAccounting.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.tabControlDigitalAccounting.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.tabControlDigitalAccounting.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabControlDigitalAccounting.Location = new System.Drawing.Point(0, 36);
            this.tabControlDigitalAccounting.Name = "tabControlDigitalAccounting";
            this.tabControlDigitalAccounting.SelectedTabPage = this.tabPageServices;
            this.tabControlDigitalAccounting.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.tabControlDigitalAccounting.Size = new System.Drawing.Size(684, 384);
            this.tabControlDigitalAccounting.TabIndex = 84;
            this.tabControlDigitalAccounting.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTransferLedger,
            this.tabPageServices,
            this.tabLedgerScheduler,
            this.tabLog});
            // 
            // tabPageServices
            // 
            this.tabPageServices.Controls.Add(this.panelMsServices);
            this.tabPageServices.Controls.Add(this.btnMicrosoftServices);
            this.tabPageServices.Controls.Add(this.btnGoogleServices);
            this.tabPageServices.Controls.Add(this.btnSettingsSave);
            this.tabPageServices.Controls.Add(this.pageServices);
            this.tabPageServices.Name = "tabSyncServices";
            this.tabPageServices.Size = new System.Drawing.Size(676, 376);
            this.tabPageServices.Text = "Υπηρεσίες";
            // 
            // panelMsServices
            // 
            this.panelMsServices.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(79)))), ((int)(((byte)(82)))));
            this.panelMsServices.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(79)))), ((int)(((byte)(82)))));
            this.panelMsServices.Appearance.BorderColor = System.Drawing.Color.White;
            this.panelMsServices.Appearance.Options.UseBackColor = true;
            this.panelMsServices.Appearance.Options.UseBorderColor = true;
            this.panelMsServices.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelMsServices.Controls.Add(this.labelControl10);
            this.panelMsServices.Controls.Add(this.pictureBox3);
            this.panelMsServices.Location = new System.Drawing.Point(8, 14);
            this.panelMsServices.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelMsServices.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelMsServices.Name = "panelMsServices";
            this.panelMsServices.Size = new System.Drawing.Size(111, 33);
            this.panelMsServices.TabIndex = 72;
            this.panelMsServices.Click += new System.EventHandler(this.MicrosoftSettingsItem_Click);
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl10.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControl10.Appearance.Options.UseFont = true;
            this.labelControl10.Appearance.Options.UseForeColor = true;
            this.labelControl10.Location = new System.Drawing.Point(41, 9);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(56, 14);
            this.labelControl10.TabIndex = 74;
            this.labelControl10.Text = "Microsoft";
            this.labelControl10.Click += new System.EventHandler(this.MicrosoftSettingsItem_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::ZaldeMex.DesktopApp.Properties.Resources.icons8_clapperboard_24;
            this.pictureBox3.Location = new System.Drawing.Point(5, 5);
            this.pictureBox3.Name = "pictureBox1";
            this.pictureBox3.Size = new System.Drawing.Size(24, 24);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 72;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.MicrosoftSettingsItem_Click);
            // 
            // btnMicrosoftServices
            // 
            this.btnMicrosoftServices.AllowFocus = false;
            this.btnMicrosoftServices.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnMicrosoftServices.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnMicrosoftServices.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnMicrosoftServices.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnMicrosoftServices.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnMicrosoftServices.Appearance.Options.UseBackColor = true;
            this.btnMicrosoftServices.Appearance.Options.UseBorderColor = true;
            this.btnMicrosoftServices.Appearance.Options.UseFont = true;
            this.btnMicrosoftServices.Appearance.Options.UseForeColor = true;
            this.btnMicrosoftServices.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnMicrosoftServices.ImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.icons8_clapperboard_24;
            this.btnMicrosoftServices.Location = new System.Drawing.Point(7, 329);
            this.btnMicrosoftServices.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnMicrosoftServices.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnMicrosoftServices.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnMicrosoftServices.Name = "btnMicrosoftServices";
            this.btnMicrosoftServices.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnMicrosoftServices.Size = new System.Drawing.Size(111, 33);
            this.btnMicrosoftServices.TabIndex = 40;
            this.btnMicrosoftServices.Text = "Microsoft";
            this.btnMicrosoftServices.Visible = false;
            this.btnMicrosoftServices.Click += new System.EventHandler(this.MicrosoftSettingsItem_Click);
            // 
            // btnGoogleServices
            // 
            this.btnGoogleServices.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnGoogleServices.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnGoogleServices.Appearance.BorderColor = System.Drawing.Color.White;
            this.btnGoogleServices.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnGoogleServices.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnGoogleServices.Appearance.Options.UseBackColor = true;
            this.btnGoogleServices.Appearance.Options.UseBorderColor = true;
            this.btnGoogleServices.Appearance.Options.UseFont = true;
            this.btnGoogleServices.Appearance.Options.UseForeColor = true;
            this.btnGoogleServices.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.btnGoogleServices.ImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.icons8_google_24;
            this.btnGoogleServices.Location = new System.Drawing.Point(8, 47);
            this.btnGoogleServices.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnGoogleServices.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnGoogleServices.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnGoogleServices.Name = "btnGoogleServices";
            this.btnGoogleServices.Size = new System.Drawing.Size(111, 33);
            this.btnGoogleServices.TabIndex = 41;
            this.btnGoogleServices.Text = "Google";
            this.btnGoogleServices.Click += new System.EventHandler(this.GoogleSettingsItem_Click);
            // 
            // btnSettingsSave
            // 
            this.btnSettingsSave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSettingsSave.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnSettingsSave.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnSettingsSave.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.btnSettingsSave.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSettingsSave.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnSettingsSave.Appearance.Options.UseBackColor = true;
            this.btnSettingsSave.Appearance.Options.UseBorderColor = true;
            this.btnSettingsSave.Appearance.Options.UseFont = true;
            this.btnSettingsSave.Appearance.Options.UseForeColor = true;
            this.btnSettingsSave.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSettingsSave.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSettingsSave.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSettingsSave.AppearanceDisabled.Options.UseBackColor = true;
            this.btnSettingsSave.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnSettingsSave.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnSettingsSave.Location = new System.Drawing.Point(253, 308);
            this.btnSettingsSave.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnSettingsSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSettingsSave.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnSettingsSave.Name = "btnSettingsSave";
            this.btnSettingsSave.Size = new System.Drawing.Size(170, 38);
            this.btnSettingsSave.TabIndex = 39;
            this.btnSettingsSave.Text = "Αποθήκευση";
            this.btnSettingsSave.Click += new System.EventHandler(this.SaveSyncSettingsButton_Click);
            // 
            // pageServices
            // 
            this.pageServices.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pageServices.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.pageServices.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.pageServices.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.pageServices.Appearance.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.pageServices.Appearance.Options.UseBackColor = true;
            this.pageServices.Appearance.Options.UseBorderColor = true;
            this.pageServices.Appearance.Options.UseFont = true;
            this.pageServices.AppearancePage.Header.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.pageServices.AppearancePage.Header.Options.UseFont = true;
            this.pageServices.AppearancePage.HeaderActive.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.pageServices.AppearancePage.HeaderActive.Options.UseFont = true;
            this.pageServices.AppearancePage.HeaderDisabled.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.pageServices.AppearancePage.HeaderDisabled.Options.UseFont = true;
            this.pageServices.AppearancePage.HeaderHotTracked.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.pageServices.AppearancePage.HeaderHotTracked.Options.UseFont = true;
            this.pageServices.AppearancePage.PageClient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.pageServices.AppearancePage.PageClient.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.pageServices.AppearancePage.PageClient.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.pageServices.AppearancePage.PageClient.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.pageServices.AppearancePage.PageClient.Options.UseBackColor = true;
            this.pageServices.AppearancePage.PageClient.Options.UseBorderColor = true;
            this.pageServices.AppearancePage.PageClient.Options.UseFont = true;
            this.pageServices.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.pageServices.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.pageServices.Location = new System.Drawing.Point(118, 0);
            this.pageServices.Name = "pageServices";
            this.pageServices.Padding = new System.Windows.Forms.Padding(10);
            this.pageServices.SelectedTabPage = this.tabServicesMicrosoft;
            this.pageServices.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.pageServices.Size = new System.Drawing.Size(556, 307);
            this.pageServices.TabIndex = 0;
            this.pageServices.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabServicesGoogle,
            this.tabServicesMicrosoft});
            // 
            // tabServicesMicrosoft
            // 
            this.tabServicesMicrosoft.Controls.Add(this.lblMsConnectedAccountTitle);
            this.tabServicesMicrosoft.Controls.Add(this.lblMicrosoftConnectedAccount);
            this.tabServicesMicrosoft.Controls.Add(this.chkEnableOneDrive);
            this.tabServicesMicrosoft.Controls.Add(this.btnConnectMicrosoftAccount);
            this.tabServicesMicrosoft.Controls.Add(this.groupOneDrive);
            this.tabServicesMicrosoft.Name = "tabServicesMicrosoft";
            this.tabServicesMicrosoft.Size = new System.Drawing.Size(548, 299);
            this.tabServicesMicrosoft.Text = "Microsoft";
            // 
            // lblMsConnectedAccountTitle
            // 
            this.lblMsConnectedAccountTitle.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblMsConnectedAccountTitle.Appearance.Options.UseFont = true;
            this.lblMsConnectedAccountTitle.Enabled = false;
            this.lblMsConnectedAccountTitle.Location = new System.Drawing.Point(214, 15);
            this.lblMsConnectedAccountTitle.Name = "lblMsConnectedAccountTitle";
            this.lblMsConnectedAccountTitle.Size = new System.Drawing.Size(105, 16);
            this.lblMsConnectedAccountTitle.TabIndex = 69;
            this.lblMsConnectedAccountTitle.Text = "Λογ. σύνδεσης";
            // 
            // lblMicrosoftConnectedAccount
            // 
            this.lblMicrosoftConnectedAccount.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMicrosoftConnectedAccount.Appearance.Options.UseFont = true;
            this.lblMicrosoftConnectedAccount.Enabled = false;
            this.lblMicrosoftConnectedAccount.Location = new System.Drawing.Point(214, 31);
            this.lblMicrosoftConnectedAccount.Name = "lblMicrosoftConnectedAccount";
            this.lblMicrosoftConnectedAccount.Size = new System.Drawing.Size(201, 16);
            this.lblMicrosoftConnectedAccount.TabIndex = 68;
            this.lblMicrosoftConnectedAccount.Text = "lblMicrosoftConnectedAccount";
            // 
            // chkEnableOneDrive
            // 
            this.chkEnableOneDrive.AutoSize = true;
            this.chkEnableOneDrive.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.chkEnableOneDrive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkEnableOneDrive.Location = new System.Drawing.Point(24, 58);
            this.chkEnableOneDrive.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkEnableOneDrive.Name = "chkEnableOneDrive";
            this.chkEnableOneDrive.Size = new System.Drawing.Size(219, 20);
            this.chkEnableOneDrive.TabIndex = 67;
            this.chkEnableOneDrive.Text = "Συγχρονισμός με OneDrive";
            this.chkEnableOneDrive.UseVisualStyleBackColor = true;
            this.chkEnableOneDrive.CheckedChanged += new System.EventHandler(this.cbOneDriveEnabled_CheckedChanged);
            this.chkEnableOneDrive.Click += new System.EventHandler(this.cbOneDriveEnabled_CheckedChanging);
            // 
            // btnConnectMicrosoftAccount
            // 
            this.btnConnectMicrosoftAccount.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnConnectMicrosoftAccount.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnConnectMicrosoftAccount.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnConnectMicrosoftAccount.Appearance.BorderColor = System.Drawing.Color.LightCyan;
            this.btnConnectMicrosoftAccount.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnConnectMicrosoftAccount.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnConnectMicrosoftAccount.Appearance.Options.UseBackColor = true;
            this.btnConnectMicrosoftAccount.Appearance.Options.UseBorderColor = true;
            this.btnConnectMicrosoftAccount.Appearance.Options.UseFont = true;
            this.btnConnectMicrosoftAccount.Appearance.Options.UseForeColor = true;
            this.btnConnectMicrosoftAccount.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnConnectMicrosoftAccount.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnConnectMicrosoftAccount.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnConnectMicrosoftAccount.AppearanceDisabled.Options.UseBackColor = true;
            this.btnConnectMicrosoftAccount.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnConnectMicrosoftAccount.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnConnectMicrosoftAccount.Location = new System.Drawing.Point(12, 12);
            this.btnConnectMicrosoftAccount.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnConnectMicrosoftAccount.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnConnectMicrosoftAccount.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnConnectMicrosoftAccount.Name = "btnConnectMicrosoftAccount";
            this.btnConnectMicrosoftAccount.Size = new System.Drawing.Size(190, 38);
            this.btnConnectMicrosoftAccount.TabIndex = 43;
            this.btnConnectMicrosoftAccount.Text = "Σύνδεση με Microsoft";
            this.btnConnectMicrosoftAccount.Click += new System.EventHandler(this.MicrosoftConnectButton_Click);
            // 
            // groupOneDrive
            // 
            this.groupOneDrive.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupOneDrive.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.groupOneDrive.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.groupOneDrive.Appearance.Options.UseBackColor = true;
            this.groupOneDrive.Appearance.Options.UseFont = true;
            this.groupOneDrive.AppearanceCaption.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.groupOneDrive.AppearanceCaption.Options.UseFont = true;
            this.groupOneDrive.Controls.Add(this.infoOneDriveDigitalFolder);
            this.groupOneDrive.Controls.Add(this.edtOneDriveDigitalFolder);
            this.groupOneDrive.Controls.Add(this.labelControl7);
            this.groupOneDrive.Controls.Add(this.btnStartStopOneDrive);
            this.groupOneDrive.Controls.Add(this.oneDriveIntervalTimeSpan);
            this.groupOneDrive.Controls.Add(this.lblOneDriveNextRun);
            this.groupOneDrive.Controls.Add(this.lblOneDriveLastRun);
            this.groupOneDrive.Controls.Add(this.labelControl12);
            this.groupOneDrive.Controls.Add(this.labelControl13);
            this.groupOneDrive.Controls.Add(this.labelControl14);
            this.groupOneDrive.Location = new System.Drawing.Point(12, 67);
            this.groupOneDrive.Name = "groupOneDrive";
            this.groupOneDrive.ShowCaption = false;
            this.groupOneDrive.Size = new System.Drawing.Size(534, 100);
            this.groupOneDrive.TabIndex = 2;
            this.groupOneDrive.Text = "Συγχρονισμός με Google Mail";
            // 
            // infoOneDriveDigitalFolder
            // 
            this.infoOneDriveDigitalFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.infoOneDriveDigitalFolder.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.icons8_information_16;
            this.infoOneDriveDigitalFolder.Location = new System.Drawing.Point(498, 17);
            this.infoOneDriveDigitalFolder.Name = "infoOneDriveDigitalFolder";
            this.infoOneDriveDigitalFolder.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.infoOneDriveDigitalFolder.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.infoOneDriveDigitalFolder.Properties.Appearance.Options.UseBackColor = true;
            this.infoOneDriveDigitalFolder.Properties.Appearance.Options.UseForeColor = true;
            this.infoOneDriveDigitalFolder.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.infoOneDriveDigitalFolder.Properties.InitialImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.about_icon;
            this.infoOneDriveDigitalFolder.Properties.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.infoOneDriveDigitalFolder.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.infoOneDriveDigitalFolder.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.infoOneDriveDigitalFolder.Size = new System.Drawing.Size(24, 24);
            this.infoOneDriveDigitalFolder.TabIndex = 67;
            this.infoOneDriveDigitalFolder.ToolTip = "Όνομα του απομακρυσμένου φακέλου για συγχρονισμό με την υπηρεσία OneDrive.\r\nΟ φάκ" +
    "ελος θα πρέπει να είναι στο root του δικού σας OneDrive.";
            this.infoOneDriveDigitalFolder.ToolTipController = this.toolTipController1;
            // 
            // toolTipController1
            // 
            this.toolTipController1.AppearanceTitle.Options.UseTextOptions = true;
            this.toolTipController1.AppearanceTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.toolTipController1.KeepWhileHovered = true;
            // 
            // edtOneDriveDigitalFolder
            // 
            this.edtOneDriveDigitalFolder.Location = new System.Drawing.Point(202, 19);
            this.edtOneDriveDigitalFolder.Name = "edtOneDriveDigitalFolder";
            this.edtOneDriveDigitalFolder.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.edtOneDriveDigitalFolder.Properties.Appearance.Options.UseFont = true;
            this.edtOneDriveDigitalFolder.Size = new System.Drawing.Size(298, 22);
            this.edtOneDriveDigitalFolder.TabIndex = 66;
            this.edtOneDriveDigitalFolder.EditValueChanged += new System.EventHandler(this.OneDriveAccountSettings_ButtonClick);
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Location = new System.Drawing.Point(133, 22);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(63, 16);
            this.labelControl7.TabIndex = 65;
            this.labelControl7.Text = "Φάκελος:";
            // 
            // btnStartStopOneDrive
            // 
            this.btnStartStopOneDrive.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.btnStartStopOneDrive.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnStartStopOneDrive.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnStartStopOneDrive.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.btnStartStopOneDrive.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnStartStopOneDrive.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnStartStopOneDrive.Appearance.Options.UseBackColor = true;
            this.btnStartStopOneDrive.Appearance.Options.UseBorderColor = true;
            this.btnStartStopOneDrive.Appearance.Options.UseFont = true;
            this.btnStartStopOneDrive.Appearance.Options.UseForeColor = true;
            this.btnStartStopOneDrive.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopOneDrive.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopOneDrive.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopOneDrive.AppearanceDisabled.Options.UseBackColor = true;
            this.btnStartStopOneDrive.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnStartStopOneDrive.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnStartStopOneDrive.Location = new System.Drawing.Point(370, 50);
            this.btnStartStopOneDrive.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnStartStopOneDrive.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStartStopOneDrive.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnStartStopOneDrive.Name = "btnStartStopOneDrive";
            this.btnStartStopOneDrive.Size = new System.Drawing.Size(152, 38);
            this.btnStartStopOneDrive.TabIndex = 64;
            this.btnStartStopOneDrive.Text = "Συγχρονισμός τώρα";
            this.btnStartStopOneDrive.Click += new System.EventHandler(this.OneDriveSyncButton_Click);
            // 
            // oneDriveIntervalTimeSpan
            // 
            this.oneDriveIntervalTimeSpan.EditValue = System.TimeSpan.Parse("00:00:00");
            this.oneDriveIntervalTimeSpan.Location = new System.Drawing.Point(55, 19);
            this.oneDriveIntervalTimeSpan.Name = "oneDriveIntervalTimeSpan";
            this.oneDriveIntervalTimeSpan.Properties.AllowEditDays = false;
            this.oneDriveIntervalTimeSpan.Properties.AllowEditSeconds = false;
            this.oneDriveIntervalTimeSpan.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.oneDriveIntervalTimeSpan.Properties.Appearance.Options.UseFont = true;
            this.oneDriveIntervalTimeSpan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.oneDriveIntervalTimeSpan.Properties.DisplayFormat.FormatString = "HH:mm";
            this.oneDriveIntervalTimeSpan.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.oneDriveIntervalTimeSpan.Properties.EditFormat.FormatString = "HH:mm";
            this.oneDriveIntervalTimeSpan.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.oneDriveIntervalTimeSpan.Properties.Mask.EditMask = "HH:mm";
            this.oneDriveIntervalTimeSpan.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.oneDriveIntervalTimeSpan.Properties.MinMinutes = 1;
            this.oneDriveIntervalTimeSpan.Size = new System.Drawing.Size(64, 22);
            this.oneDriveIntervalTimeSpan.TabIndex = 63;
            this.oneDriveIntervalTimeSpan.EditValueChanged += new System.EventHandler(this.OneDriveAccountSettings_ButtonClick);
            // 
            // lblOneDriveNextRun
            // 
            this.lblOneDriveNextRun.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblOneDriveNextRun.Appearance.Options.UseFont = true;
            this.lblOneDriveNextRun.Location = new System.Drawing.Point(133, 72);
            this.lblOneDriveNextRun.Name = "lblOneDriveNextRun";
            this.lblOneDriveNextRun.Size = new System.Drawing.Size(54, 13);
            this.lblOneDriveNextRun.TabIndex = 60;
            this.lblOneDriveNextRun.Text = "-/-/- --:--";
            // 
            // lblOneDriveLastRun
            // 
            this.lblOneDriveLastRun.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblOneDriveLastRun.Appearance.Options.UseFont = true;
            this.lblOneDriveLastRun.Location = new System.Drawing.Point(133, 50);
            this.lblOneDriveLastRun.Name = "lblOneDriveLastRun";
            this.lblOneDriveLastRun.Size = new System.Drawing.Size(54, 13);
            this.lblOneDriveLastRun.TabIndex = 59;
            this.lblOneDriveLastRun.Text = "-/-/- --:--";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl12.Appearance.Options.UseFont = true;
            this.labelControl12.Location = new System.Drawing.Point(19, 72);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(108, 13);
            this.labelControl12.TabIndex = 58;
            this.labelControl12.Text = "Επόμενη εκτέλεση:";
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl13.Appearance.Options.UseFont = true;
            this.labelControl13.Location = new System.Drawing.Point(12, 50);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(115, 13);
            this.labelControl13.TabIndex = 57;
            this.labelControl13.Text = "Τελευταία εκτέλεση:";
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl14.Appearance.Options.UseFont = true;
            this.labelControl14.Location = new System.Drawing.Point(12, 22);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(37, 16);
            this.labelControl14.TabIndex = 53;
            this.labelControl14.Text = "Κάθε:";
            // 
            // tabServicesGoogle
            // 
            this.tabServicesGoogle.Appearance.Header.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabServicesGoogle.Appearance.Header.Options.UseFont = true;
            this.tabServicesGoogle.Appearance.HeaderActive.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabServicesGoogle.Appearance.HeaderActive.Options.UseFont = true;
            this.tabServicesGoogle.Appearance.HeaderDisabled.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabServicesGoogle.Appearance.HeaderDisabled.Options.UseFont = true;
            this.tabServicesGoogle.Appearance.HeaderHotTracked.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabServicesGoogle.Appearance.HeaderHotTracked.Options.UseFont = true;
            this.tabServicesGoogle.Appearance.PageClient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabServicesGoogle.Appearance.PageClient.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabServicesGoogle.Appearance.PageClient.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabServicesGoogle.Appearance.PageClient.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabServicesGoogle.Appearance.PageClient.Options.UseBackColor = true;
            this.tabServicesGoogle.Appearance.PageClient.Options.UseBorderColor = true;
            this.tabServicesGoogle.Appearance.PageClient.Options.UseFont = true;
            this.tabServicesGoogle.Controls.Add(this.btnConnectGoogleAccount);
            this.tabServicesGoogle.Controls.Add(this.chkEnableGoogleMail);
            this.tabServicesGoogle.Controls.Add(this.chkEnableGoogleDrive);
            this.tabServicesGoogle.Controls.Add(this.groupGoogleMail);
            this.tabServicesGoogle.Controls.Add(this.groupGoogleDrive);
            this.tabServicesGoogle.Name = "tabServicesGoogle";
            this.tabServicesGoogle.Size = new System.Drawing.Size(548, 299);
            this.tabServicesGoogle.Text = "Google";
            // 
            // btnConnectGoogleAccount
            // 
            this.btnConnectGoogleAccount.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnConnectGoogleAccount.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnConnectGoogleAccount.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnConnectGoogleAccount.Appearance.BorderColor = System.Drawing.Color.LightCyan;
            this.btnConnectGoogleAccount.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnConnectGoogleAccount.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnConnectGoogleAccount.Appearance.Options.UseBackColor = true;
            this.btnConnectGoogleAccount.Appearance.Options.UseBorderColor = true;
            this.btnConnectGoogleAccount.Appearance.Options.UseFont = true;
            this.btnConnectGoogleAccount.Appearance.Options.UseForeColor = true;
            this.btnConnectGoogleAccount.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnConnectGoogleAccount.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnConnectGoogleAccount.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnConnectGoogleAccount.AppearanceDisabled.Options.UseBackColor = true;
            this.btnConnectGoogleAccount.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnConnectGoogleAccount.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnConnectGoogleAccount.Location = new System.Drawing.Point(12, 12);
            this.btnConnectGoogleAccount.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnConnectGoogleAccount.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnConnectGoogleAccount.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnConnectGoogleAccount.Name = "btnConnectGoogleAccount";
            this.btnConnectGoogleAccount.Size = new System.Drawing.Size(190, 38);
            this.btnConnectGoogleAccount.TabIndex = 52;
            this.btnConnectGoogleAccount.Text = "Σύνδεση με Google";
            this.btnConnectGoogleAccount.Click += new System.EventHandler(this.GoogleConnectButton_Click);
            // 
            // chkEnableGoogleMail
            // 
            this.chkEnableGoogleMail.AutoSize = true;
            this.chkEnableGoogleMail.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.chkEnableGoogleMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkEnableGoogleMail.Location = new System.Drawing.Point(24, 172);
            this.chkEnableGoogleMail.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkEnableGoogleMail.Name = "chkEnableGoogleMail";
            this.chkEnableGoogleMail.Size = new System.Drawing.Size(235, 20);
            this.chkEnableGoogleMail.TabIndex = 51;
            this.chkEnableGoogleMail.Text = "Συγχρονισμός με Google Mail";
            this.chkEnableGoogleMail.UseVisualStyleBackColor = true;
            this.chkEnableGoogleMail.CheckedChanged += new System.EventHandler(this.GMailEnabledCheck_CheckedChanged);
            this.chkEnableGoogleMail.Click += new System.EventHandler(this.GMailAccountSettings_ButtonClick);
            // 
            // chkEnableGoogleDrive
            // 
            this.chkEnableGoogleDrive.AutoSize = true;
            this.chkEnableGoogleDrive.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.chkEnableGoogleDrive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkEnableGoogleDrive.Location = new System.Drawing.Point(24, 58);
            this.chkEnableGoogleDrive.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkEnableGoogleDrive.Name = "chkEnableGoogleDrive";
            this.chkEnableGoogleDrive.Size = new System.Drawing.Size(244, 20);
            this.chkEnableGoogleDrive.TabIndex = 50;
            this.chkEnableGoogleDrive.Text = "Συγχρονισμός με Google Drive";
            this.chkEnableGoogleDrive.UseVisualStyleBackColor = true;
            this.chkEnableGoogleDrive.CheckedChanged += new System.EventHandler(this.GDriveEnabledCheck_CheckedChanged);
            this.chkEnableGoogleDrive.Click += new System.EventHandler(this.GDriveAccountSettings_ButtonClick);
            // 
            // groupGoogleMail
            // 
            this.groupGoogleMail.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupGoogleMail.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.groupGoogleMail.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.groupGoogleMail.Appearance.Options.UseBackColor = true;
            this.groupGoogleMail.Appearance.Options.UseFont = true;
            this.groupGoogleMail.AppearanceCaption.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.groupGoogleMail.AppearanceCaption.Options.UseFont = true;
            this.groupGoogleMail.Controls.Add(this.pictureEdit2);
            this.groupGoogleMail.Controls.Add(this.edtGMailDigitalFolder);
            this.groupGoogleMail.Controls.Add(this.labelControl6);
            this.groupGoogleMail.Controls.Add(this.lblGMailNextRun);
            this.groupGoogleMail.Controls.Add(this.lblGMailLastRun);
            this.groupGoogleMail.Controls.Add(this.labelControl8);
            this.groupGoogleMail.Controls.Add(this.labelControl9);
            this.groupGoogleMail.Controls.Add(this.labelControl5);
            this.groupGoogleMail.Controls.Add(this.btnStartStopGMail);
            this.groupGoogleMail.Controls.Add(this.gMailIntervalTimeSpan);
            this.groupGoogleMail.Location = new System.Drawing.Point(12, 181);
            this.groupGoogleMail.Name = "groupGoogleMail";
            this.groupGoogleMail.ShowCaption = false;
            this.groupGoogleMail.Size = new System.Drawing.Size(533, 100);
            this.groupGoogleMail.TabIndex = 1;
            this.groupGoogleMail.Text = "Συγχρονισμός με Google Mail";
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEdit2.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.icons8_information_16;
            this.pictureEdit2.Location = new System.Drawing.Point(498, 17);
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit2.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.Appearance.Options.UseForeColor = true;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Properties.InitialImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.about_icon;
            this.pictureEdit2.Properties.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.pictureEdit2.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pictureEdit2.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit2.Size = new System.Drawing.Size(24, 24);
            this.pictureEdit2.TabIndex = 68;
            this.pictureEdit2.ToolTip = "Διαδρομή της ετικέτας για συγχρονισμό μυνημάτων με την υπηρεσία Google Mail. Π.χ." +
    " docs/digital";
            this.pictureEdit2.ToolTipController = this.toolTipController1;
            // 
            // edtGMailDigitalFolder
            // 
            this.edtGMailDigitalFolder.Location = new System.Drawing.Point(202, 19);
            this.edtGMailDigitalFolder.Name = "edtGMailDigitalFolder";
            this.edtGMailDigitalFolder.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.edtGMailDigitalFolder.Properties.Appearance.Options.UseFont = true;
            this.edtGMailDigitalFolder.Size = new System.Drawing.Size(297, 22);
            this.edtGMailDigitalFolder.TabIndex = 62;
            this.edtGMailDigitalFolder.EditValueChanged += new System.EventHandler(this.GMailSettings_Changed);
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.Location = new System.Drawing.Point(142, 22);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(54, 16);
            this.labelControl6.TabIndex = 61;
            this.labelControl6.Text = "Ετικέτα:";
            // 
            // lblGMailNextRun
            // 
            this.lblGMailNextRun.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGMailNextRun.Appearance.Options.UseFont = true;
            this.lblGMailNextRun.Location = new System.Drawing.Point(133, 72);
            this.lblGMailNextRun.Name = "lblGMailNextRun";
            this.lblGMailNextRun.Size = new System.Drawing.Size(54, 13);
            this.lblGMailNextRun.TabIndex = 60;
            this.lblGMailNextRun.Text = "-/-/- --:--";
            // 
            // lblGMailLastRun
            // 
            this.lblGMailLastRun.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGMailLastRun.Appearance.Options.UseFont = true;
            this.lblGMailLastRun.Location = new System.Drawing.Point(133, 50);
            this.lblGMailLastRun.Name = "lblGMailLastRun";
            this.lblGMailLastRun.Size = new System.Drawing.Size(54, 13);
            this.lblGMailLastRun.TabIndex = 59;
            this.lblGMailLastRun.Text = "-/-/- --:--";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl8.Appearance.Options.UseFont = true;
            this.labelControl8.Location = new System.Drawing.Point(19, 72);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(108, 13);
            this.labelControl8.TabIndex = 58;
            this.labelControl8.Text = "Επόμενη εκτέλεση:";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl9.Appearance.Options.UseFont = true;
            this.labelControl9.Location = new System.Drawing.Point(12, 50);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(115, 13);
            this.labelControl9.TabIndex = 57;
            this.labelControl9.Text = "Τελευταία εκτέλεση:";
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Location = new System.Drawing.Point(12, 22);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(37, 16);
            this.labelControl5.TabIndex = 53;
            this.labelControl5.Text = "Κάθε:";
            // 
            // btnStartStopGMail
            // 
            this.btnStartStopGMail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.btnStartStopGMail.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnStartStopGMail.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnStartStopGMail.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.btnStartStopGMail.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnStartStopGMail.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnStartStopGMail.Appearance.Options.UseBackColor = true;
            this.btnStartStopGMail.Appearance.Options.UseBorderColor = true;
            this.btnStartStopGMail.Appearance.Options.UseFont = true;
            this.btnStartStopGMail.Appearance.Options.UseForeColor = true;
            this.btnStartStopGMail.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopGMail.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopGMail.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopGMail.AppearanceDisabled.Options.UseBackColor = true;
            this.btnStartStopGMail.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnStartStopGMail.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnStartStopGMail.Location = new System.Drawing.Point(370, 50);
            this.btnStartStopGMail.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnStartStopGMail.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStartStopGMail.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnStartStopGMail.Name = "btnStartStopGMail";
            this.btnStartStopGMail.Size = new System.Drawing.Size(152, 38);
            this.btnStartStopGMail.TabIndex = 48;
            this.btnStartStopGMail.Text = "Συγχρονισμός τώρα";
            this.btnStartStopGMail.Click += new System.EventHandler(this.GMailSyncButton_Click);
            // 
            // gMailIntervalTimeSpan
            // 
            this.gMailIntervalTimeSpan.EditValue = System.TimeSpan.Parse("00:00:00");
            this.gMailIntervalTimeSpan.Location = new System.Drawing.Point(55, 19);
            this.gMailIntervalTimeSpan.Name = "gMailIntervalTimeSpan";
            this.gMailIntervalTimeSpan.Properties.AllowEditDays = false;
            this.gMailIntervalTimeSpan.Properties.AllowEditSeconds = false;
            this.gMailIntervalTimeSpan.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gMailIntervalTimeSpan.Properties.Appearance.Options.UseFont = true;
            this.gMailIntervalTimeSpan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.gMailIntervalTimeSpan.Properties.DisplayFormat.FormatString = "HH:mm";
            this.gMailIntervalTimeSpan.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gMailIntervalTimeSpan.Properties.EditFormat.FormatString = "HH:mm";
            this.gMailIntervalTimeSpan.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gMailIntervalTimeSpan.Properties.Mask.EditMask = "HH:mm";
            this.gMailIntervalTimeSpan.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.gMailIntervalTimeSpan.Properties.MinMinutes = 1;
            this.gMailIntervalTimeSpan.Size = new System.Drawing.Size(64, 22);
            this.gMailIntervalTimeSpan.TabIndex = 47;
            this.gMailIntervalTimeSpan.EditValueChanged += new System.EventHandler(this.GMailSettings_Changed);
            // 
            // groupGoogleDrive
            // 
            this.groupGoogleDrive.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupGoogleDrive.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.groupGoogleDrive.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.groupGoogleDrive.Appearance.Options.UseBackColor = true;
            this.groupGoogleDrive.Appearance.Options.UseFont = true;
            this.groupGoogleDrive.AppearanceCaption.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.groupGoogleDrive.AppearanceCaption.Options.UseFont = true;
            this.groupGoogleDrive.Controls.Add(this.pictureEdit1);
            this.groupGoogleDrive.Controls.Add(this.edtGDriveDigitalFolder);
            this.groupGoogleDrive.Controls.Add(this.labelControl4);
            this.groupGoogleDrive.Controls.Add(this.lblGDriveNextRun);
            this.groupGoogleDrive.Controls.Add(this.lblGDriveLastRun);
            this.groupGoogleDrive.Controls.Add(this.labelControl2);
            this.groupGoogleDrive.Controls.Add(this.lblLastRun);
            this.groupGoogleDrive.Controls.Add(this.labelControl1);
            this.groupGoogleDrive.Controls.Add(this.btnStartStopGDrive);
            this.groupGoogleDrive.Controls.Add(this.gDriveIntervalTimeSpan);
            this.groupGoogleDrive.Location = new System.Drawing.Point(12, 67);
            this.groupGoogleDrive.Name = "groupGoogleDrive";
            this.groupGoogleDrive.ShowCaption = false;
            this.groupGoogleDrive.Size = new System.Drawing.Size(534, 100);
            this.groupGoogleDrive.TabIndex = 0;
            this.groupGoogleDrive.Text = "Συγχρονισμός με Google Drive";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEdit1.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.icons8_information_16;
            this.pictureEdit1.Location = new System.Drawing.Point(498, 17);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.Appearance.Options.UseForeColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.InitialImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.about_icon;
            this.pictureEdit1.Properties.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.pictureEdit1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pictureEdit1.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pictureEdit1.Size = new System.Drawing.Size(24, 24);
            this.pictureEdit1.TabIndex = 68;
            this.pictureEdit1.ToolTip = "Όνομα του απομακρυσμένου φακέλου για συγχρονισμό με την υπηρεσία Google Drive.\r\nΟ" +
    " φάκελος θα πρέπει να είναι στο root του δικού σας Google Drive.";
            this.pictureEdit1.ToolTipController = this.toolTipController1;
            // 
            // edtGDriveDigitalFolder
            // 
            this.edtGDriveDigitalFolder.Location = new System.Drawing.Point(202, 19);
            this.edtGDriveDigitalFolder.Name = "edtGDriveDigitalFolder";
            this.edtGDriveDigitalFolder.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.edtGDriveDigitalFolder.Properties.Appearance.Options.UseFont = true;
            this.edtGDriveDigitalFolder.Size = new System.Drawing.Size(297, 22);
            this.edtGDriveDigitalFolder.TabIndex = 58;
            this.edtGDriveDigitalFolder.EditValueChanged += new System.EventHandler(this.GDriveSettings_Changed);
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Location = new System.Drawing.Point(133, 22);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(63, 16);
            this.labelControl4.TabIndex = 57;
            this.labelControl4.Text = "Φάκελος:";
            // 
            // lblGDriveNextRun
            // 
            this.lblGDriveNextRun.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGDriveNextRun.Appearance.Options.UseFont = true;
            this.lblGDriveNextRun.Location = new System.Drawing.Point(133, 72);
            this.lblGDriveNextRun.Name = "lblGDriveNextRun";
            this.lblGDriveNextRun.Size = new System.Drawing.Size(54, 13);
            this.lblGDriveNextRun.TabIndex = 56;
            this.lblGDriveNextRun.Text = "-/-/- --:--";
            // 
            // lblGDriveLastRun
            // 
            this.lblGDriveLastRun.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGDriveLastRun.Appearance.Options.UseFont = true;
            this.lblGDriveLastRun.Location = new System.Drawing.Point(133, 50);
            this.lblGDriveLastRun.Name = "lblGDriveLastRun";
            this.lblGDriveLastRun.Size = new System.Drawing.Size(54, 13);
            this.lblGDriveLastRun.TabIndex = 55;
            this.lblGDriveLastRun.Text = "-/-/- --:--";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(19, 72);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(108, 13);
            this.labelControl2.TabIndex = 54;
            this.labelControl2.Text = "Επόμενη εκτέλεση:";
            // 
            // lblLastRun
            // 
            this.lblLastRun.Appearance.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLastRun.Appearance.Options.UseFont = true;
            this.lblLastRun.Location = new System.Drawing.Point(12, 50);
            this.lblLastRun.Name = "lblLastRun";
            this.lblLastRun.Size = new System.Drawing.Size(115, 13);
            this.lblLastRun.TabIndex = 53;
            this.lblLastRun.Text = "Τελευταία εκτέλεση:";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(12, 22);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(37, 16);
            this.labelControl1.TabIndex = 52;
            this.labelControl1.Text = "Κάθε:";
            // 
            // btnStartStopGDrive
            // 
            this.btnStartStopGDrive.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.btnStartStopGDrive.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnStartStopGDrive.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnStartStopGDrive.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.btnStartStopGDrive.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnStartStopGDrive.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnStartStopGDrive.Appearance.Options.UseBackColor = true;
            this.btnStartStopGDrive.Appearance.Options.UseBorderColor = true;
            this.btnStartStopGDrive.Appearance.Options.UseFont = true;
            this.btnStartStopGDrive.Appearance.Options.UseForeColor = true;
            this.btnStartStopGDrive.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopGDrive.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopGDrive.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStartStopGDrive.AppearanceDisabled.Options.UseBackColor = true;
            this.btnStartStopGDrive.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnStartStopGDrive.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnStartStopGDrive.Location = new System.Drawing.Point(370, 50);
            this.btnStartStopGDrive.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnStartStopGDrive.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStartStopGDrive.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnStartStopGDrive.Name = "btnStartStopGDrive";
            this.btnStartStopGDrive.Size = new System.Drawing.Size(152, 38);
            this.btnStartStopGDrive.TabIndex = 50;
            this.btnStartStopGDrive.Text = "Συγχρονισμός τώρα";
            this.btnStartStopGDrive.Click += new System.EventHandler(this.GDriveSyncButton_Click);
            // 
            // gDriveIntervalTimeSpan
            // 
            this.gDriveIntervalTimeSpan.EditValue = System.TimeSpan.Parse("00:00:00");
            this.gDriveIntervalTimeSpan.Location = new System.Drawing.Point(55, 19);
            this.gDriveIntervalTimeSpan.Name = "gDriveIntervalTimeSpan";
            this.gDriveIntervalTimeSpan.Properties.AllowEditDays = false;
            this.gDriveIntervalTimeSpan.Properties.AllowEditSeconds = false;
            this.gDriveIntervalTimeSpan.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gDriveIntervalTimeSpan.Properties.Appearance.Options.UseFont = true;
            this.gDriveIntervalTimeSpan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.gDriveIntervalTimeSpan.Properties.DisplayFormat.FormatString = "HH:mm";
            this.gDriveIntervalTimeSpan.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gDriveIntervalTimeSpan.Properties.EditFormat.FormatString = "HH:mm";
            this.gDriveIntervalTimeSpan.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gDriveIntervalTimeSpan.Properties.Mask.EditMask = "HH:mm";
            this.gDriveIntervalTimeSpan.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.gDriveIntervalTimeSpan.Properties.MinMinutes = 1;
            this.gDriveIntervalTimeSpan.Size = new System.Drawing.Size(64, 22);
            this.gDriveIntervalTimeSpan.TabIndex = 49;
            this.gDriveIntervalTimeSpan.EditValueChanged += new System.EventHandler(this.GDriveSettings_Changed);
            // 
            // tabTransferLedger
            // 
            this.tabTransferLedger.Appearance.Header.BackColor = System.Drawing.Color.Transparent;
            this.tabTransferLedger.Appearance.Header.BackColor2 = System.Drawing.Color.Transparent;
            this.tabTransferLedger.Appearance.Header.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabTransferLedger.Appearance.Header.Options.UseBackColor = true;
            this.tabTransferLedger.Appearance.Header.Options.UseFont = true;
            this.tabTransferLedger.Appearance.HeaderActive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(79)))), ((int)(((byte)(82)))));
            this.tabTransferLedger.Appearance.HeaderActive.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(79)))), ((int)(((byte)(82)))));
            this.tabTransferLedger.Appearance.HeaderActive.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabTransferLedger.Appearance.HeaderActive.Options.UseBackColor = true;
            this.tabTransferLedger.Appearance.HeaderActive.Options.UseFont = true;
            this.tabTransferLedger.Appearance.HeaderDisabled.BackColor = System.Drawing.Color.Transparent;
            this.tabTransferLedger.Appearance.HeaderDisabled.BackColor2 = System.Drawing.Color.Transparent;
            this.tabTransferLedger.Appearance.HeaderDisabled.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabTransferLedger.Appearance.HeaderDisabled.Options.UseBackColor = true;
            this.tabTransferLedger.Appearance.HeaderDisabled.Options.UseFont = true;
            this.tabTransferLedger.Appearance.HeaderHotTracked.BackColor = System.Drawing.Color.Transparent;
            this.tabTransferLedger.Appearance.HeaderHotTracked.BackColor2 = System.Drawing.Color.Transparent;
            this.tabTransferLedger.Appearance.HeaderHotTracked.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabTransferLedger.Appearance.HeaderHotTracked.Options.UseBackColor = true;
            this.tabTransferLedger.Appearance.HeaderHotTracked.Options.UseFont = true;
            this.tabTransferLedger.Appearance.PageClient.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabTransferLedger.Appearance.PageClient.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabTransferLedger.Appearance.PageClient.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.tabTransferLedger.Appearance.PageClient.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.tabTransferLedger.Appearance.PageClient.Options.UseBackColor = true;
            this.tabTransferLedger.Appearance.PageClient.Options.UseBorderColor = true;
            this.tabTransferLedger.Appearance.PageClient.Options.UseFont = true;
            this.tabTransferLedger.Controls.Add(this.layoutBody);
            this.tabTransferLedger.Name = "tabTransferLedger";
            this.tabTransferLedger.Size = new System.Drawing.Size(676, 376);
            this.tabTransferLedger.Text = "Μεταφορά στη Λογιστική";
            // 
            // layoutBody
            // 
            this.layoutBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutBody.ColumnCount = 1;
            this.layoutBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutBody.Controls.Add(this.pnlHeader, 0, 0);
            this.layoutBody.Controls.Add(this.pnlDatabase, 0, 1);
            this.layoutBody.Controls.Add(this.pnlSettings, 0, 2);
            this.layoutBody.Controls.Add(this.pnlProgress, 0, 3);
            this.layoutBody.Controls.Add(this.pnlScan, 0, 4);
            this.layoutBody.Location = new System.Drawing.Point(-3, 12);
            this.layoutBody.Name = "layoutBody";
            this.layoutBody.RowCount = 5;
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.36269F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.89247F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.82796F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34.94624F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.58064F));
            this.layoutBody.Size = new System.Drawing.Size(673, 361);
            this.layoutBody.TabIndex = 15;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.btnDbEdit);
            this.pnlHeader.Controls.Add(this.btnDbSave);
            this.pnlHeader.Controls.Add(this.lblScanTitle);
            this.pnlHeader.Controls.Add(this.btnDbCancel);
            this.pnlHeader.Location = new System.Drawing.Point(3, 3);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(681, 30);
            this.pnlHeader.TabIndex = 82;
            // 
            // btnDbEdit
            // 
            this.btnDbEdit.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnDbEdit.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnDbEdit.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnDbEdit.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.btnDbEdit.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnDbEdit.Appearance.Options.UseBackColor = true;
            this.btnDbEdit.Appearance.Options.UseBorderColor = true;
            this.btnDbEdit.Appearance.Options.UseFont = true;
            this.btnDbEdit.Appearance.Options.UseForeColor = true;
            this.btnDbEdit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnDbEdit.ImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.icon_edit;
            this.btnDbEdit.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnDbEdit.Location = new System.Drawing.Point(636, 3);
            this.btnDbEdit.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnDbEdit.Name = "btnDbEdit";
            this.btnDbEdit.Size = new System.Drawing.Size(24, 24);
            this.btnDbEdit.TabIndex = 7;
            this.btnDbEdit.Click += new System.EventHandler(this.BtnEditDb_Click);
            // 
            // btnDbSave
            // 
            this.btnDbSave.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnDbSave.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnDbSave.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnDbSave.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.btnDbSave.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnDbSave.Appearance.Options.UseBackColor = true;
            this.btnDbSave.Appearance.Options.UseBorderColor = true;
            this.btnDbSave.Appearance.Options.UseFont = true;
            this.btnDbSave.Appearance.Options.UseForeColor = true;
            this.btnDbSave.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnDbSave.ImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.icon_save;
            this.btnDbSave.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnDbSave.Location = new System.Drawing.Point(606, 3);
            this.btnDbSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnDbSave.Name = "btnDbSave";
            this.btnDbSave.Size = new System.Drawing.Size(24, 24);
            this.btnDbSave.TabIndex = 5;
            this.btnDbSave.Visible = false;
            this.btnDbSave.Click += new System.EventHandler(this.BtnSaveDb_Click);
            // 
            // lblScanTitle
            // 
            this.lblScanTitle.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblScanTitle.AutoSize = true;
            this.lblScanTitle.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblScanTitle.Location = new System.Drawing.Point(15, 7);
            this.lblScanTitle.Name = "lblScanTitle";
            this.lblScanTitle.Size = new System.Drawing.Size(401, 17);
            this.lblScanTitle.TabIndex = 83;
            this.lblScanTitle.Text = "Στοιχεία Σύνδεσης με Βάση Δεδομένων Λογιστικής";
            this.lblScanTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnDbCancel
            // 
            this.btnDbCancel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnDbCancel.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnDbCancel.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnDbCancel.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.btnDbCancel.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnDbCancel.Appearance.Options.UseBackColor = true;
            this.btnDbCancel.Appearance.Options.UseBorderColor = true;
            this.btnDbCancel.Appearance.Options.UseFont = true;
            this.btnDbCancel.Appearance.Options.UseForeColor = true;
            this.btnDbCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnDbCancel.ImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.icon_cancel;
            this.btnDbCancel.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnDbCancel.Location = new System.Drawing.Point(636, 3);
            this.btnDbCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnDbCancel.Name = "btnDbCancel";
            this.btnDbCancel.Size = new System.Drawing.Size(24, 24);
            this.btnDbCancel.TabIndex = 6;
            this.btnDbCancel.Visible = false;
            this.btnDbCancel.Click += new System.EventHandler(this.BtnUpdateDb_Click);
            // 
            // pnlDatabase
            // 
            this.pnlDatabase.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlDatabase.Controls.Add(this.txtDbUsername);
            this.pnlDatabase.Controls.Add(this.txtDbHost);
            this.pnlDatabase.Controls.Add(this.txtDbName);
            this.pnlDatabase.Controls.Add(this.txtDbPassword);
            this.pnlDatabase.Controls.Add(this.lblDbName);
            this.pnlDatabase.Controls.Add(this.lblDbPassword);
            this.pnlDatabase.Controls.Add(this.lblDbUsername);
            this.pnlDatabase.Controls.Add(this.lblDbHost);
            this.pnlDatabase.Location = new System.Drawing.Point(3, 40);
            this.pnlDatabase.Name = "pnlDatabase";
            this.pnlDatabase.Size = new System.Drawing.Size(681, 66);
            this.pnlDatabase.TabIndex = 84;
            // 
            // txtDbUsername
            // 
            this.txtDbUsername.Enabled = false;
            this.txtDbUsername.Location = new System.Drawing.Point(109, 34);
            this.txtDbUsername.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtDbUsername.Name = "txtDbUsername";
            this.txtDbUsername.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtDbUsername.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtDbUsername.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtDbUsername.Properties.Appearance.Options.UseBorderColor = true;
            this.txtDbUsername.Properties.Appearance.Options.UseFont = true;
            this.txtDbUsername.Properties.Appearance.Options.UseForeColor = true;
            this.txtDbUsername.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtDbUsername.Size = new System.Drawing.Size(215, 24);
            this.txtDbUsername.TabIndex = 3;
            // 
            // txtDbHost
            // 
            this.txtDbHost.Enabled = false;
            this.txtDbHost.Location = new System.Drawing.Point(109, 6);
            this.txtDbHost.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtDbHost.Name = "txtDbHost";
            this.txtDbHost.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtDbHost.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtDbHost.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtDbHost.Properties.Appearance.Options.UseBorderColor = true;
            this.txtDbHost.Properties.Appearance.Options.UseFont = true;
            this.txtDbHost.Properties.Appearance.Options.UseForeColor = true;
            this.txtDbHost.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtDbHost.Size = new System.Drawing.Size(215, 24);
            this.txtDbHost.TabIndex = 1;
            // 
            // txtDbName
            // 
            this.txtDbName.Enabled = false;
            this.txtDbName.Location = new System.Drawing.Point(445, 6);
            this.txtDbName.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtDbName.Name = "txtDbName";
            this.txtDbName.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtDbName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtDbName.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtDbName.Properties.Appearance.Options.UseBorderColor = true;
            this.txtDbName.Properties.Appearance.Options.UseFont = true;
            this.txtDbName.Properties.Appearance.Options.UseForeColor = true;
            this.txtDbName.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtDbName.Size = new System.Drawing.Size(215, 24);
            this.txtDbName.TabIndex = 2;
            // 
            // txtDbPassword
            // 
            this.txtDbPassword.Enabled = false;
            this.txtDbPassword.Location = new System.Drawing.Point(445, 34);
            this.txtDbPassword.Margin = new System.Windows.Forms.Padding(3, 0, 10, 3);
            this.txtDbPassword.Name = "txtDbPassword";
            this.txtDbPassword.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.txtDbPassword.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtDbPassword.Properties.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.txtDbPassword.Properties.Appearance.Options.UseBorderColor = true;
            this.txtDbPassword.Properties.Appearance.Options.UseFont = true;
            this.txtDbPassword.Properties.Appearance.Options.UseForeColor = true;
            this.txtDbPassword.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtDbPassword.Properties.PasswordChar = '*';
            this.txtDbPassword.Size = new System.Drawing.Size(215, 24);
            this.txtDbPassword.TabIndex = 4;
            // 
            // lblDbName
            // 
            this.lblDbName.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDbName.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDbName.Location = new System.Drawing.Point(353, 6);
            this.lblDbName.Name = "lblDbName";
            this.lblDbName.Size = new System.Drawing.Size(100, 23);
            this.lblDbName.TabIndex = 84;
            this.lblDbName.Text = "Database:";
            this.lblDbName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDbPassword
            // 
            this.lblDbPassword.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDbPassword.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDbPassword.Location = new System.Drawing.Point(353, 34);
            this.lblDbPassword.Name = "lblDbPassword";
            this.lblDbPassword.Size = new System.Drawing.Size(100, 23);
            this.lblDbPassword.TabIndex = 85;
            this.lblDbPassword.Text = "Password:";
            this.lblDbPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDbUsername
            // 
            this.lblDbUsername.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDbUsername.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDbUsername.Location = new System.Drawing.Point(15, 33);
            this.lblDbUsername.Name = "lblDbUsername";
            this.lblDbUsername.Size = new System.Drawing.Size(100, 23);
            this.lblDbUsername.TabIndex = 86;
            this.lblDbUsername.Text = "Username:";
            this.lblDbUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDbHost
            // 
            this.lblDbHost.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDbHost.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDbHost.Location = new System.Drawing.Point(15, 6);
            this.lblDbHost.Name = "lblDbHost";
            this.lblDbHost.Size = new System.Drawing.Size(100, 23);
            this.lblDbHost.TabIndex = 87;
            this.lblDbHost.Text = "Host:";
            this.lblDbHost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlSettings
            // 
            this.pnlSettings.Controls.Add(this.chkPreProcess);
            this.pnlSettings.Controls.Add(this.pbSelectFolder);
            this.pnlSettings.Controls.Add(this.txtSelectFolder);
            this.pnlSettings.Controls.Add(this.lblFolder);
            this.pnlSettings.Location = new System.Drawing.Point(3, 112);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(681, 36);
            this.pnlSettings.TabIndex = 88;
            // 
            // chkPreProcess
            // 
            this.chkPreProcess.Location = new System.Drawing.Point(552, 4);
            this.chkPreProcess.Name = "chkPreProcess";
            this.chkPreProcess.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkPreProcess.Properties.Appearance.Options.UseFont = true;
            this.chkPreProcess.Properties.Appearance.Options.UseTextOptions = true;
            this.chkPreProcess.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.chkPreProcess.Properties.Caption = "Προεργασία παραστατικών";
            this.chkPreProcess.Properties.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.chkPreProcess.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.chkPreProcess.Size = new System.Drawing.Size(112, 32);
            this.chkPreProcess.TabIndex = 105;
            this.chkPreProcess.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
            // 
            // pbSelectFolder
            // 
            this.pbSelectFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbSelectFolder.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbSelectFolder.Image = global::ZaldeMex.DesktopApp.Properties.Resources.BrowseButton;
            this.pbSelectFolder.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CheckboxOpenYes;
            this.pbSelectFolder.Location = new System.Drawing.Point(502, 5);
            this.pbSelectFolder.Name = "pbSelectFolder";
            this.pbSelectFolder.Size = new System.Drawing.Size(44, 27);
            this.pbSelectFolder.TabIndex = 16;
            this.pbSelectFolder.TabStop = false;
            this.pbSelectFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // txtSelectFolder
            // 
            this.txtSelectFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.txtSelectFolder.Enabled = false;
            this.txtSelectFolder.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.txtSelectFolder.Location = new System.Drawing.Point(139, 5);
            this.txtSelectFolder.Name = "txtSelectFolder";
            this.txtSelectFolder.ReadOnly = true;
            this.txtSelectFolder.ShortcutsEnabled = false;
            this.txtSelectFolder.Size = new System.Drawing.Size(363, 27);
            this.txtSelectFolder.TabIndex = 90;
            this.txtSelectFolder.TabStop = false;
            // 
            // lblFolder
            // 
            this.lblFolder.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFolder.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFolder.Location = new System.Drawing.Point(15, 6);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(150, 23);
            this.lblFolder.TabIndex = 89;
            this.lblFolder.Text = "Αποθήκευση σε:";
            this.lblFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.lblStatsMeanTime);
            this.pnlProgress.Controls.Add(this.lblScanInProgress);
            this.pnlProgress.Controls.Add(this.imgSpinner);
            this.pnlProgress.Controls.Add(this.imgWait);
            this.pnlProgress.Controls.Add(this.lblStatsEndTime);
            this.pnlProgress.Controls.Add(this.lblProgressStatistics4);
            this.pnlProgress.Controls.Add(this.lblStatsRemainTime);
            this.pnlProgress.Controls.Add(this.lblProgressStatistics3);
            this.pnlProgress.Controls.Add(this.lblProgressStatistics2);
            this.pnlProgress.Controls.Add(this.lblStatsTotalTime);
            this.pnlProgress.Controls.Add(this.lblProgressStatistics1);
            this.pnlProgress.Controls.Add(this.daProgressBar);
            this.pnlProgress.Controls.Add(this.lblProgressDescription);
            this.pnlProgress.Location = new System.Drawing.Point(3, 154);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(667, 120);
            this.pnlProgress.TabIndex = 18;
            // 
            // lblStatsMeanTime
            // 
            this.lblStatsMeanTime.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStatsMeanTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.lblStatsMeanTime.Location = new System.Drawing.Point(577, 58);
            this.lblStatsMeanTime.Name = "lblStatsMeanTime";
            this.lblStatsMeanTime.Size = new System.Drawing.Size(46, 14);
            this.lblStatsMeanTime.TabIndex = 96;
            this.lblStatsMeanTime.Text = "00:00";
            this.lblStatsMeanTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblScanInProgress
            // 
            this.lblScanInProgress.AutoSize = true;
            this.lblScanInProgress.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblScanInProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.lblScanInProgress.Location = new System.Drawing.Point(268, 65);
            this.lblScanInProgress.Name = "lblScanInProgress";
            this.lblScanInProgress.Size = new System.Drawing.Size(145, 14);
            this.lblScanInProgress.TabIndex = 103;
            this.lblScanInProgress.Text = "Σκανάρισμα σε εξέλιξη";
            this.lblScanInProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblScanInProgress.Visible = false;
            // 
            // imgSpinner
            // 
            this.imgSpinner.Image = global::ZaldeMex.DesktopApp.Properties.Resources.loader_light;
            this.imgSpinner.Location = new System.Drawing.Point(324, 32);
            this.imgSpinner.Name = "imgSpinner";
            this.imgSpinner.Size = new System.Drawing.Size(32, 32);
            this.imgSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgSpinner.TabIndex = 102;
            this.imgSpinner.TabStop = false;
            this.imgSpinner.Visible = false;
            // 
            // imgWait
            // 
            this.imgWait.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgWait.ErrorImage = null;
            this.imgWait.Image = global::ZaldeMex.DesktopApp.Properties.Resources.loader_light;
            this.imgWait.Location = new System.Drawing.Point(496, 12);
            this.imgWait.Name = "imgWait";
            this.imgWait.Size = new System.Drawing.Size(32, 32);
            this.imgWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgWait.TabIndex = 101;
            this.imgWait.TabStop = false;
            // 
            // lblStatsEndTime
            // 
            this.lblStatsEndTime.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStatsEndTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.lblStatsEndTime.Location = new System.Drawing.Point(543, 85);
            this.lblStatsEndTime.Name = "lblStatsEndTime";
            this.lblStatsEndTime.Size = new System.Drawing.Size(80, 14);
            this.lblStatsEndTime.TabIndex = 100;
            this.lblStatsEndTime.Text = "00:00:00";
            this.lblStatsEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProgressStatistics4
            // 
            this.lblProgressStatistics4.AutoSize = true;
            this.lblProgressStatistics4.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProgressStatistics4.ForeColor = System.Drawing.Color.Gray;
            this.lblProgressStatistics4.Location = new System.Drawing.Point(370, 85);
            this.lblProgressStatistics4.Name = "lblProgressStatistics4";
            this.lblProgressStatistics4.Size = new System.Drawing.Size(132, 14);
            this.lblProgressStatistics4.TabIndex = 99;
            this.lblProgressStatistics4.Text = "Ώρα Ολοκλήρωσης:";
            this.lblProgressStatistics4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStatsRemainTime
            // 
            this.lblStatsRemainTime.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStatsRemainTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.lblStatsRemainTime.Location = new System.Drawing.Point(220, 85);
            this.lblStatsRemainTime.Name = "lblStatsRemainTime";
            this.lblStatsRemainTime.Size = new System.Drawing.Size(88, 14);
            this.lblStatsRemainTime.TabIndex = 98;
            this.lblStatsRemainTime.Text = "00:00:00";
            this.lblStatsRemainTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProgressStatistics3
            // 
            this.lblProgressStatistics3.AutoSize = true;
            this.lblProgressStatistics3.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProgressStatistics3.ForeColor = System.Drawing.Color.Gray;
            this.lblProgressStatistics3.Location = new System.Drawing.Point(55, 85);
            this.lblProgressStatistics3.Name = "lblProgressStatistics3";
            this.lblProgressStatistics3.Size = new System.Drawing.Size(150, 14);
            this.lblProgressStatistics3.TabIndex = 97;
            this.lblProgressStatistics3.Text = "Υπολειπόμενος χρόνος:";
            this.lblProgressStatistics3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProgressStatistics2
            // 
            this.lblProgressStatistics2.AutoSize = true;
            this.lblProgressStatistics2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProgressStatistics2.ForeColor = System.Drawing.Color.Gray;
            this.lblProgressStatistics2.Location = new System.Drawing.Point(370, 58);
            this.lblProgressStatistics2.Name = "lblProgressStatistics2";
            this.lblProgressStatistics2.Size = new System.Drawing.Size(210, 14);
            this.lblProgressStatistics2.TabIndex = 95;
            this.lblProgressStatistics2.Text = "Μέσος χρόνος ανά παραστατικό:";
            this.lblProgressStatistics2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStatsTotalTime
            // 
            this.lblStatsTotalTime.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStatsTotalTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.lblStatsTotalTime.Location = new System.Drawing.Point(217, 58);
            this.lblStatsTotalTime.Name = "lblStatsTotalTime";
            this.lblStatsTotalTime.Size = new System.Drawing.Size(91, 14);
            this.lblStatsTotalTime.TabIndex = 94;
            this.lblStatsTotalTime.Text = "00:00:00";
            this.lblStatsTotalTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProgressStatistics1
            // 
            this.lblProgressStatistics1.AutoSize = true;
            this.lblProgressStatistics1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProgressStatistics1.ForeColor = System.Drawing.Color.Gray;
            this.lblProgressStatistics1.Location = new System.Drawing.Point(55, 58);
            this.lblProgressStatistics1.Name = "lblProgressStatistics1";
            this.lblProgressStatistics1.Size = new System.Drawing.Size(123, 14);
            this.lblProgressStatistics1.TabIndex = 93;
            this.lblProgressStatistics1.Text = "Συνολικός χρόνος:";
            this.lblProgressStatistics1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // daProgressBar
            // 
            this.daProgressBar.Location = new System.Drawing.Point(191, 17);
            this.daProgressBar.Name = "daProgressBar";
            this.daProgressBar.Properties.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.daProgressBar.Properties.Appearance.BorderColor = System.Drawing.Color.Silver;
            this.daProgressBar.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.daProgressBar.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.daProgressBar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.daProgressBar.Properties.EndColor = System.Drawing.Color.DodgerBlue;
            this.daProgressBar.Properties.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
            this.daProgressBar.Properties.LookAndFeel.SkinMaskColor = System.Drawing.Color.DodgerBlue;
            this.daProgressBar.Properties.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.DodgerBlue;
            this.daProgressBar.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.daProgressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.daProgressBar.Properties.PercentView = false;
            this.daProgressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            this.daProgressBar.Properties.ShowTitle = true;
            this.daProgressBar.Properties.StartColor = System.Drawing.Color.DodgerBlue;
            this.daProgressBar.Size = new System.Drawing.Size(299, 22);
            this.daProgressBar.TabIndex = 92;
            // 
            // lblProgressDescription
            // 
            this.lblProgressDescription.AutoSize = true;
            this.lblProgressDescription.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProgressDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.lblProgressDescription.Location = new System.Drawing.Point(393, 10);
            this.lblProgressDescription.Name = "lblProgressDescription";
            this.lblProgressDescription.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.lblProgressDescription.Size = new System.Drawing.Size(40, 14);
            this.lblProgressDescription.TabIndex = 91;
            this.lblProgressDescription.Visible = false;
            // 
            // pnlScan
            // 
            this.pnlScan.Controls.Add(this.btnDoOcr);
            this.pnlScan.Controls.Add(this.btnStart);
            this.pnlScan.Location = new System.Drawing.Point(3, 280);
            this.pnlScan.Name = "pnlScan";
            this.pnlScan.Size = new System.Drawing.Size(667, 74);
            this.pnlScan.TabIndex = 92;
            // 
            // btnDoOcr
            // 
            this.btnDoOcr.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDoOcr.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnDoOcr.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnDoOcr.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnDoOcr.Appearance.Font = new System.Drawing.Font("Tahoma", 13F);
            this.btnDoOcr.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnDoOcr.Appearance.Options.UseBackColor = true;
            this.btnDoOcr.Appearance.Options.UseBorderColor = true;
            this.btnDoOcr.Appearance.Options.UseFont = true;
            this.btnDoOcr.Appearance.Options.UseForeColor = true;
            this.btnDoOcr.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnDoOcr.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnDoOcr.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnDoOcr.AppearanceDisabled.Options.UseBackColor = true;
            this.btnDoOcr.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnDoOcr.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnDoOcr.Location = new System.Drawing.Point(368, 14);
            this.btnDoOcr.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnDoOcr.Name = "btnDoOcr";
            this.btnDoOcr.Size = new System.Drawing.Size(250, 47);
            this.btnDoOcr.TabIndex = 9;
            this.btnDoOcr.Text = "ΜΕΤΑΦΟΡΑ ΣΤΗ ΛΟΓΙΣΤΙΚΗ";
            this.btnDoOcr.Click += new System.EventHandler(this.ScanOcr_Click);
            // 
            // btnStart
            // 
            this.btnStart.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnStart.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnStart.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnStart.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnStart.Appearance.Font = new System.Drawing.Font("Tahoma", 13F);
            this.btnStart.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnStart.Appearance.Options.UseBackColor = true;
            this.btnStart.Appearance.Options.UseBorderColor = true;
            this.btnStart.Appearance.Options.UseFont = true;
            this.btnStart.Appearance.Options.UseForeColor = true;
            this.btnStart.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStart.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStart.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnStart.AppearanceDisabled.Options.UseBackColor = true;
            this.btnStart.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnStart.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnStart.Location = new System.Drawing.Point(58, 14);
            this.btnStart.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(250, 47);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "ΣΑΡΩΣΗ ΠΑΡΑΣΤΑΤΙΚΩΝ";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // tabLedgerScheduler
            // 
            this.tabLedgerScheduler.Controls.Add(this.chkSchedulerEnabled);
            this.tabLedgerScheduler.Controls.Add(this.btnSchedulerSettingsSave);
            this.tabLedgerScheduler.Controls.Add(this.groupLedgerScheduler);
            this.tabLedgerScheduler.Name = "tabLedgerScheduler";
            this.tabLedgerScheduler.Size = new System.Drawing.Size(676, 376);
            this.tabLedgerScheduler.Text = "Χρονοπρογραμματισμός";
            // 
            // chkSchedulerEnabled
            // 
            this.chkSchedulerEnabled.AutoSize = true;
            this.chkSchedulerEnabled.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.chkSchedulerEnabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkSchedulerEnabled.Location = new System.Drawing.Point(23, 9);
            this.chkSchedulerEnabled.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkSchedulerEnabled.Name = "chkSchedulerEnabled";
            this.chkSchedulerEnabled.Size = new System.Drawing.Size(344, 20);
            this.chkSchedulerEnabled.TabIndex = 107;
            this.chkSchedulerEnabled.Text = "Προγραμματισμένη μεταφορά στη λογιστική";
            this.chkSchedulerEnabled.UseVisualStyleBackColor = true;
            this.chkSchedulerEnabled.CheckedChanged += new System.EventHandler(this.LedgerSchedulerService_CheckedChanged);
            // 
            // btnSchedulerSettingsSave
            // 
            this.btnSchedulerSettingsSave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnSchedulerSettingsSave.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnSchedulerSettingsSave.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnSchedulerSettingsSave.Appearance.BorderColor = System.Drawing.Color.MistyRose;
            this.btnSchedulerSettingsSave.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSchedulerSettingsSave.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnSchedulerSettingsSave.Appearance.Options.UseBackColor = true;
            this.btnSchedulerSettingsSave.Appearance.Options.UseBorderColor = true;
            this.btnSchedulerSettingsSave.Appearance.Options.UseFont = true;
            this.btnSchedulerSettingsSave.Appearance.Options.UseForeColor = true;
            this.btnSchedulerSettingsSave.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSchedulerSettingsSave.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSchedulerSettingsSave.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSchedulerSettingsSave.AppearanceDisabled.Options.UseBackColor = true;
            this.btnSchedulerSettingsSave.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnSchedulerSettingsSave.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnSchedulerSettingsSave.Location = new System.Drawing.Point(253, 308);
            this.btnSchedulerSettingsSave.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnSchedulerSettingsSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSchedulerSettingsSave.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.btnSchedulerSettingsSave.Name = "btnSchedulerSettingsSave";
            this.btnSchedulerSettingsSave.Size = new System.Drawing.Size(170, 38);
            this.btnSchedulerSettingsSave.TabIndex = 86;
            this.btnSchedulerSettingsSave.Text = "Αποθήκευση";
            this.btnSchedulerSettingsSave.Click += new System.EventHandler(this.SaveLedgerSchedulerButton_Click);
            // 
            // groupLedgerScheduler
            // 
            this.groupLedgerScheduler.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupLedgerScheduler.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.groupLedgerScheduler.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.groupLedgerScheduler.Appearance.Options.UseBackColor = true;
            this.groupLedgerScheduler.Appearance.Options.UseFont = true;
            this.groupLedgerScheduler.AppearanceCaption.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.groupLedgerScheduler.AppearanceCaption.Options.UseFont = true;
            this.groupLedgerScheduler.Controls.Add(this.cmbFromInit);
            this.groupLedgerScheduler.Controls.Add(this.labelControl3);
            this.groupLedgerScheduler.Controls.Add(this.labelControl16);
            this.groupLedgerScheduler.Controls.Add(this.labelControl15);
            this.groupLedgerScheduler.Controls.Add(this.chkSunday);
            this.groupLedgerScheduler.Controls.Add(this.chkSaturday);
            this.groupLedgerScheduler.Controls.Add(this.chkFriday);
            this.groupLedgerScheduler.Controls.Add(this.chkThursday);
            this.groupLedgerScheduler.Controls.Add(this.chkWednesday);
            this.groupLedgerScheduler.Controls.Add(this.chkTuesday);
            this.groupLedgerScheduler.Controls.Add(this.chkMonday);
            this.groupLedgerScheduler.Controls.Add(this.schedulerIntervalTimeSpan);
            this.groupLedgerScheduler.Location = new System.Drawing.Point(10, 18);
            this.groupLedgerScheduler.Name = "groupLedgerScheduler";
            this.groupLedgerScheduler.ShowCaption = false;
            this.groupLedgerScheduler.Size = new System.Drawing.Size(657, 203);
            this.groupLedgerScheduler.TabIndex = 85;
            this.groupLedgerScheduler.Text = "Συγχρονισμός με Google Mail";
            // 
            // cmbFromInit
            // 
            this.cmbFromInit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFromInit.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmbFromInit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.cmbFromInit.FormattingEnabled = true;
            this.cmbFromInit.Items.AddRange(new object[] {
            "00:00",
            "01:00",
            "02:00",
            "03:00",
            "04:00",
            "05:00",
            "06:00",
            "07:00",
            "08:00",
            "09:00",
            "10:00",
            "11:00",
            "12:00",
            "13:00",
            "14:00",
            "15:00",
            "16:00",
            "17:00",
            "18:00",
            "19:00",
            "20:00",
            "21:00",
            "22:00",
            "23:00"});
            this.cmbFromInit.Location = new System.Drawing.Point(349, 28);
            this.cmbFromInit.Name = "cmbFromInit";
            this.cmbFromInit.Size = new System.Drawing.Size(90, 24);
            this.cmbFromInit.TabIndex = 108;
            this.cmbFromInit.SelectedIndexChanged += new System.EventHandler(this.cbLedgerInterval_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(13, 31);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(330, 16);
            this.labelControl3.TabIndex = 107;
            this.labelControl3.Text = "Θα τεθεί αυτόματα σε χρονοπρογραμματισμό στις:";
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl16.Appearance.Options.UseFont = true;
            this.labelControl16.Location = new System.Drawing.Point(217, 68);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(126, 16);
            this.labelControl16.TabIndex = 105;
            this.labelControl16.Text = "και εκτέλεση κάθε:";
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl15.Appearance.Options.UseFont = true;
            this.labelControl15.Location = new System.Drawing.Point(16, 104);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(198, 16);
            this.labelControl15.TabIndex = 104;
            this.labelControl15.Text = "Προγραμματισμένες ημέρες";
            // 
            // chkSunday
            // 
            this.chkSunday.AutoSize = true;
            this.chkSunday.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkSunday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkSunday.Location = new System.Drawing.Point(360, 161);
            this.chkSunday.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(78, 20);
            this.chkSunday.TabIndex = 103;
            this.chkSunday.Text = "Κυριακή";
            this.chkSunday.UseVisualStyleBackColor = true;
            this.chkSunday.CheckedChanged += new System.EventHandler(this.LedgerSchedulerSetting_Changed);
            // 
            // chkSaturday
            // 
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkSaturday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkSaturday.Location = new System.Drawing.Point(239, 161);
            this.chkSaturday.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(83, 20);
            this.chkSaturday.TabIndex = 102;
            this.chkSaturday.Text = "Σάββατο";
            this.chkSaturday.UseVisualStyleBackColor = true;
            this.chkSaturday.CheckedChanged += new System.EventHandler(this.LedgerSchedulerSetting_Changed);
            // 
            // chkFriday
            // 
            this.chkFriday.AutoSize = true;
            this.chkFriday.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkFriday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkFriday.Location = new System.Drawing.Point(119, 161);
            this.chkFriday.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(99, 20);
            this.chkFriday.TabIndex = 101;
            this.chkFriday.Text = "Παρασκευή";
            this.chkFriday.UseVisualStyleBackColor = true;
            this.chkFriday.CheckedChanged += new System.EventHandler(this.LedgerSchedulerSetting_Changed);
            // 
            // chkThursday
            // 
            this.chkThursday.AutoSize = true;
            this.chkThursday.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkThursday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkThursday.Location = new System.Drawing.Point(16, 161);
            this.chkThursday.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(74, 20);
            this.chkThursday.TabIndex = 100;
            this.chkThursday.Text = "Πέμπτη";
            this.chkThursday.UseVisualStyleBackColor = true;
            this.chkThursday.CheckedChanged += new System.EventHandler(this.LedgerSchedulerSetting_Changed);
            // 
            // chkWednesday
            // 
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkWednesday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkWednesday.Location = new System.Drawing.Point(239, 135);
            this.chkWednesday.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(81, 20);
            this.chkWednesday.TabIndex = 99;
            this.chkWednesday.Text = "Τετάρτη";
            this.chkWednesday.UseVisualStyleBackColor = true;
            this.chkWednesday.CheckedChanged += new System.EventHandler(this.LedgerSchedulerSetting_Changed);
            // 
            // chkTuesday
            // 
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkTuesday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkTuesday.Location = new System.Drawing.Point(119, 135);
            this.chkTuesday.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(62, 20);
            this.chkTuesday.TabIndex = 98;
            this.chkTuesday.Text = "Τρίτη";
            this.chkTuesday.UseVisualStyleBackColor = true;
            this.chkTuesday.CheckedChanged += new System.EventHandler(this.LedgerSchedulerSetting_Changed);
            // 
            // chkMonday
            // 
            this.chkMonday.AutoSize = true;
            this.chkMonday.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.chkMonday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkMonday.Location = new System.Drawing.Point(16, 135);
            this.chkMonday.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(81, 20);
            this.chkMonday.TabIndex = 97;
            this.chkMonday.Text = "Δευτέρα";
            this.chkMonday.UseVisualStyleBackColor = true;
            this.chkMonday.CheckedChanged += new System.EventHandler(this.LedgerSchedulerSetting_Changed);
            // 
            // schedulerIntervalTimeSpan
            // 
            this.schedulerIntervalTimeSpan.EditValue = System.TimeSpan.Parse("00:00:00");
            this.schedulerIntervalTimeSpan.Location = new System.Drawing.Point(349, 65);
            this.schedulerIntervalTimeSpan.Name = "schedulerIntervalTimeSpan";
            this.schedulerIntervalTimeSpan.Properties.AllowEditDays = false;
            this.schedulerIntervalTimeSpan.Properties.AllowEditSeconds = false;
            this.schedulerIntervalTimeSpan.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.schedulerIntervalTimeSpan.Properties.Appearance.Options.UseFont = true;
            this.schedulerIntervalTimeSpan.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.schedulerIntervalTimeSpan.Properties.DisplayFormat.FormatString = "HH:mm";
            this.schedulerIntervalTimeSpan.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.schedulerIntervalTimeSpan.Properties.EditFormat.FormatString = "HH:mm";
            this.schedulerIntervalTimeSpan.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.schedulerIntervalTimeSpan.Properties.Mask.EditMask = "HH:mm";
            this.schedulerIntervalTimeSpan.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.schedulerIntervalTimeSpan.Size = new System.Drawing.Size(90, 22);
            this.schedulerIntervalTimeSpan.TabIndex = 87;
            this.schedulerIntervalTimeSpan.EditValueChanged += new System.EventHandler(this.LedgerSchedulerSettings_Changed);
            // 
            // tabLog
            // 
            this.tabLog.Controls.Add(this.gridProgressPanel);
            this.tabLog.Controls.Add(this.gridControlTaskLogger);
            this.tabLog.Name = "tabLog";
            this.tabLog.Size = new System.Drawing.Size(676, 376);
            this.tabLog.Text = "Log";
            // 
            // gridProgressPanel
            // 
            this.gridProgressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gridProgressPanel.Appearance.Options.UseBackColor = true;
            this.gridProgressPanel.BarAnimationElementThickness = 2;
            this.gridProgressPanel.Location = new System.Drawing.Point(19, 55);
            this.gridProgressPanel.Name = "gridProgressPanel";
            this.gridProgressPanel.Size = new System.Drawing.Size(258, 144);
            this.gridProgressPanel.TabIndex = 20;
            this.gridProgressPanel.Text = "progressPanel1";
            this.gridProgressPanel.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Ring;
            // 
            // gridControlTaskLogger
            // 
            this.gridControlTaskLogger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlTaskLogger.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlTaskLogger.Location = new System.Drawing.Point(0, 0);
            this.gridControlTaskLogger.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.gridControlTaskLogger.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridControlTaskLogger.MainView = this.gridViewTaskLogger;
            this.gridControlTaskLogger.MinimumSize = new System.Drawing.Size(408, 220);
            this.gridControlTaskLogger.Name = "gridControlTaskLogger";
            this.gridControlTaskLogger.Padding = new System.Windows.Forms.Padding(5);
            this.gridControlTaskLogger.Size = new System.Drawing.Size(676, 376);
            this.gridControlTaskLogger.TabIndex = 19;
            this.gridControlTaskLogger.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTaskLogger});
            // 
            // gridViewTaskLogger
            // 
            this.gridViewTaskLogger.GridControl = this.gridControlTaskLogger;
            this.gridViewTaskLogger.Name = "gridViewTaskLogger";
            this.gridViewTaskLogger.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTaskLogger.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTaskLogger.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTaskLogger.OptionsBehavior.AllowGroupExpandAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTaskLogger.OptionsBehavior.AllowPartialGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTaskLogger.OptionsBehavior.AllowSortAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewTaskLogger.OptionsBehavior.Editable = false;
            this.gridViewTaskLogger.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewTaskLogger.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewTaskLogger.OptionsCustomization.AllowGroup = false;
            this.gridViewTaskLogger.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewTaskLogger.OptionsCustomization.AllowSort = false;
            this.gridViewTaskLogger.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewTaskLogger.OptionsView.ShowAutoFilterRow = true;
            this.gridViewTaskLogger.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewTaskLogger.OptionsView.ShowGroupPanel = false;
            this.gridViewTaskLogger.OptionsView.ShowIndicator = false;
            // 
            // lblFooter
            // 
            this.lblFooter.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFooter.AutoSize = true;
            this.lblFooter.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.lblFooter.ForeColor = System.Drawing.Color.Gray;
            this.lblFooter.Location = new System.Drawing.Point(337, 274);
            this.lblFooter.Name = "lblFooter";
            this.lblFooter.Size = new System.Drawing.Size(58, 14);
            this.lblFooter.TabIndex = 8;
            this.lblFooter.Text = "lblFooter";
            // 
            // DXfDigitalAccounting
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 423);
            this.Controls.Add(this.pnlDigitalAccounting);
            this.DoubleBuffered = true;
            this.Name = "DXfDigitalAccounting";
            this.Text = "DXfDigitalAccounting";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OCWForm_FormClosed);
            this.Load += new System.EventHandler(this.DXfDigitalAccounting_Load);
            this.Shown += new System.EventHandler(this.DXfDigitalAccounting_Activated);
            this.pnlDigitalAccounting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlDigitalAccounting)).EndInit();
            this.tabControlDigitalAccounting.ResumeLayout(false);
            this.tabPageServices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelMsServices)).EndInit();
            this.panelMsServices.ResumeLayout(false);
            this.panelMsServices.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageServices)).EndInit();
            this.pageServices.ResumeLayout(false);
            this.tabServicesMicrosoft.ResumeLayout(false);
            this.tabServicesMicrosoft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupOneDrive)).EndInit();
            this.groupOneDrive.ResumeLayout(false);
            this.groupOneDrive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoOneDriveDigitalFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtOneDriveDigitalFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.oneDriveIntervalTimeSpan.Properties)).EndInit();
            this.tabServicesGoogle.ResumeLayout(false);
            this.tabServicesGoogle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupGoogleMail)).EndInit();
            this.groupGoogleMail.ResumeLayout(false);
            this.groupGoogleMail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtGMailDigitalFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gMailIntervalTimeSpan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupGoogleDrive)).EndInit();
            this.groupGoogleDrive.ResumeLayout(false);
            this.groupGoogleDrive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtGDriveDigitalFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gDriveIntervalTimeSpan.Properties)).EndInit();
            this.tabTransferLedger.ResumeLayout(false);
            this.layoutBody.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlDatabase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDbUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbPassword.Properties)).EndInit();
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPreProcess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSelectFolder)).EndInit();
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSpinner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.daProgressBar.Properties)).EndInit();
            this.pnlScan.ResumeLayout(false);
            this.tabLedgerScheduler.ResumeLayout(false);
            this.tabLedgerScheduler.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupLedgerScheduler)).EndInit();
            this.groupLedgerScheduler.ResumeLayout(false);
            this.groupLedgerScheduler.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerIntervalTimeSpan.Properties)).EndInit();
            this.tabLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTaskLogger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTaskLogger)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlDigitalAccounting;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblFooter;
        private DevExpress.XtraEditors.SimpleButton btnLogs;
        private DevExpress.XtraEditors.SimpleButton btnLedgerScheduler;
        private DevExpress.XtraEditors.SimpleButton btnSyncServices;
        private DevExpress.XtraEditors.SimpleButton btnTransferToLedger;
        private DevExpress.XtraTab.XtraTabControl tabControlDigitalAccounting;
        private DevExpress.XtraTab.XtraTabPage tabPageServices;
        private DevExpress.XtraEditors.PanelControl panelMsServices;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DevExpress.XtraEditors.SimpleButton btnMicrosoftServices;
        private DevExpress.XtraEditors.SimpleButton btnGoogleServices;
        private DevExpress.XtraEditors.SimpleButton btnSettingsSave;
        private DevExpress.XtraTab.XtraTabControl pageServices;
        private DevExpress.XtraTab.XtraTabPage tabServicesMicrosoft;
        private DevExpress.XtraEditors.LabelControl lblMsConnectedAccountTitle;
        private DevExpress.XtraEditors.LabelControl lblMicrosoftConnectedAccount;
        private System.Windows.Forms.CheckBox chkEnableOneDrive;
        private DevExpress.XtraEditors.SimpleButton btnConnectMicrosoftAccount;
        private DevExpress.XtraEditors.GroupControl groupOneDrive;
        private DevExpress.XtraTab.XtraTabPage tabServicesGoogle;
        private DevExpress.XtraEditors.SimpleButton btnConnectGoogleAccount;
        private System.Windows.Forms.CheckBox chkEnableGoogleMail;
        private System.Windows.Forms.CheckBox chkEnableGoogleDrive;
        private DevExpress.XtraEditors.GroupControl groupGoogleMail;
        private DevExpress.XtraEditors.TextEdit edtGMailDigitalFolder;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl lblGMailNextRun;
        private DevExpress.XtraEditors.LabelControl lblGMailLastRun;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SimpleButton btnStartStopGMail;
        private DevExpress.XtraEditors.TimeSpanEdit gMailIntervalTimeSpan;
        private DevExpress.XtraEditors.GroupControl groupGoogleDrive;
        private DevExpress.XtraEditors.TextEdit edtGDriveDigitalFolder;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl lblGDriveNextRun;
        private DevExpress.XtraEditors.LabelControl lblGDriveLastRun;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl lblLastRun;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnStartStopGDrive;
        private DevExpress.XtraEditors.TimeSpanEdit gDriveIntervalTimeSpan;
        private DevExpress.XtraTab.XtraTabPage tabTransferLedger;
        private System.Windows.Forms.TableLayoutPanel layoutBody;
        private System.Windows.Forms.Panel pnlHeader;
        private DevExpress.XtraEditors.SimpleButton btnDbEdit;
        private System.Windows.Forms.Label lblScanTitle;
        private DevExpress.XtraEditors.SimpleButton btnDbCancel;
        private DevExpress.XtraEditors.SimpleButton btnDbSave;
        private System.Windows.Forms.Panel pnlDatabase;
        private DevExpress.XtraEditors.TextEdit txtDbPassword;
        private DevExpress.XtraEditors.TextEdit txtDbUsername;
        private DevExpress.XtraEditors.TextEdit txtDbName;
        private DevExpress.XtraEditors.TextEdit txtDbHost;
        private System.Windows.Forms.Label lblDbName;
        private System.Windows.Forms.Label lblDbPassword;
        private System.Windows.Forms.Label lblDbUsername;
        private System.Windows.Forms.Label lblDbHost;
        private System.Windows.Forms.Panel pnlSettings;
        private DevExpress.XtraEditors.CheckEdit chkPreProcess;
        private System.Windows.Forms.PictureBox pbSelectFolder;
        private System.Windows.Forms.TextBox txtSelectFolder;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.Label lblStatsMeanTime;
        private System.Windows.Forms.Label lblScanInProgress;
        private System.Windows.Forms.PictureBox imgSpinner;
        private System.Windows.Forms.PictureBox imgWait;
        private System.Windows.Forms.Label lblStatsEndTime;
        private System.Windows.Forms.Label lblProgressStatistics4;
        private System.Windows.Forms.Label lblStatsRemainTime;
        private System.Windows.Forms.Label lblProgressStatistics3;
        private System.Windows.Forms.Label lblProgressStatistics2;
        private System.Windows.Forms.Label lblStatsTotalTime;
        private System.Windows.Forms.Label lblProgressStatistics1;
        private DevExpress.XtraEditors.ProgressBarControl daProgressBar;
        private System.Windows.Forms.Label lblProgressDescription;
        private System.Windows.Forms.Panel pnlScan;
        private DevExpress.XtraEditors.SimpleButton btnDoOcr;
        private DevExpress.XtraEditors.SimpleButton btnStart;
        private DevExpress.XtraTab.XtraTabPage tabLedgerScheduler;
        private DevExpress.XtraEditors.GroupControl groupLedgerScheduler;
        private DevExpress.XtraEditors.PictureEdit infoOneDriveDigitalFolder;
        private DevExpress.XtraEditors.TextEdit edtOneDriveDigitalFolder;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.SimpleButton btnStartStopOneDrive;
        private DevExpress.XtraEditors.TimeSpanEdit oneDriveIntervalTimeSpan;
        private DevExpress.XtraEditors.LabelControl lblOneDriveNextRun;
        private DevExpress.XtraEditors.LabelControl lblOneDriveLastRun;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraTab.XtraTabPage tabLog;
        private DevExpress.XtraWaitForm.ProgressPanel gridProgressPanel;
        private DevExpress.XtraGrid.GridControl gridControlTaskLogger;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTaskLogger;
        private DevExpress.XtraEditors.SimpleButton btnSchedulerSettingsSave;
        private System.Windows.Forms.CheckBox chkSchedulerEnabled;
        private DevExpress.XtraEditors.TimeSpanEdit schedulerIntervalTimeSpan;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkMonday;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private System.Windows.Forms.ComboBox cmbFromInit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
    }
}
