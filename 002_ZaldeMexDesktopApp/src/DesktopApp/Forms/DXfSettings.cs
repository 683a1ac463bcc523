/*
 * Saves the connection settings and system preferences from the settings form. The save button
 * handler first decides which panel is showing. For the application-database panels, it checks
 * that the required fields are filled and that no sync is running, then calls SaveDbSettings. For
 * the system panel, it stores the autorun, initial-sync and process-priority choices on
 * AppHelper.Application. SaveDbSettings builds one connection model per product section from the
 * text boxes, registers it with the importer, collects a warning for each connection that cannot
 * be reached, and finally reloads the form pages for either the single-product or the
 * multi-product layout.
 */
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
        /// <summary>
        /// Reads the checkbox tags, text boxes and combo boxes and turns them into importer
        /// connections. Then it reports the outcome and reloads the form. It has a DoWork-style
        /// signature, but btnSave_Click calls it directly with a null argument, so it runs on the
        /// caller's thread and must not read e. The flags TaxSettings, LogSettings and HrmSettings
        /// are set here from whether the matching host box is empty after trimming.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SaveDbSettings(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            // In IsSol mode an application-server method is called first, with no parameters, the
            // System cache type and 3600 as the last argument; this happens before any field is
            // read.
            if (AppHelper.Application.IsSol)
            {
                var ee = AppHelper.AppContext.GetAppServer.MethodGetSingle<ecDbSettingModel>("ZaldeMex", "ecCfgProfileDbSettings_DeleteItems", new Dictionary<string, dynamic>() { }, EvriVex.Helpers.Classic.Cache.CacheType.System, 3600);
            }
            // Each of these three strings collects the unreachable-database warning for one
            // section. Any non-empty one switches the final report to the warning box.
            string message = string.Empty;
            string LogMessage = string.Empty;
            string HrmMessage = string.Empty;

            // The tag on pbTaxCheck holds the checkbox state as text. Any tag other than the two
            // unchecked values, including the two checked values, takes this branch.
            if (pbTaxCheck.Tag.ToString() != "CbUnchecked" && pbTaxCheck.Tag.ToString() != "CbUncheckedOpen")
            {
                // The host is read through SafeInvoke without trimming, while database and
                // username are trimmed. A host of only spaces therefore passes this test.
                if (!string.IsNullOrEmpty(txtTaxHost.SafeInvoke(t => t.Text)) && !string.IsNullOrEmpty(txtTaxDb.Text.Trim()) &&
                    !string.IsNullOrEmpty(txtTaxUsername.Text.Trim()))
                {
                    // In IsSol mode the tax fields hold the connection for whichever product is
                    // selected in comboBoxSolSelectApp. Otherwise they always mean
                    // ProductTypeEnum.Tax.
                    var productType = AppHelper.Application.IsSol ? (ProductTypeEnum)comboBoxSolSelectApp.SelectedValue : ProductTypeEnum.Tax;
                    var ecDbSettingModel = DbConnectionFactory.GetDbConnection(productType);
                    // When the box is checked the model is built with ecAllowSync true and both
                    // flag arguments true. The unchecked branch below passes false for both
                    // ecAllowSync and the last flag.
                    var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtTaxHost.Text.Trim(), ecDatabase = txtTaxDb.Text.Trim(), ecUsername = txtTaxUsername.Text.Trim(), ecPassword = txtTaxPassword.Text.Trim(), ecProductCode = productType, ecAllowSync = true }, true, true);
                    // Because the host was tested untrimmed above, a host made only of spaces
                    // reaches this point and leaves TaxSettings false.
                    if (string.IsNullOrEmpty(txtTaxHost.Text.Trim()))
                    {
                        TaxSettings = false;
                    }
                    else
                    {
                        TaxSettings = true;
                    }
                    // The connection is handed to the importer and the checkbox image refreshed
                    // only when Attach reports status OK. Otherwise only the warning text is set
                    // and no connection is added here.
                    if (dbc.Active == DbConnection.ConnectionStatusEnum.OK)
                    {
                        AppHelper.Application.Importer.AddDbConnection(dbc);
                        SetCheckboxImage(pbTaxCheck, pnlTaxCheck, true);
                    }
                    else
                    {
                        if (AppHelper.Application.IsSol)
                        {
                            var appName = string.Empty;
                            // The product name in the warning comes from the combo selection. A
                            // value outside these four cases leaves appName empty, so the sentence
                            // simply has no product name.
                            switch ((ProductTypeEnum)comboBoxSolSelectApp.SelectedValue)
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
                    // With the box checked but host, database or username empty, the Tax
                    // connection is removed instead of saved.
                    AppHelper.Application.Importer.RemoveDbConnection(ProductTypeEnum.Tax);
                }
            }
            else if (pbTaxCheck.Tag.ToString() == "CbUnchecked" || pbTaxCheck.Tag.ToString() == "CbUncheckedOpen")
            {
                // The unchecked branch stores the typed values even if they are empty. It
                // registers the connection without testing its status, so no warning can come from
                // this path.
                var productType = AppHelper.Application.IsSol ? (ProductTypeEnum)comboBoxSolSelectApp.SelectedValue : ProductTypeEnum.Tax;
                var ecDbSettingModel = DbConnectionFactory.GetDbConnection(productType);
                var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtTaxHost.Text.Trim(), ecDatabase = txtTaxDb.Text.Trim(), ecUsername = txtTaxUsername.Text.Trim(), ecPassword = txtTaxPassword.Text.Trim(), ecProductCode = productType, ecAllowSync = false }, true, false);
                if (string.IsNullOrEmpty(txtTaxHost.Text.Trim()))
                {
                    TaxSettings = false;
                }
                else
                {
                    TaxSettings = true;
                }

                // Two registrations follow: the attached model, then an overload that takes the
                // product type and the four raw trimmed strings. The second always uses
                // ProductTypeEnum.Tax, even when productType came from the combo.
                AppHelper.Application.Importer.AddDbConnection(dbc);

                AppHelper.Application.Importer.AddDbConnection(ProductTypeEnum.Tax,
                                txtTaxHost.Text.Trim(),
                                txtTaxDb.Text.Trim(),
                                txtTaxUsername.Text.Trim(),
                                txtTaxPassword.Text.Trim());
            }

            // The accounting and payroll sections exist only in the multi-product layout. In IsSol
            // mode the single tax section above has already covered the selected product.
            if (AppHelper.Application.IsSol == false)
            {
                // Same three-way pattern as the tax section: checked with complete fields means
                // attach, test and maybe warn; checked with missing fields means remove; unchecked
                // means store with sync off.
                if (pbLogCheck.Tag.ToString() != "CbUnchecked" && pbLogCheck.Tag.ToString() != "CbUncheckedOpen")
                {
                    if (!string.IsNullOrEmpty(txtLogHost.Text.Trim()) && !string.IsNullOrEmpty(txtLogDb.Text.Trim()) &&
                        !string.IsNullOrEmpty(txtLogUsername.Text.Trim()))
                    {
                        // The product type is fixed to ProductTypeEnum.Log here, unlike the tax
                        // and payroll sections, which may take it from a combo box.
                        var ecDbSettingModel = DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log);
                        var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtLogHost.Text.Trim(), ecDatabase = txtLogDb.Text.Trim(), ecUsername = txtLogUsername.Text.Trim(), ecPassword = txtLogPassword.Text.Trim(), ecProductCode = ProductTypeEnum.Log, ecAllowSync = true }, true, true);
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
                            SetCheckboxImage(pbLogCheck, pnlLogCheck, true);
                        }
                        else
                        {
                            // Only the LogMessage slot is filled, so a tax warning and an
                            // accounting warning can both appear in the same final message.
                            LogMessage = "Οι ρυθμίσεις της Λογιστικής αποθηκεύτηκαν\n αλλά η πρόσβαση στη βάση δεν είναι εφικτή.\n<br>";
                        }
                    }
                    else
                    {
                        AppHelper.Application.Importer.RemoveDbConnection(ProductTypeEnum.Log);
                    }
                }
                else if (pbLogCheck.Tag.ToString() == "CbUnchecked" || pbLogCheck.Tag.ToString() == "CbUncheckedOpen")
                {
                    var ecDbSettingModel = DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log);
                    var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtLogHost.Text.Trim(), ecDatabase = txtLogDb.Text.Trim(), ecUsername = txtLogUsername.Text.Trim(), ecPassword = txtLogPassword.Text.Trim(), ecProductCode = ProductTypeEnum.Log, ecAllowSync = false }, true, false);
                    if (string.IsNullOrEmpty(txtLogHost.Text.Trim()))
                    {
                        LogSettings = false;
                    }
                    else
                    {
                        LogSettings = true;
                    }

                    AppHelper.Application.Importer.AddDbConnection(dbc);

                    // As in the tax branch, the raw-string overload registers the same values a
                    // second time under ProductTypeEnum.Log.
                    AppHelper.Application.Importer.AddDbConnection(ProductTypeEnum.Log,
                                    txtLogHost.Text.Trim(),
                                    txtLogDb.Text.Trim(),
                                    txtLogUsername.Text.Trim(),
                                    txtLogPassword.Text.Trim());
                }

                if (pbHrmCheck.Tag.ToString() != "CbUnchecked" && pbHrmCheck.Tag.ToString() != "CbUncheckedOpen")
                {
                    // The payroll section reads the "1" set of text boxes, and its product type
                    // comes from comboBoxHrmSelectApp rather than a fixed value.
                    if (!string.IsNullOrEmpty(txtHrmHost1.Text.Trim()) && !string.IsNullOrEmpty(txtHrmDb1.Text.Trim()) &&
                        !string.IsNullOrEmpty(txtHrmUsername1.Text.Trim()))
                    {
                        // The casts assume SelectedValue holds a ProductTypeEnum. A null selection
                        // would make the unboxing throw before any payroll setting is stored.
                        var pct = (ProductTypeEnum)comboBoxHrmSelectApp.SelectedValue;

                        var ecDbSettingModel = DbConnectionFactory.GetDbConnection(pct);
                        var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtHrmHost1.Text.Trim(), ecDatabase = txtHrmDb1.Text.Trim(), ecUsername = txtHrmUsername1.Text.Trim(), ecPassword = txtHrmPassword1.Text.Trim(), ecProductCode = pct, ecAllowSync = true }, true, true);
                        if (string.IsNullOrEmpty(txtHrmHost1.Text.Trim()))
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
                            SetCheckboxImage(pbHrmCheck, pnlHrmCheck, true);
                        }
                        else
                        {
                            HrmMessage = "Οι ρυθμίσεις της Μισθοδοσίας αποθηκεύτηκαν\n αλλά η πρόσβαση στη βάση δεν είναι εφικτή.<br>\n";
                        }
                    }
                    else
                    {
                        var pcta = (ProductTypeEnum)comboBoxHrmSelectApp.SelectedValue;
                        // Removal targets the product currently selected in the combo, not a fixed
                        // type. Switching the combo before saving therefore changes which
                        // connection is dropped.
                        AppHelper.Application.Importer.RemoveDbConnection(pcta);
                    }
                }
                else if (pbHrmCheck.Tag.ToString() == "CbUnchecked" || pbHrmCheck.Tag.ToString() == "CbUncheckedOpen")
                {
                    var pct = (ProductTypeEnum)comboBoxHrmSelectApp.SelectedValue;
                    var ecDbSettingModel = DbConnectionFactory.GetDbConnection(pct);
                    var dbc = ecDbSettingModel.Attach(new ecDbSettingModel { ecHost = txtHrmHost1.Text.Trim(), ecDatabase = txtHrmDb1.Text.Trim(), ecUsername = txtHrmUsername1.Text.Trim(), ecPassword = txtHrmPassword1.Text.Trim(), ecProductCode = pct, ecAllowSync = false }, true, false);
                    if (string.IsNullOrEmpty(txtHrmHost1.Text.Trim()))
                    {
                        HrmSettings = false;
                    }
                    else
                    {
                        HrmSettings = true;
                    }

                    AppHelper.Application.Importer.AddDbConnection(dbc);

                    // The raw-string registration uses the same combo-selected type pct as the
                    // attached model above it.
                    AppHelper.Application.Importer.AddDbConnection(pct,
                                    txtHrmHost1.Text.Trim(),
                                    txtHrmDb1.Text.Trim(),
                                    txtHrmUsername1.Text.Trim(),
                                    txtHrmPassword1.Text.Trim());
                }
            }

            // Any failed connection test leads to one combined warning, and CompleteSettings is
            // then not called. Only a run with no warnings shows the success box and calls
            // CompleteSettings.
            if (message.Length > 0 || LogMessage.Length > 0 || HrmMessage.Length > 0)
            {
                // The closing sentence differs in number only: plural for the multi-product
                // layout, singular in IsSol mode, where only one application is configured.
                string AdditionalMessage = "Όσο δεν υπάρχει πρόσβαση στη βάση δεν θα μπορείτε να συγχρονίζετε δεδομένα και να λαμβάνετε ενημερώσεις για αυτές τις εφαρμογές.";
                if (AppHelper.Application.IsSol)
                {
                    AdditionalMessage = "Όσο δεν υπάρχει πρόσβαση στη βάση δεν θα μπορείτε να συγχρονίζετε δεδομένα και να λαμβάνετε ενημερώσεις γι' αυτήν την εφαρμογή.";
                }
                // The three section messages are concatenated in tax, accounting, payroll order,
                // each ending in its own line break, and followed by the closing sentence.
                DXMessageBox.Show(message + LogMessage + HrmMessage + AdditionalMessage,
                                        "Αποθήκευση με πρόβλημα", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                labelControlSimpleSettingsTitle.Text = "Συγχαρητήρια";
                labelControlSimpleSettingsSubtitle.Text = "Οι ρυθμίσεις σας είναι ενημερωμένες";
            }
            else
            {
                DXMessageBox.Show("Όλες οι ρυθμίσεις αποθηκεύτηκαν με επιτυχία",
                                        "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
                CompleteSettings();
            }

            // Exactly one reload path runs: checkLabels followed by LoadForms for the
            // multi-product layout, or LoadFormsSol in IsSol mode. The early return keeps the two
            // from both running.
            if (!AppHelper.Application.IsSol)
            {
                checkLabels();
                LoadForms();
                return;
            }
            LoadFormsSol();
        }
        /// <summary>
        /// Handles the save button. It picks the work from panel visibility. Either app-settings
        /// panel, with the system panel hidden, validates and saves database settings. The system
        /// panel alone saves the autorun, sync and priority preferences. SettingsChanged is cleared
        /// on every path, including refusals and validation failures.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // If an app-settings panel is visible together with tableLayoutPanelSystemSettings,
            // neither branch does any work; only SettingsChanged is reset at the end.
            if (tableLayoutPanelAdvancedAppSettings.Visible || tableLayoutPanelSimpleAppSettings.Visible)
            {
                if (!tableLayoutPanelSystemSettings.Visible)
                {
                    // The wait cursor set here is reset at the end of this block on every inner
                    // path, because none of them returns early.
                    this.SafeInvoke(form => form.Cursor = Cursors.WaitCursor);
                    // Saving is refused while SyncManager reports a sync in progress, so
                    // connections are not replaced during a running sync.
                    if (!AppHelper.Application.SyncManager.IsSyncing)
                    {
                        if (AppHelper.Application.IsSol == false)
                        {
                            // First check: for each checked product, an empty trimmed host is
                            // enough to block the save. Database and username are not tested at
                            // this stage.
                            bool IsEmpty = false;
                            if (pbTaxCheck.Tag.ToString() == "CbChecked" || pbTaxCheck.Tag.ToString() == "CbCheckedOpen")
                            {
                                if (string.IsNullOrEmpty(txtTaxHost.Text.Trim()))
                                {
                                    IsEmpty = true;
                                }
                            }

                            if (pbLogCheck.Tag.ToString() == "CbChecked" || pbLogCheck.Tag.ToString() == "CbCheckedOpen")
                            {
                                if (string.IsNullOrEmpty(txtLogHost.Text.Trim()))
                                {
                                    IsEmpty = true;
                                }
                            }

                            if (pbHrmCheck.Tag.ToString() == "CbChecked" || pbHrmCheck.Tag.ToString() == "CbCheckedOpen")
                            {
                                if (string.IsNullOrEmpty(txtHrmHost1.Text.Trim()))
                                {
                                    IsEmpty = true;
                                }
                            }

                            if (IsEmpty == false)
                            {
                                // Second check, for the products whose sync is enabled according
                                // to these helpers: host, database and username must all be
                                // non-empty, read untrimmed through SafeInvoke. The password is
                                // never required. For example, with tax sync on and the database
                                // box empty, the error box appears and SaveDbSettings does not
                                // run.
                                bool taxSync = IsTaxSyncEnabled();
                                bool logSync = IsLogSyncEnabled();
                                bool hrmSync = IsHrmSyncEnabled();
                                if (
                                    (taxSync &&
                                        (string.IsNullOrEmpty(txtTaxHost.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtTaxDb.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtTaxUsername.SafeInvoke(t => t.Text))
                                ))
                                    || (logSync && (string.IsNullOrEmpty(txtLogHost.SafeInvoke(t => t.Text)) || string.IsNullOrEmpty(txtLogDb.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtLogUsername.SafeInvoke(t => t.Text))))
                                        || (hrmSync && (string.IsNullOrEmpty(txtHrmHost1.SafeInvoke(t => t.Text)) ||
                                        (string.IsNullOrEmpty(txtHrmDb1.SafeInvoke(t => t.Text)) || string.IsNullOrEmpty(txtHrmUsername1.SafeInvoke(t => t.Text))))))
                                {
                                    DXMessageBox.Show("Οι ρυθμίσεις που έχετε εισάγει δεν είναι σωστές. \nΠροσπαθήστε ξανά.");
                                    labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                                    labelControlSimpleSettingsSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                                }
                                else
                                {
                                    // The usage ping is sent before the save, so it is recorded
                                    // even if SaveDbSettings later shows warnings.
                                    Logging.Ping("ButtonSaveDbSettings", "");
                                    SaveDbSettings(this, null);
                                }
                            }
                            else
                            {
                                DXMessageBox.Show("Πρέπει να συμπληρώσετε τα στοιχεία σύνδεσης για όλες τις εφαρμογές που επιλέξατε να συγχρονίζονται. \nΠροσπαθήστε ξανά.");
                                // On a missing host the form returns to page 2 and resets the
                                // title texts, so the user can fill in the fields and press save
                                // again.
                                SelectPage(2);
                                labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                                labelControlSimpleSettingsSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                            }
                        }
                        else
                        {
                            // The single-product layout runs the same two checks against the tax
                            // text boxes only. The sync test uses IsSyncEnabled with the product
                            // selected in comboBoxSolSelectApp.
                            bool IsEmpty = false;

                            if (pbTaxCheck.Tag.ToString() == "CbChecked" || pbTaxCheck.Tag.ToString() == "CbCheckedOpen")
                            {
                                if (string.IsNullOrEmpty(txtTaxHost.Text.Trim()))
                                {
                                    IsEmpty = true;
                                }
                            }

                            if (IsEmpty == false)
                            {
                                var type = (ProductTypeEnum)comboBoxSolSelectApp.SelectedValue;
                                if (IsSyncEnabled(type) &&
                                        (string.IsNullOrEmpty(txtTaxHost.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtTaxDb.SafeInvoke(t => t.Text)) ||
                                        string.IsNullOrEmpty(txtTaxUsername.SafeInvoke(t => t.Text))
                                        ))
                                {
                                    DXMessageBox.Show("Οι ρυθμίσεις που έχετε εισάγει δεν είναι σωστές. \nΠροσπαθήστε ξανά.");
                                    labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                                    labelControlSimpleSettingsSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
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
                                labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                                labelControlSimpleSettingsSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                                SelectPage(2);
                            }
                        }
                    }
                    else
                    {
                        DXMessageBox.Show("Δεν μπορείτε να αποθηκεύσετε τις ρυθμίσεις ενώ πραγματοποιείται συγχρονισμός. Σταματήστε το συγχρονισμό ή περιμένετε να ολοκληρωθεί και προσπαθήστε ξανά.");
                        labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                        labelControlSimpleSettingsSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";
                    }
                    this.SafeInvoke(form => form.Cursor = Cursors.Default);
                }
            }
            else if (tableLayoutPanelAdvancedAppSettings.Visible == false && tableLayoutPanelSimpleAppSettings.Visible == false && tableLayoutPanelSystemSettings.Visible == true) //SYSTEM
            {
                // System settings are stored only when SaveAutoRun returns true. On false nothing
                // below is applied and no message is shown, though SettingsChanged is still
                // cleared.
                if (AppHelper.Application.SaveAutoRun(chkAutoRun.Checked))
                {
                    AppHelper.Application.InitSync = chkInitSync.Checked;
                    AppHelper.Application.IgnoreInitSync = chkIgnoreInitSync.Checked;
                    // FromTimeInit keeps the combo's index rather than its text, so it depends on
                    // the order of items in cmbFromInit.
                    AppHelper.Application.FromTimeInit = cmbFromInit.SelectedIndex;
                    // The radio buttons map to priority codes 1 to 4. Code 1 is the default when
                    // none of the scheduler, advanced or idle buttons is checked.
                    var priorityType = "1";
                    if (rdbScheduler.Checked)
                    {
                        priorityType = "2";
                    }
                    else if (rdbAdvanced.Checked)
                    {
                        priorityType = "3";
                    }
                    else if (rdbIdle.Checked)
                    {
                        priorityType = "4";
                    }
                    AppHelper.Application.PriorityType = priorityType;
                    // Each code sets Priority. Codes 2 and 3 also set a time window and the
                    // priority used outside it (ElsePriority). Codes 1 and 4 leave FromTime,
                    // ToTime and ElsePriority as they were.
                    switch (Convert.ToInt32(priorityType))
                    {
                        case 1:
                            AppHelper.Application.Priority = "BelowNormal";
                            break;
                        case 2:
                            AppHelper.Application.Priority = "Idle";
                            AppHelper.Application.FromTime = cmbFrom2.SelectedIndex;
                            // The end hour is the start index plus the hours index plus one,
                            // folded back by 24 only when it passes 24. For example, start 22 with
                            // hours index 3 gives 26, which becomes 2, while start 20 with hours
                            // index 3 gives 24, which is kept.
                            AppHelper.Application.ToTime = (cmbFrom2.SelectedIndex + cmbHours.SelectedIndex + 1) <= 24 ? cmbFrom2.SelectedIndex + cmbHours.SelectedIndex + 1 : cmbFrom2.SelectedIndex + cmbHours.SelectedIndex + 1 - 24;
                            AppHelper.Application.ElsePriority = "BelowNormal";
                            break;
                        case 3:
                            // In advanced mode the priority names are the combo items' text, and
                            // the window uses the raw indexes of cmbFrom and cmbTo with no wrap
                            // adjustment.
                            AppHelper.Application.Priority = cmbPriority.SelectedItem.ToString();
                            AppHelper.Application.FromTime = cmbFrom.SelectedIndex;
                            AppHelper.Application.ToTime = cmbTo.SelectedIndex;
                            AppHelper.Application.ElsePriority = cmbPriority2.SelectedItem.ToString();
                            break;
                        case 4:
                            AppHelper.Application.Priority = "Idle";
                            break;
                    }
                    // SetSystemSettings is called only after every property above has been
                    // assigned, so it sees the complete new set of values.
                    AppHelper.Application.SetSystemSettings();
                    Logging.Ping("ButtonSaveSystemSettings", "");
                    DXMessageBox.Show("Όλες οι ρυθμίσεις αποθηκεύτηκαν με επιτυχία",
                                            "Επιτυχής αποθήκευση", MessageBoxButtons.OK);
                }
            }
            // This reset runs after every branch, including refused or invalid saves, so
            // SettingsChanged is false even when nothing was stored.
            AppHelper.Application.SettingsChanged = false;
        }
    }
}
