using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using Microsoft.Win32;

using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Properties;
using ZaldeMex.DesktopApp.Helpers;

using ZaldeMex.DesktopApp.Models;
using Fenvovia.Libs.Base;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : RibbonForm
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SaveDbSettings(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            if (AppHelper.Application.IsSol)
            {
                var ee = AppHelper.AppContext.GetAppServer.MethodGetSingle<ecDbSettingModel>("ZaldeMex", "ecCfgProfileDbSettings_DeleteItems", new Dictionary<string, dynamic>() { }, EvriVex.Helpers.Classic.Cache.CacheType.System, 3600);
            }
            string message = string.Empty;
            string LogMessage = string.Empty;
            string HrmMessage = string.Empty;

            if (btnSyncTax.Tag.ToString() != "CbUnchecked" && btnSyncTax.Tag.ToString() != "CbUncheckedOpen")
            {
                if (!string.IsNullOrEmpty(txtTaxHost.SafeInvoke(t => t.Text)) && !string.IsNullOrEmpty(txtTaxDatabase.Text.Trim()) &&
                    !string.IsNullOrEmpty(txtTaxUsername.Text.Trim()))
                {
                    var productType = AppHelper.Application.IsSol ? (ProductTypeEnum)cmbSolProduct.SelectedValue : ProductTypeEnum.Tax;
                    var ecDbSettingModel = DbConnectionFactory.GetDbConnection(productType);
                    var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtTaxHost.Text.Trim(), ecDatabase = txtTaxDatabase.Text.Trim(), ecUsername = txtTaxUsername.Text.Trim(), ecPassword = txtTaxPassword.Text.Trim(), ecProductCode = productType, ecAllowSync = true }, true, true);
                    if (string.IsNullOrEmpty(txtTaxHost.Text.Trim()))
                    {
                        TaxSettings = false;
                    }
                    else
                    {
                        TaxSettings = true;
                    }
                    if (dbc.Active == DbConnection.ConnectionStatusEnum.OK)
                    {
                        AppHelper.Application.Importer.AddDbConnection(dbc);
                        SetSyncChecked(btnSyncTax, taxSyncIndicator, true);
                    }
                    else
                    {
                        if (AppHelper.Application.IsSol)
                        {
                            var appName = string.Empty;
                            switch ((ProductTypeEnum)cmbSolProduct.SelectedValue)
                            {
                                case ProductTypeEnum.Log:
                                    appName = "της Λογιστικής";
                                    break;

                                case ProductTypeEnum.Singular:
                                    appName = "του SingularLogic Control";
                                    break;

                                case ProductTypeEnum.XLine:
                                    appName = "του XLine";
                                    break;

                                case ProductTypeEnum.SoftOne:
                                    appName = "του SoftOne";
                                    break;
                            }

                            message = "Οι ρυθμίσεις " + appName + " αποθηκεύτηκαν\n αλλά η πρόσβαση στη βάση δεν είναι εφικτή.<br>\n";
                        }
                        else
                        {
                            message = "Οι ρυθμίσεις του Tax System αποθηκεύτηκαν\n αλλά η πρόσβαση στη βάση δεν είναι εφικτή.<br>\n";
                        }
                    }
                }
                else
                {
                    AppHelper.Application.Importer.RemoveDbConnection(ProductTypeEnum.Tax);
                }
            }
            else if (btnSyncTax.Tag.ToString() == "CbUnchecked" || btnSyncTax.Tag.ToString() == "CbUncheckedOpen")
            {
                var productType = AppHelper.Application.IsSol ? (ProductTypeEnum)cmbSolProduct.SelectedValue : ProductTypeEnum.Tax;
                var ecDbSettingModel = DbConnectionFactory.GetDbConnection(productType);
                var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtTaxHost.Text.Trim(), ecDatabase = txtTaxDatabase.Text.Trim(), ecUsername = txtTaxUsername.Text.Trim(), ecPassword = txtTaxPassword.Text.Trim(), ecProductCode = productType, ecAllowSync = false }, true, false);
                if (string.IsNullOrEmpty(txtTaxHost.Text.Trim()))
                {
                    TaxSettings = false;
                }
                else
                {
                    TaxSettings = true;
                }

                AppHelper.Application.Importer.AddDbConnection(dbc);

                AppHelper.Application.Importer.AddDbConnection(ProductTypeEnum.Tax,
                                txtTaxHost.Text.Trim(),
                                txtTaxDatabase.Text.Trim(),
                                txtTaxUsername.Text.Trim(),
                                txtTaxPassword.Text.Trim());
            }

            if (AppHelper.Application.IsSol == false)
            {
                if (btnSyncLog.Tag.ToString() != "CbUnchecked" && btnSyncLog.Tag.ToString() != "CbUncheckedOpen")
                {
                    if (!string.IsNullOrEmpty(txtLogHost.Text.Trim()) && !string.IsNullOrEmpty(txtLogDatabase.Text.Trim()) &&
                        !string.IsNullOrEmpty(txtLogUsername.Text.Trim()))
                    {
                        var ecDbSettingModel = DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log);
                        var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtLogHost.Text.Trim(), ecDatabase = txtLogDatabase.Text.Trim(), ecUsername = txtLogUsername.Text.Trim(), ecPassword = txtLogPassword.Text.Trim(), ecProductCode = ProductTypeEnum.Log, ecAllowSync = true }, true, true);
                        if (string.IsNullOrEmpty(txtLogHost.Text.Trim()))
                        {
                            LogSettings = false;
                        }
                        else
                        {
                            LogSettings = true;
                        }
                        if (dbc.Active == DbConnection.ConnectionStatusEnum.OK)
                        {
                            AppHelper.Application.Importer.AddDbConnection(dbc);
                            SetSyncChecked(btnSyncLog, logSyncIndicator, true);
                        }
                        else
                        {
                            LogMessage = "Οι ρυθμίσεις της Λογιστικής αποθηκεύτηκαν\n αλλά η πρόσβαση στη βάση δεν είναι εφικτή.\n<br>";
                        }
                    }
                    else
                    {
                        AppHelper.Application.Importer.RemoveDbConnection(ProductTypeEnum.Log);
                    }
                }
                else if (btnSyncLog.Tag.ToString() == "CbUnchecked" || btnSyncLog.Tag.ToString() == "CbUncheckedOpen")
                {
                    var ecDbSettingModel = DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log);
                    var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtLogHost.Text.Trim(), ecDatabase = txtLogDatabase.Text.Trim(), ecUsername = txtLogUsername.Text.Trim(), ecPassword = txtLogPassword.Text.Trim(), ecProductCode = ProductTypeEnum.Log, ecAllowSync = false }, true, false);
                    if (string.IsNullOrEmpty(txtLogHost.Text.Trim()))
                    {
                        LogSettings = false;
                    }
                    else
                    {
                        LogSettings = true;
                    }

                    AppHelper.Application.Importer.AddDbConnection(dbc);

                    AppHelper.Application.Importer.AddDbConnection(ProductTypeEnum.Log,
                                    txtLogHost.Text.Trim(),
                                    txtLogDatabase.Text.Trim(),
                                    txtLogUsername.Text.Trim(),
                                    txtLogPassword.Text.Trim());
                }

                if (btnSyncHrm.Tag.ToString() != "CbUnchecked" && btnSyncHrm.Tag.ToString() != "CbUncheckedOpen")
                {
                    if (!string.IsNullOrEmpty(txtHrmHost.Text.Trim()) && !string.IsNullOrEmpty(txtHrmDatabase.Text.Trim()) &&
                        !string.IsNullOrEmpty(txtHrmUsername.Text.Trim()))
                    {
                        var pct = (ProductTypeEnum)cmbHrmProduct.SelectedValue;

                        var ecDbSettingModel = DbConnectionFactory.GetDbConnection(pct);
                        var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtHrmHost.Text.Trim(), ecDatabase = txtHrmDatabase.Text.Trim(), ecUsername = txtHrmUsername.Text.Trim(), ecPassword = txtHrmPassword.Text.Trim(), ecProductCode = pct, ecAllowSync = true }, true, true);
                        if (string.IsNullOrEmpty(txtHrmHost.Text.Trim()))
                        {
                            HrmSettings = false;
                        }
                        else
                        {
                            HrmSettings = true;
                        }
                        if (dbc.Active == DbConnection.ConnectionStatusEnum.OK)
                        {
                            AppHelper.Application.Importer.AddDbConnection(dbc);
                            SetSyncChecked(btnSyncHrm, hrmSyncIndicator, true);
                        }
                        else
                        {
                            HrmMessage = "Οι ρυθμίσεις της Μισθοδοσίας αποθηκεύτηκαν\n αλλά η πρόσβαση στη βάση δεν είναι εφικτή.<br>\n";
                        }
                    }
                    else
                    {
                        var pcta = (ProductTypeEnum)cmbHrmProduct.SelectedValue;
                        AppHelper.Application.Importer.RemoveDbConnection(pcta);
                    }
                }
                else if (btnSyncHrm.Tag.ToString() == "CbUnchecked" || btnSyncHrm.Tag.ToString() == "CbUncheckedOpen")
                {
                    var pct = (ProductTypeEnum)cmbHrmProduct.SelectedValue;
                    var ecDbSettingModel = DbConnectionFactory.GetDbConnection(pct);
                    var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtHrmHost.Text.Trim(), ecDatabase = txtHrmDatabase.Text.Trim(), ecUsername = txtHrmUsername.Text.Trim(), ecPassword = txtHrmPassword.Text.Trim(), ecProductCode = pct, ecAllowSync = false }, true, false);
                    if (string.IsNullOrEmpty(txtHrmHost.Text.Trim()))
                    {
                        HrmSettings = false;
                    }
                    else
                    {
                        HrmSettings = true;
                    }

                    AppHelper.Application.Importer.AddDbConnection(dbc);

                    AppHelper.Application.Importer.AddDbConnection(pct,
                                    txtHrmHost.Text.Trim(),
                                    txtHrmDatabase.Text.Trim(),
                                    txtHrmUsername.Text.Trim(),
                                    txtHrmPassword.Text.Trim());
                }
            }

            if (message.Length > 0 || LogMessage.Length > 0 || HrmMessage.Length > 0)
            {
                string AdditionalMessage = "Όσο δεν υπάρχει πρόσβαση στη βάση δεν θα μπορείτε να συγχρονίζετε δεδομένα και να λαμβάνετε ενημερώσεις για αυτές τις εφαρμογές.";
                if (AppHelper.Application.IsSol)
                {
                    AdditionalMessage = "Όσο δεν υπάρχει πρόσβαση στη βάση δεν θα μπορείτε να συγχρονίζετε δεδομένα και να λαμβάνετε ενημερώσεις γι' αυτήν την εφαρμογή.";
                }
                DXMessageBox.Show(message + LogMessage + HrmMessage + AdditionalMessage,
                                        "Αποθήκευση με πρόβλημα", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                lblTitle.Text = "Συγχαρητήρια";
                lblSubtitle.Text = "Οι ρυθμίσεις σας είναι ενημερωμένες";
            }
            else
            {
                DXMessageBox.Show("Όλες οι ρυθμίσεις αποθηκεύτηκαν με επιτυχία",
                                        "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
                CompleteSettings();
            }

            if (!AppHelper.Application.IsSol)
            {
                RefreshProducts();
                LoadDbSettings();
                return;
            }
            LoadSolDbSettings();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            if (pnlDbSettings.Visible || pnlSolDbSettings.Visible)
            {
                if (!pnlSystemSettings.Visible)
                {
                    this.SafeInvoke(form => form.Cursor = Cursors.WaitCursor);
                    if (!AppHelper.Application.SyncManager.IsSyncing)
                    {
                        if (AppHelper.Application.IsSol == false)
                        {
                            bool IsEmpty = false;
                            if (btnSyncTax.Tag.ToString() == "CbChecked" || btnSyncTax.Tag.ToString() == "CbCheckedOpen")
                            {
                                if (string.IsNullOrEmpty(txtTaxHost.Text.Trim()))
                                {
                                    IsEmpty = true;
                                }
                            }

                            if (btnSyncLog.Tag.ToString() == "CbChecked" || btnSyncLog.Tag.ToString() == "CbCheckedOpen")
                            {
                                if (string.IsNullOrEmpty(txtLogHost.Text.Trim()))
                                {
                                    IsEmpty = true;
                                }
                            }

                            if (btnSyncHrm.Tag.ToString() == "CbChecked" || btnSyncHrm.Tag.ToString() == "CbCheckedOpen")
                            {
                                if (string.IsNullOrEmpty(txtHrmHost.Text.Trim()))
                                {
                                    IsEmpty = true;
                                }
                            }

                            if (IsEmpty == false)
                            {
                                bool taxSync = IsTaxSyncEnabled();
                                bool logSync = IsLogSyncEnabled();
                                bool hrmSync = IsHrmSyncEnabled();
                                if (
                                    (taxSync &&
                                        (string.IsNullOrEmpty(txtTaxHost.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtTaxDatabase.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtTaxUsername.SafeInvoke(t => t.Text))
                                ))
                                    || (logSync && (string.IsNullOrEmpty(txtLogHost.SafeInvoke(t => t.Text)) || string.IsNullOrEmpty(txtLogDatabase.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtLogUsername.SafeInvoke(t => t.Text))))
                                        || (hrmSync && (string.IsNullOrEmpty(txtHrmHost.SafeInvoke(t => t.Text)) ||
                                        (string.IsNullOrEmpty(txtHrmDatabase.SafeInvoke(t => t.Text)) || string.IsNullOrEmpty(txtHrmUsername.SafeInvoke(t => t.Text))))))
                                {
                                    DXMessageBox.Show("Οι ρυθμίσεις που έχετε εισάγει δεν είναι σωστές. \nΠροσπαθήστε ξανά.");
                                    lblTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                                    lblSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                                }
                                else
                                {
                                    Logging.Ping("ButtonSaveDbSettings", "");
                                    SaveDbSettings(this, null);
                                }
                            }
                            else
                            {
                                DXMessageBox.Show("Πρέπει να συμπληρώσετε τα στοιχεία σύνδεσης για όλες τις εφαρμογές που επιλέξατε να συγχρονίζονται. \nΠροσπαθήστε ξανά.");
                                SelectPage(2);
                                lblTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                                lblSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                            }
                        }
                        else
                        {
                            bool IsEmpty = false;

                            if (btnSyncTax.Tag.ToString() == "CbChecked" || btnSyncTax.Tag.ToString() == "CbCheckedOpen")
                            {
                                if (string.IsNullOrEmpty(txtTaxHost.Text.Trim()))
                                {
                                    IsEmpty = true;
                                }
                            }

                            if (IsEmpty == false)
                            {
                                var type = (ProductTypeEnum)cmbSolProduct.SelectedValue;
                                if (IsSyncEnabled(type) &&
                                        (string.IsNullOrEmpty(txtTaxHost.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtTaxDatabase.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtTaxUsername.SafeInvoke(t => t.Text))
                                        ))
                                {
                                    DXMessageBox.Show("Οι ρυθμίσεις που έχετε εισάγει δεν είναι σωστές. \nΠροσπαθήστε ξανά.");
                                    lblTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                                    lblSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                                }
                                else
                                {
                                    Logging.Ping("ButtonSaveDbSettings", "");
                                    SaveDbSettings(this, null);
                                }
                            }
                            else
                            {
                                DXMessageBox.Show("Πρέπει να συμπληρώσετε τα στοιχεία σύνδεσης για όλες τις εφαρμογές που επιλέξατε να συγχρονίζονται. \nΠροσπαθήστε ξανά.");
                                lblTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                                lblSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                                SelectPage(2);
                            }
                        }
                    }
                    else
                    {
                        DXMessageBox.Show("Δεν μπορείτε να αποθηκεύσετε τις ρυθμίσεις ενώ πραγματοποιείται συγχρονισμός. Σταματήστε το συγχρονισμό ή περιμένετε να ολοκληρωθεί και προσπαθήστε ξανά.");
                        lblTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                        lblSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                    }
                    this.SafeInvoke(form => form.Cursor = Cursors.Default);
                }
            }
            else if (pnlDbSettings.Visible == false && pnlSolDbSettings.Visible == false && pnlSystemSettings.Visible == true) //SYSTEM
            {
                if (AppHelper.Application.SaveAutoRun(chkAutoRun.Checked))
                {
                    AppHelper.Application.InitSync = chkInitSync.Checked;
                    AppHelper.Application.IgnoreInitSync = chkIgnoreInitSync.Checked;
                    AppHelper.Application.FromTimeInit = cmbFromTimeInit.SelectedIndex;
                    var priorityType = "1";
                    if (rbPriorityScheduled.Checked)
                    {
                        priorityType = "2";
                    }
                    else if (rbPriorityCustom.Checked)
                    {
                        priorityType = "3";
                    }
                    else if (rbPriorityIdle.Checked)
                    {
                        priorityType = "4";
                    }
                    AppHelper.Application.PriorityType = priorityType;
                    switch (Convert.ToInt32(priorityType))
                    {
                        case 1:
                            AppHelper.Application.Priority = "BelowNormal";
                            break;
                        case 2:
                            AppHelper.Application.Priority = "Idle";
                            AppHelper.Application.FromTime = cmbIdleFromTime.SelectedIndex;
                            AppHelper.Application.ToTime = (cmbIdleFromTime.SelectedIndex + cmbIdleDuration.SelectedIndex + 1) <= 24 ? cmbIdleFromTime.SelectedIndex + cmbIdleDuration.SelectedIndex + 1 : cmbIdleFromTime.SelectedIndex + cmbIdleDuration.SelectedIndex + 1 - 24;
                            AppHelper.Application.ElsePriority = "BelowNormal";
                            break;
                        case 3:
                            AppHelper.Application.Priority = cmbPriority.SelectedItem.ToString();
                            AppHelper.Application.FromTime = cmbFromTime.SelectedIndex;
                            AppHelper.Application.ToTime = cmbToTime.SelectedIndex;
                            AppHelper.Application.ElsePriority = cmbElsePriority.SelectedItem.ToString();
                            break;
                        case 4:
                            AppHelper.Application.Priority = "Idle";
                            break;
                    }
                    AppHelper.Application.SetSystemSettings();
                    Logging.Ping("ButtonSaveSystemSettings", "");
                    DXMessageBox.Show("Όλες οι ρυθμίσεις αποθηκεύτηκαν με επιτυχία",
                                            "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
                }
            }
            AppHelper.Application.SettingsChanged = false;
        }
    }
}
