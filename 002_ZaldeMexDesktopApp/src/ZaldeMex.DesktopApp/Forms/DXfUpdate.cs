/*
 * Drives the update dialog on top of the shared updater held by AppHelper.Application. The
 * constructor hides the main panel unless a download is already running, replaces the updater's
 * event handlers with this form's five, and starts a recurring job that asks the updater to check.
 * Each updater event reshapes the panel, mostly through ApplyProductInfoUI, which picks the
 * header, labels and visible buttons from the status in the updater's product info. Buttons ask
 * the updater to check, start or stop a download, the checkbox writes the application's
 * auto-update flag, and a finished download goes straight to install.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfUpdate : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Returns the DevExpress AfterInitialization show mode in place of the base value.
        /// </summary>
        protected override DevExpress.XtraEditors.FormShowMode ShowMode
        {
            get
            {
                return DevExpress.XtraEditors.FormShowMode.AfterInitialization;
            }
        }

        #region ctor
        public DXfUpdate()
        {
            InitializeComponent();

            // With no download running the panel stays hidden until a check result arrives; during
            // a download it is filled at once from the product info the updater already holds.
            if (!(AppHelper.Application.Updater.IsDownloadingUpdate))
            {
                pnlHasUpdate.Visible = false;
            }
            else
            {
                ApplyProductInfoUI(AppHelper.Application.Updater.ProductInfo);
            }

            // Existing handlers are cleared before this form's handlers are attached, so handlers
            // attached earlier are removed before these five are added.
            AppHelper.Application.Updater.ClearAllEvents();
            AppHelper.Application.Updater.OnSuccessCheck += Updater_OnSuccessCheck;
            AppHelper.Application.Updater.OnStartDownload += Updater_OnStartDownload;
            AppHelper.Application.Updater.OnCancelDownload += Updater_OnCancelDownload;
            AppHelper.Application.Updater.OnSuccessDownload += Updater_OnSuccessDownload;
            AppHelper.Application.Updater.OnProgress += Updater_OnProgress;

            // Registers a job named "update" at Consts.UPDATE_Interval whose elapsed handler is
            // auto_CheckUpdate; the form itself is passed along.
            AppHelper.Application.StartJob("update", Consts.UPDATE_Interval, new ElapsedEventHandler(this.auto_CheckUpdate), this, true);
        }
        #endregion

        #region Events
        /// <summary>
        /// Only starts a check; the form learns the outcome through the events attached in the
        /// constructor.
        /// </summary>
        private void auto_CheckUpdate(object o, ElapsedEventArgs e)
        {
            AppHelper.Application.Updater.Check();
        }
        #endregion

        #region Updater events implementation
        private void Updater_OnProgress(
            Updater u,
            Updater.UpdaterEventArgs e)
        {
            // These defaults stay zero when u is null, so the label then reads 0 kb of 0 kb with
            // 00:00:00 remaining.
            int bytesRead = 0;
            int fileLength = 0;
            TimeSpan time_remaining = new TimeSpan();

            if (u != null)
            {
                bytesRead = e.ProgressInfo.BytesRead;
                fileLength = u.ProductInfo.Length;
                time_remaining = e.ProgressInfo.TimeRemaining;
            }

            // Both sizes use integer division by 1024, so 1536000 bytes read of 3145728 shows as
            // 1500 kb of 3072 kb; the remaining time prints hours, minutes and seconds as two
            // digits each and drops whole days.
            string msg = $"{((int)(bytesRead / 1024)).ToString()} kb από {((int)(fileLength / 1024)).ToString()} kb, Time remaining: {string.Format("{0:00}:{1:00}:{2:00}", time_remaining.Hours, time_remaining.Minutes, time_remaining.Seconds)}";

            lblProgressDescription.SafeInvoke(d => d.Text = msg);
        }

        /// <summary>
        /// A finished download is installed at once with no prompt; a sender that is not an Updater
        /// is ignored.
        /// </summary>
        private void Updater_OnSuccessDownload(
            object sender,
            EventArgs e)
        {
            if (sender is Updater)
            {
                ((Updater)sender).Install();
            }
        }

        private void Updater_OnCancelDownload(
            object sender,
            EventArgs e)
        {
            // The panel is hidden while its controls are reset and shown again afterwards, so it
            // ends visible even when the status matched no case.
            pnlHasUpdate.Visible = false;

            if (sender is Updater)
            {
                ApplyProductInfoUI(((Updater)sender).ProductInfo);
            }

            pnlHasUpdate.Visible = true;
        }

        /// <summary>
        /// Switches to the downloading layout: footer shows the in-progress message, spinner and an
        /// emptied progress label appear, the version or size label and the upgrade and check
        /// buttons hide, leaving only cancel.
        /// </summary>
        private void Updater_OnStartDownload(
            object sender,
            EventArgs e)
        {
            Logging.Ping("StartDownloadUpdate", "");
            this.pnlHasUpdate.SafeInvoke(x => x.Visible = true);
            this.lblFooter.SafeInvoke(x => x.Text = Consts.MESSAGE_UpdateInProgress);
            this.lblFooter.SafeInvoke(x => x.Visible = true);
            this.lblGeneralDescription.SafeInvoke(x => x.Visible = false);
            this.lblProgressDescription.SafeInvoke(x => x.Text = "");
            this.lblProgressDescription.SafeInvoke(x => x.Visible = true);
            this.imgSpinner.SafeInvoke(x => x.Visible = true);
            this.btnUpgrade.SafeInvoke(x => x.Visible = false);
            this.btnCheck.SafeInvoke(x => x.Visible = false);
            this.btnCancel.SafeInvoke(x => x.Visible = true);
        }

        private void Updater_OnSuccessCheck(
            object sender,
            EventArgs e)
        {
            // Same hide, fill and show sequence as the cancel handler, with the visibility changes
            // made through SafeInvoke.
            this.SafeInvoke(x => x.pnlHasUpdate.Visible = false);

            if (sender is Updater)
            {
                ApplyProductInfoUI(((Updater)sender).ProductInfo);
            }

            this.SafeInvoke(x => x.pnlHasUpdate.Visible = true);

            // Setting Checked to a different value raises ChkAutoUpdate_CheckedChanged, which
            // writes the same value back to AutoUpdate.
            this.chkAutoUpdate.Checked = AppHelper.Application.AutoUpdate;
        }
        #endregion

        #region UI implementation
        /// <summary>
        /// Status selects one of three layouts; any other status, or null info, leaves every
        /// control as it was except the spinner, which is hidden.
        /// </summary>
        private void ApplyProductInfoUI(Updater.Response productInfo)
        {
            this.imgSpinner.Visible = false;

            if (productInfo != null)
            {
                switch (productInfo.Status)
                {
                    // Up to date: shows the running version and the time of this check, and offers
                    // only the check button.
                    case 0:
                        this.lblHeader.Text = "Το ZALDEMEX είναι ενημερωμένο.";
                        this.imgHeader.Image = Properties.Resources.NoUpdateHeaderIcon;
                        this.lblProgressDescription.Visible = false;
                        this.imgSpinner.Visible = false;
                        this.lblGeneralDescription.Text = $"Έκδοση {AppHelper.Application.Version}";
                        this.lblGeneralDescription.Visible = true;
                        this.lblFooter.Text = $"Τελευταίος έλεγχος: {DateTime.Now.ToString("dd/MM/yyyy, HH:mm")}";
                        this.lblFooter.Visible = true;
                        this.chkAutoUpdate.Text = "Να γίνεται αυτόματη εγκατάσταση ενημερώσεων";
                        this.chkAutoUpdate.Visible = true;
                        this.btnUpgrade.Visible = false;
                        this.btnCheck.Visible = true;
                        this.btnCancel.Visible = false;
                        break;

                    // Newer version available: most visibility follows IsDownloadingUpdate, so
                    // during a download the progress label, spinner, footer and cancel show,
                    // otherwise the upgrade button and checkbox.
                    case 1:
                        this.lblHeader.Text = $"Νέα έκδοση {productInfo.Version} διαθέσιμη.";
                        this.imgHeader.Image = Properties.Resources.AvailableUpdateHeaderIcon;
                        this.lblProgressDescription.Visible = AppHelper.Application.Updater.IsDownloadingUpdate;
                        this.imgSpinner.Visible = AppHelper.Application.Updater.IsDownloadingUpdate;
                        // Length in bytes over 1048576 with two decimals, so 5242880 bytes shows
                        // as 5.00mb.
                        this.lblGeneralDescription.Text = $"Μέγεθος: {string.Format("{0:0.00}mb", (Convert.ToDouble(productInfo.Length) / 1048576.0))}";
                        this.lblGeneralDescription.Visible = true;
                        this.lblFooter.Text = "";
                        this.lblFooter.Visible = AppHelper.Application.Updater.IsDownloadingUpdate;
                        this.chkAutoUpdate.Text = "Να γίνεται αυτόματη εγκατάσταση ενημερώσεων";
                        this.chkAutoUpdate.Visible = !AppHelper.Application.Updater.IsDownloadingUpdate;
                        this.btnCancel.Visible = AppHelper.Application.Updater.IsDownloadingUpdate;
                        this.btnCheck.Visible = false;
                        this.btnUpgrade.Visible = !AppHelper.Application.Updater.IsDownloadingUpdate;
                        break;

                    // Same layout as status 0 but with the warning icon and a header about the
                    // server being unreachable.
                    case 10:
                        this.lblHeader.Text = "Η επικοινωνία με τον server δεν είναι εφικτή.";
                        this.imgHeader.Image = Properties.Resources.WarningUpdateHeaderIcon;
                        this.lblProgressDescription.Visible = false;
                        this.imgSpinner.Visible = false;
                        this.lblGeneralDescription.Text = $"Έκδοση {AppHelper.Application.Version}";
                        this.lblGeneralDescription.Visible = true;
                        this.lblFooter.Text = $"Τελευταίος έλεγχος: {DateTime.Now.ToString("dd/MM/yyyy, HH:mm")}";
                        this.lblFooter.Visible = true;
                        this.chkAutoUpdate.Text = "Να γίνεται αυτόματη εγκατάσταση ενημερώσεων";
                        this.chkAutoUpdate.Visible = true;
                        this.btnUpgrade.Visible = false;
                        this.btnCheck.Visible = true;
                        this.btnCancel.Visible = false;
                        break;
                }
            }
        }
        #endregion

        #region Button events
        /// <summary>
        /// If StartDownload throws, the exception is swallowed and CheckAdmin(false) runs instead.
        /// </summary>
        private void Button_Update_Click(object sender, EventArgs e)
        {
            try
            {
                Logging.Ping("ButtonStartDownloadUpdate", "");
                AppHelper.Application.Updater.StartDownload();
            }
            catch
            {
                AppHelper.Application.CheckAdmin(false);
            }
        }

        private void Button_Cancel_Click(object sender, EventArgs e)
        {
            Logging.Ping("ButtonStopDownloadUpdate", "");
            AppHelper.Application.Updater.StopDownload();
        }

        private void Button_Check_Click(object sender, EventArgs e)
        {
            AppHelper.Application.Updater.Check();
        }
        #endregion  

        /// <summary>
        /// Mirrors the checkbox into AutoUpdate, including changes made from code such as the sync
        /// in Updater_OnSuccessCheck.
        /// </summary>
        private void ChkAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAutoUpdate.Checked)
            {
                AppHelper.Application.AutoUpdate = true;
            }
            else
            {
                AppHelper.Application.AutoUpdate = false;
            }
        }

        private void Coordinator_Load(object sender, EventArgs e)
        {

        }
    }
}
