namespace ZaldeMex.DesktopApp.Forms
{
    partial class DXfUpload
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
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new DevExpress.XtraEditors.TextEdit();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.lblCompanyVat = new System.Windows.Forms.Label();
            this.txtCompanyVat = new DevExpress.XtraEditors.TextEdit();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.numMonth = new System.Windows.Forms.NumericUpDown();
            this.numYear = new System.Windows.Forms.NumericUpDown();
            this.btnUpload = new DevExpress.XtraEditors.SimpleButton();
            this.btnCheck = new DevExpress.XtraEditors.SimpleButton();
            this.imgSpinner = new System.Windows.Forms.PictureBox();
            this.lblResult = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.txtFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyVat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            this.lblHeader.Location = new System.Drawing.Point(40, 20);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(600, 30);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Ανέβασμα Δεδομένων";
            // 
            // lblFile
            // 
            this.lblFile.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblFile.ForeColor = System.Drawing.Color.Gray;
            this.lblFile.Location = new System.Drawing.Point(40, 70);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(600, 20);
            this.lblFile.TabIndex = 1;
            this.lblFile.Text = "Αρχείο excel (.xlsx)";
            // 
            // txtFile
            // 
            this.txtFile.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtFile.Location = new System.Drawing.Point(40, 92);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(480, 26);
            this.txtFile.TabIndex = 2;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Appearance.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnBrowse.Appearance.Options.UseFont = true;
            this.btnBrowse.Location = new System.Drawing.Point(530, 91);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(110, 28);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Επιλογή...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblCompanyVat
            // 
            this.lblCompanyVat.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCompanyVat.ForeColor = System.Drawing.Color.Gray;
            this.lblCompanyVat.Location = new System.Drawing.Point(40, 132);
            this.lblCompanyVat.Name = "lblCompanyVat";
            this.lblCompanyVat.Size = new System.Drawing.Size(280, 20);
            this.lblCompanyVat.TabIndex = 4;
            this.lblCompanyVat.Text = "ΑΦΜ εταιρείας";
            // 
            // txtCompanyVat
            // 
            this.txtCompanyVat.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCompanyVat.Location = new System.Drawing.Point(40, 154);
            this.txtCompanyVat.Name = "txtCompanyVat";
            this.txtCompanyVat.Size = new System.Drawing.Size(280, 26);
            this.txtCompanyVat.TabIndex = 5;
            // 
            // lblPeriod
            // 
            this.lblPeriod.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPeriod.ForeColor = System.Drawing.Color.Gray;
            this.lblPeriod.Location = new System.Drawing.Point(360, 132);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(280, 20);
            this.lblPeriod.TabIndex = 6;
            this.lblPeriod.Text = "Περίοδος (μήνας / έτος)";
            // 
            // numMonth
            // 
            this.numMonth.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.numMonth.Location = new System.Drawing.Point(360, 154);
            this.numMonth.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            this.numMonth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMonth.Name = "numMonth";
            this.numMonth.Size = new System.Drawing.Size(80, 26);
            this.numMonth.TabIndex = 7;
            this.numMonth.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numYear
            // 
            this.numYear.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.numYear.Location = new System.Drawing.Point(450, 154);
            this.numYear.Maximum = new decimal(new int[] { 2100, 0, 0, 0 });
            this.numYear.Minimum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numYear.Name = "numYear";
            this.numYear.Size = new System.Drawing.Size(100, 26);
            this.numYear.TabIndex = 8;
            this.numYear.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            // 
            // btnUpload
            // 
            this.btnUpload.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.btnUpload.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
            this.btnUpload.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnUpload.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnUpload.Appearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.btnUpload.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnUpload.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Appearance.Options.UseBackColor = true;
            this.btnUpload.Appearance.Options.UseBorderColor = true;
            this.btnUpload.Appearance.Options.UseFont = true;
            this.btnUpload.Appearance.Options.UseForeColor = true;
            this.btnUpload.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnUpload.Location = new System.Drawing.Point(40, 210);
            this.btnUpload.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(200, 47);
            this.btnUpload.TabIndex = 9;
            this.btnUpload.Text = "Ανέβασμα";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnCheck: μόνο έλεγχος του αρχείου
            // 
            this.btnCheck.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCheck.Appearance.Options.UseFont = true;
            this.btnCheck.Location = new System.Drawing.Point(260, 210);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(200, 47);
            this.btnCheck.TabIndex = 10;
            this.btnCheck.Text = "Έλεγχος αρχείου";
            this.btnCheck.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // imgSpinner
            // 
            this.imgSpinner.Image = global::ZaldeMex.DesktopApp.Properties.Resources.loader_light;
            this.imgSpinner.Location = new System.Drawing.Point(260, 218);
            this.imgSpinner.Name = "imgSpinner";
            this.imgSpinner.Size = new System.Drawing.Size(32, 32);
            this.imgSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgSpinner.TabIndex = 10;
            this.imgSpinner.TabStop = false;
            // 
            // lblResult
            // 
            this.lblResult.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblResult.ForeColor = System.Drawing.Color.Gray;
            this.lblResult.Location = new System.Drawing.Point(40, 275);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(600, 100);
            this.lblResult.TabIndex = 11;
            this.lblResult.Text = "lblResult";
            // 
            // DXfUpload
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 400);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblCompanyVat);
            this.Controls.Add(this.txtCompanyVat);
            this.Controls.Add(this.lblPeriod);
            this.Controls.Add(this.numMonth);
            this.Controls.Add(this.numYear);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.imgSpinner);
            this.Controls.Add(this.lblResult);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "DXfUpload";
            this.Text = "DXfUpload";
            ((System.ComponentModel.ISupportInitialize)(this.txtFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyVat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgSpinner)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Label lblFile;
        private DevExpress.XtraEditors.TextEdit txtFile;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private System.Windows.Forms.Label lblCompanyVat;
        private DevExpress.XtraEditors.TextEdit txtCompanyVat;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.NumericUpDown numMonth;
        private System.Windows.Forms.NumericUpDown numYear;
        private DevExpress.XtraEditors.SimpleButton btnUpload;
        private DevExpress.XtraEditors.SimpleButton btnCheck;
        private System.Windows.Forms.PictureBox imgSpinner;
        private System.Windows.Forms.Label lblResult;
    }
}
