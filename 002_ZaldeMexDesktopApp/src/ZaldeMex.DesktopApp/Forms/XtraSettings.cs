/*
 * Settings form logic that fills, checks and clears the database connection fields for three
 * products (Tax, Log and Hrm) and shows a found, not-found or pending marker for each. The Locate
 * methods ask AppHelper.Application.Importer.GetLocalSetting for a stored setting per
 * ProductTypeEnum value and copy host, database, username and password into the text boxes. The
 * nullable fields TaxSettings, LogSettings and HrmSettings carry that outcome. checkLabels turns
 * those fields, and the Tag of each check picture box, into the visible entry markers, sync combo
 * choices and notification text. The shared flag AppHelper.Application.SettingsChanged records
 * whether the fields hold values not yet saved, and Cancel resets it.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using EvriVex.ModelObjects;
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using EvriVex.Helpers;
using System.ServiceModel.Channels;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using Newtonsoft.Json;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : DevExpress.XtraBars.Ribbon.RibbonForm
    {

        #region private methods

        #region private void UpdateGeneralNotification ()
        /// <summary>
        /// Applies the general notifications checkbox to the application and refreshes the
        /// standalone notification form's grid.
        /// </summary>
        private void UpdateGeneralNotification()
        {
            // The flag is copied first because SetGeneralNotifications and ReceiveNotifications
            // run after it and come after the new value is in place.
            AppHelper.Application.ShowGeneralNotifications = checkBoxGeneralNotifications.Checked;
            AppHelper.Application.SetGeneralNotifications();
            AppHelper.Application.LocalNotifications.ReceiveNotifications();
            // Wait() blocks the calling thread until the grid update task finishes, so the method
            // returns only after the grid is refreshed, and a fault in that task is raised here as
            // an AggregateException.
            AppHelper.Application.NotificationFormStandalone.updateGrid().Wait();
        }
        #endregion

        #region private bool CheckRequiredTaxSettings()
        /// <summary>
        /// Checks the validity of database setting of the Tax product.
        /// </summary>
        /// <returns>
        /// True if setting is valid.
        /// False if the setting is invalid.
        /// </returns>
        private bool CheckRequiredTaxSettings()
        {
            // Starts as false, so every path that does not pass all four checks reports the Tax
            // settings as not valid.
            bool result = false;

            // The host is read through the SafeInvoke helper and is not trimmed, unlike the other
            // two fields, so a host made only of spaces counts as filled. The && chain
            // short-circuits, so CheckDBTaxExist runs only when all three fields hold text, and
            // the result is true only when it returns false.
            if (
                !string.IsNullOrEmpty((txtTaxHost.SafeInvoke(cc1 => cc1.Text))) &&
                 !string.IsNullOrEmpty(txtTaxDb.Text.Trim()) &&
                 !string.IsNullOrEmpty(txtTaxUsername.Text.Trim()) &&
                 CheckDBTaxExist() == false
             )
            {
                result = true;
            }

            // The password box is never checked, so an empty password does not make the result
            // false.
            return result;
        }
        #endregion

        #region private bool CheckRequiredLogSettings()
        /// <summary>
        /// Checks the validity of database setting of the Log product.
        /// </summary>
        /// <returns>
        /// True if setting is valid.
        /// False if the setting is invalid.
        /// </returns>
        private bool CheckRequiredLogSettings()
        {
            // Same rule as the Tax check, applied to the Log fields and CheckDBLogExist.
            bool result = false;

            // Each field is trimmed, so whitespace-only input counts as empty. CheckDBLogExist is
            // called last and only when the three fields are filled.
            if (
                !string.IsNullOrEmpty(txtLogHost.Text.Trim()) &&
                 !string.IsNullOrEmpty(txtLogDb.Text.Trim()) &&
                 !string.IsNullOrEmpty(txtLogUsername.Text.Trim()) &&
                 CheckDBLogExist() == false
             )
            {
                result = true;
            }

            return result;
        }
        #endregion

        #region private bool CheckRequiredSettings(ProductTypeEnum productType)
        /// <summary>
        /// Checks the validity of the database setting entered for the given product.
        /// </summary>
        /// <returns>
        /// True if setting is valid.
        /// False if the setting is invalid.
        /// </returns>
        private bool CheckRequiredSettings(ProductTypeEnum productType)
        {
            // Defaults to false whenever any field is empty or the existence check does not return
            // false.
            bool result = false;

            // The three text checks always read the Tax boxes, whatever productType is passed.
            // Only the existence check depends on productType, so for productType Log the Log
            // boxes are not looked at.
            if (
                !string.IsNullOrEmpty(txtTaxHost.Text.Trim()) &&
                 !string.IsNullOrEmpty(txtTaxDb.Text.Trim()) &&
                 !string.IsNullOrEmpty(txtTaxUsername.Text.Trim()) &&
                 CheckDBExist(productType) == false
             )
            {
                result = true;
            }

            return result;
        }
        #endregion

        #region private bool CheckRequiredHrmSettings()
        /// <summary>
        /// Checks the validity of database setting of the Hrm product.
        /// </summary>
        /// <returns>
        /// True if setting is valid.
        /// False if the setting is invalid.
        /// </returns>
        private bool CheckRequiredHrmSettings()
        {
            // Same pattern as the Tax and Log checks, over the Hrm fields that carry the 1 suffix.
            bool result = false;

            // Example: host "srv", database "db", username "" makes the chain stop at the username
            // test, CheckDBHrmExist is never called, and the method returns false.
            if (
                !string.IsNullOrEmpty(txtHrmHost1.Text.Trim()) &&
                 !string.IsNullOrEmpty(txtHrmDb1.Text.Trim()) &&
                 !string.IsNullOrEmpty(txtHrmUsername1.Text.Trim()) &&
                 CheckDBHrmExist() == false
             )
            {
                result = true;
            }

            return result;
        }
        #endregion

        #endregion

        #region public methods

        #region private void ClickCancelSettings(object sender, EventArgs e)
        /// <summary>
        /// Cancel handler. After a Yes/No confirmation, it reloads the form for the current step
        /// and clears the pending-changes flag.
        /// </summary>
        private void ClickCancelSettings(object sender, EventArgs e)
        {
            // Nothing changes unless the user answers Yes. Closing or answering No leaves the
            // fields and SettingsChanged as they are.
            if (DXMessageBox.Show(
                    Consts.CancelSettings,
                    "Επιβεβαίωση ακύρωσης",
                    System.Windows.Forms.MessageBoxButtons.YesNo
                ) == System.Windows.Forms.DialogResult.Yes)
            {
                // step picks what to reload. Steps 1 and 2 reload the forms and then fill the
                // database fields again from the local settings, while step 3 reloads only through
                // LoadForms2.
                switch (step)
                {
                    case 1:
                    case 2:
                        // Outside the IsSol mode, LocateDbSettings() is called without force, so
                        // it clears SettingsChanged itself and fills only empty hosts. In IsSol
                        // mode the Sol variants run, with false as their argument.
                        if (AppHelper.Application.IsSol == false)
                        {
                            this.LoadForms();
                            this.LocateDbSettings();
                        }
                        else
                        {
                            this.LoadFormsSol();
                            this.LocateDbSettingsSol(false);
                        }
                        break;

                    case 3:
                        this.LoadForms2();
                        break;

                }

                // Cleared for every answered Yes, including a step value with no case, where
                // nothing is reloaded.
                AppHelper.Application.SettingsChanged = false;
            }

        }
        #endregion

        #region public void ClearAllDbSettings()
        /// <summary>
        /// Clears the setting controls
        /// </summary>
        public void ClearAllDbSettings()
        {

            // Empties all twelve connection boxes for the three products. The message labels and
            // the TaxSettings, LogSettings and HrmSettings flags are left unchanged.
            txtTaxHost.Text = "";
            txtTaxDb.Text = "";
            txtTaxUsername.Text = "";
            txtTaxPassword.Text = "";
            txtHrmHost1.Text = "";
            txtHrmDb1.Text = "";
            txtHrmUsername1.Text = "";
            txtHrmPassword1.Text = "";
            txtLogHost.Text = "";
            txtLogDb.Text = "";
            txtLogUsername.Text = "";
            txtLogPassword.Text = "";
        }
        #endregion

        #region public void ClearMessages()
        /// <summary>
        /// Clears the messages on setting controls.
        /// </summary>
        public void ClearMessages()
        {
            // Clears only the three per-product message labels. Their ForeColor is left as set by
            // the last Locate call.
            lblLogMsg.Text = "";
            lblTaxMsg.Text = "";
            lblHrmMsg1.Text = "";
        }
        #endregion

        #region public void HideControls()

        /// <summary>
        /// Hides unnecesary controls
        /// </summary>
        public void HideControls()
        {
            // Hides the whole Hrm group: header, divider, check picture and panel, field labels
            // and boxes, and message. The Tax group is left visible.
            lblHeaderMisthodosia.Visible = false;
            divHeaderLogistiki1.Visible = false;
            pbHrmCheck.Visible = false;
            pnlHrmCheck.Visible = false;
            lblHrmHost1.Visible = false;
            txtHrmHost1.Visible = false;
            lblHrmDb1.Visible = false;
            txtHrmDb1.Visible = false;
            lblHrmUsername1.Visible = false;
            txtHrmUsername1.Visible = false;
            lblHrmPassword1.Visible = false;
            txtHrmPassword1.Visible = false;
            lblHrmMsg1.Visible = false;

            // The same set of controls for the Log group.
            lblHeaderLogistiki.Visible = false;
            divHeaderLogistiki.Visible = false;
            pbLogCheck.Visible = false;
            pnlLogCheck.Visible = false;
            lblLogHost.Visible = false;
            txtLogHost.Visible = false;
            lblLogDb.Visible = false;
            txtLogDb.Visible = false;
            lblLogUsername.Visible = false;
            txtLogUsername.Visible = false;
            lblLogPassword.Visible = false;
            txtLogPassword.Visible = false;
            lblLogMsg.Visible = false;
        }
        #endregion

        #region private void ClickPrintText(object sender, EventArgs e)
        /// <summary>
        /// Re-reads the stored settings even when the fields already hold values, then marks the
        /// form as changed.
        /// </summary>
        private void ClickPrintText(object sender, EventArgs e)
        {
            if (AppHelper.Application.IsSol == false)
            {
                // With force set to true, LocateDbSettings overwrites all three products' fields
                // whenever a local setting is returned, and it does not reset SettingsChanged at
                // the start.
                this.LocateDbSettings(force: true);
            }
            else
            {
                this.LocateDbSettingsSol(true);
            }

            // Set after the reload whether or not any setting was found, so the form counts as
            // changed even if every lookup returned null.
            AppHelper.Application.SettingsChanged = true;

        }
        #endregion

        #region public void LocateTaxDbSettings()
        /// <summary>
        /// Locates Calnenia Tax database default settings.
        /// </summary>
        public void LocateTaxDbSettings()
        {

            // Είναι κενό?
            if (txtTaxHost.Text.Trim() == "")
            {

                // Runs only when the Tax host box is blank (after Trim), so values typed by the
                // user are never overwritten.
                try
                {
                    // A null result leaves the fields and labels unchanged and shows no message.
                    // This differs from LocateDbSettings, which shows a not-found message in that
                    // case.
                    ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Tax);

                    if (dbSetting != null)
                    {
                        txtTaxHost.Text = dbSetting.ecHost;
                        txtTaxDb.Text = dbSetting.ecDatabase;
                        txtTaxUsername.Text = dbSetting.ecUsername;
                        txtTaxPassword.Text = dbSetting.ecPassword;

                        // Shows the green auto-detected message and changes the title and subtitle
                        // to the nearly-finished wording, to prompt the user to save.
                        this.lblTaxMsg.Text =
                            "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                            "Πατήστε αποθήκευση για επιβεβαίωση.";

                        this.lblTaxMsg.ForeColor = System.Drawing.Color.Green;
                        this.labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";

                        this.labelControlSimpleSettingsSubtitle.Text =
                            "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                            "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                            "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                        // Filled fields count as unsaved changes until the user saves.
                        AppHelper.Application.SettingsChanged = true;
                    }

                }
                catch
                {
                    // Any exception from the lookup or from filling the fields ends up here, and
                    // CheckAdmin(false) is called in place of a message. Fields set before the
                    // exception keep their values.
                    AppHelper.Application.CheckAdmin(false);
                }

            }
        }
        #endregion

        #region public void LocateLogDbSettings()
        /// <summary>
        /// Locates Calnenia Log database default settings.
        /// </summary>
        public void LocateLogDbSettings()
        {

            // Είναι κενό?
            if (txtLogHost.Text.Trim() == "")
            {
                // Same flow as LocateTaxDbSettings, keyed on the Log host box and filling the Log
                // fields.
                try
                {
                    // A null result again leaves everything as it was, with no message and no
                    // change to SettingsChanged.
                    ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
                    if (dbSetting != null)
                    {
                        txtLogHost.Text = dbSetting.ecHost;
                        txtLogDb.Text = dbSetting.ecDatabase;
                        txtLogUsername.Text = dbSetting.ecUsername;
                        txtLogPassword.Text = dbSetting.ecPassword;

                        this.lblLogMsg.Text =
                            "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                            "Πατήστε αποθήκευση για επιβεβαίωση.";
                        this.lblLogMsg.ForeColor = System.Drawing.Color.Green;
                        this.labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                        this.labelControlSimpleSettingsSubtitle.Text =
                            "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                            "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                            "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                        AppHelper.Application.SettingsChanged = true;
                    }

                }
                catch
                {
                    // Any exception is passed to CheckAdmin(false), as in the other Locate
                    // methods.
                    AppHelper.Application.CheckAdmin(false);
                }

            }
        }
        #endregion

        #region public void LocateHrmDbSettings()
        /// <summary>
        /// Locates Calnenia Hrm database default settings.
        /// </summary>
        public void LocateHrmDbSettings()
        {

            // Είναι κενό?
            if (txtHrmHost1.Text.Trim() == "")
            {
                // Same flow for the Hrm fields, which carry the 1 suffix. It runs only when
                // txtHrmHost1 is blank.
                try
                {
                    // A found setting overwrites all four Hrm boxes, password included.
                    ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Hrm);

                    if (dbSetting != null)
                    {
                        txtHrmHost1.Text = dbSetting.ecHost;
                        txtHrmDb1.Text = dbSetting.ecDatabase;
                        txtHrmUsername1.Text = dbSetting.ecUsername;
                        txtHrmPassword1.Text = dbSetting.ecPassword;

                        this.lblHrmMsg1.Text =
                            "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                            "Πατήστε αποθήκευση για επιβεβαίωση.";
                        this.lblHrmMsg1.ForeColor = System.Drawing.Color.Green;
                        this.labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                        this.labelControlSimpleSettingsSubtitle.Text =
                            "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                            "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                            "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                        AppHelper.Application.SettingsChanged = true;
                    }

                }
                catch
                {
                    // Any exception is passed to CheckAdmin(false), as in the other Locate
                    // methods.
                    AppHelper.Application.CheckAdmin(false);
                }

            }
        }
        #endregion

        #region public void LocateLogDbSettingsSol()
        /// <summary>
        /// Locates Calnenia Log database default settings.
        /// </summary>
        public void LocateLogDbSettingsSol()
        {

            // Είναι κενό?
            if (txtTaxHost.Text.Trim() == "")
            {
                // The blank test is on the Tax host box, and the lookup below asks for the Log
                // product's setting.
                try
                {
                    // The Log product's stored setting goes into the Tax text boxes and the Tax
                    // message label, so in this method the Tax controls are the ones that show the
                    // Log connection.
                    ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
                    if (dbSetting != null)
                    {
                        txtTaxHost.Text = dbSetting.ecHost;
                        txtTaxDb.Text = dbSetting.ecDatabase;
                        txtTaxUsername.Text = dbSetting.ecUsername;
                        txtTaxPassword.Text = dbSetting.ecPassword;

                        lblTaxMsg.Text =
                            "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                            "Πατήστε αποθήκευση για επιβεβαίωση.";
                        lblTaxMsg.ForeColor = System.Drawing.Color.Green;
                        this.labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                        this.labelControlSimpleSettingsSubtitle.Text =
                            "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                            "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                            "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                        // Marks the filled values as unsaved, the same way the other Locate
                        // methods do.
                        AppHelper.Application.SettingsChanged = true;
                    }

                }
                catch
                {
                    // Any exception is passed to CheckAdmin(false), as in the other Locate
                    // methods.
                    AppHelper.Application.CheckAdmin(false);
                }

            }
        }
        #endregion

        #region public void LocateDbSettings()
        /// <summary>
        /// Locates all of the Calnenia database default settings.
        /// </summary>
        public void LocateDbSettings(bool force = false)
        {

            // A normal call starts with no unsaved changes. A forced call keeps the current flag,
            // and ClickPrintText sets it to true afterwards. The found branches below do not set
            // the flag themselves.
            if (!force)
                AppHelper.Application.SettingsChanged = false;

            #region Calnenia TAX database
            // Είναι κενό?
            if (force || txtTaxHost.Text.Trim() == "" ||
                txtLogHost.Text.Trim() == "" ||
                txtHrmHost1.Text.Trim() == "")
            {

                // A single try covers all three products. An exception in the Tax lookup therefore
                // skips Log and Hrm, and CheckAdmin(false) is called.
                try
                {

                    // Looks up Tax when forced, or when its host is blank and TaxSettings is null
                    // or false. A blank host with TaxSettings true is skipped, because an earlier
                    // call already recorded a stored setting for it.
                    if (force || (txtTaxHost.Text.Trim() == "" && (TaxSettings == null || TaxSettings == false)))
                    {

                        // Each product calls GetLocalSetting here and again in the revert section
                        // below, so a product that is looked up costs two calls per run.
                        ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Tax);

                        if (dbSetting != null)
                        {
                            txtTaxHost.Text = dbSetting.ecHost;
                            txtTaxDb.Text = dbSetting.ecDatabase;
                            txtTaxUsername.Text = dbSetting.ecUsername;
                            txtTaxPassword.Text = dbSetting.ecPassword;

                            this.lblTaxMsg.Text =
                                "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                                "Πατήστε αποθήκευση για επιβεβαίωση.";

                            this.lblTaxMsg.ForeColor = System.Drawing.Color.Green;
                            this.labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";

                            this.labelControlSimpleSettingsSubtitle.Text =
                                "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                                "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                                "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                            // At this point TaxSettings still holds its old value, because it is
                            // cleared only on the next line, so this refresh shows the previous
                            // state. The final checkLabels call at the end shows the result.
                            this.checkLabels();

                            // null marks the setting as found in this run. The revert section
                            // turns it into true when GetLocalSetting still returns a value.
                            TaxSettings = null;
                        }

                        else
                        {

                            // When nothing is found, a red message is shown, and false makes
                            // checkLabels show the entry button in place of the picture.
                            this.lblTaxMsg.Text = "Δεν εντοπίστηκαν ρυθμίσεις!";
                            this.lblTaxMsg.ForeColor = System.Drawing.Color.Red;
                            // false does not block later tries: the next non-forced call looks up
                            // Tax again while its host stays blank.
                            TaxSettings = false;
                        }
                    }
                    #endregion

                    #region Calnenia LOG database 
                    // Same three-way test for Log, using LogSettings and the Log host box.
                    if (force || (txtLogHost.Text.Trim() == "" && (LogSettings == null || LogSettings == false)))
                    {
                        ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
                        if (dbSetting != null)
                        {
                            txtLogHost.Text = dbSetting.ecHost;
                            txtLogDb.Text = dbSetting.ecDatabase;
                            txtLogUsername.Text = dbSetting.ecUsername;
                            txtLogPassword.Text = dbSetting.ecPassword;

                            this.lblLogMsg.Text =
                                "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                                "Πατήστε αποθήκευση για επιβεβαίωση.";
                            this.lblLogMsg.ForeColor = System.Drawing.Color.Green;
                            this.labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                            this.labelControlSimpleSettingsSubtitle.Text =
                                "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                                "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                                "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                            this.checkLabels();

                            // Example: on a first run with all hosts blank, Tax found, Log missing
                            // and Hrm found, the flags end as Tax true, Log false and Hrm true.
                            LogSettings = null;
                        }
                        else
                        {
                            this.lblLogMsg.Text = "Δεν εντοπίστηκαν ρυθμίσεις!";
                            this.lblLogMsg.ForeColor = System.Drawing.Color.Red;
                            // Without a stored Log setting the flag stays false, and checkLabels
                            // then shows the Log entry button.
                            LogSettings = false;
                        }
                    }
                    #endregion

                    #region Calnenia HRM database
                    // Same test for Hrm, using HrmSettings and txtHrmHost1.
                    if (force || (txtHrmHost1.Text.Trim() == "" && (HrmSettings == null || HrmSettings == false)))
                    {
                        ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Hrm);

                        if (dbSetting != null)
                        {
                            txtHrmHost1.Text = dbSetting.ecHost;
                            txtHrmDb1.Text = dbSetting.ecDatabase;
                            txtHrmUsername1.Text = dbSetting.ecUsername;
                            txtHrmPassword1.Text = dbSetting.ecPassword;

                            this.lblHrmMsg1.Text =
                                "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                                "Πατήστε αποθήκευση για επιβεβαίωση.";
                            this.lblHrmMsg1.ForeColor = System.Drawing.Color.Green;
                            this.labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                            this.labelControlSimpleSettingsSubtitle.Text =
                                "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                                "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                                "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                            this.checkLabels();

                            // Like the other two products, a found Hrm setting leaves HrmSettings
                            // null until the revert section turns it into true.
                            HrmSettings = null;
                        }

                        else
                        {
                            this.lblHrmMsg1.Text = "Δεν εντοπίστηκαν ρυθμίσεις!";
                            this.lblHrmMsg1.ForeColor = System.Drawing.Color.Red;
                            // A missing Hrm setting keeps the red message and the false flag.
                            HrmSettings = false;
                        }
                    }
                    #endregion

                }
                catch
                {
                    // Any exception stops the remaining products in this run, and the flags keep
                    // whatever values were set before it.
                    AppHelper.Application.CheckAdmin(false);
                }

            }

            #region revert settings
            // Turns a null flag into true when a stored setting exists. A false flag stays false.
            // These three calls sit outside the try, so an exception from them reaches the caller.
            if (AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Tax) != null)
            {
                if (TaxSettings == null)
                {
                    TaxSettings = true;
                }
            }

            // Same null-to-true step for the Log flag.
            if (AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log) != null)
            {
                if (LogSettings == null)
                {
                    LogSettings = true;
                }
            }

            // Same null-to-true step for the Hrm flag. A flag left null here keeps the pending
            // state in checkLabels.
            if (AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Hrm) != null)
            {
                if (HrmSettings == null)
                {
                    HrmSettings = true;
                }
            }
            #endregion

            // Refreshes the markers from the final flag values, after all three products and the
            // revert section have run.
            this.checkLabels();

        }
        #endregion

        #region private void checkLabels()
        /// <summary>
        /// Maps each product's nullable flag and check picture Tag to its marker controls, its sync
        /// combo and its notification text.
        /// </summary>
        private void checkLabels()
        {
            // true shows the picture and hides the button, and false does the reverse. null falls
            // to the else branch, which shows the label and hides both.
            if (TaxSettings != null)
            {
                // The label is changed only in the null case, so once it has been shown it stays
                // visible when the flag later becomes true or false.
                pictureEditTaxEntry.Visible = (bool)TaxSettings;
                simpleButtonTaxEntry.Visible = !(bool)TaxSettings;

            }
            else
            {
                labelControlTaxEntry.Visible = true;
                pictureEditTaxEntry.Visible = false;
                simpleButtonTaxEntry.Visible = false;
            }

            // The sync combo is always enabled here. SelectedIndex 0 goes with the "CbChecked" Tag
            // and 1 with any other Tag.
            comboBoxTaxSync.Enabled = true;

            // The Tag is cast to string, so a null Tag gives index 1, while a Tag of another type
            // makes the cast throw.
            if ((string)pbTaxCheck.Tag == "CbChecked")
            {
                comboBoxTaxSync.SelectedIndex = 0;
            }
            else
            {
                comboBoxTaxSync.SelectedIndex = 1;
            }
            // Shows the yes text only when TaxSettings is true. Both null and false show the no
            // text.
            labelControlTaxNotifications.Text = TaxSettings != null && (bool)TaxSettings ? "Ναι" : "Όχι";

            // Same mapping for Log: true gives the picture, false gives the button, and null gives
            // the label only.
            if (LogSettings != null)
            {
                pictureEditLogEntry.Visible = (bool)LogSettings;
                simpleButtonLogEntry.Visible = !(bool)LogSettings;

            }
            else
            {
                labelControlLogEntry.Visible = true;
                pictureEditLogEntry.Visible = false;
                simpleButtonLogEntry.Visible = false;
            }

            comboBoxLogSync.Enabled = true;

            // The "CbChecked" Tag on pbLogCheck selects index 0, and any other Tag selects index
            // 1.
            if ((string)pbLogCheck.Tag == "CbChecked")
            {
                comboBoxLogSync.SelectedIndex = 0;
            }
            else
            {
                comboBoxLogSync.SelectedIndex = 1;
            }

            // Yes only when LogSettings is true.
            labelControlLogNotifications.Text = LogSettings != null && (bool)LogSettings ? "Ναι" : "Όχι";

            // Same mapping for Hrm, reading HrmSettings.
            if (HrmSettings != null)
            {
                pictureEditHrmEntry.Visible = (bool)HrmSettings;
                simpleButtonHrmEntry.Visible = !(bool)HrmSettings;

            }
            else
            {
                labelControlHrmEntry.Visible = true;
                pictureEditHrmEntry.Visible = false;
                simpleButtonHrmEntry.Visible = false;
            }

            comboBoxHrmSync.Enabled = true;
            // Tag test for pbHrmCheck, with the same cast and null behaviour as the Tax one.
            if ((string)pbHrmCheck.Tag == "CbChecked")
            {
                comboBoxHrmSync.SelectedIndex = 0;
            }
            else
            {
                comboBoxHrmSync.SelectedIndex = 1;
            }
            // Yes only when HrmSettings is true, so a setting found in this run but not yet
            // confirmed by the revert section still shows the no text.
            labelControlHrmNotifications.Text = HrmSettings != null && (bool)HrmSettings ? "Ναι" : "Όχι";

        }
        #endregion

        #endregion
    }
}
