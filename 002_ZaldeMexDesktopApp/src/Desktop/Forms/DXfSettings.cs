/*
 * Drives the database-connection part of a DevExpress ribbon settings form: it fills the tax
 * connection fields from locally detected settings, tests each connection block against its
 * database, and switches the form between its settings layouts. LocateDbSettingsSol reads the
 * local setting, resolves the nullable TaxSettings flag and then calls SETTINGS__AFTER_LOCATE,
 * which turns that flag and the tax checkbox tag into control visibility and combo selections. The
 * Is...Valid methods share one pattern: skip when the block's checkbox tag is unchecked, swap a
 * loopback host for the machine name, build an ecDbSettingModel, attach it through
 * DbConnectionFactory with checkIfActive, and map the returned status to a coloured label message.
 * DXfSettings_Shown runs those checks between DoOnceManual and DoOnceManualAfter, choosing which
 * ones by AppHelper.Application.IsSol, and CmSwitch sets panels, subtitles and button colours for
 * modes 1 to 4.
 */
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
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.DesktopApp.Properties;
using Newtonsoft.Json;
using Calnenia.API.Digital;
using System.Net.Http;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSettings : RibbonForm
    {
        /// <summary>
        /// Fills the tax connection fields from the stored Log-product setting and resolves
        /// TaxSettings. With force false, SettingsChanged is cleared and the lookup runs only when
        /// the host box is blank. With force true the fields are overwritten whatever they hold,
        /// and SettingsChanged keeps its current value. The method always ends with
        /// SETTINGS__AFTER_LOCATE, so the visible state follows whatever TaxSettings ends up as.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LocateDbSettingsSol(bool force = false)
        {
            if (!force)
            {
                AppHelper.Application.SettingsChanged = false;
            }

            // Trim makes a host box holding only spaces count as blank, so "   " also triggers
            // detection.
            if (force || this.txtTaxHost.Text.Trim() == "")
            {
                try
                {
                    if (force || this.txtTaxHost.Text.Trim() == "")
                    {
                        // A null result means no local setting exists for the Log product and
                        // leads to the red message branch.
                        var dataset = AppHelper.Application.Importer.GetLocalSetting(ProductTypeEnum.Log);
                        if (dataset != null)
                        {
                            this.txtTaxHost.Text = dataset.ecHost;
                            this.txtTaxDb.Text = dataset.ecDatabase;
                            this.txtTaxUsername.Text = dataset.ecUsername;
                            this.txtTaxPassword.Text = dataset.ecPassword;

                            // The green text and the new headings tell the user the values were
                            // found automatically and still need saving to confirm them.
                            this.lblTaxMsg.Text = "Οι ρυθμίσεις εντοπίστηκαν αυτόματα.\r\nΠατήστε αποθήκευση για επιβεβαίωση.";
                            this.lblTaxMsg.ForeColor = Color.Green;

                            this.labelControlSimpleSettingsTitle.Text = "Έχουμε σχεδόν τελειώσει!";
                            this.labelControlSimpleSettingsSubtitle.Text = "Αποθηκεύστε τις αυτόματες ρυθμίσεις που εντοπίστηκαν στον υπολογιστή σας για να απολαμβάνετε όλες τις δυνατότητες που σας προσφέρει ο Calnenia Connector!";

                            // Setting the tag to CbChecked marks the tax block as active. The
                            // Is...Valid checks and SETTINGS__AFTER_LOCATE read that tag back.
                            this.pbTaxCheck.Image = Resources.CheckboxChecked;
                            this.pbTaxCheck.Tag = "CbChecked";

                            this.txtTaxHost.Enabled = true;
                            this.txtTaxDb.Enabled = true;
                            this.txtTaxUsername.Enabled = true;
                            this.txtTaxPassword.Enabled = true;

                            // Reset to null so the second lookup below sets it to true. Together
                            // the two steps give true when a setting is found and false when it is
                            // not.
                            TaxSettings = null;
                        }
                        else
                        {
                            // On a miss only the message changes; the text boxes keep whatever
                            // they held.
                            this.lblTaxMsg.Text = "Δεν εντοπίστηκαν ρυθμίσεις!";
                            this.lblTaxMsg.ForeColor = Color.Red;

                            // Set false directly. Because it now has a value, the fallback below
                            // leaves it untouched.
                            TaxSettings = false;
                        }


                        // The product selector is set to Log in both branches, so IsLogExtendValid
                        // later builds its model with that product code.
                        this.comboBoxSolSelectApp.SelectedValue = ProductTypeEnum.Log;
                        this.lblHeaderTaxSystem.Text = "Calnenia Λογιστική";
                    }
                }
                catch
                {
                    // Any exception from the lookup or the control updates lands here.
                    // CheckAdmin(false) is called, and the method goes on to the fallback lookup.
                    AppHelper.Application.CheckAdmin(false);
                }

            }

            // This second lookup runs on every call, including when the block above was skipped,
            // and it only fills TaxSettings when nothing has set it yet. Example: with a prefilled
            // host, TaxSettings null and a stored setting, the result is true. A false left by an
            // earlier call is kept even if a setting now exists.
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


        /// <summary>
        /// Tests the tax connection fields against the product chosen in comboBoxSolSelectApp and
        /// writes the outcome to lblTaxMsg. It returns true when the tag is CbUnchecked or
        /// CbUncheckedOpen, because there is nothing to test, and also when the status is not one
        /// of the three failure values. It returns false for WrongConnection, WrongProduct or
        /// WrongVersion. The Tag must be non-null, since ToString is called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLogExtendValid()
        {
            if (pbTaxCheck.Tag.ToString() != "CbUnchecked" && pbTaxCheck.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                // This is a trimmed, case-insensitive match on four loopback spellings. For
                // example, " LocalHost " matches, and the text box is rewritten to
                // AppHelper.LocalHostName(), so it keeps the machine name after the check.
                if (txtTaxHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtTaxHost.Text.Trim();
                    txtTaxHost.Text = AppHelper.LocalHostName();
                    // messageInfo is appended to whichever status text is shown, so the note about
                    // the swapped host appears on failure and on success.
                    messageInfo += "\r\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtTaxHost.Text + "\".";
                }


                // SelectedValue is unboxed to ProductTypeEnum. A null selection or a value of
                // another type throws here, before any connection is attempted.
                var db = new ecDbSettingModel()
                {
                    ecHost = txtTaxHost.Text,
                    ecDatabase = txtTaxDb.Text,
                    ecUsername = txtTaxUsername.Text,
                    ecPassword = txtTaxPassword.Text,
                    ecProductCode = (ProductTypeEnum)comboBoxSolSelectApp.SelectedValue
                };

                var l = db.ecProductCode;
                // The factory is chosen by product code, and the status read from conn.Active
                // decides which message the switch below shows.
                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, checkIfActive: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblTaxMsg.Text = "Λάθος στοιχεία σύνδεσης!"+ messageInfo;
                        this.lblTaxMsg.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblTaxMsg.Text = "Η βάση ανήκει σε άλλο προϊόν!" + messageInfo;
                        this.lblTaxMsg.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblTaxMsg.Text = "Η βάση απαιτεί αναβάθμιση!" + messageInfo;
                        this.lblTaxMsg.ForeColor = Color.Red;
                        break;


                    // default covers every status other than the three listed, so any unnamed
                    // value is reported as a successful connection and returns true.
                    default:
                        this.lblTaxMsg.Text = "Η σύνδεση ήταν επιτυχής!" + messageInfo;
                        this.lblTaxMsg.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }

        /// <summary>
        /// Runs the same check as IsLogExtendValid on the same tax fields and label. The product
        /// code is fixed to Tax rather than read from comboBoxSolSelectApp, so it works without a
        /// combo selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsTaxExtendValid()
        {
            if (pbTaxCheck.Tag.ToString() != "CbUnchecked" && pbTaxCheck.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtTaxHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtTaxHost.Text.Trim();
                    txtTaxHost.Text = AppHelper.LocalHostName();
                    messageInfo += "\r\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtTaxHost.Text + "\".";
                }


                var db = new ecDbSettingModel()
                {
                    ecHost = txtTaxHost.Text,
                    ecDatabase = txtTaxDb.Text,
                    ecUsername = txtTaxUsername.Text,
                    ecPassword = txtTaxPassword.Text,
                    ecProductCode = ProductTypeEnum.Tax
                };

                var l = db.ecProductCode;
                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, checkIfActive: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblTaxMsg.Text = "Λάθος στοιχεία σύνδεσης!" + messageInfo;
                        this.lblTaxMsg.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblTaxMsg.Text = "Η βάση ανήκει σε άλλο προϊόν!" + messageInfo;
                        this.lblTaxMsg.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblTaxMsg.Text = "Η βάση απαιτεί αναβάθμιση!" + messageInfo;
                        this.lblTaxMsg.ForeColor = Color.Red;
                        break;


                    // As in the other checks, any status not listed above counts as success.
                    default:
                        this.lblTaxMsg.Text = "Η σύνδεση ήταν επιτυχής!" + messageInfo;
                        this.lblTaxMsg.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }

        /// <summary>
        /// Checks the Log connection block. It is gated on pbLogCheck, reads the txtLog fields,
        /// uses the fixed Log product code and reports to lblLogMsg. The host note here uses a bare
        /// \n line break, where the tax checks use \r\n.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsExtendValid()
        {
            if (pbLogCheck.Tag.ToString() != "CbUnchecked" && pbLogCheck.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtLogHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtLogHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtLogHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtLogHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtLogHost.Text.Trim();
                    txtLogHost.Text = AppHelper.LocalHostName();
                    messageInfo += "\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtLogHost.Text + "\".";
                }

                var db = new ecDbSettingModel()
                {
                    ecHost = txtLogHost.Text,
                    ecDatabase = txtLogDb.Text,
                    ecUsername = txtLogUsername.Text,
                    ecPassword = txtLogPassword.Text,
                    ecProductCode = ProductTypeEnum.Log
                };

                var l = db.ecProductCode;
                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, checkIfActive: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblLogMsg.Text = "Λάθος στοιχεία σύνδεσης!"+ messageInfo;
                        this.lblLogMsg.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblLogMsg.Text = "Η βάση ανήκει σε άλλο προϊόν!"+ messageInfo;
                        this.lblLogMsg.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblLogMsg.Text = "Η βάση απαιτεί αναβάθμιση!"+ messageInfo;
                        this.lblLogMsg.ForeColor = Color.Red;
                        break;


                    default:
                        this.lblLogMsg.Text = "Η σύνδεση ήταν επιτυχής!"+ messageInfo;
                        this.lblLogMsg.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }

        /// <summary>
        /// This overload takes the product code from the caller. It reads the txtTax fields, is
        /// gated on pbLogCheck's tag and writes its result to lblLogMsg, so the Log checkbox state
        /// decides whether the tax values are tested.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsExtendValid(ProductTypeEnum p)
        {
            if (pbLogCheck.Tag.ToString() != "CbUnchecked" && pbLogCheck.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtTaxHost.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtTaxHost.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtTaxHost.Text.Trim();
                    txtTaxHost.Text = AppHelper.LocalHostName();
                    messageInfo += "\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtTaxHost.Text + "\".";
                }

                var db = new ecDbSettingModel()
                {
                    ecHost = txtTaxHost.Text,
                    ecDatabase = txtTaxDb.Text,
                    ecUsername = txtTaxUsername.Text,
                    ecPassword = txtTaxPassword.Text,
                    ecProductCode = p
                };

                var l = db.ecProductCode;
                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, checkIfActive: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblLogMsg.Text = "Λάθος στοιχεία σύνδεσης!"+ messageInfo;
                        this.lblLogMsg.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblLogMsg.Text = "Η βάση ανήκει σε άλλο προϊόν!"+ messageInfo;
                        this.lblLogMsg.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblLogMsg.Text = "Η βάση απαιτεί αναβάθμιση!"+ messageInfo;
                        this.lblLogMsg.ForeColor = Color.Red;
                        break;


                    default:
                        this.lblLogMsg.Text = "Η σύνδεση ήταν επιτυχής!"+ messageInfo;
                        this.lblLogMsg.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }

        /// <summary>
        /// Maps the located state onto the form. TaxSettings true shows pictureEditTaxEntry and
        /// hides simpleButtonTaxEntry, false does the reverse, and null only hides the button while
        /// leaving the picture as it was. The sync combo picks index 0 when the tax tag is
        /// CbChecked and index 1 otherwise, including for a null tag; a non-string tag fails the
        /// string cast. The notification text reads Yes only when TaxSettings is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SETTINGS__AFTER_LOCATE()
        {
            if (this.TaxSettings.HasValue)
            {
                this.pictureEditTaxEntry.Visible = this.TaxSettings.Value;
                this.simpleButtonTaxEntry.Visible = !this.TaxSettings.Value;
            }
            else
            {
                this.simpleButtonTaxEntry.Visible = false;
            }

            this.comboBoxTaxSync.Enabled = true;
            if((string)this.pbTaxCheck.Tag == "CbChecked")
                this.comboBoxTaxSync.SelectedIndex = 0;
            else
                this.comboBoxTaxSync.SelectedIndex = 1;

            this.labelControlTaxNotifications.Text = (this.TaxSettings.HasValue && this.TaxSettings.Value) ? "Ναι" : "Όχι";

            // These sync and notification controls are hidden on every call, whatever TaxSettings
            // holds.
            this.cbSyncDisplay.Visible = false;
            this.lblSyncDisplayTitle.Visible = false;
            this.lblSyncDisplay.Visible = false;

            this.lblConEasyTitle.Visible = false;

            this.labelControlTaxNotifications.Visible = false;
        }

        /// <summary>
        /// Runs when the form is first shown. DoOnceManual is invoked through SafeInvoke before the
        /// connection checks and DoOnceManualAfter after them. The checks update labels and may
        /// rewrite host boxes, so those results are in place before the second step runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DXfSettings_Shown(object sender, EventArgs e)
        {
            this.SafeInvoke(d => d.DoOnceManual());

            // When IsSol is false, the tax, Log and pbHrmCheck blocks are each tested; when it is
            // true, only IsLogExtendValid runs. The return values are discarded, so the outcome
            // shows only through the labels.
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


        /// <summary>
        /// Checks the block built from the txtHrm...1 fields, with the product code taken from
        /// comboBoxHrmSelectApp and results written to lblHrmMsg1. Unlike the other checks, it also
        /// maps WrongEdition to a red message, so four statuses return false here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsCalneniaExtendValid()
        {
            if (pbHrmCheck.Tag.ToString() != "CbUnchecked" && pbHrmCheck.Tag.ToString() != "CbUncheckedOpen")
            {
                var localhostTo = string.Empty;
                var messageInfo = string.Empty;

                if (txtHrmHost1.Text.Trim().Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    txtHrmHost1.Text.Trim().Equals("(local)", StringComparison.OrdinalIgnoreCase) ||
                    txtHrmHost1.Text.Trim().Equals("local", StringComparison.OrdinalIgnoreCase) ||
                    txtHrmHost1.Text.Trim().Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
                {
                    localhostTo = txtHrmHost1.Text.Trim();
                    txtHrmHost1.Text = AppHelper.LocalHostName();
                    messageInfo += "\nTo \"" + localhostTo + "\" έχει αντικατασταθεί από το \"" + txtHrmHost1.Text + "\".";
                }

                var db = new ecDbSettingModel()
                {
                    ecHost = txtHrmHost1.Text,
                    ecDatabase = txtHrmDb1.Text,
                    ecUsername = txtHrmUsername1.Text,
                    ecPassword = txtHrmPassword1.Text,
                    ecProductCode = (ProductTypeEnum)comboBoxHrmSelectApp.SelectedValue
                };

                var l = db.ecProductCode;

                var conn = DbConnectionFactory.GetDbConnection(l).Attach(db, checkIfActive: true);

                var msg = conn.Active;


                switch (msg)
                {
                    case DbConnection.ConnectionStatusEnum.WrongConnection:
                        this.lblHrmMsg1.Text = "Λάθος στοιχεία σύνδεσης!" + messageInfo;
                        this.lblHrmMsg1.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongProduct:
                        this.lblHrmMsg1.Text = "Η βάση ανήκει σε άλλο προϊόν!" + messageInfo;
                        this.lblHrmMsg1.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongVersion:
                        this.lblHrmMsg1.Text = "Η βάση απαιτεί αναβάθμιση!" + messageInfo;
                        this.lblHrmMsg1.ForeColor = Color.Red;
                        break;


                    case DbConnection.ConnectionStatusEnum.WrongEdition:
                        this.lblHrmMsg1.Text = "Η έκδοση του προϊόντος δεν υποστηρίζεται!" + messageInfo;
                        this.lblHrmMsg1.ForeColor = Color.Red;
                        break;


                    default:
                        this.lblHrmMsg1.Text = "Η σύνδεση ήταν επιτυχής!" + messageInfo;
                        this.lblHrmMsg1.ForeColor = Color.Green;
                        return true;
                }

                return false;

            }

            return true;
        }



        /// <summary>
        /// Switches the settings layout by mode number. Modes 1, 3 and 4 hide pnlSettingsFlows and
        /// pnlManualSettings and send the three settings panels back; mode 2 shows them and brings
        /// the panels forward. Modes 1 to 3 each show one subtitle label, mode 4 shows none, and
        /// any other value changes nothing.
        /// </summary>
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

                // Calling SendToBack in this order leaves pnlHost furthest back of the three
                // panels.
                pnlSettingsAuto.SendToBack();
                pnlSettingsManual.SendToBack();
                pnlHost.SendToBack();

                // A dark background (77,79,82) with white text marks the highlighted button, and
                // light grey (215,216,219) with grey text marks the other. Modes 1 and 2 both
                // highlight btSettingsAuto.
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

                // Calling BringToFront in this order puts pnlHost on top of the three panels,
                // since each call moves its panel above the ones before it.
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

                // Mode 3 swaps the colours so that btSettingsManual becomes the highlighted
                // button.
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

                // Mode 4 leaves both buttons in the light, unhighlighted style.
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
