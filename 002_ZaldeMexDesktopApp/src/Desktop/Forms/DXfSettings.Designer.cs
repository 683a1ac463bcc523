namespace ZaldeMex.DesktopApp.Forms
{
    // The controls of the SOL "extend/manual" view (DXfSettings.cs beside this file) that have no place in
    // the layout of InitializeComponent: created hidden, placed beside the controls of the same role.
    partial class DXfSettings
    {
        private DevExpress.XtraEditors.LabelControl lblSubTitleInfo;
        private DevExpress.XtraEditors.LabelControl lblSubTitleInfo_2;
        private DevExpress.XtraEditors.LabelControl lblSubTitleInfo_3;
        private DevExpress.XtraEditors.LabelControl lblConEasyTitle;
        private DevExpress.XtraEditors.LabelControl lblSyncDisplayTitle;
        private DevExpress.XtraEditors.LabelControl lblSyncDisplay;
        private System.Windows.Forms.PictureBox cbSyncDisplay;
        private DevExpress.XtraEditors.SimpleButton btSettingsAuto;
        private DevExpress.XtraEditors.SimpleButton btSettingsManual;
        private System.Windows.Forms.Panel pnlSettingsFlows;
        private System.Windows.Forms.Panel pnlManualSettings;
        private System.Windows.Forms.Panel pnlSettingsAuto;
        private System.Windows.Forms.Panel pnlSettingsManual;
        private System.Windows.Forms.Panel pnlHost;

        private void InitializeExtendComponent()
        {
            this.lblSubTitleInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblSubTitleInfo_2 = new DevExpress.XtraEditors.LabelControl();
            this.lblSubTitleInfo_3 = new DevExpress.XtraEditors.LabelControl();
            this.lblConEasyTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblSyncDisplayTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblSyncDisplay = new DevExpress.XtraEditors.LabelControl();
            this.cbSyncDisplay = new System.Windows.Forms.PictureBox();
            this.btSettingsAuto = new DevExpress.XtraEditors.SimpleButton();
            this.btSettingsManual = new DevExpress.XtraEditors.SimpleButton();
            this.pnlSettingsFlows = new System.Windows.Forms.Panel();
            this.pnlManualSettings = new System.Windows.Forms.Panel();
            this.pnlSettingsAuto = new System.Windows.Forms.Panel();
            this.pnlSettingsManual = new System.Windows.Forms.Panel();
            this.pnlHost = new System.Windows.Forms.Panel();
            System.Windows.Forms.Control[] header = { this.lblSubTitleInfo, this.lblSubTitleInfo_2, this.lblSubTitleInfo_3, this.lblConEasyTitle, this.lblSyncDisplayTitle, this.lblSyncDisplay, this.cbSyncDisplay };
            System.Windows.Forms.Control[] buttons = { this.btSettingsAuto, this.btSettingsManual };
            System.Windows.Forms.Control[] panels = { this.pnlSettingsFlows, this.pnlManualSettings, this.pnlSettingsAuto, this.pnlSettingsManual, this.pnlHost };
            this.lblSubTitleInfo.Name = "lblSubTitleInfo";
            this.lblSubTitleInfo_2.Name = "lblSubTitleInfo_2";
            this.lblSubTitleInfo_3.Name = "lblSubTitleInfo_3";
            this.lblConEasyTitle.Name = "lblConEasyTitle";
            this.lblSyncDisplayTitle.Name = "lblSyncDisplayTitle";
            this.lblSyncDisplay.Name = "lblSyncDisplay";
            this.cbSyncDisplay.Name = "cbSyncDisplay";
            this.btSettingsAuto.Name = "btSettingsAuto";
            this.btSettingsManual.Name = "btSettingsManual";
            this.pnlSettingsFlows.Name = "pnlSettingsFlows";
            this.pnlManualSettings.Name = "pnlManualSettings";
            this.pnlSettingsAuto.Name = "pnlSettingsAuto";
            this.pnlSettingsManual.Name = "pnlSettingsManual";
            this.pnlHost.Name = "pnlHost";
            foreach (System.Windows.Forms.Control control in header)
            {
                control.Visible = false;
                this.panel5.Controls.Add(control);
            }
            foreach (System.Windows.Forms.Control control in buttons)
            {
                control.Visible = false;
                this.pnlHeader.Controls.Add(control);
            }
            foreach (System.Windows.Forms.Control control in panels)
            {
                control.Visible = false;
                this.pnlMain.Controls.Add(control);
            }
        }
    }
}
