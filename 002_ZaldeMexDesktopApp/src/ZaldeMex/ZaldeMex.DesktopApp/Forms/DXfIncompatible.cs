/*
 * Shows a mandatory-upgrade screen driven by the application-wide updater. The constructor
 * subscribes to the updater's events, and loading the form starts a check whose result arrives
 * through OnSuccessCheck and is rendered by SetControls. The upgrade button starts a download that
 * reports progress, then installs on success. The cancel button stops the download, and the cancel
 * event re-renders the controls from the updater's last product info. The start-download and
 * progress handlers change controls through SafeInvoke, while the check and cancel handlers set
 * them directly.
 */
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using System;

namespace ZaldeMex.DesktopApp.Forms
{
    public class DXfIncompatible : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Designer container. Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnExit;
        private DevExpress.XtraEditors.SimpleButton btnUpgrade;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Panel pnlHasUpdate;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.PictureBox imgSpinner;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Panel pnlHasUpdateBody;
        private System.Windows.Forms.PictureBox imgHeader;
        private System.Windows.Forms.Panel pnlUpdateDetails;
        private System.Windows.Forms.Label lblSizeValue;
        private System.Windows.Forms.Label lblVersionValue;
        private System.Windows.Forms.Label lblSizeTitle;
        private System.Windows.Forms.Label lblVersionTitle;
        private DevExpress.XtraEditors.SimpleButton btnCheck;

        protected override DevExpress.XtraEditors.FormShowMode ShowMode { get { return DevExpress.XtraEditors.FormShowMode.AfterInitialization; } }

        public DXfIncompatible()
        {
            InitializeComponent();
            // Kept hidden until the first check result has set the labels and buttons, so the
            // designer placeholder texts are not shown.
            pnlHasUpdate.Visible = false;

            // Each subscription ties one updater event to one handler below. The check itself is
            // started later, by the Load handler.
            AppHelper.Application.Updater.OnSuccessCheck += Updater_OnSuccessCheck;
            AppHelper.Application.Updater.OnStartDownload += Updater_OnStartDownload;
            AppHelper.Application.Updater.OnCancelDownload += Updater_OnCancelDownload;
            AppHelper.Application.Updater.OnSuccessDownload += Updater_OnSuccessDownload;
            AppHelper.Application.Updater.OnProgress += Updater_OnProgress;
        }

        private void Updater_OnProgress(Updater sender, Updater.UpdaterEventArgs e)
        {
            // Despite the names, these hold bytes; the values are divided by 1024 only when the
            // message is formatted.
            int kb_Read = 0;
            int kb_Total = 0;

            TimeSpan TimeRemaining = new TimeSpan();
            // With a null sender, the message reports zero of zero and a remaining time of
            // 00:00:00.
            if (null != sender)
            {
                kb_Read = (e.ProgressInfo.BytesRead);
                kb_Total = sender.ProductInfo.Length;
                TimeRemaining = e.ProgressInfo.TimeRemaining;
            }
            // Integer division truncates; for example, 2,621,440 bytes read gives 2560 and 1,500
            // bytes gives 1.
            string msg = string.Format(
                "{0} kb από {1} kb, Time remaining: {2}",
                (kb_Read / 1024).ToString(),
                (kb_Total / 1024).ToString(),
                string.Format("{0:00}:{1:00}:{2:00}", TimeRemaining.Hours, TimeRemaining.Minutes, TimeRemaining.Seconds));

            this.lblProgress.SafeInvoke(d => d.Text = msg);
        }

        private void Updater_OnSuccessDownload(object sender, EventArgs e)
        {
            // Install is called only when the event comes from an Updater instance; any other
            // sender is ignored.
            if (sender is ZaldeMex.DesktopApp.Classes.Updater)
            {
                (sender as ZaldeMex.DesktopApp.Classes.Updater).Install();
            }
        }

        private void Updater_OnCancelDownload(object sender, EventArgs e)
        {
            // The panel is hidden while SetControls rewrites its children and shown again
            // afterwards, even if the sender is not an Updater and nothing was changed.
            pnlHasUpdate.Visible = false;
            if (sender is ZaldeMex.DesktopApp.Classes.Updater) SetControls((sender as ZaldeMex.DesktopApp.Classes.Updater).ProductInfo);
            pnlHasUpdate.Visible = true;
        }

        private void Updater_OnStartDownload(object sender, EventArgs e)
        {
            lblDescription.SafeInvoke(d => d.Text = Consts.MESSAGE_DownloadingUpdate);
            pnlUpdateDetails.SafeInvoke(d => d.Visible = false);
            lblProgress.SafeInvoke(d => d.Text = "");
            lblProgress.SafeInvoke(d => d.Visible = true);
            imgSpinner.SafeInvoke(d => d.Visible = true);
            btnUpgrade.SafeInvoke(d => d.Visible = false);
            btnCheck.SafeInvoke(d => d.Visible = false);
            btnCancel.SafeInvoke(d => d.Visible = true);
        }

