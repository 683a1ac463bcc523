using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using EvriVex.ModelObjects;
using System;
using System.Data.SQLite;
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
        private void UpdateGeneralNotification()
        {
            AppHelper.Application.ShowGeneralNotifications = F3fe9bRjKW.Checked;
            AppHelper.Application.SetGeneralNotifications();
            AppHelper.Application.LocalNotifications.ReceiveNotifications();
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
            bool result = false;

            if (
                !string.IsNullOrEmpty((l1RsJ0g7Vx.SafeInvoke(cc1 => cc1.Text))) &&
                 !string.IsNullOrEmpty(gHEsTuNs5F.Text.Trim()) &&
                 !string.IsNullOrEmpty(CnBsIpy10A.Text.Trim()) &&
                 CheckDBTaxExist() == false
             )
            {
                result = true;
            }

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
            bool result = false;

            if (
                !string.IsNullOrEmpty(I52sRFqosA.Text.Trim()) &&
                 !string.IsNullOrEmpty(R86sXfN5VC.Text.Trim()) &&
                 !string.IsNullOrEmpty(hnSsCAUdqL.Text.Trim()) &&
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
            bool result = false;

            if (
                !string.IsNullOrEmpty(l1RsJ0g7Vx.Text.Trim()) &&
                 !string.IsNullOrEmpty(gHEsTuNs5F.Text.Trim()) &&
                 !string.IsNullOrEmpty(CnBsIpy10A.Text.Trim()) &&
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
            bool result = false;

            if (
                !string.IsNullOrEmpty(GOPe63OjHt.Text.Trim()) &&
                 !string.IsNullOrEmpty(pUoekeopZg.Text.Trim()) &&
                 !string.IsNullOrEmpty(NJ2sl1ZQXF.Text.Trim()) &&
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
        private void ClickCancelSettings(object sender, EventArgs e)
        {
            if (DXMessageBox.Show(
                    Consts.CancelSettings,
                    "Επιβεβαίωση ακύρωσης",
                    System.Windows.Forms.MessageBoxButtons.YesNo
                ) == System.Windows.Forms.DialogResult.Yes)
            {
                switch (IZsThZrIGL)
                {
                    case 1:
                    case 2:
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

            l1RsJ0g7Vx.Text = "";
            gHEsTuNs5F.Text = "";
            CnBsIpy10A.Text = "";
            wLmseqXVWG.Text = "";
            GOPe63OjHt.Text = "";
            pUoekeopZg.Text = "";
            NJ2sl1ZQXF.Text = "";
            XHSsZYnNPQ.Text = "";
            I52sRFqosA.Text = "";
            R86sXfN5VC.Text = "";
            hnSsCAUdqL.Text = "";
            TaIs4TCnWF.Text = "";
        }
        #endregion

        #region public void ClearMessages()
        /// <summary>
        /// Clears the messages on setting controls.
        /// </summary>
        public void ClearMessages()
        {
            IRxsckMChn.Text = "";
            D3Os1LprRb.Text = "";
            uOlejGerlb.Text = "";
        }
        #endregion

        #region public void HideControls()

        /// <summary>
        /// Hides unnecesary controls
        /// </summary>
        public void HideControls()
        {
            UhJeWOLbDF.Visible = false;
            SCreVoYkgn.Visible = false;
            mJHeD9DOl6.Visible = false;
            Pefelsyu79.Visible = false;
            GpjeBfOv4I.Visible = false;
            GOPe63OjHt.Visible = false;
            PUderuyFh5.Visible = false;
            pUoekeopZg.Visible = false;
            CZWsz5QY4V.Visible = false;
            NJ2sl1ZQXF.Visible = false;
            Q4vsEXmyTW.Visible = false;
            XHSsZYnNPQ.Visible = false;
            uOlejGerlb.Visible = false;

            P6isK4Kl7q.Visible = false;
            t86sQsYKCx.Visible = false;
            Jbheg23vik.Visible = false;
            cnkeJnPh9n.Visible = false;
            S8ksDIjvAl.Visible = false;
            I52sRFqosA.Visible = false;
            nZqsO8hVUQ.Visible = false;
            R86sXfN5VC.Visible = false;
            OMwsmXFXJC.Visible = false;
            hnSsCAUdqL.Visible = false;
            kqvsuWo6Wm.Visible = false;
            TaIs4TCnWF.Visible = false;
            IRxsckMChn.Visible = false;
        }
        #endregion

        #region private void ClickPrintText(object sender, EventArgs e)
        private void ClickPrintText(object sender, EventArgs e)
        {
            if (AppHelper.Application.IsSol == false)
            {
                this.LocateDbSettings(force: true);
            }
            else
            {
                this.LocateDbSettingsSol(true);
            }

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
            if (l1RsJ0g7Vx.Text.Trim() == "")
            {

                try
                {
                    ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Tax);

                    if (dbSetting != null)
                    {
                        l1RsJ0g7Vx.Text = dbSetting.ecHost;
                        gHEsTuNs5F.Text = dbSetting.ecDatabase;
                        CnBsIpy10A.Text = dbSetting.ecUsername;
                        wLmseqXVWG.Text = dbSetting.ecPassword;

                        this.D3Os1LprRb.Text =
                            "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                            "Πατήστε αποθήκευση για επιβεβαίωση.";

                        this.D3Os1LprRb.ForeColor = System.Drawing.Color.Green;
                        this.KjreCnYep8.Text = "Έχουμε σχεδόν τελειώσει!";

                        this.TtXeeceYt1.Text =
                            "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                            "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                            "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                        AppHelper.Application.SettingsChanged = true;
                    }

                }
                catch
                {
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
            if (I52sRFqosA.Text.Trim() == "")
            {
                try
                {
                    ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
                    if (dbSetting != null)
                    {
                        I52sRFqosA.Text = dbSetting.ecHost;
                        R86sXfN5VC.Text = dbSetting.ecDatabase;
                        hnSsCAUdqL.Text = dbSetting.ecUsername;
                        TaIs4TCnWF.Text = dbSetting.ecPassword;

                        this.IRxsckMChn.Text =
                            "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                            "Πατήστε αποθήκευση για επιβεβαίωση.";
                        this.IRxsckMChn.ForeColor = System.Drawing.Color.Green;
                        this.KjreCnYep8.Text = "Έχουμε σχεδόν τελειώσει!";
                        this.TtXeeceYt1.Text =
                            "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                            "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                            "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                        AppHelper.Application.SettingsChanged = true;
                    }

                }
                catch
                {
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
            if (GOPe63OjHt.Text.Trim() == "")
            {
                try
                {
                    ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Hrm);

                    if (dbSetting != null)
                    {
                        GOPe63OjHt.Text = dbSetting.ecHost;
                        pUoekeopZg.Text = dbSetting.ecDatabase;
                        NJ2sl1ZQXF.Text = dbSetting.ecUsername;
                        XHSsZYnNPQ.Text = dbSetting.ecPassword;

                        this.uOlejGerlb.Text =
                            "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                            "Πατήστε αποθήκευση για επιβεβαίωση.";
                        this.uOlejGerlb.ForeColor = System.Drawing.Color.Green;
                        this.KjreCnYep8.Text = "Έχουμε σχεδόν τελειώσει!";
                        this.TtXeeceYt1.Text =
                            "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                            "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                            "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                        AppHelper.Application.SettingsChanged = true;
                    }

                }
                catch
                {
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
            if (l1RsJ0g7Vx.Text.Trim() == "")
            {
                try
                {
                    ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
                    if (dbSetting != null)
                    {
                        l1RsJ0g7Vx.Text = dbSetting.ecHost;
                        gHEsTuNs5F.Text = dbSetting.ecDatabase;
                        CnBsIpy10A.Text = dbSetting.ecUsername;
                        wLmseqXVWG.Text = dbSetting.ecPassword;

                        D3Os1LprRb.Text =
                            "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                            "Πατήστε αποθήκευση για επιβεβαίωση.";
                        D3Os1LprRb.ForeColor = System.Drawing.Color.Green;
                        this.KjreCnYep8.Text = "Έχουμε σχεδόν τελειώσει!";
                        this.TtXeeceYt1.Text =
                            "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                            "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                            "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                        AppHelper.Application.SettingsChanged = true;
                    }

                }
                catch
                {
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

            if (!force)
                AppHelper.Application.SettingsChanged = false;

            #region Calnenia TAX database
            // Είναι κενό?
            if (force || l1RsJ0g7Vx.Text.Trim() == "" ||
                I52sRFqosA.Text.Trim() == "" ||
                GOPe63OjHt.Text.Trim() == "")
            {

                try
                {

                    if (force || (l1RsJ0g7Vx.Text.Trim() == "" && (TaxSettings == null || TaxSettings == false)))
                    {

                        ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Tax);

                        if (dbSetting != null)
                        {
                            l1RsJ0g7Vx.Text = dbSetting.ecHost;
                            gHEsTuNs5F.Text = dbSetting.ecDatabase;
                            CnBsIpy10A.Text = dbSetting.ecUsername;
                            wLmseqXVWG.Text = dbSetting.ecPassword;

                            this.D3Os1LprRb.Text =
                                "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                                "Πατήστε αποθήκευση για επιβεβαίωση.";

                            this.D3Os1LprRb.ForeColor = System.Drawing.Color.Green;
                            this.KjreCnYep8.Text = "Έχουμε σχεδόν τελειώσει!";

                            this.TtXeeceYt1.Text =
                                "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                                "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                                "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                            this.checkTaxLabels();

                            TaxSettings = null;
                        }

                        else
                        {

                            this.D3Os1LprRb.Text = "Δεν εντοπίστηκαν ρυθμίσεις!";
                            this.D3Os1LprRb.ForeColor = System.Drawing.Color.Red;
                            TaxSettings = false;
                        }
                    }
                    #endregion

                    #region Calnenia LOG database 
                    if (force || (I52sRFqosA.Text.Trim() == "" && (LogSettings == null || LogSettings == false)))
                    {
                        ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
                        if (dbSetting != null)
                        {
                            I52sRFqosA.Text = dbSetting.ecHost;
                            R86sXfN5VC.Text = dbSetting.ecDatabase;
                            hnSsCAUdqL.Text = dbSetting.ecUsername;
                            TaIs4TCnWF.Text = dbSetting.ecPassword;

                            this.IRxsckMChn.Text =
                                "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                                "Πατήστε αποθήκευση για επιβεβαίωση.";
                            this.IRxsckMChn.ForeColor = System.Drawing.Color.Green;
                            this.KjreCnYep8.Text = "Έχουμε σχεδόν τελειώσει!";
                            this.TtXeeceYt1.Text =
                                "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                                "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                                "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                            this.checkLogLabels();

                            LogSettings = null;
                        }
                        else
                        {
                            this.IRxsckMChn.Text = "Δεν εντοπίστηκαν ρυθμίσεις!";
                            this.IRxsckMChn.ForeColor = System.Drawing.Color.Red;
                            LogSettings = false;
                        }
                    }
                    #endregion

                    #region Calnenia HRM database
                    if (force || (GOPe63OjHt.Text.Trim() == "" && (HrmSettings == null || HrmSettings == false)))
                    {
                        ecDbSettingModel dbSetting = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Hrm);

                        if (dbSetting != null)
                        {
                            GOPe63OjHt.Text = dbSetting.ecHost;
                            pUoekeopZg.Text = dbSetting.ecDatabase;
                            NJ2sl1ZQXF.Text = dbSetting.ecUsername;
                            XHSsZYnNPQ.Text = dbSetting.ecPassword;

                            this.uOlejGerlb.Text =
                                "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\n" +
                                "Πατήστε αποθήκευση για επιβεβαίωση.";
                            this.uOlejGerlb.ForeColor = System.Drawing.Color.Green;
                            this.KjreCnYep8.Text = "Έχουμε σχεδόν τελειώσει!";
                            this.TtXeeceYt1.Text =
                                "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον " +
                                "υπολογιστή σας για να απολαμβάνετε όλες τις " +
                                "δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                            this.checkHrmLabels();

                            HrmSettings = null;
                        }

                        else
                        {
                            this.uOlejGerlb.Text = "Δεν εντοπίστηκαν ρυθμίσεις!";
                            this.uOlejGerlb.ForeColor = System.Drawing.Color.Red;
                            HrmSettings = false;
                        }
                    }
                    #endregion

                }
                catch
                {
                    AppHelper.Application.CheckAdmin(false);
                }

            }

            #region revert settings
            if (AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Tax) != null)
            {
                if (TaxSettings == null)
                {
                    TaxSettings = true;
                }
            }

            if (AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log) != null)
            {
                if (LogSettings == null)
                {
                    LogSettings = true;
                }
            }

            if (AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Hrm) != null)
            {
                if (HrmSettings == null)
                {
                    HrmSettings = true;
                }
            }
            #endregion

            this.checkLabels();

        }
        #endregion

        #region private void checkLabels()
        private void checkLabels()
        {
            if (TaxSettings != null)
            {
                h0peSHricI.Visible = (bool)TaxSettings;
                Fmie0ajNJe.Visible = !(bool)TaxSettings;

            }
            else
            {
                PU6e5N99p7.Visible = true;
                h0peSHricI.Visible = false;
                Fmie0ajNJe.Visible = false;
            }

            vSpeYFTsqv.Enabled = true;

            if ((string)vPVeQTXor8.Tag == "CbChecked")
            {
                vSpeYFTsqv.SelectedIndex = 0;
            }
            else
            {
                vSpeYFTsqv.SelectedIndex = 1;
            }
            zshePtuij4.Text = TaxSettings != null && (bool)TaxSettings ? "Ναι" : "Όχι";

            if (LogSettings != null)
            {
                wwVeav4D0R.Visible = (bool)LogSettings;
                Qw8eFRb2TQ.Visible = !(bool)LogSettings;

            }
            else
            {
                L0ueveTXUE.Visible = true;
                wwVeav4D0R.Visible = false;
                Qw8eFRb2TQ.Visible = false;
            }

            ejMetCl41i.Enabled = true;

            if ((string)Jbheg23vik.Tag == "CbChecked")
            {
                ejMetCl41i.SelectedIndex = 0;
            }
            else
            {
                ejMetCl41i.SelectedIndex = 1;
            }

            RTbeoKaQJq.Text = LogSettings != null && (bool)LogSettings ? "Ναι" : "Όχι";

            if (HrmSettings != null)
            {
                t6fe2fFo9p.Visible = (bool)HrmSettings;
                xIfexXx73f.Visible = !(bool)HrmSettings;

            }
            else
            {
                RVleyX7R3t.Visible = true;
                t6fe2fFo9p.Visible = false;
                xIfexXx73f.Visible = false;
            }

            VeuehDvl1d.Enabled = true;
            if ((string)mJHeD9DOl6.Tag == "CbChecked")
            {
                VeuehDvl1d.SelectedIndex = 0;
            }
            else
            {
                VeuehDvl1d.SelectedIndex = 1;
            }
            kYjeb5c16x.Text = HrmSettings != null && (bool)HrmSettings ? "Ναι" : "Όχι";

        }
        #endregion

        #endregion
    }
}
