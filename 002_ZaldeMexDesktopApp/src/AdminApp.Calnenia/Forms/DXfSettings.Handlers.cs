using System;
using System.Drawing;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Forms
{
    // The handlers InitializeComponent wires, under the names the other parts of the form give them,
    // and the small helpers the parts call.
    public partial class DXfSettings
    {
        #region handlers wired by InitializeComponent

        private void btnSettingsSave_Click(object sender, EventArgs e)
        {
            if (checkBoxGeneralNotifications.Checked != AppHelper.Application.ShowGeneralNotifications)
            {
                UpdateGeneralNotification();
            }

            btnSave_Click(sender, e);
        }

        private void btnSettingsCancel_Click(object sender, EventArgs e)
        {
            ClickCancelSettings(sender, e);
        }

        private void btnAppSettings_Click(object sender, EventArgs e)
        {
            ShowDatabasePage_Click(sender, e);
        }

        private void btnSystemSettings_Click(object sender, EventArgs e)
        {
            ShowFormsPage_Click(sender, e);
        }

        private void btnLocate_Click(object sender, EventArgs e)
        {
            ClickPrintText(sender, e);
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            DXfSettings_Shown(sender, e);
        }

        private void pictureEditAdvancedAppSettings_Click(object sender, EventArgs e)
        {
            SecondPageIcon_Click(sender, e);
        }

        private void pictureEditSimpleAppSettings_Click(object sender, EventArgs e)
        {
            FirstPageButton_Click(sender, e);
        }

        private void simpleButtonTaxEntry_Click(object sender, EventArgs e)
        {
            SecondPageButton_Click(sender, e);
        }

        private void simpleButtonLogEntry_Click(object sender, EventArgs e)
        {
            SecondPageButton_Click(sender, e);
        }

        private void simpleButtonHrmEntry_Click(object sender, EventArgs e)
        {
            SecondPageButton_Click(sender, e);
        }

        private void comboBoxTaxSync_SelectedIndexChanged(object sender, EventArgs e)
        {
            TaxSyncCombo_SelectedIndexChanged(sender, e);
        }

        private void comboBoxLogSync_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogSyncCombo_SelectedIndexChanged(sender, e);
        }

        private void comboBoxHrmSync_SelectedIndexChanged(object sender, EventArgs e)
        {
            HrmSyncCombo_SelectedIndexChanged(sender, e);
        }

        private void comboBoxSolSelectApp_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProductCombo_SelectedIndexChanged(sender, e);
        }

        private void comboBoxHrmSelectApp_SelectedIndexChanged(object sender, EventArgs e)
        {
            HrmProductCombo_SelectedIndexChanged(sender, e);
        }

        private void pbTaxCheck_Click(object sender, EventArgs e)
        {
            TaxSyncCheckbox_Click(sender, e);
        }

        private void pbLogCheck_Click(object sender, EventArgs e)
        {
            LogSyncCheckbox_Click(sender, e);
        }

        private void pbHrmCheck_Click(object sender, EventArgs e)
        {
            HrmSyncCheckbox_Click(sender, e);
        }

        private void pbTaxCheck_MouseHover(object sender, EventArgs e)
        {
            TaxSyncCheckbox_MouseHover(sender, e);
        }

        private void pbLogCheck_MouseHover(object sender, EventArgs e)
        {
            LogSyncCheckbox_MouseHover(sender, e);
        }

        private void pbHrmCheck_MouseHover(object sender, EventArgs e)
        {
            HrmSyncCheckbox_MouseHover(sender, e);
        }

        private void pbTaxYes_Click(object sender, EventArgs e)
        {
            TaxSyncEnable_Click(sender, e);
        }

        private void pbTaxNo_Click(object sender, EventArgs e)
        {
            TaxSyncDisable_Click(sender, e);
        }

        private void pbLogYes_Click(object sender, EventArgs e)
        {
            LogSyncEnable_Click(sender, e);
        }

        private void pbLogNo_Click(object sender, EventArgs e)
        {
            LogSyncDisable_Click(sender, e);
        }

        private void pbHrmYes_Click(object sender, EventArgs e)
        {
            HrmSyncEnable_Click(sender, e);
        }

        private void pbHrmNo_Click(object sender, EventArgs e)
        {
            HrmSyncDisable_Click(sender, e);
        }

        private void rdbRealTime_CheckedChanged(object sender, EventArgs e)
        {
            BelowNormalRadio_CheckedChanged(sender, e);
        }

        private void rdbScheduler_CheckedChanged(object sender, EventArgs e)
        {
            IdleScheduleRadio_CheckedChanged(sender, e);
        }

        private void rdbAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            CustomPriorityRadio_CheckedChanged(sender, e);
        }

        private void rdbIdle_CheckedChanged(object sender, EventArgs e)
        {
            IdleRadio_CheckedChanged(sender, e);
        }

        #endregion

        #region helpers

        /// <summary>
        /// Shows one page of the form: 1 the applications, 2 their database settings, 3 (and 4) the system settings.
        /// </summary>
        private void SelectPage(int page)
        {
            step = page;
            tableLayoutPanelSimpleAppSettings.Visible = page == 1;
            tableLayoutPanelAdvancedAppSettings.Visible = page == 2;
            tableLayoutPanelSystemSettings.Visible = page > 2;
            tableLayoutPanelSimpleAppsFooter.Visible = page == 1;
            tableLayoutPanelFooter.Visible = page > 1;
            btnLocate.Visible = page == 2;
            btnTest.Visible = page == 2;
            pnlTaxCheck.Visible = false;
            pnlLogCheck.Visible = false;
            pnlHrmCheck.Visible = false;

            var active = page > 2 ? btnSystemSettings : btnAppSettings;
            var inactive = page > 2 ? btnAppSettings : btnSystemSettings;
            active.Appearance.BackColor = Color.FromArgb(77, 79, 82);
            active.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
            inactive.Appearance.BackColor = Color.FromArgb(215, 216, 219);
            inactive.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
        }

        private void PrepareSystemsPanel()
        {
            tableLayoutPanelSimpleAppSettings.Visible = true;
            tableLayoutPanelSimpleAppSettings.BringToFront();
        }

        private void InitializeTax()
        {
            InitSolSettings();
        }

        private void CompleteSettings()
        {
            labelControlSimpleSettingsTitle.Text = "Συγχαρητήρια";
            labelControlSimpleSettingsSubtitle.Text = "Οι ρυθμίσεις σας είναι ενημερωμένες";
        }

        /// <summary>
        /// Shows a sync checkbox as checked or unchecked and closes its yes/no panel.
        /// </summary>
        private void SetCheckboxImage(PictureBox checkbox, Panel panel, bool isChecked)
        {
            panel.Visible = false;
            panel.SendToBack();
            checkbox.Image = isChecked ? Properties.Resources.CheckboxChecked : Properties.Resources.CheckboxUnchecked;
            checkbox.Tag = isChecked ? "CbChecked" : "CbUnchecked";
        }

        private bool IsTaxSyncEnabled()
        {
            return IsSyncEnabled(ProductTypeEnum.Tax);
        }

        private bool IsLogSyncEnabled()
        {
            return IsSyncEnabled(ProductTypeEnum.Log);
        }

        private bool IsHrmSyncEnabled()
        {
            return IsSyncEnabled(ProductTypeEnum.Hrm);
        }

        /// <summary>
        /// True when the sync checkbox of the product is checked (in SOL mode the one product sits in the Tax column).
        /// </summary>
        private bool IsSyncEnabled(ProductTypeEnum productType)
        {
            PictureBox checkbox = pbTaxCheck;
            if (!AppHelper.Application.IsSol && productType == ProductTypeEnum.Log)
            {
                checkbox = pbLogCheck;
            }
            else if (!AppHelper.Application.IsSol && (productType == ProductTypeEnum.Hrm || productType == ProductTypeEnum.ScanHrm))
            {
                checkbox = pbHrmCheck;
            }

            return (string)checkbox.Tag == "CbChecked" || (string)checkbox.Tag == "CbCheckedOpen";
        }

        private bool CheckDBTaxExist()
        {
            return CheckDBExist(ProductTypeEnum.Tax);
        }

        private bool CheckDBLogExist()
        {
            return CheckDBExist(ProductTypeEnum.Log, txtLogHost.Text.Trim(), txtLogDb.Text.Trim());
        }

        private bool CheckDBHrmExist()
        {
            return CheckDBExist((ProductTypeEnum)comboBoxHrmSelectApp.SelectedValue, txtHrmHost1.Text.Trim(), txtHrmDb1.Text.Trim());
        }

        private bool CheckDBExist(ProductTypeEnum productType)
        {
            return CheckDBExist(productType, txtTaxHost.Text.Trim(), txtTaxDb.Text.Trim());
        }

        /// <summary>
        /// True when the database entered for a product is already the connection of another product.
        /// </summary>
        private bool CheckDBExist(ProductTypeEnum productType, string host, string database)
        {
            foreach (var connection in AppHelper.Application.Importer.Connections)
            {
                if (connection.Key != productType &&
                    string.Equals(connection.Value.Host, host, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(connection.Value.Database, database, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private void DoOnceManual()
        {
            Cursor = Cursors.WaitCursor;
            gridProgressPanel.Visible = true;
            gridProgressPanel.BringToFront();
            gridProgressPanel.Refresh();
        }

        private void DoOnceManualAfter()
        {
            gridProgressPanel.Visible = false;
            Cursor = Cursors.Default;
        }

        #endregion
    }
}