        private void Updater_OnSuccessCheck(object sender, EventArgs e)
        {
            pnlHasUpdate.Visible = false;
            if (sender is ZaldeMex.DesktopApp.Classes.Updater) SetControls((sender as ZaldeMex.DesktopApp.Classes.Updater).ProductInfo);
            pnlHasUpdate.Visible = true;
        }

        private void SetControls(Classes.Updater.Response response)
        {
            // Statuses other than these three cases leave every control as it was.
            switch (response.Status)
            {
                case Classes.Updater.enumUpdateErrors.NoErrors:
                    pnlUpdateDetails.Visible = false;
                    imgSpinner.Visible = false;
                    lblProgress.Visible = false;

                    lblHeader.Text = "ΥΠΟΧΡΕΩΤΙΚΗ ΑΝΑΒΑΘΜΙΣΗ";
                    lblDescription.Text = Consts.MESSAGE_NoCompatibleUpdate;
                    btnUpgrade.Visible = false;
                    btnCancel.Visible = false;
                    btnCheck.Visible = true;
                    break;
                case Classes.Updater.enumUpdateErrors.NewUpdateAvailable:
                    imgSpinner.Visible = false;
                    lblProgress.Visible = false;

                    lblHeader.Text = "ΥΠΟΧΡΕΩΤΙΚΗ ΑΝΑΒΑΘΜΙΣΗ";
                    lblDescription.Text = "Υπάρχει νεότερη έκδοση η οποία περιέχει σημαντικές αλλαγές.";
                    lblVersionValue.Text = response.Version;
                    // Length is taken as bytes and divided by 1,048,576. For example, 5,242,880
                    // gives "5.00 Mb".
                    lblSizeValue.Text = string.Format("{0:0.00} Mb", Convert.ToDouble(response.Length) / 1048576.0);
                    btnCancel.Visible = false;
                    btnCheck.Visible = false;
                    btnUpgrade.Visible = true;
                    pnlUpdateDetails.Visible = true;
                    break;
                // Only the header, description and upgrade button change here, so the spinner,
                // progress label and details panel keep their previous visibility.
                case Classes.Updater.enumUpdateErrors.ServerUnavailable:
                    lblHeader.Text = "ΥΠΟΧΡΕΩΤΙΚΗ ΑΝΑΒΑΘΜΙΣΗ";
                    lblDescription.Text = Consts.MESSAGE_UpdateServerUnavailable;
                    btnUpgrade.Visible = false;
                    break;
            }
        }

        private void BtnExit_Click(object sender, EventArgs e)
        {
            AppHelper.Application.Exit();
        }

        private void BtnUpgrade_Click(object sender, EventArgs e)
        {
            // The result comes back through OnStartDownload and OnProgress, and ends in either
            // OnSuccessDownload or OnCancelDownload.
            AppHelper.Application.Updater.StartDownload();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            AppHelper.Application.Updater.StopDownload();
        }

        private void BtnCheck_Click(object sender, EventArgs e)
        {
            // The outcome is rendered by Updater_OnSuccessCheck, the same path used when the form
            // loads.
            AppHelper.Application.Updater.Check();
        }

