namespace ZaldeMex.DesktopApp.Forms
{
    partial class DXfSync
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnStopSync = new DevExpress.XtraEditors.SimpleButton();
            this.btnStartSync = new DevExpress.XtraEditors.SimpleButton();
            this.lblNextSyncValue = new System.Windows.Forms.Label();
            this.lblNextSyncTitle = new System.Windows.Forms.Label();
            this.gridSyncWarnings = new DevExpress.XtraGrid.GridControl();
            this.gViewSyncWarnings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblHeaderStartValue = new System.Windows.Forms.Label();
            this.lblHeaderEndValue = new System.Windows.Forms.Label();
            this.lblHeaderStartTitle = new System.Windows.Forms.Label();
            this.lblHeaderEndTitle = new System.Windows.Forms.Label();
            this.layoutBody = new System.Windows.Forms.TableLayoutPanel();
            this.gridSyncedEntities = new DevExpress.XtraGrid.GridControl();
            this.gViewSyncedEntities = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cSynced = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cFailed = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cProgressBar = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutFooter = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFooterMsg = new System.Windows.Forms.Panel();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.prgbSyncing = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblDurationValue = new System.Windows.Forms.Label();
            this.lblDurationTitle = new System.Windows.Forms.Label();
            this.panelNextSync = new System.Windows.Forms.Panel();
            this.pnlFooterButtons = new System.Windows.Forms.Panel();
            this.imgWait = new System.Windows.Forms.PictureBox();
            this.layoutHeader = new System.Windows.Forms.TableLayoutPanel();
            this.pnlHeaderStart = new System.Windows.Forms.Panel();
            this.pnlHeaderEnd = new System.Windows.Forms.Panel();
            this.pnlHeaderTotal = new System.Windows.Forms.Panel();
            this.countTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlHeaderHistory = new System.Windows.Forms.Panel();
            this.lblHeaderTotalValue = new System.Windows.Forms.Label();
            this.lblHeaderTotalTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridSyncWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gViewSyncWarnings)).BeginInit();
            this.layoutBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSyncedEntities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gViewSyncedEntities)).BeginInit();
            this.layoutFooter.SuspendLayout();
            this.pnlFooterMsg.SuspendLayout();
            this.panelProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.prgbSyncing.Properties)).BeginInit();
            this.panelNextSync.SuspendLayout();
            this.pnlFooterButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgWait)).BeginInit();
            this.layoutHeader.SuspendLayout();
            this.pnlHeaderStart.SuspendLayout();
            this.pnlHeaderEnd.SuspendLayout();
            this.pnlHeaderTotal.SuspendLayout();
            this.pnlHeaderHistory.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnStopSync
            // 
            this.btnStopSync.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.btnStopSync.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this.btnStopSync.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnStopSync.Appearance.BackColor = System.Drawing.Color.FromArgb(225, 77, 67);
            this.btnStopSync.Appearance.BackColor2 = System.Drawing.Color.FromArgb(225, 77, 67);
            this.btnStopSync.Appearance.BorderColor = System.Drawing.Color.FromArgb(225, 77, 67);
            this.btnStopSync.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnStopSync.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnStopSync.Appearance.Options.UseBackColor = true;
            this.btnStopSync.Appearance.Options.UseBorderColor = true;
            this.btnStopSync.Appearance.Options.UseFont = true;
            this.btnStopSync.Appearance.Options.UseForeColor = true;
            this.btnStopSync.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnStopSync.Location = new System.Drawing.Point(15, 0);
            this.btnStopSync.Name = "btnStopSync";
            this.btnStopSync.Size = new System.Drawing.Size(200, 47);
            this.btnStopSync.TabIndex = 13;
            this.btnStopSync.Text = "Διακοπή";
            this.btnStopSync.Visible = false;
            this.btnStopSync.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnStartSync
            // 
            this.btnStartSync.AllowFocus = false;
            this.btnStartSync.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.btnStartSync.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this.btnStartSync.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnStartSync.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnStartSync.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnStartSync.Appearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.btnStartSync.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnStartSync.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnStartSync.Appearance.Options.UseBackColor = true;
            this.btnStartSync.Appearance.Options.UseBorderColor = true;
            this.btnStartSync.Appearance.Options.UseFont = true;
            this.btnStartSync.Appearance.Options.UseForeColor = true;
            this.btnStartSync.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnStartSync.Location = new System.Drawing.Point(15, 0);
            this.btnStartSync.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnStartSync.Name = "btnStartSync";
            this.btnStartSync.Size = new System.Drawing.Size(200, 47);
            this.btnStartSync.TabIndex = 12;
            this.btnStartSync.TabStop = false;
            this.btnStartSync.Text = "Συγχρονισμός";
            this.btnStartSync.Click += new System.EventHandler(this.btnStartSync_Click);
            // 
            // lblNextSyncValue
            // 
            this.lblNextSyncValue.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.lblNextSyncValue.ForeColor = System.Drawing.Color.Gray;
            this.lblNextSyncValue.Location = new System.Drawing.Point(200, 10);
            this.lblNextSyncValue.Name = "lblNextSyncValue";
            this.lblNextSyncValue.Size = new System.Drawing.Size(217, 20);
            this.lblNextSyncValue.TabIndex = 9;
            this.lblNextSyncValue.Text = "lblNextSyncValue";
            this.lblNextSyncValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNextSyncTitle
            // 
            this.lblNextSyncTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.lblNextSyncTitle.ForeColor = System.Drawing.Color.Gray;
            this.lblNextSyncTitle.Location = new System.Drawing.Point(10, 10);
            this.lblNextSyncTitle.Name = "lblNextSyncTitle";
            this.lblNextSyncTitle.Size = new System.Drawing.Size(180, 20);
            this.lblNextSyncTitle.TabIndex = 5;
            this.lblNextSyncTitle.Text = "Επόμενος συγχρονισμός:";
            this.lblNextSyncTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gridSyncWarnings
            // 
            this.gridSyncWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSyncWarnings.Location = new System.Drawing.Point(3, 294);
            this.gridSyncWarnings.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridSyncWarnings.MainView = this.gViewSyncWarnings;
            this.gridSyncWarnings.Name = "gridSyncWarnings";
            this.gridSyncWarnings.Size = new System.Drawing.Size(672, 24);
            this.gridSyncWarnings.TabIndex = 0;
            this.gridSyncWarnings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gViewSyncWarnings});
            // 
            // gViewSyncWarnings
            // 
            this.gViewSyncWarnings.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.Empty.BackColor2 = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.Empty.BorderColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.Empty.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gViewSyncWarnings.Appearance.Empty.Options.UseBackColor = true;
            this.gViewSyncWarnings.Appearance.Empty.Options.UseBorderColor = true;
            this.gViewSyncWarnings.Appearance.Empty.Options.UseFont = true;
            this.gViewSyncWarnings.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.EvenRow.BackColor2 = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.EvenRow.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gViewSyncWarnings.Appearance.EvenRow.Options.UseBackColor = true;
            this.gViewSyncWarnings.Appearance.EvenRow.Options.UseBorderColor = true;
            this.gViewSyncWarnings.Appearance.EvenRow.Options.UseFont = true;
            this.gViewSyncWarnings.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.OddRow.BackColor2 = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.OddRow.Options.UseBackColor = true;
            this.gViewSyncWarnings.Appearance.OddRow.Options.UseBorderColor = true;
            this.gViewSyncWarnings.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.Row.BackColor2 = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.Row.BorderColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.gViewSyncWarnings.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gViewSyncWarnings.Appearance.Row.Options.UseBackColor = true;
            this.gViewSyncWarnings.Appearance.Row.Options.UseBorderColor = true;
            this.gViewSyncWarnings.Appearance.Row.Options.UseFont = true;
            this.gViewSyncWarnings.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gViewSyncWarnings.GridControl = this.gridSyncWarnings;
            this.gViewSyncWarnings.Name = "gviewSyncWarnings";
            this.gViewSyncWarnings.OptionsBehavior.Editable = false;
            this.gViewSyncWarnings.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncWarnings.OptionsEditForm.ShowOnEnterKey = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncWarnings.OptionsEditForm.ShowOnF2Key = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncWarnings.OptionsEditForm.ShowUpdateCancelPanel = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncWarnings.OptionsMenu.EnableColumnMenu = false;
            this.gViewSyncWarnings.OptionsMenu.EnableFooterMenu = false;
            this.gViewSyncWarnings.OptionsMenu.EnableGroupPanelMenu = false;
            this.gViewSyncWarnings.OptionsNavigation.UseOfficePageNavigation = false;
            this.gViewSyncWarnings.OptionsNavigation.UseTabKey = false;
            this.gViewSyncWarnings.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gViewSyncWarnings.OptionsSelection.UseIndicatorForSelection = false;
            this.gViewSyncWarnings.OptionsView.ShowColumnHeaders = false;
            this.gViewSyncWarnings.OptionsView.ShowGroupPanel = false;
            this.gViewSyncWarnings.OptionsView.ShowIndicator = false;
            // 
            // lblHeaderStartValue
            // 
            this.lblHeaderStartValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblHeaderStartValue.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderStartValue.Location = new System.Drawing.Point(69, 0);
            this.lblHeaderStartValue.Name = "lblHeaderStartValue";
            this.lblHeaderStartValue.Size = new System.Drawing.Size(124, 43);
            this.lblHeaderStartValue.TabIndex = 7;
            this.lblHeaderStartValue.Text = "lblHeaderStartValue";
            this.lblHeaderStartValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHeaderEndValue
            // 
            this.lblHeaderEndValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblHeaderEndValue.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderEndValue.Location = new System.Drawing.Point(50, 0);
            this.lblHeaderEndValue.Name = "lblHeaderEndValue";
            this.lblHeaderEndValue.Size = new System.Drawing.Size(145, 43);
            this.lblHeaderEndValue.TabIndex = 6;
            this.lblHeaderEndValue.Text = "lblHeaderEndValue";
            this.lblHeaderEndValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHeaderStartTitle
            // 
            this.lblHeaderStartTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblHeaderStartTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderStartTitle.Location = new System.Drawing.Point(0, 0);
            this.lblHeaderStartTitle.Name = "lblHeaderStartTitle";
            this.lblHeaderStartTitle.Size = new System.Drawing.Size(63, 43);
            this.lblHeaderStartTitle.TabIndex = 1;
            this.lblHeaderStartTitle.Text = "Έναρξη:";
            this.lblHeaderStartTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHeaderEndTitle
            // 
            this.lblHeaderEndTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblHeaderEndTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderEndTitle.Location = new System.Drawing.Point(0, 0);
            this.lblHeaderEndTitle.Name = "lblHeaderEndTitle";
            this.lblHeaderEndTitle.Size = new System.Drawing.Size(44, 43);
            this.lblHeaderEndTitle.TabIndex = 0;
            this.lblHeaderEndTitle.Text = "Λήξη:";
            this.lblHeaderEndTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // layoutBody
            // 
            this.layoutBody.AutoScroll = true;
            this.layoutBody.AutoSize = true;
            this.layoutBody.ColumnCount = 1;
            this.layoutBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutBody.Controls.Add(this.gridSyncedEntities, 0, 1);
            this.layoutBody.Controls.Add(this.layoutFooter, 0, 3);
            this.layoutBody.Controls.Add(this.gridSyncWarnings, 0, 2);
            this.layoutBody.Controls.Add(this.layoutHeader, 0, 0);
            this.layoutBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutBody.Location = new System.Drawing.Point(0, 0);
            this.layoutBody.Name = "layoutBody";
            this.layoutBody.RowCount = 4;
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            // the room left goes to the footer: .NET gives it to the last row, Mono to the AutoSize row unless a row has a percent
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutBody.Size = new System.Drawing.Size(678, 387);
            this.layoutBody.TabIndex = 9;
            // 
            // gridSyncedEntities
            // 
            this.gridSyncedEntities.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridSyncedEntities.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gridSyncedEntities.Location = new System.Drawing.Point(3, 58);
            this.gridSyncedEntities.MainView = this.gViewSyncedEntities;
            this.gridSyncedEntities.Name = "gridSyncedEntities";
            this.gridSyncedEntities.Size = new System.Drawing.Size(672, 230);
            this.gridSyncedEntities.TabIndex = 0;
            this.gridSyncedEntities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gViewSyncedEntities});
            // 
            // gViewSyncedEntities
            // 
            this.gViewSyncedEntities.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(243, 244, 245);
            this.gViewSyncedEntities.Appearance.Empty.BackColor2 = System.Drawing.Color.FromArgb(243, 244, 245);
            this.gViewSyncedEntities.Appearance.Empty.BorderColor = System.Drawing.Color.FromArgb(243, 244, 245);
            this.gViewSyncedEntities.Appearance.Empty.Options.UseBackColor = true;
            this.gViewSyncedEntities.Appearance.Empty.Options.UseBorderColor = true;
            this.gViewSyncedEntities.Appearance.EvenRow.BackColor = System.Drawing.Color.White;
            this.gViewSyncedEntities.Appearance.EvenRow.BackColor2 = System.Drawing.Color.White;
            this.gViewSyncedEntities.Appearance.EvenRow.BorderColor = System.Drawing.Color.White;
            this.gViewSyncedEntities.Appearance.EvenRow.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gViewSyncedEntities.Appearance.EvenRow.Options.UseBackColor = true;
            this.gViewSyncedEntities.Appearance.EvenRow.Options.UseBorderColor = true;
            this.gViewSyncedEntities.Appearance.EvenRow.Options.UseFont = true;
            this.gViewSyncedEntities.Appearance.EvenRow.Options.UseTextOptions = true;
            this.gViewSyncedEntities.Appearance.EvenRow.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gViewSyncedEntities.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(189, 189, 190);
            this.gViewSyncedEntities.Appearance.HeaderPanel.BackColor2 = System.Drawing.Color.FromArgb(189, 189, 190);
            this.gViewSyncedEntities.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(189, 189, 190);
            this.gViewSyncedEntities.Appearance.HeaderPanel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.gViewSyncedEntities.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.White;
            this.gViewSyncedEntities.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gViewSyncedEntities.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gViewSyncedEntities.Appearance.HeaderPanel.Options.UseFont = true;
            this.gViewSyncedEntities.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gViewSyncedEntities.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gViewSyncedEntities.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gViewSyncedEntities.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(243, 244, 245);
            this.gViewSyncedEntities.Appearance.OddRow.BackColor2 = System.Drawing.Color.FromArgb(243, 244, 245);
            this.gViewSyncedEntities.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(243, 244, 245);
            this.gViewSyncedEntities.Appearance.OddRow.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gViewSyncedEntities.Appearance.OddRow.Options.UseBackColor = true;
            this.gViewSyncedEntities.Appearance.OddRow.Options.UseBorderColor = true;
            this.gViewSyncedEntities.Appearance.OddRow.Options.UseFont = true;
            this.gViewSyncedEntities.Appearance.OddRow.Options.UseTextOptions = true;
            this.gViewSyncedEntities.Appearance.OddRow.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gViewSyncedEntities.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gViewSyncedEntities.Appearance.Row.Options.UseFont = true;
            this.gViewSyncedEntities.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gViewSyncedEntities.ColumnPanelRowHeight = 30;
            this.gViewSyncedEntities.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cDescription,
            this.cSynced,
            this.cFailed,
            this.cProgressBar,
            this.cStatus});
            this.gViewSyncedEntities.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gViewSyncedEntities.GridControl = this.gridSyncedEntities;
            this.gViewSyncedEntities.Name = "gviewSyncedEntities";
            this.gViewSyncedEntities.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncedEntities.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncedEntities.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncedEntities.OptionsBehavior.AllowPartialRedrawOnScrolling = false;
            this.gViewSyncedEntities.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncedEntities.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gViewSyncedEntities.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gViewSyncedEntities.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this.gViewSyncedEntities.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this.gViewSyncedEntities.OptionsBehavior.Editable = false;
            this.gViewSyncedEntities.OptionsBehavior.ImmediateUpdateRowPosition = false;
            this.gViewSyncedEntities.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.gViewSyncedEntities.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.gViewSyncedEntities.OptionsBehavior.SmartVertScrollBar = false;
            this.gViewSyncedEntities.OptionsCustomization.AllowColumnMoving = false;
            this.gViewSyncedEntities.OptionsCustomization.AllowColumnResizing = false;
            this.gViewSyncedEntities.OptionsCustomization.AllowFilter = false;
            this.gViewSyncedEntities.OptionsCustomization.AllowGroup = false;
            this.gViewSyncedEntities.OptionsCustomization.AllowQuickHideColumns = false;
            this.gViewSyncedEntities.OptionsCustomization.AllowSort = false;
            this.gViewSyncedEntities.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gViewSyncedEntities.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gViewSyncedEntities.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gViewSyncedEntities.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.NeverAnimate;
            this.gViewSyncedEntities.OptionsView.EnableAppearanceEvenRow = true;
            this.gViewSyncedEntities.OptionsView.EnableAppearanceOddRow = true;
            this.gViewSyncedEntities.OptionsView.ShowGroupPanel = false;
            this.gViewSyncedEntities.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncedEntities.OptionsView.ShowIndicator = false;
            this.gViewSyncedEntities.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gViewSyncedEntities.RowHeight = 25;
            this.gViewSyncedEntities.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gViewSyncedEntities_CustomDrawColumnHeader);
            // 
            // cDescription
            // 
            this.cDescription.Caption = "Τύπος Εγγραφών";
            this.cDescription.FieldName = "Description";
            this.cDescription.Name = "cDescription";
            this.cDescription.OptionsColumn.AllowEdit = false;
            this.cDescription.OptionsColumn.AllowFocus = false;
            this.cDescription.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.cDescription.OptionsColumn.AllowIncrementalSearch = false;
            this.cDescription.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.cDescription.OptionsColumn.AllowMove = false;
            this.cDescription.OptionsColumn.AllowShowHide = false;
            this.cDescription.OptionsColumn.AllowSize = false;
            this.cDescription.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.cDescription.OptionsColumn.FixedWidth = true;
            this.cDescription.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
            this.cDescription.OptionsColumn.ReadOnly = true;
            this.cDescription.Visible = true;
            this.cDescription.VisibleIndex = 0;
            this.cDescription.Width = 150;
            // 
            // cSynced
            // 
            this.cSynced.Caption = "Συγχρ.";
            this.cSynced.FieldName = "UploadedCount";
            this.cSynced.Name = "cSynced";
            this.cSynced.OptionsColumn.AllowEdit = false;
            this.cSynced.OptionsColumn.AllowFocus = false;
            this.cSynced.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.cSynced.OptionsColumn.AllowIncrementalSearch = false;
            this.cSynced.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.cSynced.OptionsColumn.AllowMove = false;
            this.cSynced.OptionsColumn.AllowShowHide = false;
            this.cSynced.OptionsColumn.AllowSize = false;
            this.cSynced.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.cSynced.OptionsColumn.FixedWidth = true;
            this.cSynced.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
            this.cSynced.OptionsColumn.ReadOnly = true;
            this.cSynced.Visible = true;
            this.cSynced.VisibleIndex = 1;
            this.cSynced.Width = 40;
            // 
            // cFailed
            // 
            this.cFailed.Caption = "Αποτυχ.";
            this.cFailed.FieldName = "FailedCount";
            this.cFailed.Name = "cFailed";
            this.cFailed.OptionsColumn.AllowEdit = false;
            this.cFailed.OptionsColumn.AllowFocus = false;
            this.cFailed.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.cFailed.OptionsColumn.AllowIncrementalSearch = false;
            this.cFailed.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.cFailed.OptionsColumn.AllowMove = false;
            this.cFailed.OptionsColumn.AllowShowHide = false;
            this.cFailed.OptionsColumn.AllowSize = false;
            this.cFailed.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.cFailed.OptionsColumn.FixedWidth = true;
            this.cFailed.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
            this.cFailed.OptionsColumn.ReadOnly = true;
            this.cFailed.Visible = true;
            this.cFailed.VisibleIndex = 2;
            this.cFailed.Width = 40;
            // 
            // cProgressBar
            // 
            this.cProgressBar.Caption = "Πρόοδος";
            this.cProgressBar.FieldName = "ProgressCurrentPercent";
            this.cProgressBar.Name = "cProgressBar";
            this.cProgressBar.OptionsColumn.AllowFocus = false;
            this.cProgressBar.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.cProgressBar.OptionsColumn.AllowIncrementalSearch = false;
            this.cProgressBar.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.cProgressBar.OptionsColumn.AllowMove = false;
            this.cProgressBar.OptionsColumn.AllowShowHide = false;
            this.cProgressBar.OptionsColumn.AllowSize = false;
            this.cProgressBar.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.cProgressBar.OptionsColumn.FixedWidth = true;
            this.cProgressBar.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
            this.cProgressBar.OptionsColumn.ReadOnly = true;
            this.cProgressBar.Visible = true;
            this.cProgressBar.VisibleIndex = 3;
            this.cProgressBar.Width = 150;
            // 
            // cStatus
            // 
            this.cStatus.FieldName = "Status";
            this.cStatus.Name = "cStatus";
            this.cStatus.OptionsColumn.AllowEdit = false;
            this.cStatus.OptionsColumn.AllowFocus = false;
            this.cStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.cStatus.OptionsColumn.AllowIncrementalSearch = false;
            this.cStatus.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.cStatus.OptionsColumn.AllowMove = false;
            this.cStatus.OptionsColumn.AllowShowHide = false;
            this.cStatus.OptionsColumn.AllowSize = false;
            this.cStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.cStatus.OptionsColumn.FixedWidth = true;
            this.cStatus.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
            this.cStatus.OptionsColumn.ReadOnly = true;
            this.cStatus.OptionsColumn.ShowCaption = false;
            this.cStatus.Visible = true;
            this.cStatus.VisibleIndex = 4;
            this.cStatus.Width = 40;
            // 
            // layoutFooter
            // 
            this.layoutFooter.AutoSize = true;
            this.layoutFooter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutFooter.ColumnCount = 2;
            this.layoutFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutFooter.Controls.Add(this.pnlFooterMsg, 0, 0);
            this.layoutFooter.Controls.Add(this.pnlFooterButtons, 1, 0);
            this.layoutFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutFooter.Location = new System.Drawing.Point(3, 324);
            this.layoutFooter.Name = "layoutFooter";
            this.layoutFooter.RowCount = 1;
            this.layoutFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.layoutFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.layoutFooter.Size = new System.Drawing.Size(672, 60);
            this.layoutFooter.TabIndex = 14;
            // 
            // pnlFooterMsg
            // 
            this.pnlFooterMsg.Controls.Add(this.panelProgress);
            this.pnlFooterMsg.Controls.Add(this.panelNextSync);
            this.pnlFooterMsg.Location = new System.Drawing.Point(3, 3);
            this.pnlFooterMsg.Name = "pnlFooterMsg";
            this.pnlFooterMsg.Size = new System.Drawing.Size(440, 47);
            this.pnlFooterMsg.TabIndex = 0;
            // 
            // panelProgress
            // 
            this.panelProgress.AutoSize = true;
            this.panelProgress.Controls.Add(this.prgbSyncing);
            this.panelProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProgress.Location = new System.Drawing.Point(0, 0);
            this.panelProgress.Name = "pnlProgress";
            this.panelProgress.Size = new System.Drawing.Size(440, 47);
            this.panelProgress.TabIndex = 2;
            this.panelProgress.Visible = false;
            // 
            // prgbSyncing
            // 
            this.prgbSyncing.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.prgbSyncing.Location = new System.Drawing.Point(0, 21);
            this.prgbSyncing.Name = "prgbSyncing";
            this.prgbSyncing.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.prgbSyncing.Properties.Appearance.ForeColor = System.Drawing.Color.DodgerBlue;
            this.prgbSyncing.Properties.Appearance.ForeColor2 = System.Drawing.Color.DodgerBlue;
            this.prgbSyncing.Properties.LookAndFeel.SkinMaskColor = System.Drawing.Color.DodgerBlue;
            this.prgbSyncing.Properties.LookAndFeel.SkinMaskColor2 = System.Drawing.Color.DodgerBlue;
            this.prgbSyncing.Properties.LookAndFeel.SkinName = "Office 2013";
            this.prgbSyncing.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.prgbSyncing.Properties.StartColor = System.Drawing.Color.DodgerBlue;
            this.prgbSyncing.Size = new System.Drawing.Size(440, 26);
            this.prgbSyncing.TabIndex = 3;
            // 
            // lblDurationValue
            // 
            this.lblDurationValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblDurationValue.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDurationValue.Location = new System.Drawing.Point(75, 0);
            this.lblDurationValue.Name = "lblDurationValue";
            this.lblDurationValue.Size = new System.Drawing.Size(118, 43);
            this.lblDurationValue.TabIndex = 2;
            this.lblDurationValue.Text = "lblDurationValue";
            this.lblDurationValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDurationTitle
            // 
            this.lblDurationTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDurationTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblDurationTitle.Location = new System.Drawing.Point(0, 0);
            this.lblDurationTitle.Name = "lblDurationTitle";
            this.lblDurationTitle.Size = new System.Drawing.Size(69, 43);
            this.lblDurationTitle.TabIndex = 1;
            this.lblDurationTitle.Text = "Διάρκεια:";
            this.lblDurationTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelNextSync
            // 
            this.panelNextSync.AutoSize = true;
            this.panelNextSync.Controls.Add(this.lblNextSyncTitle);
            this.panelNextSync.Controls.Add(this.lblNextSyncValue);
            this.panelNextSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelNextSync.Location = new System.Drawing.Point(0, 0);
            this.panelNextSync.Name = "pnlNextSync";
            this.panelNextSync.Size = new System.Drawing.Size(440, 47);
            this.panelNextSync.TabIndex = 1;
            this.panelNextSync.Visible = false;
            // 
            // pnlFooterButtons
            // 
            this.pnlFooterButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pnlFooterButtons.Controls.Add(this.imgWait);
            this.pnlFooterButtons.Controls.Add(this.btnStopSync);
            this.pnlFooterButtons.Controls.Add(this.btnStartSync);
            this.pnlFooterButtons.Location = new System.Drawing.Point(449, 3);
            this.pnlFooterButtons.Name = "pnlFooterButtons";
            this.pnlFooterButtons.Size = new System.Drawing.Size(220, 50);
            this.pnlFooterButtons.TabIndex = 0;
            // 
            // imgWait
            // 
            this.imgWait.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgWait.ErrorImage = null;
            this.imgWait.Image = global::ZaldeMex.DesktopApp.Properties.Resources.loader_light;
            this.imgWait.Location = new System.Drawing.Point(97, 17);
            this.imgWait.Name = "imgWait";
            this.imgWait.Size = new System.Drawing.Size(47, 27);
            this.imgWait.TabIndex = 14;
            this.imgWait.TabStop = false;
            // 
            // layoutHeader
            // 
            this.layoutHeader.ColumnCount = 4;
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.layoutHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.layoutHeader.Controls.Add(this.pnlHeaderStart, 0, 0);
            this.layoutHeader.Controls.Add(this.pnlHeaderEnd, 1, 0);
            this.layoutHeader.Controls.Add(this.pnlHeaderTotal, 3, 0);
            this.layoutHeader.Controls.Add(this.pnlHeaderHistory, 2, 0);
            this.layoutHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutHeader.Location = new System.Drawing.Point(3, 3);
            this.layoutHeader.Name = "layoutHeader";
            this.layoutHeader.RowCount = 1;
            this.layoutHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutHeader.Size = new System.Drawing.Size(672, 49);
            this.layoutHeader.TabIndex = 15;
            // 
            // pnlHeaderStart
            // 
            this.pnlHeaderStart.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlHeaderStart.Controls.Add(this.lblHeaderStartTitle);
            this.pnlHeaderStart.Controls.Add(this.lblHeaderStartValue);
            this.pnlHeaderStart.Location = new System.Drawing.Point(4, 3);
            this.pnlHeaderStart.Name = "pnlHeaderStart";
            this.pnlHeaderStart.Size = new System.Drawing.Size(193, 43);
            this.pnlHeaderStart.TabIndex = 0;
            // 
            // pnlHeaderEnd
            // 
            this.pnlHeaderEnd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlHeaderEnd.Controls.Add(this.lblHeaderEndTitle);
            this.pnlHeaderEnd.Controls.Add(this.lblHeaderEndValue);
            this.pnlHeaderEnd.Location = new System.Drawing.Point(204, 3);
            this.pnlHeaderEnd.Name = "pnlHeaderEnd";
            this.pnlHeaderEnd.Size = new System.Drawing.Size(195, 43);
            this.pnlHeaderEnd.TabIndex = 1;
            // 
            // pnlHeaderTotal
            // 
            this.pnlHeaderTotal.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlHeaderTotal.Controls.Add(this.lblHeaderTotalTitle);
            this.pnlHeaderTotal.Controls.Add(this.lblHeaderTotalValue);
            this.pnlHeaderTotal.Location = new System.Drawing.Point(606, 3);
            this.pnlHeaderTotal.Name = "pnlHeaderTotal";
            this.pnlHeaderTotal.Size = new System.Drawing.Size(63, 43);
            this.pnlHeaderTotal.TabIndex = 2;
            this.pnlHeaderTotal.Visible = false;
            // 
            // countTimer
            // 
            this.countTimer.Interval = 1000;
            this.countTimer.Tick += new System.EventHandler(this.countTimer_Tick);
            // 
            // pnlHeaderHistory
            // 
            this.pnlHeaderHistory.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlHeaderHistory.Controls.Add(this.lblDurationTitle);
            this.pnlHeaderHistory.Controls.Add(this.lblDurationValue);
            this.pnlHeaderHistory.Location = new System.Drawing.Point(406, 3);
            this.pnlHeaderHistory.Name = "pnlHeaderHistory";
            this.pnlHeaderHistory.Size = new System.Drawing.Size(193, 43);
            this.pnlHeaderHistory.TabIndex = 3;
            // 
            // lblHeaderTotalValue
            // 
            this.lblHeaderTotalValue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblHeaderTotalValue.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderTotalValue.Location = new System.Drawing.Point(0, 23);
            this.lblHeaderTotalValue.Name = "lblHeaderTotalValue";
            this.lblHeaderTotalValue.Size = new System.Drawing.Size(63, 20);
            this.lblHeaderTotalValue.TabIndex = 10;
            this.lblHeaderTotalValue.Text = "lblHeaderTotalValue";
            this.lblHeaderTotalValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHeaderTotalTitle
            // 
            this.lblHeaderTotalTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeaderTotalTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeaderTotalTitle.Location = new System.Drawing.Point(0, 0);
            this.lblHeaderTotalTitle.Name = "lblHeaderTotalTitle";
            this.lblHeaderTotalTitle.Size = new System.Drawing.Size(63, 20);
            this.lblHeaderTotalTitle.TabIndex = 9;
            this.lblHeaderTotalTitle.Text = "Δεδομένα";
            this.lblHeaderTotalTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DXfSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 387);
            this.Controls.Add(this.layoutBody);
            this.DoubleBuffered = true;
            this.Name = "DXfSync";
            this.Text = "DXfSync";
            this.Load += new System.EventHandler(this.FrmSyncStatus_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSyncWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gViewSyncWarnings)).EndInit();
            this.layoutBody.ResumeLayout(false);
            this.layoutBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSyncedEntities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gViewSyncedEntities)).EndInit();
            this.layoutFooter.ResumeLayout(false);
            this.pnlFooterMsg.ResumeLayout(false);
            this.pnlFooterMsg.PerformLayout();
            this.panelProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.prgbSyncing.Properties)).EndInit();
            this.panelNextSync.ResumeLayout(false);
            this.pnlFooterButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgWait)).EndInit();
            this.layoutHeader.ResumeLayout(false);
            this.pnlHeaderStart.ResumeLayout(false);
            this.pnlHeaderEnd.ResumeLayout(false);
            this.pnlHeaderTotal.ResumeLayout(false);
            this.pnlHeaderHistory.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblHeaderEndTitle;
        private System.Windows.Forms.Label lblNextSyncTitle;
        private System.Windows.Forms.Label lblHeaderStartTitle;
        private System.Windows.Forms.Label lblNextSyncValue;
        private System.Windows.Forms.Label lblHeaderStartValue;
        private System.Windows.Forms.Label lblHeaderEndValue;
        private DevExpress.XtraEditors.SimpleButton btnStopSync;
        private DevExpress.XtraEditors.SimpleButton btnStartSync;
        private DevExpress.XtraGrid.GridControl gridSyncWarnings;
        private DevExpress.XtraGrid.Views.Grid.GridView gViewSyncWarnings;
        private System.Windows.Forms.TableLayoutPanel layoutBody;
        private System.Windows.Forms.TableLayoutPanel layoutFooter;
        private System.Windows.Forms.TableLayoutPanel layoutHeader;
        private System.Windows.Forms.Panel pnlHeaderStart;
        private System.Windows.Forms.Panel pnlHeaderEnd;
        private System.Windows.Forms.Panel pnlHeaderTotal;
        private System.Windows.Forms.Panel pnlFooterButtons;
        private System.Windows.Forms.Panel pnlFooterMsg;
        private System.Windows.Forms.Panel panelNextSync;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.Label lblDurationValue;
        private System.Windows.Forms.Label lblDurationTitle;
        private System.Windows.Forms.Timer countTimer;
        private DevExpress.XtraEditors.ProgressBarControl prgbSyncing;
        private System.Windows.Forms.PictureBox imgWait;
        private DevExpress.XtraGrid.GridControl gridSyncedEntities;
        private DevExpress.XtraGrid.Views.Grid.GridView gViewSyncedEntities;
        private DevExpress.XtraGrid.Columns.GridColumn cDescription;
        private DevExpress.XtraGrid.Columns.GridColumn cSynced;
        private DevExpress.XtraGrid.Columns.GridColumn cFailed;
        private DevExpress.XtraGrid.Columns.GridColumn cProgressBar;
        private DevExpress.XtraGrid.Columns.GridColumn cStatus;
        private System.Windows.Forms.Panel pnlHeaderHistory;
        private System.Windows.Forms.Label lblHeaderTotalTitle;
        private System.Windows.Forms.Label lblHeaderTotalValue;
    }
}
