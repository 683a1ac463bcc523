/*
 * Shows conflict records as HTML in a browser control that fills a padded panel below a heading
 * and a tile bar. When the form loads it asks the application's local storage for the conflict
 * count and fetches the HTML only when that count is non-zero; otherwise the browser stays blank.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Forms
{
    public class DXfConflicts : DevExpress.XtraEditors.XtraForm
    {
              
        private IContainer components;
        private DevExpress.XtraEditors.LabelControl lblHeadingConflicts;
        private DevExpress.XtraBars.Navigation.TileBar tileBar1;
        private WebBrowser dataArea;
        private Panel panel1;


        public DXfConflicts()
        {
            InitializeComponent();
        }

        #region EVENTS

        private void DispatchingConflicts_Load(object sender, EventArgs e)
        {
            if (AppHelper.Application.LocalStorage.GetConflictCount() != 0)
            {
                // The browser sits inside panel1, not directly on the form, so the lookup must
                // search child controls recursively; a null result leaves the page empty.
                var l = Controls.Find("dataArea", true).FirstOrDefault() as WebBrowser;
                if (l != null) l.DocumentText = AppHelper.Application.LocalStorage.GetConflictsHTML();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblHeadingConflicts = new DevExpress.XtraEditors.LabelControl();
            this.tileBar1 = new DevExpress.XtraBars.Navigation.TileBar();
            this.dataArea = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeadingConflicts
            // 
            this.lblHeadingConflicts.Appearance.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.lblHeadingConflicts.Appearance.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHeadingConflicts.Appearance.ForeColor = System.Drawing.Color.FromArgb(77, 130, 184);
            this.lblHeadingConflicts.Appearance.Options.UseBackColor = true;
            this.lblHeadingConflicts.Appearance.Options.UseFont = true;
            this.lblHeadingConflicts.Appearance.Options.UseForeColor = true;
            this.lblHeadingConflicts.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblHeadingConflicts.Location = new System.Drawing.Point(64, 15);
            this.lblHeadingConflicts.Name = "lblHeadingConflicts";
            this.lblHeadingConflicts.Size = new System.Drawing.Size(79, 22);
            this.lblHeadingConflicts.TabIndex = 5;
            this.lblHeadingConflicts.Text = "Διενέξεις";
            // 
            // tileBar1
            // 
            this.tileBar1.AllowDrag = false;
            this.tileBar1.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.tileBar1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tileBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tileBar1.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar1.ItemBackgroundImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleLeft;
            this.tileBar1.Location = new System.Drawing.Point(0, 0);
            this.tileBar1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.tileBar1.Name = "tileBar1";
            this.tileBar1.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar1.Size = new System.Drawing.Size(558, 55);
            this.tileBar1.TabIndex = 4;
            this.tileBar1.Text = "tileBar1";
            // 
            // dataArea
            // 
            this.dataArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataArea.Location = new System.Drawing.Point(10, 10);
            this.dataArea.Margin = new System.Windows.Forms.Padding(10);
            this.dataArea.MinimumSize = new System.Drawing.Size(20, 20);
            this.dataArea.Name = "dataArea";
            this.dataArea.Size = new System.Drawing.Size(538, 378);
            this.dataArea.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dataArea);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 55);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10);
            this.panel1.Size = new System.Drawing.Size(558, 398);
            this.panel1.TabIndex = 7;
            // 
            // DXfConflicts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 453);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblHeadingConflicts);
            this.Controls.Add(this.tileBar1);
            this.DoubleBuffered = true;
            this.Name = "DXfConflicts";
            this.Text = "DXfConflicts";
            this.Load += new System.EventHandler(this.DispatchingConflicts_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
