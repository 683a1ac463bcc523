namespace ZaldeMex.DesktopApp.Forms
{
    partial class DXfUpdate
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
            this.btnUpgrade = new DevExpress.XtraEditors.SimpleButton();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlHasUpdate = new System.Windows.Forms.Panel();
            this.layoutBody = new System.Windows.Forms.TableLayoutPanel();
            this.lblFooter = new System.Windows.Forms.Label();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.lblGeneralDescription = new System.Windows.Forms.Label();
            this.imgSpinner = new System.Windows.Forms.PictureBox();
            this.lblProgressDescription = new System.Windows.Forms.Label();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCheck = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.imgHeader = new System.Windows.Forms.PictureBox();
            this.pnlAutoUpdate = new System.Windows.Forms.Panel();
            this.chkAutoUpdate = new System.Windows.Forms.CheckBox();
            this.pnlHasUpdate.SuspendLayout();
            this.layoutBody.SuspendLayout();
            this.pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSpinner)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgHeader)).BeginInit();
            this.pnlAutoUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnUpgrade.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnUpgrade.Appearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.btnUpgrade.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.btnUpgrade.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnUpgrade.Appearance.Options.UseBackColor = true;
            this.btnUpgrade.Appearance.Options.UseBorderColor = true;
            this.btnUpgrade.Appearance.Options.UseFont = true;
            this.btnUpgrade.Appearance.Options.UseForeColor = true;
            this.btnUpgrade.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnUpgrade.Location = new System.Drawing.Point(0, 0);
            this.btnUpgrade.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Size = new System.Drawing.Size(200, 47);
            this.btnUpgrade.TabIndex = 1;
            this.btnUpgrade.Text = "Αναβάθμιση";
            this.btnUpgrade.Click += new System.EventHandler(this.Button_Update_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.AllowDrop = true;
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            this.lblHeader.Location = new System.Drawing.Point(0, 7);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new System.Windows.Forms.Padding(50, 0, 0, 0);
            this.lblHeader.Size = new System.Drawing.Size(147, 22);
            this.lblHeader.TabIndex = 7;
            this.lblHeader.Text = "lblHeader";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlHasUpdate
            // 
            this.pnlHasUpdate.Controls.Add(this.layoutBody);
            this.pnlHasUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHasUpdate.Location = new System.Drawing.Point(0, 0);
            this.pnlHasUpdate.Name = "pnlHasUpdate";
            this.pnlHasUpdate.Size = new System.Drawing.Size(729, 398);
            this.pnlHasUpdate.TabIndex = 2;
            // 
            // layoutBody
            // 
            this.layoutBody.ColumnCount = 1;
            this.layoutBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutBody.Controls.Add(this.lblFooter, 0, 3);
            this.layoutBody.Controls.Add(this.pnlBody, 0, 1);
            this.layoutBody.Controls.Add(this.pnlButtons, 0, 2);
            this.layoutBody.Controls.Add(this.pnlHeader, 0, 0);
            this.layoutBody.Controls.Add(this.pnlAutoUpdate, 0, 4);
            this.layoutBody.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.layoutBody.Location = new System.Drawing.Point(0, 56);
            this.layoutBody.Name = "layoutBody";
            this.layoutBody.RowCount = 5;
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.layoutBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutBody.Size = new System.Drawing.Size(729, 342);
            this.layoutBody.TabIndex = 14;
            // 
            // lblFooter
            // 
            this.lblFooter.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFooter.AutoSize = true;
            this.lblFooter.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.lblFooter.ForeColor = System.Drawing.Color.Gray;
            this.lblFooter.Location = new System.Drawing.Point(335, 248);
            this.lblFooter.Name = "lblFooter";
            this.lblFooter.Size = new System.Drawing.Size(58, 14);
            this.lblFooter.TabIndex = 8;
            this.lblFooter.Text = "lblFooter";
            // 
            // pnlBody
            // 
            this.pnlBody.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlBody.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBody.Controls.Add(this.lblGeneralDescription);
            this.pnlBody.Controls.Add(this.imgSpinner);
            this.pnlBody.Controls.Add(this.lblProgressDescription);
            this.pnlBody.Location = new System.Drawing.Point(155, 63);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(419, 78);
            this.pnlBody.TabIndex = 15;
            // 
            // lblGeneralDescription
            // 
            this.lblGeneralDescription.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblGeneralDescription.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblGeneralDescription.Location = new System.Drawing.Point(34, 11);
            this.lblGeneralDescription.Name = "lblGeneralDescription";
            this.lblGeneralDescription.Size = new System.Drawing.Size(347, 23);
            this.lblGeneralDescription.TabIndex = 12;
            this.lblGeneralDescription.Text = "lblGeneralDescription";
            this.lblGeneralDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imgSpinner
            // 
            this.imgSpinner.Image = global::ZaldeMex.DesktopApp.Properties.Resources.loader_light;
            this.imgSpinner.Location = new System.Drawing.Point(4, 43);
            this.imgSpinner.Name = "imgSpinner";
            this.imgSpinner.Size = new System.Drawing.Size(32, 32);
            this.imgSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgSpinner.TabIndex = 11;
            this.imgSpinner.TabStop = false;
            // 
            // lblProgressDescription
            // 
            this.lblProgressDescription.AutoSize = true;
            this.lblProgressDescription.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblProgressDescription.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            this.lblProgressDescription.Location = new System.Drawing.Point(4, 51);
            this.lblProgressDescription.Name = "lblProgressDescription";
            this.lblProgressDescription.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.lblProgressDescription.Size = new System.Drawing.Size(187, 14);
            this.lblProgressDescription.TabIndex = 9;
            this.lblProgressDescription.Text = "lblProgressDescription";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlButtons.Controls.Add(this.btnCheck);
            this.pnlButtons.Controls.Add(this.btnUpgrade);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Location = new System.Drawing.Point(264, 172);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(200, 47);
            this.pnlButtons.TabIndex = 14;
            // 
            // btnCheck
            // 
            this.btnCheck.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCheck.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnCheck.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
            this.btnCheck.Appearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.btnCheck.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.btnCheck.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnCheck.Appearance.Options.UseBackColor = true;
            this.btnCheck.Appearance.Options.UseBorderColor = true;
            this.btnCheck.Appearance.Options.UseFont = true;
            this.btnCheck.Appearance.Options.UseForeColor = true;
            this.btnCheck.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnCheck.Location = new System.Drawing.Point(0, 0);
            this.btnCheck.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(200, 47);
            this.btnCheck.TabIndex = 13;
            this.btnCheck.Text = "Έλεγχος";
            this.btnCheck.Click += new System.EventHandler(this.Button_Check_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Appearance.BackColor = System.Drawing.Color.SlateGray;
            this.btnCancel.Appearance.BackColor2 = System.Drawing.Color.SlateGray;
            this.btnCancel.Appearance.BorderColor = System.Drawing.Color.SlateGray;
            this.btnCancel.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.btnCancel.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Appearance.Options.UseBackColor = true;
            this.btnCancel.Appearance.Options.UseBorderColor = true;
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.Appearance.Options.UseForeColor = true;
            this.btnCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnCancel.Location = new System.Drawing.Point(0, 0);
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(200, 47);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Ακύρωση";
            this.btnCancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlHeader.AutoSize = true;
            this.pnlHeader.Controls.Add(this.imgHeader);
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Location = new System.Drawing.Point(289, 6);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(150, 38);
            this.pnlHeader.TabIndex = 16;
            // 
            // imgHeader
            // 
            this.imgHeader.Image = global::ZaldeMex.DesktopApp.Properties.Resources.NoUpdateHeaderIcon;
            this.imgHeader.Location = new System.Drawing.Point(0, 0);
            this.imgHeader.Name = "imgHeader";
            this.imgHeader.Size = new System.Drawing.Size(35, 35);
            this.imgHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgHeader.TabIndex = 8;
            this.imgHeader.TabStop = false;
            // 
            // pnlAutoUpdate
            // 
            this.pnlAutoUpdate.Controls.Add(this.chkAutoUpdate);
            this.pnlAutoUpdate.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlAutoUpdate.Location = new System.Drawing.Point(184, 275);
            this.pnlAutoUpdate.Name = "pnlAutoUpdate";
            this.pnlAutoUpdate.Size = new System.Drawing.Size(542, 64);
            this.pnlAutoUpdate.TabIndex = 17;
            // 
            // chkAutoUpdate
            // 
            this.chkAutoUpdate.AutoSize = true;
            this.chkAutoUpdate.Checked = true;
            this.chkAutoUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoUpdate.FlatAppearance.BorderSize = 0;
            this.chkAutoUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAutoUpdate.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
            this.chkAutoUpdate.ForeColor = System.Drawing.Color.Gray;
            this.chkAutoUpdate.Location = new System.Drawing.Point(38, 22);
            this.chkAutoUpdate.Name = "chkAutoUpdate";
            this.chkAutoUpdate.Size = new System.Drawing.Size(125, 20);
            this.chkAutoUpdate.TabIndex = 18;
            this.chkAutoUpdate.Text = "chkAutoUpdate";
            this.chkAutoUpdate.UseVisualStyleBackColor = true;
            this.chkAutoUpdate.CheckedChanged += new System.EventHandler(this.ChkAutoUpdate_CheckedChanged);
            // 
            // DXfUpdate
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 398);
            this.Controls.Add(this.pnlHasUpdate);
            this.DoubleBuffered = true;
            this.Name = "DXfUpdate";
            this.Text = "DXfUpdate";
            this.Load += new System.EventHandler(this.Coordinator_Load);
            this.pnlHasUpdate.ResumeLayout(false);
            this.layoutBody.ResumeLayout(false);
            this.layoutBody.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.pnlBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgSpinner)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgHeader)).EndInit();
            this.pnlAutoUpdate.ResumeLayout(false);
            this.pnlAutoUpdate.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnUpgrade;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Panel pnlHasUpdate;
        private System.Windows.Forms.Label lblProgressDescription;
        private System.Windows.Forms.Label lblFooter;
        private System.Windows.Forms.PictureBox imgSpinner;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnCheck;
        private System.Windows.Forms.TableLayoutPanel layoutBody;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Label lblGeneralDescription;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.PictureBox imgHeader;
        private System.Windows.Forms.Panel pnlAutoUpdate;
        private System.Windows.Forms.CheckBox chkAutoUpdate;
    }
}
