using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Tile;
using ZaldeMex.Classes;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Forms.Addons;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.DesktopApp.Properties;
using ZaldeMex.Logic.DataSets;
using Newtonsoft.Json;
using Calnenia.API.Digital;
using System.Net.Http;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : RibbonForm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LocateDbSettingsSol(bool force = false)
        {
            if (!force)
            {
                AppHelper.Application.SettingsChanged = false;
            }

            if (force || this.txtLogCalneniaHost.Text.Trim() == "")
            {
                try
                {
                    if (force || this.txtLogCalneniaHost.Text.Trim() == "")
                    {
                        var dataset = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
                        if (dataset != null)
                        {
                            this.txtLogCalneniaHost.Text = dataset.ecHost;
                            this.txtLogCalneniaDatabase.Text = dataset.ecDatabase;
                            this.txtLogCalneniaUsername.Text = dataset.ecUsername;
                            this.txtLogCalneniaPassword.Text = dataset.ecPassword;

                            this.lblDbConnection.Text = "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\nΠατήστε αποθήκευση για επιβεβαίωση.";
                            this.lblDbConnection.ForeColor = Color.Green;

                            this.lblTitleExtend.Text = "Έχουμε σχεδόν τελειώσει!";
                            this.lblInfoExtend.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                            this.cbManualSettings.Image = Resources.CheckboxChecked;
                            this.cbManualSettings.Tag = "CbChecked";

                            this.txtLogCalneniaHost.Enabled = true;
                            this.txtLogCalneniaDatabase.Enabled = true;
                            this.txtLogCalneniaUsername.Enabled = true;
                            this.txtLogCalneniaPassword.Enabled = true;

                            TaxSettings = null;
                        }
                        else
                        {
                            this.lblDbConnection.Text = "Δεν εντοπίστηκαν ρυθμίσεις!";
                            this.lblDbConnection.ForeColor = Color.Red;

                            TaxSettings = false;
                        }


                        this.cbProductsLog.SelectedValue = ProductTypeEnum.Log;
                        this.lblCbProduct.Text = "Calnenia Λογιστική";
                    }
                }
                catch
                {
                    AppHelper.Application.CheckAdmin(false);
                }

            }

            var l = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
            if (l != null)
            {
                if (!TaxSettings.HasValue)
                {
                    TaxSettings = true;
                }

            }
            else
            {
                if (!TaxSettings.HasValue)
                {
                    TaxSettings = false;
                }

            }

            SETTINGS__AFTER_LOCATE();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLogExtendValid()
        {
            if (cbManualSettings.Tag.ToString() != "CbUnchecked" && cbManualSettings.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtLogCalneniaHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtLogCalneniaHost.Text.Trim();
                    txtLogCalneniaHost.Text = AppHelper.LocalHostName();
                    messageInfo += "\r\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtLogCalneniaHost.Text + "\".";
                }


                var db = new ecDbSettingModel()
                {
                    ecHost = txtLogCalneniaHost.Text,
                    ecDatabase = txtLogCalneniaDatabase.Text,
                    ecUsername = txtLogCalneniaUsername.Text,
                    ecPassword = txtLogCalneniaPassword.Text,
                    ecProductCode = (ProductTypeEnum)cbProductsLog.SelectedValue
                };

                var l = db.ecProductCode;
                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, active: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblDbConnection.Text = "Λάθος στοιχεία σύνδεσης!"+ messageInfo;
                        this.lblDbConnection.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblDbConnection.Text = "Η βάση ανήκει σε άλλο προϊόν!" + messageInfo;
                        this.lblDbConnection.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblDbConnection.Text = "Η βάση απαιτεί αναβάθμιση!" + messageInfo;
                        this.lblDbConnection.ForeColor = Color.Red;
                        break;


                    default:
                        this.lblDbConnection.Text = "Η σύνδεση ήταν επιτυχής!" + messageInfo;
                        this.lblDbConnection.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsTaxExtendValid()
        {
            if (cbManualSettings.Tag.ToString() != "CbUnchecked" && cbManualSettings.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtLogCalneniaHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtLogCalneniaHost.Text.Trim();
                    txtLogCalneniaHost.Text = AppHelper.LocalHostName();
                    messageInfo += "\r\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtLogCalneniaHost.Text + "\".";
                }


                var db = new ecDbSettingModel()
                {
                    ecHost = txtLogCalneniaHost.Text,
                    ecDatabase = txtLogCalneniaDatabase.Text,
                    ecUsername = txtLogCalneniaUsername.Text,
                    ecPassword = txtLogCalneniaPassword.Text,
                    ecProductCode = ProductTypeEnum.Tax
                };

                var l = db.ecProductCode;
                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, active: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblDbConnection.Text = "Λάθος στοιχεία σύνδεσης!" + messageInfo;
                        this.lblDbConnection.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblDbConnection.Text = "Η βάση ανήκει σε άλλο προϊόν!" + messageInfo;
                        this.lblDbConnection.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblDbConnection.Text = "Η βάση απαιτεί αναβάθμιση!" + messageInfo;
                        this.lblDbConnection.ForeColor = Color.Red;
                        break;


                    default:
                        this.lblDbConnection.Text = "Η σύνδεση ήταν επιτυχής!" + messageInfo;
                        this.lblDbConnection.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsExtendValid()
        {
            if (cbExtend.Tag.ToString() != "CbUnchecked" && cbExtend.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtExtendHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtExtendHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtExtendHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtExtendHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtExtendHost.Text.Trim();
                    txtExtendHost.Text = AppHelper.LocalHostName();
                    messageInfo += "\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtExtendHost.Text + "\".";
                }

                var db = new ecDbSettingModel()
                {
                    ecHost = txtExtendHost.Text,
                    ecDatabase = txtExtendDatabase.Text,
                    ecUsername = txtExtendUsername.Text,
                    ecPassword = txtExtendPassword.Text,
                    ecProductCode = ProductTypeEnum.Log
                };

                var l = db.ecProductCode;
                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, active: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblExtend.Text = "Λάθος στοιχεία σύνδεσης!"+ messageInfo;
                        this.lblExtend.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblExtend.Text = "Η βάση ανήκει σε άλλο προϊόν!"+ messageInfo;
                        this.lblExtend.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblExtend.Text = "Η βάση απαιτεί αναβάθμιση!"+ messageInfo;
                        this.lblExtend.ForeColor = Color.Red;
                        break;


                    default:
                        this.lblExtend.Text = "Η σύνδεση ήταν επιτυχής!"+ messageInfo;
                        this.lblExtend.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsExtendValid(ProductTypeEnum p)
        {
            if (cbExtend.Tag.ToString() != "CbUnchecked" && cbExtend.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtLogCalneniaHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtLogCalneniaHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtLogCalneniaHost.Text.Trim();
                    txtLogCalneniaHost.Text = AppHelper.LocalHostName();
                    messageInfo += "\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtLogCalneniaHost.Text + "\".";
                }

                var db = new ecDbSettingModel()
                {
                    ecHost = txtLogCalneniaHost.Text,
                    ecDatabase = txtLogCalneniaDatabase.Text,
                    ecUsername = txtLogCalneniaUsername.Text,
                    ecPassword = txtLogCalneniaPassword.Text,
                    ecProductCode = p
                };

                var l = db.ecProductCode;
                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, active: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblExtend.Text = "Λάθος στοιχεία σύνδεσης!"+ messageInfo;
                        this.lblExtend.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblExtend.Text = "Η βάση ανήκει σε άλλο προϊόν!"+ messageInfo;
                        this.lblExtend.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblExtend.Text = "Η βάση απαιτεί αναβάθμιση!"+ messageInfo;
                        this.lblExtend.ForeColor = Color.Red;
                        break;


                    default:
                        this.lblExtend.Text = "Η σύνδεση ήταν επιτυχής!"+ messageInfo;
                        this.lblExtend.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SETTINGS__AFTER_LOCATE()
        {
            if (this.TaxSettings.HasValue)
            {
                this.TaxSettingsTrue.Visible = this.TaxSettings.Value;
                this.TaxSettingsFalse.Visible = !this.TaxSettings.Value;
            }
            else
            {
                this.TaxSettingsFalse.Visible = false;
            }

            this.SettingsFlows.Enabled = true;
            if((string)this.cbManualSettings.Tag == "CbChecked")
                this.SettingsFlows.SelectedIndex = 0;
            else
                this.SettingsFlows.SelectedIndex = 1;

            this.lblTaxSettings.Text = (this.TaxSettings.HasValue && this.TaxSettings.Value) ? "Ναι" : "Όχι";

            this.cbSyncDisplay.Visible = false;
            this.lblSyncDisplayTitle.Visible = false;
            this.lblSyncDisplay.Visible = false;

            this.lblConEasyTitle.Visible = false;

            this.lblTaxSettings.Visible = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DXfSettings_Shown(object sender, EventArgs e)
        {
            this.SafeInvoke(d => d.DoOnceManual());

            if (!AppHelper.Application.IsSol)
            {
                this.IsTaxExtendValid();
                this.IsExtendValid();
                this.IsCalneniaExtendValid();
            }
            else
            {
                this.IsLogExtendValid();
            }

            this.SafeInvoke(d => d.DoOnceManualAfter());
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsCalneniaExtendValid()
        {
            if (cbCalneniaExtend.Tag.ToString() != "CbUnchecked" && cbCalneniaExtend.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtCalneniaExtendHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtCalneniaExtendHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtCalneniaExtendHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtCalneniaExtendHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtCalneniaExtendHost.Text.Trim();
                    txtCalneniaExtendHost.Text = AppHelper.LocalHostName();
                    messageInfo += "\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtCalneniaExtendHost.Text + "\".";
                }

                var db = new ecDbSettingModel()
                {
                    ecHost = txtCalneniaExtendHost.Text,
                    ecDatabase = txtCalneniaExtendDatabase.Text,
                    ecUsername = txtCalneniaExtendUsername.Text,
                    ecPassword = txtCalneniaExtendPassword.Text,
                    ecProductCode = (ProductTypeEnum)cbProductsCalnenia.SelectedValue
                };

                var l = db.ecProductCode;

                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, active: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblCalneniaExtend.Text = "Λάθος στοιχεία σύνδεσης!" + messageInfo;
                        this.lblCalneniaExtend.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblCalneniaExtend.Text = "Η βάση ανήκει σε άλλο προϊόν!" + messageInfo;
                        this.lblCalneniaExtend.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblCalneniaExtend.Text = "Η βάση απαιτεί αναβάθμιση!" + messageInfo;
                        this.lblCalneniaExtend.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongEdition:
                        this.lblCalneniaExtend.Text = "Η έκδοση του προϊόντος δεν υποστηρίζεται!" + messageInfo;
                        this.lblCalneniaExtend.ForeColor = Color.Red;
                        break;


                    default:
                        this.lblCalneniaExtend.Text = "Η σύνδεση ήταν επιτυχής!" + messageInfo;
                        this.lblCalneniaExtend.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CmSwitch(int s)
        {


            if (s == 1)
            {
                this.lblSubTitleInfo.Visible = true;
                this.lblSubTitleInfo_2.Visible = false;
                this.lblSubTitleInfo_3.Visible = false;

                this.pnlSettingsFlows.Visible = false;
                this.pnlManualSettings.Visible = false;

                pnlSettingsAuto.SendToBack();
                pnlSettingsManual.SendToBack();
                pnlHost.SendToBack();

                btSettingsAuto.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                btSettingsAuto.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                btSettingsAuto.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);

                btSettingsManual.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
                btSettingsManual.Appearance.BackColor = Color.FromArgb(215, 216, 219);
                btSettingsManual.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            }
            else if (s == 2)
            {
                this.lblSubTitleInfo.Visible = false;
                this.lblSubTitleInfo_2.Visible = true;
                this.lblSubTitleInfo_3.Visible = false;

                this.pnlSettingsFlows.Visible = true;
                this.pnlManualSettings.Visible = true;

                pnlSettingsAuto.BringToFront();
                pnlSettingsManual.BringToFront();
                pnlHost.BringToFront();

                btSettingsAuto.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                btSettingsAuto.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                btSettingsAuto.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);

                btSettingsManual.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
                btSettingsManual.Appearance.BackColor = Color.FromArgb(215, 216, 219);
                btSettingsManual.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            }
            else if (s == 3)
            {
                this.lblSubTitleInfo.Visible = false;
                this.lblSubTitleInfo_2.Visible = false;
                this.lblSubTitleInfo_3.Visible = true;

                this.pnlSettingsFlows.Visible = false;
                this.pnlManualSettings.Visible = false;

                pnlSettingsAuto.SendToBack();
                pnlSettingsManual.SendToBack();
                pnlHost.SendToBack();

                btSettingsAuto.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
                btSettingsAuto.Appearance.BackColor = Color.FromArgb(215, 216, 219);
                btSettingsAuto.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);

                btSettingsManual.Appearance.ForeColor = Color.FromArgb(255, 255, 255);
                btSettingsManual.Appearance.BackColor = Color.FromArgb(77, 79, 82);
                btSettingsManual.Appearance.BackColor2 = Color.FromArgb(77, 79, 82);
            }
            else if (s == 4)
            {
                this.lblSubTitleInfo.Visible = false;
                this.lblSubTitleInfo_2.Visible = false;
                this.lblSubTitleInfo_3.Visible = false;

                this.pnlSettingsFlows.Visible = false;
                this.pnlManualSettings.Visible = false;

                pnlSettingsAuto.SendToBack();
                pnlSettingsManual.SendToBack();
                pnlHost.SendToBack();

                btSettingsAuto.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
                btSettingsAuto.Appearance.BackColor = Color.FromArgb(215, 216, 219);
                btSettingsAuto.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);

                btSettingsManual.Appearance.ForeColor = Color.FromArgb(164, 165, 167);
                btSettingsManual.Appearance.BackColor = Color.FromArgb(215, 216, 219);
                btSettingsManual.Appearance.BackColor2 = Color.FromArgb(215, 216, 219);
            }

        }
    }
}
