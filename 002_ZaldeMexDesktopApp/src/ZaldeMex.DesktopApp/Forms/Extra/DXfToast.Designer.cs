using DevExpress.XtraEditors;

namespace ZaldeMex.DesktopApp.Forms
{
    partial class DXfToast
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.LinkLabel lblUrl;

        protected override FormShowMode ShowMode
        {
            get
            {
                return FormShowMode.AfterInitialization;
            }
        }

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
            this.lblUrl = new System.Windows.Forms.LinkLabel();
            this.closeBtn = new System.Windows.Forms.PictureBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblHeader.ForeColor = System.Drawing.Color.White;
            this.lblHeader.Location = new System.Drawing.Point(83, 20);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(161, 16);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Έχετε 1 νέα ειδοποίηση";
            // 
            // lblUrl
            // 
            this.lblUrl.ActiveLinkColor = System.Drawing.Color.LightSkyBlue;
            this.lblUrl.AutoSize = true;
            this.lblUrl.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.lblUrl.ForeColor = System.Drawing.Color.LightSkyBlue;
            this.lblUrl.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblUrl.LinkColor = System.Drawing.Color.LightSkyBlue;
            this.lblUrl.Location = new System.Drawing.Point(83, 55);
            this.lblUrl.MaximumSize = new System.Drawing.Size(274, 40);
            this.lblUrl.MinimumSize = new System.Drawing.Size(274, 40);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(274, 40);
            this.lblUrl.TabIndex = 1;
            this.lblUrl.TabStop = true;
            this.lblUrl.Text = "url";
            this.lblUrl.VisitedLinkColor = System.Drawing.Color.LightSkyBlue;
            // 
            // closeBtn
            // 
            this.closeBtn.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CloseNormal;
            this.closeBtn.InitialImage = global::ZaldeMex.DesktopApp.Properties.Resources.CloseNormal;
            this.closeBtn.Location = new System.Drawing.Point(323, 12);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(28, 18);
            this.closeBtn.TabIndex = 7;
            this.closeBtn.TabStop = false;
            this.closeBtn.Click += new System.EventHandler(this.BtnToastClose_Click);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLogo.ErrorImage = global::ZaldeMex.DesktopApp.Properties.Resources.companyLogoNoText;
            this.pictureBoxLogo.Image = global::ZaldeMex.DesktopApp.Properties.Resources.companyLogoNoText;
            this.pictureBoxLogo.Location = new System.Drawing.Point(14, 20);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(56, 51);
            this.pictureBoxLogo.TabIndex = 8;
            this.pictureBoxLogo.TabStop = false;
            // 
            // DXfToast
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 100);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.lblHeader);
            this.DoubleBuffered = true;
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DXfToast";
            this.ShowInTaskbar = false;
            this.Text = "DXfToast";
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox closeBtn;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
    }
}