        private void DXfIncompatible_Load(object sender, EventArgs e)
        {
            // Makes the first check as soon as the form loads, so the hidden panel becomes visible
            // once a result arrives.
            AppHelper.Application.Updater.Check();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, not when finalizing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnUpgrade and btnCheck share the same location, and SetControls never leaves both of
        /// them visible in the same case.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.btnUpgrade = new DevExpress.XtraEditors.SimpleButton();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlHasUpdate = new System.Windows.Forms.Panel();
            this.imgHeader = new System.Windows.Forms.PictureBox();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnCheck = new DevExpress.XtraEditors.SimpleButton();
            this.pnlHasUpdateBody = new System.Windows.Forms.Panel();
            this.pnlUpdateDetails = new System.Windows.Forms.Panel();
            this.lblSizeValue = new System.Windows.Forms.Label();
            this.lblVersionValue = new System.Windows.Forms.Label();
            this.lblSizeTitle = new System.Windows.Forms.Label();
            this.lblVersionTitle = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.imgSpinner = new System.Windows.Forms.PictureBox();
            this.pnlHasUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgHeader)).BeginInit();
            this.pnlHasUpdateBody.SuspendLayout();
            this.pnlUpdateDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.AllowFocus = false;
            this.btnExit.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.btnExit.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this.btnExit.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnExit.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnExit.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnExit.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnExit.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnExit.Appearance.Options.UseBackColor = true;
            this.btnExit.Appearance.Options.UseBorderColor = true;
            this.btnExit.Appearance.Options.UseFont = true;
            this.btnExit.Appearance.Options.UseForeColor = true;
            this.btnExit.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnExit.Location = new System.Drawing.Point(350, 450);
            this.btnExit.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(200, 47);
            this.btnExit.TabIndex = 0;
            this.btnExit.TabStop = false;
            this.btnExit.Text = "Έξοδος";
            this.btnExit.Visible = false;
            this.btnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.AllowFocus = false;
            this.btnUpgrade.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.btnUpgrade.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this.btnUpgrade.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnUpgrade.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnUpgrade.Appearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.btnUpgrade.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnUpgrade.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnUpgrade.Appearance.Options.UseBackColor = true;
            this.btnUpgrade.Appearance.Options.UseBorderColor = true;
            this.btnUpgrade.Appearance.Options.UseFont = true;
            this.btnUpgrade.Appearance.Options.UseForeColor = true;
            this.btnUpgrade.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnUpgrade.Location = new System.Drawing.Point(130, 450);
            this.btnUpgrade.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Size = new System.Drawing.Size(200, 47);
            this.btnUpgrade.TabIndex = 1;
            this.btnUpgrade.TabStop = false;
            this.btnUpgrade.Text = "Αναβάθμιση";
            this.btnUpgrade.Visible = false;
            this.btnUpgrade.Click += new System.EventHandler(this.BtnUpgrade_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(190)))));
            this.lblDescription.Location = new System.Drawing.Point(136, 57);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(102, 17);
            this.lblDescription.TabIndex = 6;
            this.lblDescription.Text = "lblDescription";
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(156)))), ((int)(((byte)(18)))));
            this.lblHeader.Location = new System.Drawing.Point(223, 40);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(108, 25);
            this.lblHeader.TabIndex = 7;
            this.lblHeader.Text = "lblHeader";
            // 
            // pnlHasUpdate
            // 
            this.pnlHasUpdate.Controls.Add(this.imgHeader);
            this.pnlHasUpdate.Controls.Add(this.btnCancel);
            this.pnlHasUpdate.Controls.Add(this.btnExit);
            this.pnlHasUpdate.Controls.Add(this.btnUpgrade);
            this.pnlHasUpdate.Controls.Add(this.btnCheck);
            this.pnlHasUpdate.Controls.Add(this.lblHeader);
            this.pnlHasUpdate.Controls.Add(this.pnlHasUpdateBody);
            this.pnlHasUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHasUpdate.Location = new System.Drawing.Point(0, 0);
            this.pnlHasUpdate.Name = "pnlHasUpdate";
            this.pnlHasUpdate.Size = new System.Drawing.Size(720, 551);
            this.pnlHasUpdate.TabIndex = 2;
            // 
            // imgHeader
            // 
            this.imgHeader.Image = global::ZaldeMex.DesktopApp.Properties.Resources.IncompatibleUpdateHeaderIcon;
            this.imgHeader.Location = new System.Drawing.Point(182, 36);
            this.imgHeader.Name = "imgHeader";
            this.imgHeader.Size = new System.Drawing.Size(35, 26);
            this.imgHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgHeader.TabIndex = 14;
            this.imgHeader.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.AllowFocus = false;
            this.btnCancel.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.btnCancel.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this.btnCancel.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnCancel.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnCancel.Appearance.BorderColor = System.Drawing.Color.SlateGray;
            this.btnCancel.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(161)));
            this.btnCancel.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Appearance.Options.UseBackColor = true;
            this.btnCancel.Appearance.Options.UseBorderColor = true;
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.Appearance.Options.UseForeColor = true;
            this.btnCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnCancel.Location = new System.Drawing.Point(249, 450);
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(200, 47);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "Ακύρωση";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.AllowFocus = false;
            this.btnCheck.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.btnCheck.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this.btnCheck.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnCheck.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnCheck.Appearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.btnCheck.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCheck.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnCheck.Appearance.Options.UseBackColor = true;
            this.btnCheck.Appearance.Options.UseBorderColor = true;
            this.btnCheck.Appearance.Options.UseFont = true;
            this.btnCheck.Appearance.Options.UseForeColor = true;
            this.btnCheck.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnCheck.Location = new System.Drawing.Point(130, 450);
            this.btnCheck.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(200, 47);
            this.btnCheck.TabIndex = 15;
            this.btnCheck.Text = "Έλεγχος";
            this.btnCheck.Click += new System.EventHandler(this.BtnCheck_Click);
            // 
            // pnlHasUpdateBody
            // 
            this.pnlHasUpdateBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(35)))), ((int)(((byte)(38)))));
            this.pnlHasUpdateBody.Controls.Add(this.pnlUpdateDetails);
            this.pnlHasUpdateBody.Controls.Add(this.lblProgress);
            this.pnlHasUpdateBody.Controls.Add(this.imgSpinner);
            this.pnlHasUpdateBody.Controls.Add(this.lblDescription);
            this.pnlHasUpdateBody.Location = new System.Drawing.Point(-18, 110);
            this.pnlHasUpdateBody.Name = "pnlHasUpdateBody";
            this.pnlHasUpdateBody.Size = new System.Drawing.Size(755, 299);
            this.pnlHasUpdateBody.TabIndex = 13;
            // 
            // pnlUpdateDetails
            // 
            this.pnlUpdateDetails.Controls.Add(this.lblSizeValue);
            this.pnlUpdateDetails.Controls.Add(this.lblVersionValue);
            this.pnlUpdateDetails.Controls.Add(this.lblSizeTitle);
            this.pnlUpdateDetails.Controls.Add(this.lblVersionTitle);
            this.pnlUpdateDetails.Location = new System.Drawing.Point(143, 101);
            this.pnlUpdateDetails.Name = "pnlUpdateDetails";
            this.pnlUpdateDetails.Size = new System.Drawing.Size(364, 100);
            this.pnlUpdateDetails.TabIndex = 12;
            // 
            // lblSizeValue
            // 
            this.lblSizeValue.AutoSize = true;
            this.lblSizeValue.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSizeValue.ForeColor = System.Drawing.Color.White;
            this.lblSizeValue.Location = new System.Drawing.Point(217, 66);
            this.lblSizeValue.Name = "lblSizeValue";
            this.lblSizeValue.Size = new System.Drawing.Size(48, 17);
            this.lblSizeValue.TabIndex = 3;
            this.lblSizeValue.Text = "label4";
            // 
            // lblVersionValue
            // 
            this.lblVersionValue.AutoSize = true;
            this.lblVersionValue.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblVersionValue.ForeColor = System.Drawing.Color.White;
            this.lblVersionValue.Location = new System.Drawing.Point(217, 27);
            this.lblVersionValue.Name = "lblVersionValue";
            this.lblVersionValue.Size = new System.Drawing.Size(48, 17);
            this.lblVersionValue.TabIndex = 2;
            this.lblVersionValue.Text = "label3";
            // 
            // lblSizeTitle
            // 
            this.lblSizeTitle.AutoSize = true;
            this.lblSizeTitle.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSizeTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(190)))));
            this.lblSizeTitle.Location = new System.Drawing.Point(122, 66);
            this.lblSizeTitle.Name = "lblSizeTitle";
            this.lblSizeTitle.Size = new System.Drawing.Size(81, 17);
            this.lblSizeTitle.TabIndex = 1;
            this.lblSizeTitle.Text = "Μέγεθος:";
            // 
            // lblVersionTitle
            // 
            this.lblVersionTitle.AutoSize = true;
            this.lblVersionTitle.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblVersionTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(190)))));
            this.lblVersionTitle.Location = new System.Drawing.Point(122, 27);
            this.lblVersionTitle.Name = "lblVersionTitle";
            this.lblVersionTitle.Size = new System.Drawing.Size(75, 17);
            this.lblVersionTitle.TabIndex = 0;
            this.lblVersionTitle.Text = "Έκδοση:";
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProgress.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblProgress.Location = new System.Drawing.Point(264, 129);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(70, 13);
            this.lblProgress.TabIndex = 9;
            this.lblProgress.Text = "lblProgress";
            // 
            // imgSpinner
            // 
            this.imgSpinner.Image = global::ZaldeMex.DesktopApp.Properties.Resources.loader_dark;
            this.imgSpinner.Location = new System.Drawing.Point(200, 121);
            this.imgSpinner.Name = "imgSpinner";
            this.imgSpinner.Size = new System.Drawing.Size(32, 32);
            this.imgSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgSpinner.TabIndex = 11;
            this.imgSpinner.TabStop = false;
            // 
            // DXfIncompatible
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 551);
            this.Controls.Add(this.pnlHasUpdate);
            this.DoubleBuffered = true;
            this.Name = "DXfIncompatible";
            this.Text = "DXfIncompatible";
            this.Load += new System.EventHandler(this.DXfIncompatible_Load);
            this.pnlHasUpdate.ResumeLayout(false);
            this.pnlHasUpdate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgHeader)).EndInit();
            this.pnlHasUpdateBody.ResumeLayout(false);
            this.pnlHasUpdateBody.PerformLayout();
            this.pnlUpdateDetails.ResumeLayout(false);
            this.pnlUpdateDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSpinner)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
