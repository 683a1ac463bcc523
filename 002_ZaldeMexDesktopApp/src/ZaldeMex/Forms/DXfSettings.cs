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
        private void InitSolSettings()
        {
            if (AppHelper.Application.Importer.Connections.Count < 3 && !AppHelper.Application.IsSol)
            {
                KjreCnYep8.Text = "Έχουμε σχεδόν τελειώσει!";
                TtXeeceYt1.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Nimbus Connector!";
            }
            else
            {
                KjreCnYep8.Text = "Συγχαρητήρια";
                TtXeeceYt1.Text = "Οι ρυθμίσεις σας είναι ενημερωμένες";
            }
        }

        private void InitConnectionCheckboxes()
        {
            Dictionary<ProductTypeEnum, bool?> connections = AppHelper.Application.Importer.GetAllDbConnections();
            if (connections.ContainsKey(ProductTypeEnum.Tax))
            {
                if (connections[ProductTypeEnum.Tax] == true)
                    SetCheckboxImage(vPVeQTXor8, JEPeN6VCLj, true);
                else if (connections[ProductTypeEnum.Tax] == false)
                    SetCheckboxImage(vPVeQTXor8, JEPeN6VCLj, false);
                else if (connections[ProductTypeEnum.Tax] == null)
                {
                    vPVeQTXor8.Image = Properties.Resources.CheckboxNull;
                    vPVeQTXor8.Tag = "CbNull";
                }
            }
            if (connections.ContainsKey(ProductTypeEnum.Log))
            {
                if (connections[ProductTypeEnum.Log] == true)
                    SetCheckboxImage(Jbheg23vik, cnkeJnPh9n, true);
                else if (connections[ProductTypeEnum.Log] == false)
                    SetCheckboxImage(Jbheg23vik, cnkeJnPh9n, false);
                else if (connections[ProductTypeEnum.Log] == null)
                {
                    Jbheg23vik.Image = Properties.Resources.CheckboxNull;
                    Jbheg23vik.Tag = "CbNull";
                }
            }

            if (connections.ContainsKey(ProductTypeEnum.Hrm))
            {
                if (connections[ProductTypeEnum.Hrm] == true)
                    SetCheckboxImage(mJHeD9DOl6, Pefelsyu79, true);
                else if (connections[ProductTypeEnum.Hrm] == false)
                    SetCheckboxImage(mJHeD9DOl6, Pefelsyu79, false);
                else if (connections[ProductTypeEnum.Hrm] == null)
                {
                    mJHeD9DOl6.Image = Properties.Resources.CheckboxNull;
                    mJHeD9DOl6.Tag = "CbNull";
                }
            }
        }

        private void txtHostSol_EditValueChanged(object sender, EventArgs e)
        {
            AppHelper.Application.SettingsChanged = true;
        }

        private void FromTime_ValueChanged(object sender, EventArgs e)
        {
            AppHelper.Application.SettingsChanged = true;
            if (Convert.ToInt32(EOisxATg93.SelectedValue) > Convert.ToInt32(VaqsYCewNW.SelectedValue))
            {
                VaqsYCewNW.SelectedValue = EOisxATg93.SelectedValue;
            }
        }

        private void ToTime_ValueChanged(object sender, EventArgs e)
        {
            AppHelper.Application.SettingsChanged = true;
            if (Convert.ToInt32(EOisxATg93.SelectedValue) > Convert.ToInt32(VaqsYCewNW.SelectedValue))
            {
                EOisxATg93.SelectedValue = VaqsYCewNW.SelectedValue;
            }
        }

        public void LoadForms()
        {
            bool val = true;
            ClearAllDbSettings();
            ClearMessages();
            if (AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.Tax))
            {
                if (string.IsNullOrEmpty(AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Host) && !AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].AllowSync)
                    TaxSettings = null;
                else
                    TaxSettings = true;

                l1RsJ0g7Vx.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Host;
                gHEsTuNs5F.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Database;
                CnBsIpy10A.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Username;
                wLmseqXVWG.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].Password;
                if (AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].AllowSyncNullable == true)
                {
                    if (val == true)
                    {
                        EnableTax();
                    }
                }
                else if (AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax].AllowSyncNullable == false)
                {
                    vPVeQTXor8.Image = Properties.Resources.CheckboxUnchecked;
                    vPVeQTXor8.Tag = "CbUnchecked";
                    l1RsJ0g7Vx.Enabled = false;
                    gHEsTuNs5F.Enabled = false;
                    CnBsIpy10A.Enabled = false;
                    wLmseqXVWG.Enabled = false;
                }
                else
                {
                    EnableTax();
                }
                JEPeN6VCLj.Visible = false;
                JEPeN6VCLj.SendToBack();
            }
            ProductTypeEnum? hrmType = null;
            if (AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.Hrm) && !string.IsNullOrEmpty(AppHelper.Application.Importer.Connections[ProductTypeEnum.Hrm].Host) && AppHelper.Application.Importer.Connections[ProductTypeEnum.Hrm].AllowSync == true)
                hrmType = ProductTypeEnum.Hrm;
            else if (AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.ScanHrm) && !string.IsNullOrEmpty(AppHelper.Application.Importer.Connections[ProductTypeEnum.ScanHrm].Host) && AppHelper.Application.Importer.Connections[ProductTypeEnum.ScanHrm].AllowSync == true)
                hrmType = ProductTypeEnum.ScanHrm;
            if (hrmType == null)
                HrmSettings = null;
            else
            {
                HrmSettings = true;

                cLFeZlOslx.SelectedValue = (ProductTypeEnum)hrmType;
                var product = (DXfProductTypeItem)cLFeZlOslx.SelectedItem;

                GOPe63OjHt.Text = AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].Host;
                pUoekeopZg.Text = AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].Database;
                NJ2sl1ZQXF.Text = AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].Username;
                XHSsZYnNPQ.Text = AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].Password;
                if (AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].AllowSyncNullable == true)
                {
                    if (val == true)
                    {
                        EnableHrm();
                    }
                }
                else if (AppHelper.Application.Importer.Connections[(ProductTypeEnum)hrmType].AllowSyncNullable == false)
                {
                    mJHeD9DOl6.Image = Properties.Resources.CheckboxUnchecked;
                    mJHeD9DOl6.Tag = "CbUnchecked";
                    GOPe63OjHt.Enabled = false;
                    pUoekeopZg.Enabled = false;
                    NJ2sl1ZQXF.Enabled = false;
                    XHSsZYnNPQ.Enabled = false;
                }
                else
                {
                    EnableHrm();
                }
                Pefelsyu79.Visible = false;
                Pefelsyu79.SendToBack();
            }
            if (AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.Log))
            {
                if (string.IsNullOrEmpty(AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Host) && !AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].AllowSync)
                    LogSettings = null;
                else
                    LogSettings = true;

                I52sRFqosA.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Host;
                R86sXfN5VC.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Database;
                hnSsCAUdqL.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Username;
                TaIs4TCnWF.Text = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Password;
                if (AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].AllowSyncNullable == true)
                {
                    if (val == true)
                    {
                        EnableLog();
                    }
                }
                else if (AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].AllowSyncNullable == false)
                {
                    Jbheg23vik.Image = Properties.Resources.CheckboxUnchecked;
                    Jbheg23vik.Tag = "CbUnchecked";
                    I52sRFqosA.Enabled = false;
                    R86sXfN5VC.Enabled = false;
                    hnSsCAUdqL.Enabled = false;
                    TaIs4TCnWF.Enabled = false;
                }
                else
                {
                    EnableLog();
                }
                cnkeJnPh9n.Visible = false;
                cnkeJnPh9n.SendToBack();
            }
        }

        private void EnableLog()
        {
            Jbheg23vik.Image = Properties.Resources.CheckboxChecked;
            Jbheg23vik.Tag = "CbChecked";
            I52sRFqosA.Enabled = true;
            R86sXfN5VC.Enabled = true;
            hnSsCAUdqL.Enabled = true;
            TaIs4TCnWF.Enabled = true;
        }

        private void EnableHrm()
        {
            mJHeD9DOl6.Image = Properties.Resources.CheckboxChecked;
            mJHeD9DOl6.Tag = "CbChecked";
            GOPe63OjHt.Enabled = true;
            pUoekeopZg.Enabled = true;
            NJ2sl1ZQXF.Enabled = true;
            XHSsZYnNPQ.Enabled = true;
        }

        private void EnableTax()
        {
            vPVeQTXor8.Image = Properties.Resources.CheckboxChecked;
            vPVeQTXor8.Tag = "CbChecked";
            l1RsJ0g7Vx.Enabled = true;
            gHEsTuNs5F.Enabled = true;
            CnBsIpy10A.Enabled = true;
            wLmseqXVWG.Enabled = true;
        }

        public void LoadFormsSol()
        {
            bool isChecked = true;
            HideControls();
            ClearAllDbSettings();
            ClearMessages();
            if (AppHelper.Application.Importer.Connections.Count > 0)
            {
                var connection = AppHelper.Application.Importer.Connections.FirstOrDefault().Value;
                var product = AppHelper.Application.Importer.Connections.FirstOrDefault().Key;
                if (string.IsNullOrEmpty(connection.Host) && !connection.AllowSync)
                    TaxSettings = null;
                else
                    TaxSettings = true;

                mFRedNh0U6.SelectedValue = product;
                l1RsJ0g7Vx.Text = connection.Host;
                gHEsTuNs5F.Text = connection.Database;
                CnBsIpy10A.Text = connection.Username;
                wLmseqXVWG.Text = connection.Password;

                DXfProductTypeItem cmbProductItem = (DXfProductTypeItem)mFRedNh0U6.SelectedItem;
                this.hrNe15ZPPE.Text = cmbProductItem.Text;

                if (connection.AllowSyncNullable == true)
                {
                    if (isChecked == true)
                    {
                        vPVeQTXor8.Image = Properties.Resources.CheckboxChecked;
                        vPVeQTXor8.Tag = "CbChecked";
                        l1RsJ0g7Vx.Enabled = true;
                        gHEsTuNs5F.Enabled = true;
                        CnBsIpy10A.Enabled = true;
                        wLmseqXVWG.Enabled = true;
                    }
                }
                else if (connection.AllowSyncNullable == false)
                {
                    vPVeQTXor8.Image = Properties.Resources.CheckboxUnchecked;
                    vPVeQTXor8.Tag = "CbUnchecked";
                    l1RsJ0g7Vx.Enabled = false;
                    gHEsTuNs5F.Enabled = false;
                    CnBsIpy10A.Enabled = false;
                    wLmseqXVWG.Enabled = false;
                }
                else
                {
                    EnableTax();
                }
                JEPeN6VCLj.Visible = false;
                JEPeN6VCLj.SendToBack();
            }
        }

        public void LoadForms2()
        {
            dwDs83QEf3.Checked = AppHelper.Application.AutoRun;
            YfGs5lDxTo.Checked = AppHelper.Application.InitSync;
            VEdsdSX7CH.Checked = AppHelper.Application.IgnoreInitSync;
            PYHsARlYdZ.SelectedIndex = PYHsARlYdZ.FindStringExact(GetPriorityDescription(AppHelper.Application.Priority));
            jmesGQ8Cb3.SelectedIndex = jmesGQ8Cb3.FindStringExact(GetPriorityDescription(AppHelper.Application.ElsePriority));
            EOisxATg93.SelectedIndex = AppHelper.Application.FromTime;
            VaqsYCewNW.SelectedIndex = AppHelper.Application.ToTime;
            jhXsM5XKfM.SelectedIndex = AppHelper.Application.FromTime;
            H1cefcNFTS.SelectedIndex = AppHelper.Application.ToTime > AppHelper.Application.FromTime ? AppHelper.Application.ToTime - AppHelper.Application.FromTime - 1 : AppHelper.Application.ToTime + 24 - AppHelper.Application.FromTime - 1;
            N4fsvHgOPe.SelectedIndex = AppHelper.Application.FromTimeInit;

            switch (AppHelper.Application.PriorityType)
            {
                case "1":
                    Nqssq056oc.Checked = false;
                    QPnsa3DPRD.Checked = false;
                    SYssLAWs35.Checked = true;
                    GureKTgTik.Checked = false;
                    OWEsoCdy4j.Visible = false;
                    b8psUMm6w3.Visible = true;
                    b8psUMm6w3.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
                    jhXsM5XKfM.Visible = false;
                    H1cefcNFTS.Visible = false;
                    ssRsSH4X39.Visible = false;
                    PYHsARlYdZ.Visible = false;
                    break;
                case "2":
                    SYssLAWs35.Checked = false;
                    QPnsa3DPRD.Checked = false;
                    Nqssq056oc.Checked = true;
                    GureKTgTik.Checked = false;
                    OWEsoCdy4j.Visible = false;
                    b8psUMm6w3.Visible = true;
                    b8psUMm6w3.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα και \"Below Normal\" για μία ώρα από τις:";
                    jhXsM5XKfM.Visible = true;
                    H1cefcNFTS.Visible = true;
                    ssRsSH4X39.Visible = false;
                    PYHsARlYdZ.Visible = false;
                    break;
                case "3":
                    SYssLAWs35.Checked = false;
                    Nqssq056oc.Checked = false;
                    QPnsa3DPRD.Checked = true;
                    GureKTgTik.Checked = false;
                    OWEsoCdy4j.Visible = true;
                    b8psUMm6w3.Visible = false;
                    jhXsM5XKfM.Visible = false;
                    H1cefcNFTS.Visible = false;
                    break;
                case "4":
                    SYssLAWs35.Checked = false;
                    Nqssq056oc.Checked = false;
                    QPnsa3DPRD.Checked = false;
                    GureKTgTik.Checked = true;
                    OWEsoCdy4j.Visible = false;
                    b8psUMm6w3.Visible = true;
                    b8psUMm6w3.Text = "Η προτεραιότητα τίθεται σε \"Idle\" μόνιμα.";
                    jhXsM5XKfM.Visible = false;
                    H1cefcNFTS.Visible = false;
                    ssRsSH4X39.Visible = false;
                    PYHsARlYdZ.Visible = false;
                    break;
                default:
                    Nqssq056oc.Checked = false;
                    QPnsa3DPRD.Checked = false;
                    SYssLAWs35.Checked = true;
                    GureKTgTik.Checked = false;
                    OWEsoCdy4j.Visible = false;
                    b8psUMm6w3.Visible = true;
                    b8psUMm6w3.Visible = true;
                    b8psUMm6w3.Text = "Η προτεραιότητα τίθεται σε \"Below Normal\" μόνιμα.";
                    jhXsM5XKfM.Visible = false;
                    H1cefcNFTS.Visible = false;
                    ssRsSH4X39.Visible = false;
                    PYHsARlYdZ.Visible = false;
                    break;
            }
        }

        private void DXfSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
        }
    }
}
