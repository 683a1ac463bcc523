/*
 * Fills and runs a DevExpress "disconnected" screen shown when syncing stops. On load it shows the
 * next automatic retry time. It also builds a support text from the captured exception chain in
 * AppHelper.ErrorScreenException, the OS and process bitness, and the application version. The
 * reconnect button hands control back to the application context's init handler, and the exit
 * button asks the application to exit.
 */
using System;

using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Forms
{
	public class DXfDisconnected : XtraForm
	{
		protected override FormShowMode ShowMode => FormShowMode.AfterInitialization;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DXfDisconnected()
		{
			InitializeComponent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnReconnect_Click(object sender, System.EventArgs e)
		{
			// Re-runs the application context's init routine, passing this form as sender and null
			// event args.
			AppHelper.Application.CustomApplicationContext_OnInit(this, null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// btnExit is created with Visible set to false, so this runs only if other code shows
			// the button.
			AppHelper.Application.Exit();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void DXfDisconnected_Load(object sender, System.EventArgs e)
		{
			// Treats Consts.ReconnectInterval as milliseconds: 60000 at 10:15 shows 10:16.
			lblDescription2.Text = "Θα προσπαθήσουμε αυτόματα και πάλι στις " + DateTime.Now.AddMilliseconds(Consts.ReconnectInterval).ToShortTimeString();
			lblSupport.Text = "";

			string str = "";

			// Walks from the outermost captured exception inward, adding one timestamped line per
			// exception.
			for (System.Exception ex = AppHelper.ErrorScreenException; ex != null; ex = ex.InnerException)
			{
				DateTime dt=DateTime.Now;
				try
				{
					// A "dt" entry in the exception's Data replaces the timestamp; if the
					// conversion throws, the empty catch keeps the current time.
					object stamp = ex.Data["dt"];
					if (stamp != null)
						dt = Convert.ToDateTime(stamp);
				}
				catch { }
				str += System.Environment.NewLine + dt.ToString("dd/MM/yyyy HH:mm:ss") + " - "+ex.Message;
			}
			// Removes the newline added before the first entry.
			str = str.Trim();
			if (string.IsNullOrWhiteSpace(str))
			{
				// Appends the cloud note only when the application reports itself disconnected.
				str = "No exception captured" + (AppHelper.Application.IsDisconnected ? ", cannot communicate with cloud service" : "");
			}

			lblSupport.Text += str + Environment.NewLine;
			lblSupport.Text += Environment.OSVersion.VersionString + " " + Environment.OSVersion.ServicePack.Trim() + ", " + (Environment.Is64BitProcess ? "64bit" : "32bit") + Environment.NewLine;

			lblSupport.Text += "Connector Version "+ AppHelper.Application.Version;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.pnlHasUpdate = new System.Windows.Forms.Panel();
			this.imgHeader = new System.Windows.Forms.PictureBox();
			this.btnExit = new DevExpress.XtraEditors.SimpleButton();
			this.btnReconnect = new DevExpress.XtraEditors.SimpleButton();
			this.lblHeader = new System.Windows.Forms.Label();
			this.pnlDisconnectedBody = new System.Windows.Forms.Panel();
			this.lblSupport = new System.Windows.Forms.Label();
			this.lblSupportCaption = new System.Windows.Forms.Label();
			this.lblDescription2 = new System.Windows.Forms.Label();
			this.lblDescription1 = new System.Windows.Forms.Label();
			this.pnlHasUpdate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgHeader)).BeginInit();
			this.pnlDisconnectedBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlHasUpdate
			// 
			this.pnlHasUpdate.Controls.Add(this.imgHeader);
			this.pnlHasUpdate.Controls.Add(this.btnExit);
			this.pnlHasUpdate.Controls.Add(this.btnReconnect);
			this.pnlHasUpdate.Controls.Add(this.lblHeader);
			this.pnlHasUpdate.Controls.Add(this.pnlDisconnectedBody);
			this.pnlHasUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlHasUpdate.Location = new System.Drawing.Point(0, 0);
			this.pnlHasUpdate.Name = "pnlHasUpdate";
			this.pnlHasUpdate.Size = new System.Drawing.Size(720, 551);
			this.pnlHasUpdate.TabIndex = 3;
			// 
			// imgHeader
			// 
			this.imgHeader.Image = global::ZaldeMex.DesktopApp.Properties.Resources.disconnected_icon;
			this.imgHeader.Location = new System.Drawing.Point(173, 38);
			this.imgHeader.Name = "imgHeader";
			this.imgHeader.Size = new System.Drawing.Size(30, 31);
			this.imgHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.imgHeader.TabIndex = 14;
			this.imgHeader.TabStop = false;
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
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnReconnect
			// 
			this.btnReconnect.AllowFocus = false;
			this.btnReconnect.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
			this.btnReconnect.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.False;
			this.btnReconnect.Appearance.BackColor = System.Drawing.Color.DodgerBlue;
			this.btnReconnect.Appearance.BackColor2 = System.Drawing.Color.DodgerBlue;
			this.btnReconnect.Appearance.BorderColor = System.Drawing.Color.DodgerBlue;
			this.btnReconnect.Appearance.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.btnReconnect.Appearance.ForeColor = System.Drawing.Color.White;
			this.btnReconnect.Appearance.Options.UseBackColor = true;
			this.btnReconnect.Appearance.Options.UseBorderColor = true;
			this.btnReconnect.Appearance.Options.UseFont = true;
			this.btnReconnect.Appearance.Options.UseForeColor = true;
			this.btnReconnect.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.btnReconnect.Location = new System.Drawing.Point(245, 450);
			this.btnReconnect.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnReconnect.Name = "btnReconnect";
			this.btnReconnect.Size = new System.Drawing.Size(200, 47);
			this.btnReconnect.TabIndex = 1;
			this.btnReconnect.TabStop = false;
			this.btnReconnect.Text = "Επανασύνδεση";
			this.btnReconnect.Click += new System.EventHandler(this.btnReconnect_Click);
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = true;
			this.lblHeader.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
			this.lblHeader.Location = new System.Drawing.Point(201, 40);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(348, 25);
			this.lblHeader.TabIndex = 7;
			this.lblHeader.Text = "ΠΡΟΣΩΡΙΝΑ ΕΚΤΟΣ ΛΕΙΤΟΥΡΓΙΑΣ";
			// 
			// pnlDisconnectedBody
			// 
			this.pnlDisconnectedBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(35)))), ((int)(((byte)(38)))));
			this.pnlDisconnectedBody.Controls.Add(this.lblSupport);
			this.pnlDisconnectedBody.Controls.Add(this.lblSupportCaption);
			this.pnlDisconnectedBody.Controls.Add(this.lblDescription2);
			this.pnlDisconnectedBody.Controls.Add(this.lblDescription1);
			this.pnlDisconnectedBody.Location = new System.Drawing.Point(-18, 110);
			this.pnlDisconnectedBody.Name = "pnlDisconnectedBody";
			this.pnlDisconnectedBody.Size = new System.Drawing.Size(755, 299);
			this.pnlDisconnectedBody.TabIndex = 13;
			// 
			// lblSupport
			// 
			this.lblSupport.AutoSize = true;
			this.lblSupport.ForeColor = System.Drawing.Color.Gray;
			this.lblSupport.Location = new System.Drawing.Point(30, 219);
			this.lblSupport.Name = "lblSupport";
			this.lblSupport.Size = new System.Drawing.Size(17, 13);
			this.lblSupport.TabIndex = 9;
			this.lblSupport.Text = "v.";
			// 
			// lblSupportCaption
			// 
			this.lblSupportCaption.AutoSize = true;
			this.lblSupportCaption.Font = new System.Drawing.Font("Tahoma", 9F);
			this.lblSupportCaption.ForeColor = System.Drawing.Color.Gray;
			this.lblSupportCaption.Location = new System.Drawing.Point(30, 193);
			this.lblSupportCaption.Name = "lblSupportCaption";
			this.lblSupportCaption.Size = new System.Drawing.Size(149, 14);
			this.lblSupportCaption.TabIndex = 8;
			this.lblSupportCaption.Text = "Πληροφορίες Υποστήριξης";
			// 
			// lblDescription2
			// 
			this.lblDescription2.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblDescription2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(190)))));
			this.lblDescription2.Location = new System.Drawing.Point(66, 85);
			this.lblDescription2.Name = "lblDescription2";
			this.lblDescription2.Size = new System.Drawing.Size(614, 35);
			this.lblDescription2.TabIndex = 7;
			this.lblDescription2.Text = "Θα προσπαθήσουμε αυτόματα και πάλι στις ΗΗ:ΜΜ ";
			this.lblDescription2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblDescription1
			// 
			this.lblDescription1.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblDescription1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(189)))), ((int)(((byte)(190)))));
			this.lblDescription1.Location = new System.Drawing.Point(66, 50);
			this.lblDescription1.Name = "lblDescription1";
			this.lblDescription1.Size = new System.Drawing.Size(614, 35);
			this.lblDescription1.TabIndex = 6;
			this.lblDescription1.Text = "Ένα προσωρινό σφάλμα δεν μας επιτρέπει να συνεχίσουμε το συγχρονισμό!";
			this.lblDescription1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DXfDisconnected
			// 
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(720, 551);
			this.Controls.Add(this.pnlHasUpdate);
			this.DoubleBuffered = true;
			this.Name = "DXfDisconnected";
			this.Text = "DXfDisconnected";
			this.Load += new System.EventHandler(this.DXfDisconnected_Load);
			this.pnlHasUpdate.ResumeLayout(false);
			this.pnlHasUpdate.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgHeader)).EndInit();
			this.pnlDisconnectedBody.ResumeLayout(false);
			this.pnlDisconnectedBody.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlHasUpdate;
		private System.Windows.Forms.PictureBox imgHeader;
		private SimpleButton btnExit;
		private SimpleButton btnReconnect;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Panel pnlDisconnectedBody;
		private System.Windows.Forms.Label lblDescription1;
		private System.Windows.Forms.Label lblDescription2;
		private System.Windows.Forms.Label lblSupportCaption;
		private System.Windows.Forms.Label lblSupport;
	}
}
