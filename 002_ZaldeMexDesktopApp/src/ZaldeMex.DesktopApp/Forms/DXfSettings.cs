/*
 * Drives the settings form's page navigation together with its process-priority and sync-option
 * controls. Page changes set the `step` field, call SelectPage and switch which footer panel is
 * visible. If AppHelper.Application.SettingsChanged is set, the user must confirm before leaving,
 * and the flag is cleared after a completed switch. The priority radio buttons show or hide the
 * scheduling combos and fill them from the stored FromTime, ToTime, Priority and ElsePriority
 * values. The tax, log and HRM sync sections each pair a picture-box checkbox, whose Tag string
 * records its state, with a pop-up panel and a Yes/No combo.
 */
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
		/// <summary>
		/// Acts only while the system-settings panel is showing, and switches to page 1 with the
		/// simple-apps footer. The IsSol flag picks between the LoadForms/LocateDbSettings pair and
		/// their Sol variants.
		/// </summary>
		private void ShowDatabasePage_Click(object a, EventArgs c)
		{
			if (this.tableLayoutPanelSystemSettings.Visible)
			{
				// Pending edits trigger a Yes/No confirmation; answering No leaves the page,
				// `step` and the flag unchanged.
				if (AppHelper.Application.SettingsChanged)
				{
					if (DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						tableLayoutPanelFooter.Visible = false;
						tableLayoutPanelSimpleAppsFooter.Visible = true;
						SelectPage(1);
						step = 1;
						if (!AppHelper.Application.IsSol)
						{
							this.LoadForms();
						}
						else
						{
							this.LoadFormsSol();
						}

						// Clearing the flag after the switch means the newly shown page starts
						// with no pending edits.
						AppHelper.Application.SettingsChanged = false;
					}
				}
				else
				{
					// On the no-pending-edits path, the matching LocateDbSettings call also runs
					// after the forms load, with false as its argument.
					tableLayoutPanelFooter.Visible = false;
					tableLayoutPanelSimpleAppsFooter.Visible = true;
					SelectPage(1);
					step = 1;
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

		/// <summary>
		/// Acts only while one of the app-settings panels is showing, and moves to page 3 with the
		/// main footer before reloading through LoadForms2. It uses the same confirm-then-clear
		/// pattern on SettingsChanged.
		/// </summary>
		private void ShowFormsPage_Click(object a, EventArgs c)
		{
			if (this.tableLayoutPanelSimpleAppSettings.Visible || this.tableLayoutPanelAdvancedAppSettings.Visible)
			{
				if (AppHelper.Application.SettingsChanged)
				{
					if (DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						tableLayoutPanelFooter.Visible = true;
						tableLayoutPanelSimpleAppsFooter.Visible = false;
						SelectPage(3);
						step = 3;
						LoadForms2();

						AppHelper.Application.SettingsChanged = false;
					}
				}
				else
				{
					tableLayoutPanelFooter.Visible = true;
					tableLayoutPanelSimpleAppsFooter.Visible = false;
					SelectPage(3);
					step = 3;
					LoadForms2();

					AppHelper.Application.SettingsChanged = false;
				}
			}
		}

		/// <summary>
		/// Shades row 9 of the priority table only when PriorityType is the string "3"; other rows
		/// and types keep their default background.
		/// </summary>
		private void PriorityTable_CellPaint(object a, TableLayoutCellPaintEventArgs c)
		{
			if ((c.Row == 9) && AppHelper.Application.PriorityType == "3")
			{
				System.Drawing.Graphics graphics = c.Graphics;
				System.Drawing.Rectangle bounds = c.CellBounds;
				// The brush is a light grey fill.
				System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0xE3, 0xE3, 0xE6));
				graphics.FillRectangle(brush, bounds);
			}
		}
		/// <summary>
		/// Fills every cell of the table it is attached to with the same light grey as the priority
		/// row.
		/// </summary>
		private void Table_CellPaint(object a, TableLayoutCellPaintEventArgs c)
		{
			System.Drawing.Graphics graphics = c.Graphics;
			System.Drawing.Rectangle bounds = c.CellBounds;
			System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0xE3, 0xE3, 0xE6));
			graphics.FillRectangle(brush, bounds);
		}
		/// <summary>
		/// Maps stored priority names to the display text used by the priority combos. Any other
		/// value, including null or an unlisted name, falls to "Normal". For example, "BelowNormal"
		/// becomes "Below Normal", which FindStringExact can then match.
		/// </summary>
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

		/// <summary>
		/// Although named for Below Normal, this handler reacts to rdbRealTime. It hides the custom
		/// schedule table and every time combo, and shows a single description line.
		/// </summary>
		private void BelowNormalRadio_CheckedChanged(object a, EventArgs c)
		{
			if (rdbRealTime.Checked)
			{
				tableLayoutPanel4.Visible = false;
				lblPriorityDescr.Visible = true;
				lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
				lblPriorityDescr2nd.Visible = false;
				cmbFrom2.Visible = false;
				cmbHours.Visible = false;
				lblDefaultPriority.Visible = false;
				cmbPriority.Visible = false;

				AppHelper.Application.SettingsChanged = true;
			}
		}
		/// <summary>
		/// Shows the description and the from/hours combos so the user can choose a daily Below
		/// Normal window on top of a permanent Idle priority.
		/// </summary>
		private void IdleScheduleRadio_CheckedChanged(object a, EventArgs c)
		{
			if (rdbScheduler.Checked)
			{
				tableLayoutPanel4.Visible = false;
				lblPriorityDescr.Visible = true;
				lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα και \"Below Normal\" για";
				lblPriorityDescr2nd.Text = "από τις:";
				cmbFrom2.Visible = true;
				cmbHours.Visible = true;
				cmbFrom2.SelectedIndex = AppHelper.Application.FromTime;
				// The hours index is the window length minus one, wrapping past midnight and
				// clamped to the last item. For example, FromTime 8 and ToTime 17 give 17-8-1 = 8.
				// FromTime 22 and ToTime 6 take the wrap branch and give 30-22-1 = 7. Equal times
				// also take the wrap branch and give 23 before clamping.
				cmbHours.SelectedIndex = Math.Min(AppHelper.Application.FromTime < AppHelper.Application.ToTime ? AppHelper.Application.ToTime - AppHelper.Application.FromTime - 1 : (AppHelper.Application.ToTime + 24) - AppHelper.Application.FromTime - 1, cmbHours.Items.Count - 1);
				lblDefaultPriority.Visible = false;
				cmbPriority.Visible = false;

				AppHelper.Application.SettingsChanged = true;
			}
		}
		/// <summary>
		/// Shows the custom table and fills both priority combos and the from/to combos from the
		/// stored settings. The stored hours are used directly as indexes, so they must fall within
		/// each combo's item range.
		/// </summary>
		private void CustomPriorityRadio_CheckedChanged(object a, EventArgs c)
		{
			if (rdbAdvanced.Checked)
			{
				tableLayoutPanel4.Visible = true;
				lblPriorityDescr.Visible = false;
				cmbFrom2.Visible = false;
				cmbHours.Visible = false;
				lblDefaultPriority.Visible = true;
				cmbPriority.Visible = true;
				// Stored names are first converted by GetPriorityDisplayName, because the combo
				// items hold the spaced display form.
				cmbPriority.SelectedIndex = cmbPriority.FindStringExact(GetPriorityDisplayName(AppHelper.Application.Priority));
				cmbPriority2.SelectedIndex = cmbPriority2.FindStringExact(GetPriorityDisplayName(AppHelper.Application.ElsePriority));
				cmbFrom.SelectedIndex = AppHelper.Application.FromTime;
				cmbTo.SelectedIndex = AppHelper.Application.ToTime;

				AppHelper.Application.SettingsChanged = true;
			}
		}
		/// <summary>
		/// Same layout as the Below Normal option, but with the permanent Idle description.
		/// </summary>
		private void IdleRadio_CheckedChanged(object a, EventArgs c)
		{
			if (rdbIdle.Checked)
			{
				tableLayoutPanel4.Visible = false;
				lblPriorityDescr.Visible = true;
				lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα.";
				lblPriorityDescr2nd.Visible = false;
				cmbFrom2.Visible = false;
				cmbHours.Visible = false;
				lblDefaultPriority.Visible = false;
				cmbPriority.Visible = false;

				AppHelper.Application.SettingsChanged = true;
			}
		}
		/// <summary>
		/// Opens or closes a sync section's pop-up panel based on the checkbox's Tag. Each state
		/// has a closed and an "Open" variant, and a click swaps between them while keeping the
		/// checked/unchecked/null part. A Tag outside these six strings changes nothing. The Tag
		/// must be non-null, because ToString is called on it.
		/// </summary>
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

		/// <summary>
		/// Collects the input controls that belong to the given checkbox, chosen by reference: tax
		/// and log collect four each, HRM collects five including its product combo. Any other
		/// picture box yields an empty list. The method then closes the panel and sets the checkbox
		/// to plain checked or unchecked, enabling or disabling those controls to match.
		/// </summary>
		private void SetSyncEnabled(System.Windows.Forms.PictureBox a, System.Windows.Forms.Panel c, bool d)
		{
			List<System.Windows.Forms.Control> e = new List<System.Windows.Forms.Control>();
			if (a == this.pbTaxCheck)
			{
				e.Add(this.txtTaxHost);
				e.Add(((Control)txtTaxDb));
				e.Add(this.txtTaxUsername);
				e.Add(this.txtTaxPassword);
			}
			else if (a == this.pbLogCheck)
			{
				e.Add(((Control)txtLogHost));
				e.Add(((Control)txtLogDb));
				e.Add(((Control)txtLogUsername));
				e.Add(((Control)txtLogPassword));
			}
			else if (a == this.pbHrmCheck)
			{
				e.Add(((Control)comboBoxHrmSelectApp));
				e.Add(((Control)txtHrmHost1));
				e.Add(this.txtHrmDb1);
				e.Add(this.txtHrmUsername1);
				e.Add(this.txtHrmPassword1);
			}
			// The panel is always closed, so an "Open" tag is replaced by a closed state below.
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

		/// <summary>
		/// These three click handlers only open or close the pop-up. Changing the sync state
		/// happens through the enable/disable handlers or the combos.
		/// </summary>
		private void TaxSyncCheckbox_Click(object a, EventArgs c)
		{
			ToggleSyncPanel(pbTaxCheck, pnlTaxCheck);
		}
		private void LogSyncCheckbox_Click(object a, EventArgs c)
		{
			ToggleSyncPanel(pbLogCheck, pnlLogCheck);
		}
		private void HrmSyncCheckbox_Click(object a, EventArgs c)
		{
			ToggleSyncPanel(pbHrmCheck, pnlHrmCheck);
		}

		/// <summary>
		/// Enabling tax sync fills the connection fields through LocateTaxDbSettings, or through
		/// LocateLogDbSettingsSol when IsSol is set.
		/// </summary>
		private void TaxSyncEnable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(pbTaxCheck, pnlTaxCheck, true);

			if (!AppHelper.Application.IsSol)
			{
				LocateTaxDbSettings();
			}
			else
			{
				LocateLogDbSettingsSol();
			}

			// Index 0 stands for enabled and index 1 for disabled in all three sync combos,
			// matching the SelectedIndex == 0 tests in the combo handlers below. Setting the index
			// also raises TaxSyncCombo_SelectedIndexChanged, which repeats the enable and locate
			// steps.
			comboBoxTaxSync.SelectedIndex = 0;

			AppHelper.Application.SettingsChanged = true;
		}
		/// <summary>
		/// Disabling leaves the field contents as they are and only disables the inputs and sets
		/// the combo to index 1.
		/// </summary>
		private void TaxSyncDisable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(pbTaxCheck, pnlTaxCheck, false);
			comboBoxTaxSync.SelectedIndex = 1;

			AppHelper.Application.SettingsChanged = true;
		}
		private void LogSyncEnable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(pbLogCheck, pnlLogCheck, true);
			LocateLogDbSettings();
			comboBoxLogSync.SelectedIndex = 0;

			AppHelper.Application.SettingsChanged = true;
		}
		private void LogSyncDisable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(pbLogCheck, pnlLogCheck, false);
			comboBoxLogSync.SelectedIndex = 1;

			AppHelper.Application.SettingsChanged = true;
		}
		private void HrmSyncEnable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(pbHrmCheck, pnlHrmCheck, true);
			LocateHrmDbSettings();
			comboBoxHrmSync.SelectedIndex = 0;

			AppHelper.Application.SettingsChanged = true;
		}
		private void HrmSyncDisable_Click(object a, EventArgs c)
		{
			SetSyncEnabled(pbHrmCheck, pnlHrmCheck, false);
			comboBoxHrmSync.SelectedIndex = 1;

			AppHelper.Application.SettingsChanged = true;
		}

		/// <summary>
		/// A new ToolTip instance is created on every hover to attach the same hint text.
		/// </summary>
		private void TaxSyncCheckbox_MouseHover(object a, EventArgs c)
		{
			System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
			toolTip.SetToolTip(((Control)pbTaxCheck), "Επιλέξτε αν θα συγχρονίζετε ή όχι την εφαρμογή.");
		}
		private void LogSyncCheckbox_MouseHover(object a, EventArgs c)
		{
			System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
			toolTip.SetToolTip(((Control)pbLogCheck), "Επιλέξτε αν θα συγχρονίζετε ή όχι την εφαρμογή.");
		}
		private void HrmSyncCheckbox_MouseHover(object a, EventArgs c)
		{
			System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
			toolTip.SetToolTip(((Control)pbHrmCheck), "Επιλέξτε αν θα συγχρονίζετε ή όχι την εφαρμογή.");
		}

		/// <summary>
		/// Page 2 uses the main footer and page 1 uses the simple-apps footer. These two buttons
		/// and ShowSecondPage keep that pairing in step with `step`.
		/// </summary>
		private void SecondPageButton_Click(object a, EventArgs c)
		{
			step = 2;
			SelectPage(2);
			tableLayoutPanelFooter.Visible = true;
			tableLayoutPanelSimpleAppsFooter.Visible = false;
		}
		private void FirstPageButton_Click(object a, EventArgs c)
		{
			step = 1;
			SelectPage(1);
			tableLayoutPanelFooter.Visible = false;
			tableLayoutPanelSimpleAppsFooter.Visible = true;
		}

		private void SecondPageLink_Click(object a, EventArgs c)
		{
			ShowSecondPage();
		}
		/// <summary>
		/// Shared by the link, label and icon click handlers, so all three lead to the same page 2
		/// state.
		/// </summary>
		private void ShowSecondPage()
		{
			step = 2;
			SelectPage(2);
			tableLayoutPanelFooter.Visible = true;
			tableLayoutPanelSimpleAppsFooter.Visible = false;
		}
		private void SecondPageLabel_Click(object a, EventArgs c)
		{
			ShowSecondPage();
		}
		private void SecondPageIcon_Click(object a, EventArgs c)
		{
			ShowSecondPage();
		}

		/// <summary>
		/// Reapplies the enabled state from the combo, so a combo change and a checkbox click leave
		/// the section looking the same.
		/// </summary>
		private void TaxSyncCombo_SelectedIndexChanged(object a, EventArgs c)
		{
			SetSyncEnabled(pbTaxCheck, pnlTaxCheck, comboBoxTaxSync.SelectedIndex == 0);

			// Connection details are looked up only when sync is turned on; turning it off keeps
			// the current field values.
			if (comboBoxTaxSync.SelectedIndex == 0)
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
			SetSyncEnabled(pbLogCheck, pnlLogCheck, comboBoxLogSync.SelectedIndex == 0);

			if (comboBoxLogSync.SelectedIndex == 0)
			{
				LocateLogDbSettings();
			}

			AppHelper.Application.SettingsChanged = true;
		}
		private void HrmSyncCombo_SelectedIndexChanged(object a, EventArgs c)
		{
			SetSyncEnabled(pbHrmCheck, pnlHrmCheck, comboBoxHrmSync.SelectedIndex == 0);

			if (comboBoxHrmSync.SelectedIndex == 0)
			{
				LocateHrmDbSettings();
			}

			AppHelper.Application.SettingsChanged = true;
		}

		/// <summary>
		/// The selected item's text becomes the tax-system header label. This assumes SelectedItem
		/// is a non-null ComboBoxItem, because otherwise the cast or the Text access would fail.
		/// </summary>
		private void ProductCombo_SelectedIndexChanged(object a, EventArgs c)
		{
			AppHelper.Application.SettingsChanged = true;

			ComboBoxItem line1 = (ComboBoxItem)comboBoxSolSelectApp.SelectedItem;

			lblHeaderTaxSystem.Text = line1.Text;
		}
		/// <summary>
		/// Retitles the host and database labels for the chosen HRM product and fills the four
		/// connection fields from the importer's saved connection for that product.
		/// </summary>
		private void HrmProductCombo_SelectedIndexChanged(object a, EventArgs c)
        {
			AppHelper.Application.SettingsChanged = true;

			ComboBoxItem line1 = (ComboBoxItem)comboBoxHrmSelectApp.SelectedItem;
			// SelectedValue must unbox to ProductTypeEnum, so the combo's values have to be of
			// that enum type.
			ProductTypeEnum line2 = (ProductTypeEnum)comboBoxHrmSelectApp.SelectedValue;

			// Product types other than Hrm and ScanHrm leave the labels as they were.
			switch (line2)
			{
				case ProductTypeEnum.Hrm:
					lblHrmHost1.Text = "Host";
					lblHrmDb1.Text = "Database";
					break;
				case ProductTypeEnum.ScanHrm:
					lblHrmHost1.Text = "Host:Port";
					lblHrmDb1.Text = "ServiceName or SID";
					break;
			}

			// Without a saved connection for the product, all four fields are cleared so details
			// from a previously selected product do not carry over.
			if (AppHelper.Application.Importer.Connections.ContainsKey(line2))
			{
				txtHrmHost1.Text = AppHelper.Application.Importer.Connections[line2].Host;
				txtHrmDb1.Text = AppHelper.Application.Importer.Connections[line2].Database;
				txtHrmUsername1.Text = AppHelper.Application.Importer.Connections[line2].Username;
				txtHrmPassword1.Text = AppHelper.Application.Importer.Connections[line2].Password;
			}
			else
			{
				txtHrmHost1.Text = "";
				txtHrmDb1.Text = "";
				txtHrmUsername1.Text = "";
				txtHrmPassword1.Text = "";
			}

        }

        /// <summary>
        /// Acts while any of the app or system settings panels is showing. The confirmed path
        /// selects page 3. The no-pending-edits path also hides the system-settings panel and
        /// selects page 4. Both then reload through LoadForms2 and clear the flag.
        /// </summary>
        private void ShowPriorityPage_Click(object a, EventArgs c)
		{
			if (this.tableLayoutPanelSimpleAppSettings.Visible || this.tableLayoutPanelAdvancedAppSettings.Visible || this.tableLayoutPanelSystemSettings.Visible)
			{
				if (AppHelper.Application.SettingsChanged)
				{
					if (DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						tableLayoutPanelFooter.Visible = true;
						tableLayoutPanelSimpleAppsFooter.Visible = false;
						SelectPage(3);
						step = 3;
						LoadForms2();

						AppHelper.Application.SettingsChanged = false;
					}
				}
				else
				{
					tableLayoutPanelFooter.Visible = true;
					tableLayoutPanelSimpleAppsFooter.Visible = false;
					tableLayoutPanelSystemSettings.Visible = false;
					SelectPage(4);
					step = 4;
					LoadForms2();

					AppHelper.Application.SettingsChanged = false;
				}
			}
		}
    
	
        /// <summary>
        /// Releases the designer-created component container only on an explicit dispose, then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
