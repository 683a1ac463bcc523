/*
 * Fills the settings form's controls from the shared AppHelper.Application state and keeps a few
 * of them consistent while the user edits. LoadForms fills separate Tax, Hrm and Log sections,
 * LoadFormsSol shows one connection in the Tax controls, and LoadForms2 loads the autorun, sync,
 * time-window and priority options. Each product has a three-state checkbox drawn as an image
 * whose Tag string names the current state, and that product's host, database, username and
 * password fields are enabled only while it shows checked. Edits to the host and time fields set
 * the shared SettingsChanged flag.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : RibbonForm
    {
        /// <summary>
        /// Picks the heading and subtitle of the simple settings page from how many connections the
        /// importer holds and whether the application runs in Sol mode.
        /// </summary>
        private void InitSolSettings()
        {
            // The prompt to save the detected settings appears only when both hold: for example, 2
            // connections outside Sol mode show it, while 3 connections, or any count in Sol mode,
            // show the up-to-date message instead.
            if (AppHelper.Application.Importer.Connections.Count < 3 && !AppHelper.Application.IsSol)
            {
                labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                labelControlSimpleSettingsSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Nimbus Connector!";
            }
            else
            {
                labelControlSimpleSettingsTitle.Text = "Συγχαρητήρια";
                labelControlSimpleSettingsSubtitle.Text = "Οι ρυθμίσεις σας είναι ενημερωμένες";
            }
        }

        /// <summary>
        /// Redraws the Tax, Log and Hrm checkboxes from the state the importer reports for each
        /// product's database connection.
        /// </summary>
        private void InitConnectionCheckboxes()
        {
            // Each value is a nullable bool, so a product can be true, false or null; a product
            // missing from the dictionary leaves its checkbox as it was.
            Dictionary<ProductTypeEnum, bool?> connections = AppHelper.Application.Importer.GetAllDbConnections();
            if (connections.ContainsKey(ProductTypeEnum.Tax))
            {
                if (connections[ProductTypeEnum.Tax] == true)
                    SetCheckboxImage(pbTaxCheck, pnlTaxCheck, true);
                else if (connections[ProductTypeEnum.Tax] == false)
                    SetCheckboxImage(pbTaxCheck, pnlTaxCheck, false);
                else if (connections[ProductTypeEnum.Tax] == null)
                {
                    // The null case is drawn here rather than through SetCheckboxImage, and its
                    // Tag is set to match the null image.
                    pbTaxCheck.Image = Properties.Resources.CheckboxNull;
                    pbTaxCheck.Tag = "CbNull";
                }
            }
            if (connections.ContainsKey(ProductTypeEnum.Log))
            {
                if (connections[ProductTypeEnum.Log] == true)
                    SetCheckboxImage(pbLogCheck, pnlLogCheck, true);
                else if (connections[ProductTypeEnum.Log] == false)
                    SetCheckboxImage(pbLogCheck, pnlLogCheck, false);
                else if (connections[ProductTypeEnum.Log] == null)
                {
                    pbLogCheck.Image = Properties.Resources.CheckboxNull;
                    pbLogCheck.Tag = "CbNull";
                }
            }

            if (connections.ContainsKey(ProductTypeEnum.Hrm))
            {
                if (connections[ProductTypeEnum.Hrm] == true)
                    SetCheckboxImage(pbHrmCheck, pnlHrmCheck, true);
                else if (connections[ProductTypeEnum.Hrm] == false)
                    SetCheckboxImage(pbHrmCheck, pnlHrmCheck, false);
                else if (connections[ProductTypeEnum.Hrm] == null)
                {
                    pbHrmCheck.Image = Properties.Resources.CheckboxNull;
                    pbHrmCheck.Tag = "CbNull";
                }
            }
        }

        /// <summary>
        /// Any edit to the Sol host marks the settings as changed.
        /// </summary>
        private void txtHostSol_EditValueChanged(object sender, EventArgs e)
        {
            AppHelper.Application.SettingsChanged = true;
        }

        /// <summary>
        /// Keeps the start hour no later than the end hour by moving the end hour up to it.
        /// </summary>
        private void FromTime_ValueChanged(object sender, EventArgs e)
        {
            AppHelper.Application.SettingsChanged = true;
            // Both values are read as integers; for example, From 10 and To 8 sets To to 10. Once
            // the two are equal, neither this handler nor ToTime_ValueChanged changes anything
            // further.
            if (Convert.ToInt32(cmbFrom.SelectedValue) > Convert.ToInt32(cmbTo.SelectedValue))
            {
                cmbTo.SelectedValue = cmbFrom.SelectedValue;
            }
        }

        private void ToTime_ValueChanged(object sender, EventArgs e)
        {
            AppHelper.Application.SettingsChanged = true;
            // The opposite direction: lowering the end hour below the start hour pulls the start
            // hour down to it, for example To 5 with From 7 sets From to 5.
            if (Convert.ToInt32(cmbFrom.SelectedValue) > Convert.ToInt32(cmbTo.SelectedValue))
            {
                cmbFrom.SelectedValue = cmbTo.SelectedValue;
            }
        }

        /// <summary>
        /// Loads the multi-product layout. Each product present in Connections gets its fields
        /// filled, its checkbox set from AllowSyncNullable, and its check panel hidden.
        /// </summary>
        public void LoadForms()
        {
            bool val = true;
            // Clearing first ensures that a product no longer in Connections keeps no values from
            // an earlier load.
            ClearAllDbSettings();
            ClearMessages();
            if (AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.Tax))
            {
                // A section counts as configured (true) unless it has both an empty host and sync
                // turned off, in which case TaxSettings becomes null. The fields are still filled
                // either way.
                if (string.IsNullOrEmpty(AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Host) && !AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].AllowSync)
                    TaxSettings = null;
                else
                    TaxSettings = true;

                txtTaxHost.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Host;
                txtTaxDb.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Database;
                txtTaxUsername.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Username;
                txtTaxPassword.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Password;
                if (AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].AllowSyncNullable == true)
                {
                    if (val == true)
                    {
                        EnableTax();
                    }
                }
                else if (AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].AllowSyncNullable == false)
                {
                    // Sync explicitly off: the checkbox shows unchecked and all four fields are
                    // disabled, though they still display the stored values.
                    pbTaxCheck.Image = Properties.Resources.CheckboxUnchecked;
                    pbTaxCheck.Tag = "CbUnchecked";
                    txtTaxHost.Enabled = false;
                    txtTaxDb.Enabled = false;
                    txtTaxUsername.Enabled = false;
                    txtTaxPassword.Enabled = false;
                }
                else
                {
                    // A null AllowSyncNullable is treated the same as true, so the section opens
                    // enabled.
                    EnableTax();
                }
                // Hides the check panel and moves it behind the other controls so it does not
                // cover the section.
                pnlTaxCheck.Visible = false;
                pnlTaxCheck.SendToBack();
            }
            // Hrm and ScanHrm share one set of controls. Hrm is chosen first and ScanHrm only as a
            // fallback, and each needs a non-empty host and AllowSync true.
            ProductTypeEnum? hrmType = null;
            // Unlike Tax and Log, a product that fails this test leaves HrmSettings null and the
            // Hrm fields blank.
            if (AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.Hrm) && !string.IsNullOrEmpty(AppHelper.Application.Importer.Connections[ProductTypeEnum.Hrm].Host) && AppHelper.Application.Importer.Connections[ProductTypeEnum.Hrm].AllowSync == true)
                hrmType = ProductTypeEnum.Hrm;
            else if (AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.ScanHrm) && !string.IsNullOrEmpty(AppHelper.Application.Importer.Connections[ProductTypeEnum.ScanHrm].Host) && AppHelper.Application.Importer.Connections[ProductTypeEnum.ScanHrm].AllowSync == true)
                hrmType = ProductTypeEnum.ScanHrm;
            if (hrmType == null)
                HrmSettings = null;
            else
            {
                HrmSettings = true;

                // Selects the matching product in the Hrm combo box; the cast unwraps the
                // nullable, which is known to be non-null in this branch.
                comboBoxHrmSelectApp.SelectedValue = (ProductTypeEnum)hrmType;
                var product = (ComboBoxItem)comboBoxHrmSelectApp.SelectedItem;

                // Every lookup below uses the chosen key, so the fields show whichever of Hrm or
                // ScanHrm won.
                txtHrmHost1.Text = AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].Host;
                txtHrmDb1.Text = AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].Database;
                txtHrmUsername1.Text = AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].Username;
                txtHrmPassword1.Text = AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].Password;
                if (AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].AllowSyncNullable == true)
                {
                    if (val == true)
                    {
                        EnableHrm();
                    }
                }
                else if (AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].AllowSyncNullable == false)
                {
                    pbHrmCheck.Image = Properties.Resources.CheckboxUnchecked;
                    pbHrmCheck.Tag = "CbUnchecked";
                    txtHrmHost1.Enabled = false;
                    txtHrmDb1.Enabled = false;
                    txtHrmUsername1.Enabled = false;
                    txtHrmPassword1.Enabled = false;
                }
                else
                {
                    EnableHrm();
                }
                pnlHrmCheck.Visible = false;
                pnlHrmCheck.SendToBack();
            }
            // Same rules as the Tax section: filled whenever the key exists, and null settings
            // only when the host is empty and sync is off.
            if (AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.Log))
            {
                if (string.IsNullOrEmpty(AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Host) && !AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].AllowSync)
                    LogSettings = null;
                else
                    LogSettings = true;

                txtLogHost.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Host;
                txtLogDb.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Database;
                txtLogUsername.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Username;
                txtLogPassword.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Password;
                if (AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].AllowSyncNullable == true)
                {
                    if (val == true)
                    {
                        EnableLog();
                    }
                }
                else if (AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].AllowSyncNullable == false)
                {
                    pbLogCheck.Image = Properties.Resources.CheckboxUnchecked;
                    pbLogCheck.Tag = "CbUnchecked";
                    txtLogHost.Enabled = false;
                    txtLogDb.Enabled = false;
                    txtLogUsername.Enabled = false;
                    txtLogPassword.Enabled = false;
                }
                else
                {
                    EnableLog();
                }
                pnlLogCheck.Visible = false;
                pnlLogCheck.SendToBack();
            }
        }

        /// <summary>
        /// Shows the Log checkbox as checked and enables its four fields. EnableHrm and EnableTax
        /// do the same for their sections, and LoadForms calls all three for both the true and the
        /// null AllowSyncNullable cases.
        /// </summary>
        private void EnableLog()
        {
            pbLogCheck.Image = Properties.Resources.CheckboxChecked;
            pbLogCheck.Tag = "CbChecked";
            txtLogHost.Enabled = true;
            txtLogDb.Enabled = true;
            txtLogUsername.Enabled = true;
            txtLogPassword.Enabled = true;
        }

        private void EnableHrm()
        {
            pbHrmCheck.Image = Properties.Resources.CheckboxChecked;
            pbHrmCheck.Tag = "CbChecked";
            txtHrmHost1.Enabled = true;
            txtHrmDb1.Enabled = true;
            txtHrmUsername1.Enabled = true;
            txtHrmPassword1.Enabled = true;
        }

        private void EnableTax()
        {
            pbTaxCheck.Image = Properties.Resources.CheckboxChecked;
            pbTaxCheck.Tag = "CbChecked";
            txtTaxHost.Enabled = true;
            txtTaxDb.Enabled = true;
            txtTaxUsername.Enabled = true;
            txtTaxPassword.Enabled = true;
        }

        /// <summary>
        /// Single-connection layout: shows the first entry of Connections in the Tax controls and
        /// labels the section with the selected product's name.
        /// </summary>
        public void LoadFormsSol()
        {
            bool isChecked = true;
            // HideControls runs before the clears and the fill, so the single-connection view
            // starts from the reduced control set.
            HideControls();
            ClearAllDbSettings();
            ClearMessages();
            // The Count check guarantees that FirstOrDefault returns a real entry; with no
            // connections, every field stays cleared.
            if (AppHelper.Application.Importer.Connections.Count > 0)
            {
                var connection = AppHelper.Application.Importer.Connections.FirstOrDefault().Value;
                var product = AppHelper.Application.Importer.Connections.FirstOrDefault().Key;
                if (string.IsNullOrEmpty(connection.Host) && !connection.AllowSync)
                    TaxSettings = null;
                else
                    TaxSettings = true;

                // The combo box is set from the connection's key, and its selected item then
                // supplies the text shown in the section header.
                comboBoxSolSelectApp.SelectedValue = product;
                txtTaxHost.Text = connection.Host;
                txtTaxDb.Text = connection.Database;
                txtTaxUsername.Text = connection.Username;
                txtTaxPassword.Text = connection.Password;

                ComboBoxItem cmbProductItem = (ComboBoxItem)comboBoxSolSelectApp.SelectedItem;
                this.lblHeaderTaxSystem.Text = cmbProductItem.Text;

                // Same three-way rule as LoadForms: true or null leaves the fields enabled, false
                // shows unchecked and disables them.
                if (connection.AllowSyncNullable == true)
                {
                    if (isChecked == true)
                    {
                        pbTaxCheck.Image = Properties.Resources.CheckboxChecked;
                        pbTaxCheck.Tag = "CbChecked";
                        txtTaxHost.Enabled = true;
                        txtTaxDb.Enabled = true;
                        txtTaxUsername.Enabled = true;
                        txtTaxPassword.Enabled = true;
                    }
                }
                else if (connection.AllowSyncNullable == false)
                {
                    pbTaxCheck.Image = Properties.Resources.CheckboxUnchecked;
                    pbTaxCheck.Tag = "CbUnchecked";
                    txtTaxHost.Enabled = false;
                    txtTaxDb.Enabled = false;
                    txtTaxUsername.Enabled = false;
                    txtTaxPassword.Enabled = false;
                }
                else
                {
                    EnableTax();
                }
                pnlTaxCheck.Visible = false;
                pnlTaxCheck.SendToBack();
            }
        }

        /// <summary>
        /// Copies the general application options into the checkboxes, hour combos and priority
        /// controls, then shows the controls that belong to the stored priority mode.
        /// </summary>
        public void LoadForms2()
        {
            chkAutoRun.Checked = AppHelper.Application.AutoRun;
            chkInitSync.Checked = AppHelper.Application.InitSync;
            chkIgnoreInitSync.Checked = AppHelper.Application.IgnoreInitSync;
            // Priorities are matched by their display name; FindStringExact returns -1 when no
            // item matches, which leaves the combo with no selection.
            cmbPriority.SelectedIndex = cmbPriority.FindStringExact(GetPriorityDisplayName(AppHelper.Application.Priority));
            cmbPriority2.SelectedIndex = cmbPriority2.FindStringExact(GetPriorityDisplayName(AppHelper.Application.ElsePriority));
            // Hours are used directly as item indexes, so item i of each hour combo must stand for
            // hour i.
            cmbFrom.SelectedIndex = AppHelper.Application.FromTime;
            cmbTo.SelectedIndex = AppHelper.Application.ToTime;
            cmbFrom2.SelectedIndex = AppHelper.Application.FromTime;
            // The hour-count index is the span from FromTime to ToTime minus one, with a wrap past
            // midnight. For example, 8 to 12 gives 12-8-1 = 3, and 22 to 2 gives 2+24-22-1 = 3.
            // Equal hours give 23, and Math.Min clamps the result to the last item.
            cmbHours.SelectedIndex = Math.Min(AppHelper.Application.ToTime > AppHelper.Application.FromTime ? AppHelper.Application.ToTime - AppHelper.Application.FromTime - 1 : AppHelper.Application.ToTime + 24 - AppHelper.Application.FromTime - 1, cmbHours.Items.Count - 1);
            cmbFromInit.SelectedIndex = AppHelper.Application.FromTimeInit;

            // PriorityType is stored as a string code. Each case checks exactly one of the four
            // radio buttons and shows or hides the description label, the advanced table and the
            // scheduled-hour combos to match.
            switch (AppHelper.Application.PriorityType)
            {
                case "1":
                    rdbScheduler.Checked = false;
                    rdbAdvanced.Checked = false;
                    rdbRealTime.Checked = true;
                    rdbIdle.Checked = false;
                    tableLayoutPanel4.Visible = false;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
                    cmbFrom2.Visible = false;
                    cmbHours.Visible = false;
                    lblDefaultPriority.Visible = false;
                    cmbPriority.Visible = false;
                    break;
                case "2":
                    rdbRealTime.Checked = false;
                    rdbAdvanced.Checked = false;
                    rdbScheduler.Checked = true;
                    rdbIdle.Checked = false;
                    tableLayoutPanel4.Visible = false;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα και \"Below Normal\" για μία ώρα από τις:";
                    cmbFrom2.Visible = true;
                    cmbHours.Visible = true;
                    lblDefaultPriority.Visible = false;
                    cmbPriority.Visible = false;
                    break;
                case "3":
                    rdbRealTime.Checked = false;
                    rdbScheduler.Checked = false;
                    rdbAdvanced.Checked = true;
                    rdbIdle.Checked = false;
                    tableLayoutPanel4.Visible = true;
                    lblPriorityDescr.Visible = false;
                    cmbFrom2.Visible = false;
                    cmbHours.Visible = false;
                    break;
                case "4":
                    rdbRealTime.Checked = false;
                    rdbScheduler.Checked = false;
                    rdbAdvanced.Checked = false;
                    rdbIdle.Checked = true;
                    tableLayoutPanel4.Visible = false;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα.";
                    cmbFrom2.Visible = false;
                    cmbHours.Visible = false;
                    lblDefaultPriority.Visible = false;
                    cmbPriority.Visible = false;
                    break;
                // An unknown or empty code falls back to the same layout as code "1".
                default:
                    rdbScheduler.Checked = false;
                    rdbAdvanced.Checked = false;
                    rdbRealTime.Checked = true;
                    rdbIdle.Checked = false;
                    tableLayoutPanel4.Visible = false;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Visible = true;
                    lblPriorityDescr.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
                    cmbFrom2.Visible = false;
                    cmbHours.Visible = false;
                    lblDefaultPriority.Visible = false;
                    cmbPriority.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Hides the form as it closes.
        /// </summary>
        private void DXfSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
        }
    }
}
