namespace ZaldeMex.DesktopApp.Forms
{
    partial class DXfNotificationsStandalone
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblHeader = new System.Windows.Forms.Label();
            this.gridNotifications = new DevExpress.XtraGrid.GridControl();
            this.gViewNotifications = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cDate = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gViewNotifications)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblHeader.Size = new System.Drawing.Size(420, 40);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Ειδοποιήσεις";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gridNotifications
            // 
            this.gridNotifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridNotifications.Location = new System.Drawing.Point(0, 40);
            this.gridNotifications.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridNotifications.MainView = this.gViewNotifications;
            this.gridNotifications.Name = "gridNotifications";
            this.gridNotifications.Size = new System.Drawing.Size(420, 460);
            this.gridNotifications.TabIndex = 1;
            this.gridNotifications.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gViewNotifications});
            // 
            // gViewNotifications
            // 
            this.gViewNotifications.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gViewNotifications.Appearance.Row.Options.UseFont = true;
            this.gViewNotifications.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gViewNotifications.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cCategory,
            this.cTitle,
            this.cDate});
            this.gViewNotifications.GridControl = this.gridNotifications;
            this.gViewNotifications.Name = "gViewNotifications";
            this.gViewNotifications.OptionsBehavior.Editable = false;
            this.gViewNotifications.OptionsView.ShowGroupPanel = false;
            this.gViewNotifications.OptionsView.ShowIndicator = false;
            this.gViewNotifications.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gViewNotifications_RowCellClick);
            // 
            // cCategory
            // 
            this.cCategory.Caption = "Κατηγορία";
            this.cCategory.FieldName = "Category";
            this.cCategory.Name = "cCategory";
            this.cCategory.Visible = true;
            this.cCategory.VisibleIndex = 0;
            // 
            // cTitle
            // 
            this.cTitle.Caption = "Ειδοποίηση";
            this.cTitle.FieldName = "Title";
            this.cTitle.Name = "cTitle";
            this.cTitle.Visible = true;
            this.cTitle.VisibleIndex = 1;
            // 
            // cDate
            // 
            this.cDate.Caption = "Ημερομηνία";
            this.cDate.DisplayFormat.FormatString = "dd/MM/yyyy HH:mm";
            this.cDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.cDate.FieldName = "Date";
            this.cDate.Name = "cDate";
            this.cDate.Visible = true;
            this.cDate.VisibleIndex = 2;
            // 
            // DXfNotificationsStandalone
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 500);
            this.Controls.Add(this.gridNotifications);
            this.Controls.Add(this.lblHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "DXfNotificationsStandalone";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ZaldeMex Connector";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DXfNotificationsStandalone_FormClosing);
            this.Load += new System.EventHandler(this.DXfNotificationsStandalone_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridNotifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gViewNotifications)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblHeader;
        private DevExpress.XtraGrid.GridControl gridNotifications;
        private DevExpress.XtraGrid.Views.Grid.GridView gViewNotifications;
        private DevExpress.XtraGrid.Columns.GridColumn cCategory;
        private DevExpress.XtraGrid.Columns.GridColumn cTitle;
        private DevExpress.XtraGrid.Columns.GridColumn cDate;
    }
}
