using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ZaldeMex.DesktopApp.Helpers;
using EvriVex.Helpers;
using System;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Models;
using System.Collections.Generic;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : DevExpress.XtraBars.Ribbon.RibbonForm
    {
		private void ShowDatabasePage_Click(object a, EventArgs c)
		{
			if (this.lpesHJxYYv.Visible)
			{
				if (AppHelper.Application.SettingsChanged)
				{
					if (DXMessageBox.Show(Consts.hLxWtGvno2, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						zeRsnx2yl5.Visible = false;
						cdCeqHah15.Visible = true;
						fm4TrJta7U(1);
						IZsThZrIGL = 1;
						if (!AppHelper.Application.IsSol)
						{
							this.LoadForms();
						}
						else
						{
							this.LoadFormsSol();
						}

						AppHelper.Application.SettingsChanged = false;
					}
				}
				else
				{
					zeRsnx2yl5.Visible = false;
					cdCeqHah15.Visible = true;
					fm4TrJta7U(1);
					IZsThZrIGL = 1;
					if (!AppHelper.Application.IsSol)
					{
						this.LoadForms();
						this.LocateDbSettings(false);
					}
					else
					{
						this.LoadFormsSol();
						this.LocateDbSettingsSol(false);
					}

					AppHelper.Application.SettingsChanged = false;
				}
			}
		}

		private void ShowFormsPage_Click(object a, EventArgs c)
		{
			if (this.v3MsjCrl73.Visible || this.XfseTnYg2g.Visible)
			{
				if (AppHelper.Application.SettingsChanged)
				{
					if (DXMessageBox.Show(Consts.hLxWtGvno2, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						zeRsnx2yl5.Visible = true;
						cdCeqHah15.Visible = false;
						fm4TrJta7U(3);
						IZsThZrIGL = 3;
						LoadForms2();

						AppHelper.Application.SettingsChanged = false;
					}
				}
				else
				{
					zeRsnx2yl5.Visible = true;
					cdCeqHah15.Visible = false;
					fm4TrJta7U(3);
					IZsThZrIGL = 3;
					LoadForms2();

					AppHelper.Application.SettingsChanged = false;
				}
			}
		}

		private void PriorityTable_CellPaint(object a, TableLayoutCellPaintEventArgs c)
		{
			if ((c.Row == 9) && AppHelper.Application.PriorityType == "3")
			{
				System.Drawing.Graphics graphics = c.Graphics;
				System.Drawing.Rectangle bounds = c.CellBounds;
				System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0xE3, 0xE3, 0xE6));
				graphics.FillRectangle(brush, bounds);
			}
		}
		private void Table_CellPaint(object a, TableLayoutCellPaintEventArgs c)
		{
			System.Drawing.Graphics graphics = c.Graphics;
			System.Drawing.Rectangle bounds = c.CellBounds;
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0xE3, 0xE3, 0xE6));
			graphics.FillRectangle(brush, bounds);
		}
		private string GetPriorityDisplayName(string a)
		{
			switch (a)
			{
				case "AboveNormal":
					return "Above Normal";
				case "Normal":
					return "Normal";
				case "BelowNormal":
					return "Below Normal";
				case "Idle":
					return "Idle";
				default:
					return "Normal";
			}
		}

		private void BelowNormalRadio_CheckedChanged(object a, EventArgs c)
		{
			if (SYssLAWs35.Checked)
			{
				OWEsoCdy4j.Visible = false;
				b8psUMm6w3.Visible = true;
				b8psUMm6w3.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
				Xm1eIOF34M.Visible = false;
				jhXsM5XKfM.Visible = false;
				H1cefcNFTS.Visible = false;
				ssRsSH4X39.Visible = false;
				PYHsARlYdZ.Visible = false;

				AppHelper.Application.SettingsChanged = true;
			}
		}
		private void IdleScheduleRadio_CheckedChanged(object a, EventArgs c)
		{
			if (Nqssq056oc.Checked)
			{
				OWEsoCdy4j.Visible = false;
				b8psUMm6w3.Visible = true;
				b8psUMm6w3.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα και \"Below Normal\" για";
				Xm1eIOF34M.Text = "από τις:";
				jhXsM5XKfM.Visible = true;
				H1cefcNFTS.Visible = true;
				jhXsM5XKfM.SelectedIndex = AppHelper.Application.FromTime;
				H1cefcNFTS.SelectedIndex = (AppHelper.Application.FromTime < AppHelper.Application.ToTime ? AppHelper.Application.ToTime - AppHelper.Application.FromTime - 1 : (AppHelper.Application.ToTime + 24) - AppHelper.Application.FromTime - 1);
				ssRsSH4X39.Visible = false;
				PYHsARlYdZ.Visible = false;

				AppHelper.Application.SettingsChanged = true;
			}
		}
		private void CustomPriorityRadio_CheckedChanged(object a, EventArgs c)
		{
			if (QPnsa3DPRD.Checked)
			{
				OWEsoCdy4j.Visible = true;
				b8psUMm6w3.Visible = false;
				jhXsM5XKfM.Visible = false;
				H1cefcNFTS.Visible = false;
				ssRsSH4X39.Visible = true;
				PYHsARlYdZ.Visible = true;
				PYHsARlYdZ.SelectedIndex = PYHsARlYdZ.FindStringExact(GetPriorityDisplayName(AppHelper.Application.Priority));
				jmesGQ8Cb3.SelectedIndex = jmesGQ8Cb3.FindStringExact(GetPriorityDisplayName(AppHelper.Application.ElsePriority));
				EOisxATg93.SelectedIndex = AppHelper.Application.FromTime;
				VaqsYCewNW.SelectedIndex = AppHelper.Application.ToTime;

				AppHelper.Application.SettingsChanged = true;
			}
		}
		private void IdleRadio_CheckedChanged(object a, EventArgs c)
		{
			if (GureKTgTik.Checked)
			{
				OWEsoCdy4j.Visible = false;
				b8psUMm6w3.Visible = true;
				b8psUMm6w3.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα.";
				Xm1eIOF34M.Visible = false;
				jhXsM5XKfM.Visible = false;
				H1cefcNFTS.Visible = false;
				ssRsSH4X39.Visible = false;
				PYHsARlYdZ.Visible = false;

				AppHelper.Application.SettingsChanged = true;
			}
		}
		private void ToggleSyncPanel(System.Windows.Forms.PictureBox a, System.Windows.Forms.Panel c)
		{
			if (a.Tag.ToString() == "CbNull")
			{
				c.Visible = true;
				c.BringToFront();
				a.Image = Properties.Resources.CheckboxNullOpen;
				a.Tag = "CbNullOpen";
				return;
			}
			if (a.Tag.ToString() == "CbNullOpen")
			{
				c.Visible = false;
				c.SendToBack();
				a.Image = Properties.Resources.CheckboxNull;
				a.Tag = "CbNull";
				return;
			}
			if (a.Tag.ToString() == "CbChecked")
			{
				c.Visible = true;
				c.BringToFront();
				a.Image = Properties.Resources.CheckboxCheckedOpen;
				a.Tag = "CbCheckedOpen";
				return;
			}
			if (a.Tag.ToString() == "CbCheckedOpen")
			{
				c.Visible = false;
				c.SendToBack();
				a.Image = Properties.Resources.CheckboxChecked;
				a.Tag = "CbChecked";
				return;
			}
			if (a.Tag.ToString() == "CbUnchecked")
			{
				c.Visible = true;
				c.BringToFront();
				a.Image = Properties.Resources.CheckboxUncheckedOpen;
				a.Tag = "CbUncheckedOpen";
				return;
			}
			if (a.Tag.ToString() == "CbUncheckedOpen")
			{
				c.Visible = false;
				c.SendToBack();
				a.Image = Properties.Resources.CheckboxUnchecked;
				a.Tag = "CbUnchecked";
				return;
			}
		}

		private void SetSyncEnabled(System.Windows.Forms.PictureBox a, System.Windows.Forms.Panel c, bool d)
		{
			List<System.Windows.Forms.Control> e = new List<System.Windows.Forms.Control>();
			if (a == this.vPVeQTXor8)
			{
				e.Add(this.l1RsJ0g7Vx);
				e.Add(((Control)gHEsTuNs5F));
				e.Add(this.CnBsIpy10A);
				e.Add(this.wLmseqXVWG);
			}
			else if (a == this.Jbheg23vik)
			{
				e.Add(((Control)I52sRFqosA));
				e.Add(((Control)R86sXfN5VC));
				e.Add(((Control)hnSsCAUdqL));
				e.Add(((Control)TaIs4TCnWF));
			}
			else if (a == this.mJHeD9DOl6)
			{
				e.Add(((Control)cLFeZlOslx));
				e.Add(((Control)GOPe63OjHt));
				e.Add(this.pUoekeopZg);
				e.Add(this.NJ2sl1ZQXF);
				e.Add(this.XHSsZYnNPQ);
			}
			c.Visible = false;
			c.SendToBack();
			if (d)
			{
				a.Image = Properties.Resources.CheckboxChecked;
				a.Tag = "CbChecked";
				foreach (System.Windows.Forms.Control f in e) { f.Enabled = true; }
			}
			else
			{
				a.Image = Properties.Resources.CheckboxUnchecked;
				a.Tag = "CbUnchecked";
				foreach (System.Windows.Forms.Control f in e) { f.Enabled = false; }
			}

			AppHelper.Application.SettingsChanged = true;
		}

		private void TaxSyncCheckbox_Click(object a, EventArgs c)
		{
			ToggleSyncPanel(vPVeQTXor8, JEPeN6VCLj);
		}
		private void LogSyncCheckbox_Click(object a, EventArgs c)
		{
			ToggleSyncPanel(Jbheg23vik, cnkeJnPh9n);
		}
		private void HrmSyncCheckbox_Click(object a, EventArgs c)
		{
			ToggleSyncPanel(mJHeD9DOl6, Pefelsyu79);
		}

		private void TaxSyncEnable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(vPVeQTXor8, JEPeN6VCLj, true);

			if (!AppHelper.Application.IsSol)
			{
				LocateTaxDbSettings();
			}
			else
			{
				LocateLogDbSettingsSol();
			}

			vSpeYFTsqv.SelectedIndex = 0;

			AppHelper.Application.SettingsChanged = true;
		}
		private void TaxSyncDisable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(vPVeQTXor8, JEPeN6VCLj, false);
			vSpeYFTsqv.SelectedIndex = 1;

			AppHelper.Application.SettingsChanged = true;
		}
		private void LogSyncEnable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(Jbheg23vik, cnkeJnPh9n, true);
			LocateLogDbSettings();
			ejMetCl41i.SelectedIndex = 0;

			AppHelper.Application.SettingsChanged = true;
		}
		private void LogSyncDisable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(Jbheg23vik, cnkeJnPh9n, false);
			ejMetCl41i.SelectedIndex = 1;

			AppHelper.Application.SettingsChanged = true;
		}
		private void HrmSyncEnable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(mJHeD9DOl6, Pefelsyu79, true);
			LocateHrmDbSettings();
			VeuehDvl1d.SelectedIndex = 0;

			AppHelper.Application.SettingsChanged = true;
		}
		private void HrmSyncDisable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(mJHeD9DOl6, Pefelsyu79, false);
			VeuehDvl1d.SelectedIndex = 1;

			AppHelper.Application.SettingsChanged = true;
		}

		private void TaxSyncCheckbox_MouseHover(object a, EventArgs c)
		{
			System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
			toolTip.SetToolTip(((Control)vPVeQTXor8), "Επιλέξτε αν θα συγχρονίζετε ή όχι την εφαρμογή.");
		}
		private void LogSyncCheckbox_MouseHover(object a, EventArgs c)
		{
			System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
			toolTip.SetToolTip(((Control)Jbheg23vik), "Επιλέξτε αν θα συγχρονίζετε ή όχι την εφαρμογή.");
		}
		private void HrmSyncCheckbox_MouseHover(object a, EventArgs c)
		{
			System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
			toolTip.SetToolTip(((Control)mJHeD9DOl6), "Επιλέξτε αν θα συγχρονίζετε ή όχι την εφαρμογή.");
		}

		private void SecondPageButton_Click(object a, EventArgs c)
		{
			IZsThZrIGL = 2;
			fm4TrJta7U(2);
			zeRsnx2yl5.Visible = true;
			cdCeqHah15.Visible = false;
		}
		private void FirstPageButton_Click(object a, EventArgs c)
		{
			IZsThZrIGL = 1;
			fm4TrJta7U(1);
			zeRsnx2yl5.Visible = false;
			cdCeqHah15.Visible = true;
		}

		private void SecondPageLink_Click(object a, EventArgs c)
		{
			ShowSecondPage();
		}
		private void ShowSecondPage()
		{
			IZsThZrIGL = 2;
			fm4TrJta7U(2);
			zeRsnx2yl5.Visible = true;
			cdCeqHah15.Visible = false;
		}
		private void SecondPageLabel_Click(object a, EventArgs c)
		{
			ShowSecondPage();
		}
		private void SecondPageIcon_Click(object a, EventArgs c)
		{
			ShowSecondPage();
		}

		private void TaxSyncCombo_SelectedIndexChanged(object a, EventArgs c)
		{
			SetSyncEnabled(vPVeQTXor8, JEPeN6VCLj, vSpeYFTsqv.SelectedIndex == 0);

			if (vSpeYFTsqv.SelectedIndex == 0)
			{
				if (!AppHelper.Application.IsSol)
				{
					LocateTaxDbSettings();
				}
				else
				{
					LocateLogDbSettingsSol();
				}
			}
			
			AppHelper.Application.SettingsChanged = true;
		}
		private void LogSyncCombo_SelectedIndexChanged(object a, EventArgs c)
		{
			SetSyncEnabled(Jbheg23vik, cnkeJnPh9n, ejMetCl41i.SelectedIndex == 0);

			if (ejMetCl41i.SelectedIndex == 0)
			{
				LocateLogDbSettings();
			}

			AppHelper.Application.SettingsChanged = true;
		}
		private void HrmSyncCombo_SelectedIndexChanged(object a, EventArgs c)
		{
			SetSyncEnabled(mJHeD9DOl6, Pefelsyu79, VeuehDvl1d.SelectedIndex == 0);

			if (VeuehDvl1d.SelectedIndex == 0)
			{
				LocateHrmDbSettings();
			}

			AppHelper.Application.SettingsChanged = true;
		}

		private void ProductCombo_SelectedIndexChanged(object a, EventArgs c)
		{
			AppHelper.Application.SettingsChanged = true;

			zDoHFBPmpx7yI2PCmS line1 = (zDoHFBPmpx7yI2PCmS)mFRedNh0U6.SelectedItem;

			hrNe15ZPPE.Text = line1.Text;
		}
		private void HrmProductCombo_SelectedIndexChanged(object a, EventArgs c)
        {
			AppHelper.Application.SettingsChanged = true;

			zDoHFBPmpx7yI2PCmS line1 = (zDoHFBPmpx7yI2PCmS)cLFeZlOslx.SelectedItem;
			ProductTypeEnum line2 = (ProductTypeEnum)cLFeZlOslx.SelectedValue;

			switch (line2)
			{
				case ProductTypeEnum.Hrm:
					GpjeBfOv4I.Text = "Host";
					PUderuyFh5.Text = "Database";
					break;
				case ProductTypeEnum.ScanHrm:
					GpjeBfOv4I.Text = "Host:Port";
					PUderuyFh5.Text = "ServiceName or SID";
					break;
			}

			if (AppHelper.Application.Importer.Connections.ContainsKey(line2))
			{
				GOPe63OjHt.Text = AppHelper.Application.Importer.Connections[line2].Host;
				pUoekeopZg.Text = AppHelper.Application.Importer.Connections[line2].Database;
				NJ2sl1ZQXF.Text = AppHelper.Application.Importer.Connections[line2].Username;
				XHSsZYnNPQ.Text = AppHelper.Application.Importer.Connections[line2].Password;
			}
			else
			{
				GOPe63OjHt.Text = "";
				pUoekeopZg.Text = "";
				NJ2sl1ZQXF.Text = "";
				XHSsZYnNPQ.Text = "";
			}

        }

        private void ShowPriorityPage_Click(object a, EventArgs c)
		{
			if (this.v3MsjCrl73.Visible || this.XfseTnYg2g.Visible || this.lpesHJxYYv.Visible)
			{
				if (AppHelper.Application.SettingsChanged)
				{
					if (DXMessageBox.Show(Consts.hLxWtGvno2, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						zeRsnx2yl5.Visible = true;
						cdCeqHah15.Visible = false;
						fm4TrJta7U(3);
						IZsThZrIGL = 3;
						LoadForms2();

						AppHelper.Application.SettingsChanged = false;
					}
				}
				else
				{
					zeRsnx2yl5.Visible = true;
					cdCeqHah15.Visible = false;
					lpesHJxYYv.Visible = false;
					fm4TrJta7U(4);
					IZsThZrIGL = 4;
					LoadForms2();

					AppHelper.Application.SettingsChanged = false;
				}
			}
		}
    
	
        protected override void Dispose(bool disposing)
        {
            if (disposing && jTYTF5RrGM != null)
            {
                jTYTF5RrGM.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
