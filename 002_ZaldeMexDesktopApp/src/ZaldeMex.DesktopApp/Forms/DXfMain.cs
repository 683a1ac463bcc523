using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Classes;
using DevExpress.XtraEditors.Controls;
using System.IO;
using DevExpress.XtraBars.Navigation;
using DevExpress.Utils;

namespace ZaldeMex.DesktopApp.Forms
{
    /// <summary>
    /// Lives for the whole run of the program: a normal close only hides it (see
    /// DXfMain_FormClosing), and each child form is cached in a field and reused between visits
    /// until ResetChildForms drops it.
    /// </summary>
    public class DXfMain : DevExpress.XtraEditors.XtraForm
    {
        #region ENUMS

        /// <summary>
        /// Identifies the menu items registered with _menuComponent; GetActiveItemName returns one
        /// of these values, and the unsaved-changes guards compare against Settings and
        /// DigitalAccounting.
        /// </summary>
        public enum MenuType
        {
            Sync,
            Settings,
            Updater,
            Exit,
            Notifications,
            Upload,
            DigitalAccounting
        }

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Signature of OnClickMenuItem; it matches EventHandler, so handlers receive this form and
        /// the field e.
        /// </summary>
        public delegate void OnClickMenuItemHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised after a view switch by ShowSettings, ShowSync and ShowUpload, and by PrepareForm
        /// and PrepareDigitalAccountingForm when a user is logged in; the handler attached in the
        /// constructor keeps it non-null when raised.
        /// </summary>
        public event OnClickMenuItemHandler OnClickMenuItem;

        #endregion

        #region FIELDS

        /// <summary>
        /// Passed as the event argument every time this form raises OnClickMenuItem.
        /// </summary>
        public EventArgs e;

        /// <summary>
        /// Backing fields of the F* properties; null means the form has not been built yet or was
        /// dropped by ResetChildForms.
        /// </summary>
        private DXfLogin _frmLogin = null;
        private DXfSettings _frmSettings = null;
        /// <summary>
        /// Unlike the other caches this one is built with the main form, so FUpdater returns it
        /// without constructing on first use.
        /// </summary>
        private DXfUpdate _frmUpdate = new DXfUpdate();
        /// <summary>
        /// Kept alive across view switches: LoadFormInContainer does not close it (see
        /// IsExcludedFromClearing), and ResetChildForms can be told to leave it alone.
        /// </summary>
        private DXfDigitalAccounting _frmDigitalAccounting = null;
        private DXfUpload _frmUpload = null;
        private DXfIncompatible _frmIncompatible = null;
        private DXfSync _frmSync = null;
        private ECMenu _menuComponent = new ECMenu();

        /// <summary>
        /// Built in the constructor with this form and kept for the form's lifetime.
        /// </summary>
        private MagnetWinForms.MagnetWinForms Magnet;

        /// <summary>
        /// Cleared the first time OpenUpdates shows the notifications window.
        /// </summary>
        private bool OpenNotificationsFirstTime;
        /// <summary>
        /// Set in the constructor and checked by LoadForm before it brings the notifications window
        /// forward.
        /// </summary>
        private bool DisplayNotificationsForm;

        /// <summary>
        /// Cursor position inside the dragged control at mouse-down, in that control's coordinates;
        /// the drag handlers compare later positions against it.
        /// </summary>
        private Point MouseDownLocation;
        /// <summary>
        /// True between mouse-down and mouse-up on a header tile bar; only then does
        /// pnlMain_MouseMove move the window.
        /// </summary>
        private bool DragMovingForm = false;

        #endregion

        #region RESET FORMS

        /// <summary>
        /// Clear all references to cached forms
        /// </summary>
        public void ResetChildForms(bool resetDigitalAccountingForm = true)
        {
            // Each cached form is disposed and its field set to null, so the next read of the
            // matching F* property builds a new instance.
            if (_frmLogin != null)
            {
                _frmLogin.Dispose();
            }
            _frmLogin = null;

            if (_frmSettings != null)
            {
                _frmSettings.Dispose();
            }
            _frmSettings = null;

            if (_frmUpdate != null)
            {
                _frmUpdate.Dispose();
            }
            _frmUpdate = null;

            // Passing false keeps the digital accounting form and whatever state it holds, while
            // every other cached form is still replaced.
            if (resetDigitalAccountingForm)
            {
                if (_frmDigitalAccounting != null)
                {
                    _frmDigitalAccounting.Dispose();
                }
                _frmDigitalAccounting = null;
            }

            if (_frmUpload != null)
            {
                _frmUpload.Dispose();
            }
            _frmUpload = null;

            if (_frmIncompatible != null)
            {
                _frmIncompatible.Dispose();
            }
            _frmIncompatible = null;

            if (_frmSync != null)
            {
                _frmSync.Dispose();
            }
            _frmSync = null;
        }

        #endregion

        #region FORM DECLARATIONS

        /// <summary>
        /// Returns cached login form, or creates a new one if null
        /// </summary>
        public DXfLogin FLogin
        {
            get
            {
                // Built on first read and rebuilt only after ResetChildForms has nulled the field.
                if (_frmLogin == null)
                {
                    _frmLogin = new DXfLogin();
                }
                return _frmLogin;
            }
        }

        /// <summary>
        /// Returns cached settings form, or creates a new one if null
        /// </summary>
        public DXfSettings FSettings
        {
            get
            {
                // Also rebuilt when the cached instance is already disposed, so a disposed
                // settings form is replaced instead of being handed to LoadFormInContainer.
                if (_frmSettings == null || _frmSettings.IsDisposed)
                {
                    _frmSettings = new DXfSettings();
                }
                return _frmSettings;
            }
        }

        /// <summary>
        /// Returns cached updater form, or creates a new one if null
        /// </summary>
        public DXfUpdate FUpdater
        {
            get
            {
                // Rebuilt when null or disposed; the field starts with an instance made at
                // construction.
                if (_frmUpdate == null || _frmUpdate.IsDisposed)
                {
                    _frmUpdate = new DXfUpdate();
                }
                return _frmUpdate;
            }
        }

        /// <summary>
        /// Returns cached digital accounting form, or creates a new one if null
        /// </summary>
        public DXfDigitalAccounting FDigitalAccounting
        {
            get
            {
                // Built on first read and rebuilt only after ResetChildForms(true) has nulled the
                // field.
                if (_frmDigitalAccounting == null)
                {
                    _frmDigitalAccounting = new DXfDigitalAccounting();
                }
                return _frmDigitalAccounting;
            }
        }

        /// <summary>
        /// Returns cached incompatible form, or creates a new one if null
        /// </summary>
        public DXfIncompatible FIncompatible
        {
            get
            {
                // Built on first read; PrepareIncompatible embeds this instance.
                if (_frmIncompatible == null)
                {
                    _frmIncompatible = new DXfIncompatible();
                }
                return _frmIncompatible;
            }
        }

        /// <summary>
        /// Returns cached sync form, or creates a new one if null
        /// </summary>
        public DXfSync FSync
        {
            get
            {
                // Rebuilt when null or disposed, so ShowSync always gets a live instance.
                if (_frmSync == null || _frmSync.IsDisposed)
                {
                    _frmSync = new DXfSync();
                }
                return _frmSync;
            }
        }

        /// <summary>
        /// Returns cached upload form, or creates a new one if null
        /// </summary>
        public DXfUpload FUpload
        {
            get
            {
                // Rebuilt when null or disposed; ShowUpload embeds it in the IsSol mode.
                if (_frmUpload == null || _frmUpload.IsDisposed)
                {
                    _frmUpload = new DXfUpload();
                }
                return _frmUpload;
            }
        }

        #endregion

        #region CTORS

        /// <summary>
        /// Returns FormShowMode.AfterInitialization for every instance of this form.
        /// </summary>
        protected override FormShowMode ShowMode
        {
            get
            {
                return FormShowMode.AfterInitialization;
            }
        }

        /// <summary>
        /// Order matters here: InitializeComponent must run before the logo, menu and label
        /// assignments below, because it creates those controls.
        /// </summary>
        public DXfMain()
        {
            // Hide the form
            Opacity = 0;
            // No border effect while the window is still invisible.
            this.FormBorderEffect = FormBorderEffect.None;

            InitializeComponent();

            // Created only after InitializeComponent, once the form's controls exist.
            Magnet = new MagnetWinForms.MagnetWinForms(this);
            OpenNotificationsFirstTime = true;
            DisplayNotificationsForm = true;

            this.Text = "ZaldeMex Connector";

            // The IsSol mode swaps every logo picture to the SolCloud image; both branches use the
            // same close-button image.
            if (AppHelper.Application.IsSol)
            {
                logoutMainBtn.Image = Properties.Resources.CloseNormal;
                Logo.Image = Properties.Resources.SolCloudLogo;
                pictureBoxLoadingLogo.Image = Properties.Resources.SolCloudLogo;
                LogoIncompatible.Image = Properties.Resources.SolCloudLogo;
                LogoDisconnected.Image = Properties.Resources.SolCloudLogo;
            }
            else
            {
                logoutMainBtn.Image = Properties.Resources.CloseNormal;
                Logo.Image = Properties.Resources.ConnectorLogo1;
                pictureBoxLoadingLogo.Image = Properties.Resources.ConnectorLogo1;
                LogoIncompatible.Image = Properties.Resources.ConnectorLogo1;
                LogoDisconnected.Image = Properties.Resources.ConnectorLogo1;
            }

            /* SET UP MENU ITEMS */
            _menuComponent.AddItem(ref lblOptSync, ref imgOptSync, Properties.Resources.OptionSyncNormal,
                Properties.Resources.OptionSyncHover,
                Properties.Resources.OptionSyncActive,
                MenuType.Sync);
            // Items are added to _menuComponent in header order; each couples a label and a
            // picture with three images and a MenuType value.
            _menuComponent.AddItem(ref lblOptSettings, ref imgOptSettings, Properties.Resources.OptionSettingsNormal,
                Properties.Resources.OptionSettingsHover,
                Properties.Resources.OptionSettingsActive,
                MenuType.Settings);
            // In the IsSol mode no DigitalAccounting item is registered, so that MenuType can
            // never become active there.
            if (!AppHelper.Application.IsSol)
            {
                _menuComponent.AddItem(ref lblOptDigitalAccounting, ref imgOptDigitalAccounting, Properties.Resources.OptionDigitalNormal,
                    Properties.Resources.OptionDigitalHover,
                    Properties.Resources.OptionDigitalActive,
                    MenuType.DigitalAccounting);
            }
            _menuComponent.AddItem(ref lblOptUpdater, ref imgOptUpdater, Properties.Resources.OptionNoUpdateNormal,
                Properties.Resources.OptionNoUpdateHover,
                Properties.Resources.OptionNoUpdateActive,
                MenuType.Updater);
            // In the IsSol mode the notifications slot is relabelled, moved to (18, 7) and
            // registered as the Upload item, so ShowUpload later marks lblOptNotifications active.
            if (AppHelper.Application.IsSol)
            {
                lblOptNotifications.Text = "Ανέβασμα Δεδομένων";
                lblOptNotifications.Location = new Point(18, 7);
                imgOptNotifications.Image = Properties.Resources.OptionUploadNormal;
                imgOptNotifications.InitialImage = Properties.Resources.OptionUploadNormal;
                _menuComponent.AddItem(ref lblOptNotifications, ref imgOptNotifications, Properties.Resources.OptionUploadNormal,
                    Properties.Resources.OptionUploadHover,
                    Properties.Resources.OptionUploadActive,
                    MenuType.Upload);
            }
            else
            {
                _menuComponent.AddItem(ref lblOptNotifications, ref imgOptNotifications, Properties.Resources.OptionNotificationsNormal,
                    Properties.Resources.OptionNotificationsHover,
                    Properties.Resources.OptionNotificationsActive,
                    MenuType.Notifications);
            }

            /* SET UP EVENTS */

            // Sync Manager Events
            AppHelper.Application.SyncManager.OnStartInit += SyncManager_OnStartInit;
            // None of these subscriptions is removed anywhere in this class, so the handlers run
            // for as long as the managers raise the events.
            AppHelper.Application.SyncManager.OnCompleteInit += SyncManager_OnCompleteInit;
            AppHelper.Application.SyncManager.OnSuccessInit += SyncManager_OnSuccessInit;
            AppHelper.Application.SyncManager.OnBeforeSync += SyncManager_OnBeforeSync;
            AppHelper.Application.SyncManager.OnCompleteSync += SyncManager_OnCompleteSync;
            AppHelper.Application.SyncManager.OnSuccessSync += SyncManager_OnSuccessSync;
            AppHelper.Application.SyncManager.OnNoDbConnection += SyncManager_OnNoDbConnection;
            AppHelper.Application.SyncManager.OnSyncWarning += SyncManager_OnSyncWarning;

            // Menu Events
            OnClickMenuItem += DXfMain_OnClickMenuItem;

            // Updater Events
            AppHelper.Application.Updater.OnStartCheck += Updater_OnStartCheck;
            // The three updater handlers drive the footer and the updater menu icon;
            // Updater_OnHasUpdate may also start the download.
            AppHelper.Application.Updater.OnCompleteCheck += Updater_OnCompleteCheck;
            AppHelper.Application.Updater.OnHasUpdate += Updater_OnHasUpdate;

            /* SET CONTROL INITIAL VALUES */
            lblCurrVersion.Visible = false;
            // With the minimise picture hidden, the header button that hides the window to the
            // tray is logoutMainBtn (see MinimizeMainForm).
            minMainBtn.Visible = false;

            // the window belongs to the thread that builds the form (the UI thread at start) also while the program stays in the
            // tray: calls from other threads (SafeInvoke, Util.ExecuteOnMainThread) run on that thread, not on their own
            CreateHandle();
        }

        #endregion

        #region SYNC MANAGER EVENT HANDLERS

        private void SyncManager_OnSyncWarning(object sender, SyncManager.SyncManagerEventArgs e)
        {
            // Every footer handler starts by hiding all four status panels stacked in
            // FooterLayout.Panel1, so at most one panel is visible afterwards; SafeInvoke lets
            // these handlers run from any thread.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }

            pnlFooterWarning.SafeInvoke(x => x.Visible = true);
            // An incompatibility takes priority over the warning text: a fixed message is shown
            // and the Incompatible view is forced, even when the window is hidden.
            if (!AppHelper.Application.IsCompatible)
            {
                lblFooterWarning.SafeInvoke(x => x.Text = "Υπάρχει ασυμβατότητα με τουλάχιστον μία βάση δεδομένων.");

                LoadForm(AppHelper.UI_ChildForms.Incompatible, true);
            }
            else
            {
                // Only the first entry of the warnings list is displayed.
                lblFooterWarning.SafeInvoke(x => x.Text = e.ProgressInfo.Warnings[0]);
            }
        }

        private void SyncManager_OnNoDbConnection(object sender, EventArgs e)
        {
            // Shows the warning panel with a fixed no-database-connection message.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }

            pnlFooterWarning.SafeInvoke(x => x.Visible = true);
            lblFooterWarning.SafeInvoke(x => x.Text = "Δεν έχετε σύνδεση σε κάποια βάση δεδομένων...");
        }

        private void SyncManager_OnSuccessSync(object sender, EventArgs e)
        {
            // A successful sync only clears the footer.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }
        }

        private void SyncManager_OnCompleteSync(object sender, EventArgs e)
        {
            // A completed sync clears the footer, whatever its outcome.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }
        }

        private void SyncManager_OnBeforeSync(object sender, EventArgs e)
        {
            // Replaces any earlier footer status with the syncing panel and text while a sync
            // runs.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }

            pnlFooterSyncing.SafeInvoke(x => x.Visible = true);
            lblFooterSyncing.SafeInvoke(x => x.Text = "Πραγματοποιείται συγχρονισμός...");
        }

        private void SyncManager_OnCompleteInit(object sender, EventArgs e)
        {
            // Clears the footer once initialisation ends, whatever its outcome.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }
        }

        /// <summary>
        /// Leaves the Loading view for the view asked for while the session initialised
        /// </summary>
        private void SyncManager_OnSuccessInit(object sender, EventArgs e)
        {
            // Reads and resets the flag that LoadForm sets when a digital accounting request
            // arrives before initialisation, so the request is honoured once and the default
            // afterwards is Sync.
            var form = AppHelper.OpenDigitalAccountingFormOnShow ? AppHelper.UI_ChildForms.DigitalAccounting : AppHelper.UI_ChildForms.Sync;
            AppHelper.OpenDigitalAccountingFormOnShow = false;
            // ForceFocus is false, so if the window was hidden meanwhile LoadForm returns at once
            // and the window stays hidden.
            this.SafeInvoke(x => x.LoadForm(form, false));
        }

        private void SyncManager_OnStartInit(object sender, EventArgs e)
        {
            // Shows the syncing panel with the initialisation text while SyncManager initialises.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }

            pnlFooterSyncing.SafeInvoke(x => x.Visible = true);
            lblFooterSyncing.SafeInvoke(x => x.Text = "Γίνεται αρχικοποίηση των ρυθμίσεων...");
        }

        #endregion

        #region UPDATER EVENT HANDLERS

        private void Updater_OnStartCheck(object sender, EventArgs e)
        {
            // The updating panel stays until Updater_OnCompleteCheck or Updater_OnHasUpdate
            // replaces it.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }

            pnlFooterUpdating.SafeInvoke(x => x.Visible = true);
            lblFooterUpdating.SafeInvoke(x => x.Text = "Γίνεται έλεγχος για ενημερώσεις...");
        }

        private void Updater_OnCompleteCheck(object sender, EventArgs e)
        {
            // A finished check with no update leaves the footer empty.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }
        }

        private void Updater_OnHasUpdate(object sender, EventArgs e)
        {
            // Replaces the footer with the new-update warning.
            foreach (var c in FooterLayout.Panel1.Controls)
            {
                ((Control)c).SafeInvoke(x => x.Visible = false);
            }

            pnlFooterWarning.SafeInvoke(x => x.Visible = true);
            lblFooterWarning.SafeInvoke(x => x.Text = "Υπάρχει νέα ενημέρωση!");

            // Picks the active or normal has-update image for the updater icon, depending on
            // whether the updater item is the active one.
            if (_menuComponent.GetActiveItemName() == MenuType.Updater)
            {
                imgOptUpdater.Image = Properties.Resources.OptionHasUpdateActive;
            }
            else
            {
                imgOptUpdater.Image = Properties.Resources.OptionHasUpdateNormal;
            }

            // Storing the has-update images in the menu item makes later hover, leave and
            // activation show them instead of the no-update images.
            _menuComponent.GetItem(imgOptUpdater).ImageNormal = Properties.Resources.OptionHasUpdateNormal;
            _menuComponent.GetItem(imgOptUpdater).ImageHover = Properties.Resources.OptionHasUpdateHover;
            _menuComponent.GetItem(imgOptUpdater).ImageActive = Properties.Resources.OptionHasUpdateActive;

            // Downloads straight away when auto update is on or the app is disconnected; otherwise
            // the user is only prompted through the tray tooltip.
            if (AppHelper.Application.AutoUpdate || AppHelper.Application.IsDisconnected)
            {
                try
                {
                    AppHelper.Application.Updater.StartDownload();
                }
                catch
                {
                    // Any exception from StartDownload leads to CheckAdmin(true) instead of
                    // propagating out of the event handler.
                    AppHelper.Application.CheckAdmin(true);
                }
            }
            else
            {
                AppHelper.Application.SystemTray.ShowToolTip();
            }
        }

        #endregion

        #region MENU EVENT HANDLERS

        /// <summary>
        /// Attached in the constructor so that raising OnClickMenuItem always has a subscriber.
        /// </summary>
        private void DXfMain_OnClickMenuItem(object sender, EventArgs e)
        {

        }

        private void btnSetFormNotifications_Click(object sender, EventArgs e)
        {
            // Marks the updater item active in the menu without loading any view, then shows the
            // tray tooltip.
            _menuComponent.SetActiveItem(lblOptUpdater);
            AppHelper.Application.SystemTray.ShowToolTip();
        }

        #endregion

        #region SELECTABLE FORM HANDLER

        /// <summary>
        /// Loads view in form panel area
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ForceFocus"></param>
        /// <param name="openNotifications"></param>
        public void LoadForm(AppHelper.UI_ChildForms form, bool ForceFocus, bool openNotifications = true)
        {
            // Without ForceFocus a hidden window stays hidden: background callers such as
            // SyncManager_OnSuccessInit cannot pop it up, while menu clicks pass true.
            if (!this.Visible && ForceFocus == false)
            {
                return;
            }

            // Loading is shown first, so an early return or an exception below leaves the Loading
            // view on screen.
            this.SafeInvoke(x => x.ShowLoading());

            // Resets the content padding before each view, because the digital accounting branches
            // change it.
            pnlMain.Padding = new System.Windows.Forms.Padding(10); // restore to default

            // A logged-in user whose session has not initialised stays on Loading;
            // SyncManager_OnSuccessInit later reloads the view.
            if (AppHelper.Application.UserManager.IsLoggedIn() && !AppHelper.Application.SyncManager.HasInitialized)
            {
                // Set Flag
                if (form == AppHelper.UI_ChildForms.DigitalAccounting)
                {
                    // Only a digital accounting request is remembered; any other requested view
                    // becomes Sync when initialisation succeeds.
                    AppHelper.OpenDigitalAccountingFormOnShow = true;
                }

                // Exit Handler
                return;
            }

            /* MAKE SURE FORM IS MADE VISIBLE */
            try
            {
                // Exit is checked before the connection and login state, so it works even while
                // disconnected or logged out.
                if (form == AppHelper.UI_ChildForms.Exit)
                {
                    var r = DXMessageBox.Show(ZaldeMex.DesktopApp.Helpers.Consts.ExitConfirmationMessage, "Επιβεβαίωση απενεργοποίησης", MessageBoxButtons.YesNo);
                    if (r == DialogResult.Yes)
                    {
                        Logging.Ping("Exit", "");
                        AppHelper.Application.ClosingApplication = true;

                        // When work is still running the app is not terminated here; instead each
                        // completion event checks all three busy flags and whichever finishes last
                        // calls TerminateApplication.
                        if (AppHelper.Application.SyncManager.IsSyncing || AppHelper.Application.DigitalAccountingManager.IsSyncing || AppHelper.Application.DigitalAccountingManager.IsTransferringToLedger)
                        {                            
                            // The handlers are attached before the stop and cancel calls below, so
                            // a completion raised by those calls is not missed.
                            AppHelper.Application.DigitalAccountingManager.OnCompleteTransferToLedgerEvent += (s,e) => 
                            {
                                if (!AppHelper.Application.SyncManager.IsSyncing && !AppHelper.Application.DigitalAccountingManager.IsSyncing && !AppHelper.Application.DigitalAccountingManager.IsTransferringToLedger)
                                {
                                    AppHelper.TerminateApplication();
                                }
                            };
                            AppHelper.Application.DigitalAccountingManager.OnCompleteDASyncEvent += (s, e) =>
                            {
                                if (!AppHelper.Application.SyncManager.IsSyncing && !AppHelper.Application.DigitalAccountingManager.IsSyncing && !AppHelper.Application.DigitalAccountingManager.IsTransferringToLedger)
                                {
                                    AppHelper.TerminateApplication();
                                }
                            };
                            // Stops the ledger transfer, its scheduler and the workers, then
                            // cancels the sync and stops the session; the completion handlers
                            // above wait for these to wind down.
                            AppHelper.Application.DigitalAccountingManager.StopTransferToLedger();
                            AppHelper.Application.DigitalAccountingManager.StopLedgerScheduler();
                            AppHelper.Application.DigitalAccountingManager.StopWorkers();                            
                            AppHelper.Application.SyncManager.OnCompleteSync += (s, e) =>
                            {
                                if ( !AppHelper.Application.SyncManager.IsSyncing && !AppHelper.Application.DigitalAccountingManager.IsSyncing && !AppHelper.Application.DigitalAccountingManager.IsTransferringToLedger)
                                {
                                    AppHelper.TerminateApplication();
                                }
                            };
                            AppHelper.Application.SyncManager.CancelSync();
                            AppHelper.Application.SyncManager.StopSession();
                            AppHelper.Application.SystemTray.HideIcon();
                            // The main form's FormClosing hides it instead of closing it unless
                            // Windows is shutting down; the process ends only through
                            // TerminateApplication.
                            AppHelper.Application.MainForm.Close();
                            AppHelper.Application.NotificationFormStandalone.Close();
                        }
                        else
                        {
                            // Nothing is running, so the app terminates at once.
                            AppHelper.TerminateApplication();
                        }
                    }
                    else
                    {
                        // Answering No returns to the Sync view with the same ForceFocus.
                        LoadForm(AppHelper.UI_ChildForms.Sync, ForceFocus);
                    }
                }
                else if (!AppHelper.Application.IsDisconnected)
                {
                    // Logged-out users can still open the digital accounting and updater views;
                    // any other request shows the login view only when ForceOpenMainForm is set,
                    // otherwise the window is hidden.
                    if (!AppHelper.AppContext.GetMembership.Member().IsLoggedIn)
                    {
                        // Digital Accounting Form - Ready when not logged in
                        if (form == AppHelper.UI_ChildForms.DigitalAccounting)
                        {
                            // Padding is 5 on top, bottom and left and 10 on the right, replacing
                            // the default 10 on all sides.
                            pnlMain.Padding = new System.Windows.Forms.Padding(5, 5, 10, 5);
                            this.SafeInvoke(x => x.PrepareDigitalAccountingForm());
                        }
                        else if (form == AppHelper.UI_ChildForms.Updater)
                        {
                            this.SafeInvoke(x => x.PrepareForm());
                        }
                        else if (!AppHelper.ForceOpenMainForm)
                        {
                            // The window is hidden rather than showing a login prompt when the app
                            // has not been told to force the main form open.
                            AppHelper.Application.MainForm.Hide();
                        }
                        else
                        {
                            this.SafeInvoke(x => x.PrepareLogin());
                        }
                    }
                    else if (AppHelper.AppContext.GetMembership.Member().Details.acForcePasswordChange != 1 && AppHelper.AppContext.GetMembership.Member().HasAcceptedTerms)
                    {
                        // Reached only when the password does not have to be changed
                        // (acForcePasswordChange is not 1) and the terms are accepted; otherwise
                        // the else below shows the login view.
                        pnlMain.Padding = new Padding(10);

                        switch (form)
                        {
                            case AppHelper.UI_ChildForms.Disconnected:
                                this.SafeInvoke(x => x.PrepareDisconnected());
                                break;

                            case AppHelper.UI_ChildForms.Incompatible:
                                this.SafeInvoke(x => x.PrepareIncompatible());
                                break;

                            case AppHelper.UI_ChildForms.Loading:
                                this.SafeInvoke(x => x.ShowLoading());
                                break;

                            case AppHelper.UI_ChildForms.Login:
                                this.SafeInvoke(x => x.PrepareLogin());
                                break;

                            case AppHelper.UI_ChildForms.Settings:
                                // Settings are shown only after SyncManager has initialised; until
                                // then the Loading view stays.
                                if (AppHelper.Application.SyncManager.HasInitialized)
                                {
                                    this.SafeInvoke(x => x.ShowSettings());
                                }
                                else
                                {
                                    this.SafeInvoke(x => x.ShowLoading());
                                }
                                break;

                            case AppHelper.UI_ChildForms.Sync:
                                this.SafeInvoke(x => x.ShowSync());
                                break;

                            case AppHelper.UI_ChildForms.Updater:
                                this.SafeInvoke(x => x.PrepareForm());
                                break;

                            case AppHelper.UI_ChildForms.DigitalAccounting:
                                // Padding is 10 on top and left, 5 on the right and 0 at the
                                // bottom.
                                pnlMain.Padding = new Padding(10, 10, 5, 0);
                                this.SafeInvoke(x => x.PrepareDigitalAccountingForm());
                                break;

                            case AppHelper.UI_ChildForms.Upload:
                                this.SafeInvoke(x => x.ShowUpload());
                                break;

                            default:
                                // Exit never reaches this switch; any other value without a case
                                // throws here, the catch below logs it, and the Loading view from
                                // the first step stays visible.
                                throw new Exception(form.ToString() + " is not defined");

                        }

                        // Uses a non-short-circuit & between the two flags; the notifications
                        // window is shown and activated again only when it is already visible and
                        // the app is not in the IsSol mode.
                        if (DisplayNotificationsForm & openNotifications && !AppHelper.Application.IsSol && AppHelper.Application.NotificationFormStandalone.Visible)
                        {
                            AppHelper.Application.NotificationFormStandalone.Show();
                            AppHelper.Application.NotificationFormStandalone.Activate();
                        }
                    }
                    else
                    {
                        // A required password change or unaccepted terms sends a logged-in user
                        // back to the login view.
                        this.SafeInvoke(x => x.PrepareLogin());
                    }

                }
                else
                {
                    // While disconnected every requested view except Exit becomes the disconnected
                    // view.
                    this.SafeInvoke(x => x.PrepareDisconnected());
                }

            }
            catch (Exception ex)
            {
                // COM exceptions whose message contains "class not registered" are swallowed
                // without logging; every other exception is logged, and none is rethrown.
                if (!(ex is System.Runtime.InteropServices.COMException) || !ex.Message.ToLower().Contains("class not registered"))
                {
                    Logging.Log(ex);
                }
            }

            // Pumps pending messages so the new view paints, then activates and restores the
            // window; this also runs after a handled exception.
            Application.DoEvents();

            /* BRING FORM TO FRONT */
            this.Activate();
            this.Focus();
            this.WindowState = FormWindowState.Normal;
        }

        #endregion

        #region LOADING VIEW

        /// <summary>
        /// Opens the main view so that the user can see current loading progress
        /// Call CloseLoadingText() afterwards to close loading text area
        /// </summary>
        public void ShowLoadingText(string text)
        {
            // Unlike ShowLoading it keeps the main view visible and lays pnlLoadingText over it,
            // which the designer places at (0, 161) below the 150 px header.
            Show();
            Activate();

            pnlMainView.Visible = true;
            pnlLoginView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlLoadingText.Visible = true;
            // Same colour as pnlMain, so the overlay blends with the content area.
            pnlLoadingText.BackColor = Color.FromArgb(235, 236, 239);
            lblPleaseWait.Text = text;

            // DoEvents lets the text paint before the caller goes on with work on this thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Closes loading text area
        /// </summary>
        public void CloseLoadingText()
        {
            /* SET PANEL VISIBILITY */
            pnlMainView.Visible = true;
            // Leaves the main view visible and only removes the overlay; it does not change which
            // child form is shown.
            pnlLoginView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlLoadingText.Visible = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Opens the main view with login disconnected screen to keep user away from interacting with the app
        /// </summary>
        private void PrepareDisconnected()
        {
            // A new DXfDisconnected is built on every call instead of a cached one.
            Show();
            Activate();

            /* HANDLE CHILD FORM */
            LoadFormInContainer<DXfDisconnected>(new DXfDisconnected(), pnlDisconnected);
            // The disconnected view is a separate full-window panel, so the header menu is not
            // shown with it.
            pnlLoadingView.Visible = false;

            /* SET PANEL VISIBILITY */
            pnlMainView.Visible = false;
            pnlLoginView.Visible = false;
            pnlDisconnectedView.Visible = true;
            pnlIncompatibleView.Visible = false;
            pnlLoadingText.Visible = false;

            Application.DoEvents();
        }

        /// <summary>
        /// Displays the Loading screen until the user has logged in
        /// </summary>
        public void ShowLoading()
        {
            // Shows the window without activating it, and hides the other views behind the loading
            // panel.
            Show();

            /* SET PANEL VISIBILITY */
            pnlMainView.Visible = false;
            pnlLoginView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlLoadingView.Visible = true;
            pnlLoadingText.Visible = false;
            Application.DoEvents();
        }

        #endregion

        #region INCOMPATIBLE VIEW

        private void PrepareIncompatible()
        {
            // The incompatible view has its own full-window panel and logo, so the menu is
            // unreachable while it is shown.
            Show();
            Activate();

            // Clears the username shown in the footer while this view is up.
            lblUsernane.Text = "";
            LoadFormInContainer<DXfIncompatible>(FIncompatible, pnlIncompatible);

            pnlLoadingView.Visible = false;
            pnlLoginView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlMainView.Visible = false;
            pnlIncompatibleView.Visible = true;
            pnlLoadingText.Visible = false;

            Application.DoEvents();
        }

        #endregion

        #region MAIN VIEW, LOGIN VIEW

        /// <summary>
        /// Opens the main view having the specified form displayed to the user
        /// </summary>
        private void PrepareForm()
        {
            // Always marks the updater item active and hosts FUpdater, whatever view was asked
            // for.
            _menuComponent.SetActiveItem(lblOptUpdater);

            Show();
            Activate();

            /* SET USERNAME */
            if (AppHelper.Application.UserManager.IsLoggedIn())
            {
                lblUsernane.Text = AppHelper.Application.UserManager.Username;
                // The menu event is raised only for a logged-in user; a logged-out user gets an
                // empty username and no event.
                OnClickMenuItem(this, e);
            }
            else
            {
                lblUsernane.Text = "";
            }

            /* HANDLE CHILD FORM */
            LoadFormInContainer<DXfUpdate>(FUpdater, pnlMain);

            /* SET PANEL VISIBILITY */
            pnlLoadingView.Visible = false;
            pnlLoginView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlMainView.Visible = true;
            pnlLoadingText.Visible = false;

            Application.DoEvents();
        }

        /// <summary>
        /// Opens the main view having the Digital Accounting form displayed to the user
        /// </summary>
        private void PrepareDigitalAccountingForm()
        {
            // In the IsSol mode this label was never registered with _menuComponent.
            _menuComponent.SetActiveItem(lblOptDigitalAccounting);

            Show();
            Activate();

            /* SET USERNAME */
            if (AppHelper.Application.UserManager.IsLoggedIn())
            {
                lblUsernane.Text = AppHelper.Application.UserManager.Username;
                // Raised only when logged in, as in PrepareForm.
                OnClickMenuItem(this, e);
            }
            else
            {
                lblUsernane.Text = "";
            }

            /* HANDLE CHILD FORM */
            LoadFormInContainer<DXfDigitalAccounting>(FDigitalAccounting, pnlMain);

            /* SET PANEL VISIBILITY */
            pnlLoadingView.Visible = false;
            pnlLoginView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlMainView.Visible = true;
            pnlLoadingText.Visible = false;

            Application.DoEvents();
        }

        /// <summary>
        /// Opens the main view with login form displayed to the user
        /// </summary>
        private void PrepareLogin()
        {
            // The login form goes into pnlLogin inside the login view, which has no menu or
            // footer.
            Show();
            Activate();

            /* SET USERNAME */
            lblUsernane.Text = "";

            /* HANDLE CHILD FORM */
            LoadFormInContainer<DXfLogin>(FLogin, pnlLogin);

            /* SET PANEL VISIBILITY */
            pnlLoadingView.Visible = false;
            pnlMainView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlLoginView.Visible = true;
            pnlLoadingText.Visible = false;

            Application.DoEvents();
        }

        #endregion

        #region SETTINGS, SYNC, UPLOAD, UPDATE VIEWS

        #region ShowSettings

        /// <summary>
        /// Shows the settings form. The function exists in order to be callable from an MI handler,
        /// after thread switch
        /// </summary>
        public void ShowSettings()
        {
            // Sets the active item before embedding, which DoSettings relies on when it reads the
            // previous item first.
            _menuComponent.SetActiveItem(lblOptSettings);

            Show();
            Activate();

            // Assumes a logged-in user; LoadForm reaches this only from its logged-in branch.
            lblUsernane.Text = AppHelper.Application.UserManager.Username;

            /* HANDLE CHILD FORM */
            LoadFormInContainer<DXfSettings>(FSettings, pnlMain);

            /* SET PANEL VISIBILITY */
            pnlLoadingView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlLoginView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlMainView.Visible = true;
            pnlLoadingText.Visible = false;

            // Fire OnClickMenuItem Event
            OnClickMenuItem(this, e);

            Application.DoEvents();
        }

        #endregion

        #region ShowSync

        /// <summary>
        /// Shows the sync form. The function exists in order to be callable from an MI handler,
        /// after thread switch
        /// </summary>
        public void ShowSync()
        {
            // Same sequence as ShowSettings but hosts FSync; this is the default view after
            // initialisation and after a declined exit.
            _menuComponent.SetActiveItem(lblOptSync);

            Show();
            Activate();

            lblUsernane.Text = AppHelper.Application.UserManager.Username;

            /* HANDLE CHILD FORM */
            LoadFormInContainer<DXfSync>(FSync, pnlMain);

            /* SET PANEL VISIBILITY */
            pnlLoadingView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlLoginView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlMainView.Visible = true;
            pnlLoadingText.Visible = false;

            // Fire OnClickMenuItem Event
            OnClickMenuItem(this, e);

            Application.DoEvents();
        }

        #endregion

        #region ShowUpload

        /// <summary>
        /// Shows the upload form. The function exists in order to be callable from an MI handler,
        /// after thread switch
        /// </summary>
        private void ShowUpload()
        {
            // Marks lblOptNotifications because in the IsSol mode that slot was registered as the
            // Upload item.
            _menuComponent.SetActiveItem(lblOptNotifications);

            Show();
            Activate();

            lblUsernane.Text = AppHelper.Application.UserManager.Username;

            /* HANDLE CHILD FORM */
            LoadFormInContainer<DXfUpload>(FUpload, pnlMain);

            /* SET PANEL VISIBILITY */
            pnlLoadingView.Visible = false;
            pnlDisconnectedView.Visible = false;
            pnlLoginView.Visible = false;
            pnlIncompatibleView.Visible = false;
            pnlMainView.Visible = true;
            pnlLoadingText.Visible = false;

            // Fire OnClickMenuItem Event
            OnClickMenuItem(this, e);

            Application.DoEvents();
        }

        #endregion

        #endregion

        #region NOTIFICATIONS HANDLER

        private void OpenUpdates(object sender, EventArgs e)
        {
            // The notifications picture has two roles: in the IsSol mode it opens the upload view,
            // otherwise it toggles the separate notifications window.
            if (AppHelper.Application.IsSol)
            {
                LoadForm(AppHelper.UI_ChildForms.Upload, true, true);
            }
            else if (!AppHelper.Application.NotificationFormStandalone.Visible)
            {
                // Only clears the first-time flag; the window is shown the same way every time.
                if (OpenNotificationsFirstTime)
                {
                    OpenNotificationsFirstTime = false;
                }

                AppHelper.Application.NotificationFormStandalone.Show();
                AppHelper.Application.NotificationFormStandalone.Activate();

            }
            else
            {
                // A visible notifications window is hidden through HidePanel(true) instead of
                // being closed.
                AppHelper.Application.NotificationFormStandalone.HidePanel(true);
            }
        }

        #endregion

        #region MainForm Events

        private void DXfMain_Load(object sender, EventArgs e)
        {
            // Starts with an empty content panel so the first LoadFormInContainer call finds
            // nothing left from the designer.
            pnlMain.Controls.Clear();
            Application.DoEvents();
        }

        /// <summary>
        /// Prevent main form from closing to keep application in tray
        /// </summary>
        private void DXfMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a Windows shutdown really closes the form: the cached child forms are disposed
            // and the application exits.
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                /* DISPOSE CACHED FORMS */
                if (_frmLogin != null)
                {
                    _frmLogin.Dispose();
                }

                if (_frmSettings != null)
                {
                    _frmSettings.Dispose();
                }

                if (_frmDigitalAccounting != null)
                {
                    _frmDigitalAccounting.Dispose();
                }

                if (_frmUpdate != null)
                {
                    _frmUpdate.Dispose();
                }

                if (_frmIncompatible != null)
                {
                    _frmIncompatible.Dispose();
                }

                if (_frmSync != null)
                {
                    _frmSync.Dispose();
                }

                // Exit is called after the caches are disposed.
                AppHelper.Application.Exit();
            }
            else
            {
                // Minimize to tray on close
                e.Cancel = true;
                // Any other close reason, including a Close call from code, cancels the close and
                // keeps the form alive in the tray.
                Hide();
            }
        }

        #endregion

        #region VIEW TOGGLER

        /// <summary>
        /// Adds form to main panel
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="form">Form object reference</param>
        /// <param name="container">Panel to add form in</param>
        private void LoadFormInContainer<T>(T form, Control container)
            where T : XtraForm, new()
        {
            /* CLEAR CONTAINER */
            if (container != null)
            {
                // Closes the XtraForm children of pnlMain whose Name does not contain
                // DigitalAccounting, then removes every control from the target container; the
                // digital accounting form is only detached and keeps its state.
                foreach (var c in pnlMain.Controls)
                {
                    if (c is XtraForm && !IsExcludedFromClearing((c as XtraForm).Name))
                    {
                        (c as XtraForm).Close();
                    }
                }
                container.Controls.Clear();
            }

            /* (RE)CREATE CHILD FORM */
            if (form.IsDisposed)
            {
                // A disposed form is replaced by a new T for this display.
                form = new T();
            }

            // A Form must stop being top-level before WinForms lets it be added as a child
            // control; the border is removed and it fills the container.
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            form.Size = new System.Drawing.Size(container.Size.Width, container.Size.Height);
            // Hidden while it is added so it does not appear at its old size before docking takes
            // effect.
            form.Hide();

            container.Controls.Add(form);

            // Shown, activated, focused and refreshed after being parented, then the whole window
            // repaints.
            form.Show();
            form.Activate();
            form.Focus();
            form.Refresh();

            this.Refresh();
        }

        /// <summary>
        /// Checks if child form (forms clearing check) should be excluded (e.g. digital accounting, which must only be hidden and not disposed)
        /// </summary>
        /// <param name="formName">Form name</param>
        /// <returns>Should exclude form</returns>
        private bool IsExcludedFromClearing(string formName)
        {
            // A plain substring test on the form's Name, for example "DXfDigitalAccounting"
            // matches.
            return formName.Contains("DigitalAccounting");
        }

        #endregion

        #region FORM DRAGGING EVENTS

        private void pnlMain_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores where in the tile bar the press happened; the header tile bars of every view
            // share these three handlers.
            MouseDownLocation = e.Location;
            DragMovingForm = true;
        }

        private void pnlMain_MouseUp(object sender, MouseEventArgs e)
        {
            DragMovingForm = false;
        }

        private void pnlMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (DragMovingForm)
            {
                // The offset of the cursor from the press point moves the window. Example: pressed
                // at (100, 20), cursor now at (110, 25): dx = -10, dy = -5, so the window moves 10
                // px right and 5 px down, which keeps the press point under the cursor.
                int dx = MouseDownLocation.X - e.Location.X;
                int dy = MouseDownLocation.Y - e.Location.Y;

                int posx = this.Location.X - dx;
                int posy = this.Location.Y - dy;

                // Moving the window also moves the tile bar, so the next MouseMove measures from
                // the new position and the movement does not add up twice.
                this.Location = new Point(posx, posy);
            }
        }

        #endregion

        #region CONTROL BOX BTNS (CLOSE, MIN) EVENTS

        private void cbxMainBtn_MouseHover(object sender, EventArgs e)
        {
            // Hover image and tooltip for the header close picture, which hides the window to the
            // tray through MinimizeMainForm.
            logoutMainBtn.Image = Properties.Resources.CloseHover;
            toolTipController.SetToolTip(logoutMainBtn, "Κλείσιμο");
        }

        private void cbxMainBtn_MouseLeave(object sender, EventArgs e)
        {
            // Restores the normal close image set in the constructor.
            logoutMainBtn.Image = Properties.Resources.CloseNormal;
        }

        private void minBtn_MouseHover(object sender, EventArgs e)
        {
            // Hover image for the minimise picture, which the constructor hides.
            minMainBtn.Image = Properties.Resources.MinimizeHover;
        }

        private void minBtn_MouseLeave(object sender, EventArgs e)
        {
            minMainBtn.Image = Properties.Resources.MinimizeNormal;
        }

        private void infoBtn_MouseHover(object sender, EventArgs e)
        {
            // The tooltip is set on hover through the shared toolTipController.
            infoMainBtn.Image = Properties.Resources.InfoButtonHover;
            toolTipController.SetToolTip(infoMainBtn, "Πληροφορίες");
        }

        private void infoBtn_MouseLeave(object sender, EventArgs e)
        {
            infoMainBtn.Image = Properties.Resources.InfoButton;
        }

        /// <summary>
        /// Call this function to minimize to tray
        /// </summary>
        private void MinimizeMainForm(object sender, EventArgs e)
        {
            // Wired to logoutMainBtn, the visible header close picture.
            HideToTray();
        }

        /// <summary>
        /// Call this function to minimize to tray
        /// </summary>
        private void MinimizeMainFormByPicturebox(object sender, EventArgs e)
        {
            // Wired to minMainBtn.
            HideToTray();
        }

        private void HideToTray()
        {
            // Asks before hiding when the active view has unsaved changes; the checks run in
            // order, so only the first matching condition prompts, and answering No keeps the
            // window open.
            if (_menuComponent.GetActiveItemName() == MenuType.Settings && AppHelper.Application.SettingsChanged)
            {
                var r = DXMessageBox.Show(Consts.MinimizeConfirmationMessage, "Επιβεβαίωση ελαχιστοποίησης", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    this.FormBorderEffect = FormBorderEffect.None;
                    Hide();
                }
            }
            else if (_menuComponent.GetActiveItemName() == MenuType.DigitalAccounting && AppHelper.Application.DASyncSettingsChanged)
            {
                // Runs the registered callback on Yes before hiding; a null callback is skipped.
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    if (AppHelper.Application.DASyncSettingsHasChangedCallback != null)
                    {
                        AppHelper.Application.DASyncSettingsHasChangedCallback.Invoke();
                    }

                    this.FormBorderEffect = FormBorderEffect.None;
                    Hide();
                }
            }
            else if (_menuComponent.GetActiveItemName() == MenuType.DigitalAccounting && AppHelper.Application.DALedgerSchedulerSettingsHasChanged)
            {
                // Checked only when the digital accounting sync settings are unchanged, since the
                // previous branch takes precedence.
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    if (AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback != null)
                    {
                        AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback.Invoke();
                    }

                    this.FormBorderEffect = FormBorderEffect.None;
                    Hide();
                }
            }
            else
            {
                // No pending changes: hide straight away.
                this.FormBorderEffect = FormBorderEffect.None;
                Hide();
            }
        }

        #endregion

        #region FOOTER MENU EVENTS

        private void label_MouseHover(object sender, EventArgs e)
        {
            (sender as Label).ForeColor = Color.White;
        }

        private void label_MouseLeave(object sender, EventArgs e)
        {
            (sender as Label).ForeColor = Color.Gainsboro;
        }

        private void lblUsernane_Click(object sender, EventArgs e)
        {
            // No action is performed when clicking username
        }

        #endregion

        #region MENU TOGGLERS

        /// <summary>
        /// Same guard chain as HideToTray, except that the settings prompt uses the form-change
        /// message; on Yes or with no changes the Sync view is forced.
        /// </summary>
        private void menu_Sync_Click(object sender, EventArgs e)
        {
            if (_menuComponent.GetActiveItemName() == MenuType.Settings && AppHelper.Application.SettingsChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    // Only loads the Sync view; SettingsChanged is not reset here.
                    LoadForm(AppHelper.UI_ChildForms.Sync, true);
                }
            }
            else if (_menuComponent.GetActiveItemName() == MenuType.DigitalAccounting && AppHelper.Application.DASyncSettingsChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    if (AppHelper.Application.DASyncSettingsHasChangedCallback != null)
                    {
                        AppHelper.Application.DASyncSettingsHasChangedCallback.Invoke();
                    }

                    // The callback runs before the view switch.
                    LoadForm(AppHelper.UI_ChildForms.Sync, true);
                }
            }
            else if (_menuComponent.GetActiveItemName() == MenuType.DigitalAccounting && AppHelper.Application.DALedgerSchedulerSettingsHasChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    if (AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback != null)
                    {
                        AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback.Invoke();
                    }

                    LoadForm(AppHelper.UI_ChildForms.Sync, true);
                }
            }
            else
            {
                LoadForm(AppHelper.UI_ChildForms.Sync, true);
            }
        }

        private void menu_Settings_Click(object sender, EventArgs e)
        {
            // No Settings check here because clicking Settings while on Settings leaves nothing to
            // lose.
            if (_menuComponent.GetActiveItemName() == MenuType.DigitalAccounting && AppHelper.Application.DASyncSettingsChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    if (AppHelper.Application.DASyncSettingsHasChangedCallback != null)
                    {
                        AppHelper.Application.DASyncSettingsHasChangedCallback.Invoke();
                    }
                    DoSettings();
                }
            }
            else if (_menuComponent.GetActiveItemName() == MenuType.DigitalAccounting && AppHelper.Application.DALedgerSchedulerSettingsHasChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    if (AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback != null)
                    {
                        AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback.Invoke();
                    }
                    DoSettings();
                }
            }
            else
            {
                DoSettings();
            }
        }

        /// <summary>
        /// Opens the settings view and reloads its data when switching to it
        /// </summary>
        private void DoSettings()
        {
            // The previous item must be read before LoadForm, because ShowSettings makes Settings
            // the active item.
            var previousItem = _menuComponent.GetActiveItemName();
            // Before initialisation the Loading view is shown and the settings data is not
            // reloaded.
            if (AppHelper.Application.SyncManager.HasInitialized)
            {
                LoadForm(AppHelper.UI_ChildForms.Settings, true);
            }
            else
            {
                LoadForm(AppHelper.UI_ChildForms.Loading, true);
                return;
            }

            // Data is reloaded only when arriving from another item, so clicking Settings again
            // keeps the user's unsaved edits.
            if (previousItem != MenuType.Settings)
            {
                // Clears the unsaved-changes flag before reloading, since the reload replaces
                // whatever was edited.
                AppHelper.Application.SettingsChanged = false;
                // The IsSol mode uses the Sol variants of the loader and the database settings
                // lookup.
                if (AppHelper.Application.IsSol)
                {
                    this.FSettings.LoadFormsSol();
                    this.FSettings.ClearMessages();
                    this.FSettings.LocateDbSettingsSol(false);
                }
                else
                {
                    this.FSettings.LoadForms();
                    this.FSettings.ClearMessages();
                    this.FSettings.LocateDbSettings(false);
                }
            }
        }

        private void menu_Updater_Click(object sender, EventArgs e)
        {
            // Same guard chain as menu_Sync_Click, ending in the Updater view.
            if (_menuComponent.GetActiveItemName() == MenuType.Settings && AppHelper.Application.SettingsChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    LoadForm(AppHelper.UI_ChildForms.Updater, true);
                }
            }
            else if (_menuComponent.GetActiveItemName() == MenuType.DigitalAccounting && AppHelper.Application.DASyncSettingsChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    if (AppHelper.Application.DASyncSettingsHasChangedCallback != null)
                    {
                        AppHelper.Application.DASyncSettingsHasChangedCallback.Invoke();
                    }

                    LoadForm(AppHelper.UI_ChildForms.Updater, true);
                }
            }
            else if (_menuComponent.GetActiveItemName() == MenuType.DigitalAccounting && AppHelper.Application.DALedgerSchedulerSettingsHasChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    if (AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback != null)
                    {
                        AppHelper.Application.DALedgerSchedulerSettingsHasChangedCallback.Invoke();
                    }

                    LoadForm(AppHelper.UI_ChildForms.Updater, true);
                }
            }
            else
            {
                LoadForm(AppHelper.UI_ChildForms.Updater, true);
            }
        }

        private void pbxDigitalAccounting_Click(object sender, EventArgs e)
        {
            // Only unsaved settings are checked; the digital accounting flags do not apply because
            // this click opens that view.
            if (_menuComponent.GetActiveItemName() == MenuType.Settings && AppHelper.Application.SettingsChanged)
            {
                var r = DXMessageBox.Show(Consts.FormChangeConfirmationMessage, "Επιβεβαίωση αλλαγής φόρμας", MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    LoadForm(AppHelper.UI_ChildForms.DigitalAccounting, true);
                }
            }
            else
            {
                LoadForm(AppHelper.UI_ChildForms.DigitalAccounting, true);
            }
        }

        #region BUTTON HOVER EFFECT HANDLERS

        /// <summary>
        /// Highlights the hovered menu item, unless it is the active one
        /// </summary>
        private void menuButton_MouseHover(object sender, EventArgs e)
        {
            // GetItem maps a label or picture to its registered menu item; controls that are not
            // registered give null and are ignored.
            ECMenuItem item = _menuComponent.GetItem(sender);
            if (item != null)
            {
                // The active item keeps its active look while hovered.
                if (!item.Active)
                {
                    // White caption and the hover image stored in the item, which
                    // Updater_OnHasUpdate may have replaced.
                    item.Caption.ForeColor = Color.FromArgb(255, 255, 255);
                    item.Image.Image = item.ImageHover;
                }
            }
        }

        /// <summary>
        /// Restores the normal look of the menu item, unless it is the active one
        /// </summary>
        private void menuButton_MouseLeave(object sender, EventArgs e)
        {
            ECMenuItem item = _menuComponent.GetItem(sender);
            if (item != null)
            {
                if (!item.Active)
                {
                    // Back to the designer's label colour and the item's normal image.
                    item.Caption.ForeColor = Color.FromArgb(189, 189, 190);
                    item.Image.Image = item.ImageNormal;
                }
            }
        }

        #endregion

        #endregion

        #region INFO CLICK EVENT

        private void lblOpenCloud_Click(object sender, EventArgs e)
        {
            // Builds an HTML about box that loads its images from the Resources folder under the
            // current directory and shows the executing assembly's version; the two branches
            // differ only in images and texts.
            if (AppHelper.Application.IsSol)
            {

                DXMessageBox.Show($@" <div style='text-align: center'>
                            <p><img src='{Directory.GetCurrentDirectory()}\Resources\sol-cloud-logo-about.png' /></p>
                            <p><strong>Έκδοση:</strong> {Assembly.GetExecutingAssembly().GetName().Version.ToString()}</p>
                            <p>Η χρήση του Contoso Online προϋποθέτει<br/>
                            την αποδοχή των <a href='https://cloud.lorlenex.example/el/TermsOfUse/TermsOfUseAnonymous' target='blank'>Όρων Χρήσης</a> του.</p>
                            <p>Copyright Contoso A.E.</p>
                            <p><img src='{Directory.GetCurrentDirectory()}\Resources\sol-logo.png' /></p>
                            </div>", 300);
            }
            else
            {
                DXMessageBox.Show($@" <div style='text-align: center'>
                            <p><img src='{Directory.GetCurrentDirectory()}\Resources\connector-logo-about.png' /></p>
                            <p><strong>Έκδοση:</strong> {Assembly.GetExecutingAssembly().GetName().Version.ToString()}</p>
                            <p>Η χρήση του ZaldeMex προϋποθέτει<br/>
                            την αποδοχή των <a href='https://cloud.lorlenex.example/el/TermsOfUse/TermsOfUseAnonymous' target='blank'>Όρων Χρήσης</a> του.</p>
                            <p>Copyright Calnenia Net A.E.</p>
                            <p><img src='{Directory.GetCurrentDirectory()}\Resources\lorlenex-logo.png' /></p>
                            </div>", 300);
            }
        }

        private void pbxCloudLogo_Click(object sender, EventArgs e)
        {
            // Process.Start with a web address opens it in the default browser.
            Process.Start("http://cloud.lorlenex.example");
        }

        #endregion

        #region COMPONENT INITIALIZATION

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container, which owns toolTipController, then the
            // base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Main Control Panel
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DXfMain));
            this.tileBar1 = new DevExpress.XtraBars.Navigation.TileBar();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblUsernane = new System.Windows.Forms.Label();
            this.minMainBtn = new System.Windows.Forms.PictureBox();
            this.BodyLayout = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.lblOptDigitalAccounting = new System.Windows.Forms.Label();
            this.imgOptDigitalAccounting = new System.Windows.Forms.PictureBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.lblOptNotifications = new System.Windows.Forms.Label();
            this.imgOptNotifications = new System.Windows.Forms.PictureBox();
            this.splitContainer8 = new System.Windows.Forms.SplitContainer();
            this.lblOptUpdater = new System.Windows.Forms.Label();
            this.imgOptUpdater = new System.Windows.Forms.PictureBox();
            this.splitContainer7 = new System.Windows.Forms.SplitContainer();
            this.lblOptSettings = new System.Windows.Forms.Label();
            this.imgOptSettings = new System.Windows.Forms.PictureBox();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.lblOptSync = new System.Windows.Forms.Label();
            this.imgOptSync = new System.Windows.Forms.PictureBox();
            this.Logo = new System.Windows.Forms.PictureBox();
            this.lblCurrVersion = new System.Windows.Forms.Label();
            this.MainLayout = new System.Windows.Forms.SplitContainer();
            this.FooterLayout = new System.Windows.Forms.SplitContainer();
            this.pnlFooterUpdating = new System.Windows.Forms.Panel();
            this.lblFooterUpdating = new System.Windows.Forms.Label();
            this.imgFooterUpdating = new System.Windows.Forms.PictureBox();
            this.pnlFooterSyncing = new System.Windows.Forms.Panel();
            this.lblFooterSyncing = new System.Windows.Forms.Label();
            this.imgFooterSyncing = new System.Windows.Forms.PictureBox();
            this.pnlFooterSuccess = new System.Windows.Forms.Panel();
            this.lblFooterSuccess = new System.Windows.Forms.Label();
            this.imgFooterSuccess = new System.Windows.Forms.PictureBox();
            this.pnlFooterWarning = new System.Windows.Forms.Panel();
            this.lblFooterWarning = new System.Windows.Forms.Label();
            this.imgFooterWarning = new System.Windows.Forms.PictureBox();
            this.UserFooterLayout = new System.Windows.Forms.SplitContainer();
            this.imgUsername = new System.Windows.Forms.PictureBox();
            this.pnlLoginView = new System.Windows.Forms.Panel();
            this.LoginLayout = new System.Windows.Forms.SplitContainer();
            this.LogoLogin = new System.Windows.Forms.PictureBox();
            this.tileBar2 = new DevExpress.XtraBars.Navigation.TileBar();
            this.pnlLogin = new System.Windows.Forms.Panel();
            this.pnlMainView = new System.Windows.Forms.Panel();
            this.pnlDisconnectedView = new System.Windows.Forms.Panel();
            this.DisconnectedLayout = new System.Windows.Forms.SplitContainer();
            this.LogoDisconnected = new System.Windows.Forms.PictureBox();
            this.tileBar4 = new DevExpress.XtraBars.Navigation.TileBar();
            this.pnlDisconnected = new System.Windows.Forms.Panel();
            this.pnlIncompatibleView = new System.Windows.Forms.Panel();
            this.IncompatibleLayout = new System.Windows.Forms.SplitContainer();
            this.LogoIncompatible = new System.Windows.Forms.PictureBox();
            this.tileBar3 = new DevExpress.XtraBars.Navigation.TileBar();
            this.pnlIncompatible = new System.Windows.Forms.Panel();
            this.pnlLoadingView = new System.Windows.Forms.Panel();
            this.LoadingLayout = new System.Windows.Forms.SplitContainer();
            this.pictureBoxLoadingLogo = new System.Windows.Forms.PictureBox();
            this.tileBar5 = new DevExpress.XtraBars.Navigation.TileBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.logoutMainBtn = new DevExpress.XtraEditors.PictureEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.infoMainBtn = new DevExpress.XtraEditors.PictureEdit();
            this.pnlLoadingText = new System.Windows.Forms.Panel();
            this.lblPleaseWait = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.minMainBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BodyLayout)).BeginInit();
            this.BodyLayout.Panel1.SuspendLayout();
            this.BodyLayout.Panel2.SuspendLayout();
            this.BodyLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgOptDigitalAccounting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgOptNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer8)).BeginInit();
            this.splitContainer8.Panel1.SuspendLayout();
            this.splitContainer8.Panel2.SuspendLayout();
            this.splitContainer8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgOptUpdater)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer7)).BeginInit();
            this.splitContainer7.Panel1.SuspendLayout();
            this.splitContainer7.Panel2.SuspendLayout();
            this.splitContainer7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgOptSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).BeginInit();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgOptSync)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).BeginInit();
            this.MainLayout.Panel1.SuspendLayout();
            this.MainLayout.Panel2.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.MainLayout.Panel2.SuspendLayout();
            this.MainLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FooterLayout)).BeginInit();
            this.FooterLayout.Panel1.SuspendLayout();
            this.FooterLayout.Panel2.SuspendLayout();
            this.FooterLayout.SuspendLayout();
            this.pnlFooterUpdating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFooterUpdating)).BeginInit();
            this.pnlFooterSyncing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFooterSyncing)).BeginInit();
            this.pnlFooterSuccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFooterSuccess)).BeginInit();
            this.pnlFooterWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFooterWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserFooterLayout)).BeginInit();
            this.UserFooterLayout.Panel1.SuspendLayout();
            this.UserFooterLayout.Panel2.SuspendLayout();
            this.UserFooterLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgUsername)).BeginInit();
            this.pnlLoginView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoginLayout)).BeginInit();
            this.LoginLayout.Panel1.SuspendLayout();
            this.LoginLayout.Panel2.SuspendLayout();
            this.LoginLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoLogin)).BeginInit();
            this.pnlMainView.SuspendLayout();
            this.pnlDisconnectedView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisconnectedLayout)).BeginInit();
            this.DisconnectedLayout.Panel1.SuspendLayout();
            this.DisconnectedLayout.Panel2.SuspendLayout();
            this.DisconnectedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoDisconnected)).BeginInit();
            this.pnlIncompatibleView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IncompatibleLayout)).BeginInit();
            this.IncompatibleLayout.Panel1.SuspendLayout();
            this.IncompatibleLayout.Panel2.SuspendLayout();
            this.IncompatibleLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoIncompatible)).BeginInit();
            this.pnlLoadingView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingLayout)).BeginInit();
            this.LoadingLayout.Panel1.SuspendLayout();
            this.LoadingLayout.Panel2.SuspendLayout();
            this.LoadingLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoadingLogo)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoutMainBtn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoMainBtn.Properties)).BeginInit();
            this.pnlLoadingText.SuspendLayout();
            this.SuspendLayout();
            // 
            // tileBar1
            // 
            this.tileBar1.AllowDrag = false;
            this.tileBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.tileBar1.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileBar1.Location = new System.Drawing.Point(0, 0);
            this.tileBar1.Name = "tileBar1";
            this.tileBar1.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar1.Size = new System.Drawing.Size(700, 150);
            this.tileBar1.TabIndex = 1;
            this.tileBar1.Text = "tileBar1";
            this.tileBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseDown);
            this.tileBar1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseMove);
            this.tileBar1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseUp);
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.pnlMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlMain.CausesValidation = false;
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(10);
            this.pnlMain.Size = new System.Drawing.Size(700, 402);
            this.pnlMain.TabIndex = 4;
            // 
            // lblUsernane
            // 
            this.lblUsernane.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblUsernane.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblUsernane.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblUsernane.ForeColor = System.Drawing.Color.White;
            this.lblUsernane.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblUsernane.Location = new System.Drawing.Point(5, 12);
            this.lblUsernane.Name = "lblUsernane";
            this.lblUsernane.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblUsernane.Size = new System.Drawing.Size(234, 18);
            this.lblUsernane.TabIndex = 1;
            this.lblUsernane.Text = "lblUsername";
            this.lblUsernane.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // minMainBtn
            // 
            this.minMainBtn.Image = global::ZaldeMex.DesktopApp.Properties.Resources.MinimizeNormal;
            this.minMainBtn.Location = new System.Drawing.Point(591, 10);
            this.minMainBtn.Name = "minMainBtn";
            this.minMainBtn.Size = new System.Drawing.Size(28, 18);
            this.minMainBtn.TabIndex = 7;
            this.minMainBtn.TabStop = false;
            this.minMainBtn.Click += new System.EventHandler(this.MinimizeMainFormByPicturebox);
            this.minMainBtn.MouseLeave += new System.EventHandler(this.minBtn_MouseLeave);
            this.minMainBtn.MouseHover += new System.EventHandler(this.minBtn_MouseHover);
            // 
            // BodyLayout
            // 
            this.BodyLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BodyLayout.IsSplitterFixed = true;
            this.BodyLayout.Location = new System.Drawing.Point(0, 0);
            this.BodyLayout.Margin = new System.Windows.Forms.Padding(0);
            this.BodyLayout.Name = "BodyLayout";
            this.BodyLayout.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // BodyLayout.Panel1
            // 
            this.BodyLayout.Panel1.Controls.Add(this.splitContainer4);
            this.BodyLayout.Panel1.Controls.Add(this.splitContainer2);
            this.BodyLayout.Panel1.Controls.Add(this.splitContainer8);
            this.BodyLayout.Panel1.Controls.Add(this.splitContainer7);
            this.BodyLayout.Panel1.Controls.Add(this.splitContainer6);
            this.BodyLayout.Panel1.Controls.Add(this.Logo);
            this.BodyLayout.Panel1.Controls.Add(this.tileBar1);
            this.BodyLayout.Panel1.Controls.Add(this.lblCurrVersion);
            // 
            // BodyLayout.Panel2
            // 
            this.BodyLayout.Panel2.Controls.Add(this.MainLayout);
            this.BodyLayout.Size = new System.Drawing.Size(700, 600);
            this.BodyLayout.SplitterDistance = 150;
            this.BodyLayout.SplitterWidth = 1;
            this.BodyLayout.TabIndex = 9;
            // 
            // splitContainer4
            // 
            this.splitContainer4.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.splitContainer4.IsSplitterFixed = true;
            this.splitContainer4.Location = new System.Drawing.Point(281, 70);
            this.splitContainer4.Name = "optDigitalAccountingContainer";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.lblOptDigitalAccounting);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.imgOptDigitalAccounting);
            this.splitContainer4.Size = new System.Drawing.Size(135, 80);
            this.splitContainer4.SplitterDistance = 30;
            this.splitContainer4.SplitterWidth = 1;
            this.splitContainer4.TabIndex = 13;
            // 
            // lblOptDigitalAccounting
            // 
            this.lblOptDigitalAccounting.AutoSize = true;
            this.lblOptDigitalAccounting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOptDigitalAccounting.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblOptDigitalAccounting.ForeColor = System.Drawing.Color.FromArgb(189, 189, 190);
            this.lblOptDigitalAccounting.Location = new System.Drawing.Point(26, 7);
            this.lblOptDigitalAccounting.Name = "lblOptDigitalAccounting";
            this.lblOptDigitalAccounting.Size = new System.Drawing.Size(83, 16);
            this.lblOptDigitalAccounting.TabIndex = 12;
            this.lblOptDigitalAccounting.Text = "Digital Acc.";
            // 
            // imgOptDigitalAccounting
            // 
            this.imgOptDigitalAccounting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgOptDigitalAccounting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgOptDigitalAccounting.Image = global::ZaldeMex.DesktopApp.Properties.Resources.OptionDigitalNormal;
            this.imgOptDigitalAccounting.Location = new System.Drawing.Point(0, 0);
            this.imgOptDigitalAccounting.Name = "imgOptDigitalAccounting";
            this.imgOptDigitalAccounting.Size = new System.Drawing.Size(135, 49);
            this.imgOptDigitalAccounting.TabIndex = 1;
            this.imgOptDigitalAccounting.TabStop = false;
            this.imgOptDigitalAccounting.Click += new System.EventHandler(this.pbxDigitalAccounting_Click);
            this.imgOptDigitalAccounting.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.imgOptDigitalAccounting.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(560, 70);
            this.splitContainer2.Name = "optNotificationsContainer";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lblOptNotifications);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.imgOptNotifications);
            this.splitContainer2.Size = new System.Drawing.Size(135, 80);
            this.splitContainer2.SplitterDistance = 30;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 12;
            // 
            // lblOptNotifications
            // 
            this.lblOptNotifications.AutoSize = true;
            this.lblOptNotifications.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOptNotifications.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblOptNotifications.ForeColor = System.Drawing.Color.FromArgb(189, 189, 190);
            this.lblOptNotifications.Location = new System.Drawing.Point(27, 7);
            this.lblOptNotifications.Name = "lblOptNotifications";
            this.lblOptNotifications.Size = new System.Drawing.Size(87, 16);
            this.lblOptNotifications.TabIndex = 13;
            this.lblOptNotifications.Text = "Ειδοποιήσεις";
            this.lblOptNotifications.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.lblOptNotifications.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // imgOptNotifications
            // 
            this.imgOptNotifications.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgOptNotifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgOptNotifications.Image = global::ZaldeMex.DesktopApp.Properties.Resources.OptionNotificationsNormal;
            this.imgOptNotifications.Location = new System.Drawing.Point(0, 0);
            this.imgOptNotifications.Name = "imgOptNotifications";
            this.imgOptNotifications.Size = new System.Drawing.Size(135, 49);
            this.imgOptNotifications.TabIndex = 0;
            this.imgOptNotifications.TabStop = false;
            this.imgOptNotifications.Click += new System.EventHandler(this.OpenUpdates);
            this.imgOptNotifications.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.imgOptNotifications.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // splitContainer8
            // 
            this.splitContainer8.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.splitContainer8.IsSplitterFixed = true;
            this.splitContainer8.Location = new System.Drawing.Point(421, 70);
            this.splitContainer8.Name = "optUpdaterContainer";
            this.splitContainer8.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer8.Panel1
            // 
            this.splitContainer8.Panel1.Controls.Add(this.lblOptUpdater);
            // 
            // splitContainer8.Panel2
            // 
            this.splitContainer8.Panel2.Controls.Add(this.imgOptUpdater);
            this.splitContainer8.Size = new System.Drawing.Size(135, 80);
            this.splitContainer8.SplitterDistance = 30;
            this.splitContainer8.SplitterWidth = 1;
            this.splitContainer8.TabIndex = 11;
            // 
            // lblOptUpdater
            // 
            this.lblOptUpdater.AutoSize = true;
            this.lblOptUpdater.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOptUpdater.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblOptUpdater.ForeColor = System.Drawing.Color.FromArgb(189, 189, 190);
            this.lblOptUpdater.Location = new System.Drawing.Point(24, 7);
            this.lblOptUpdater.Name = "lblOptUpdater";
            this.lblOptUpdater.Size = new System.Drawing.Size(91, 16);
            this.lblOptUpdater.TabIndex = 12;
            this.lblOptUpdater.Text = "Ενημερώσεις";
            this.lblOptUpdater.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.lblOptUpdater.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // imgOptUpdater
            // 
            this.imgOptUpdater.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgOptUpdater.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgOptUpdater.Image = global::ZaldeMex.DesktopApp.Properties.Resources.OptionNoUpdateNormal;
            this.imgOptUpdater.Location = new System.Drawing.Point(0, 0);
            this.imgOptUpdater.Name = "imgOptUpdater";
            this.imgOptUpdater.Size = new System.Drawing.Size(135, 49);
            this.imgOptUpdater.TabIndex = 1;
            this.imgOptUpdater.TabStop = false;
            this.imgOptUpdater.Click += new System.EventHandler(this.menu_Updater_Click);
            this.imgOptUpdater.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.imgOptUpdater.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // splitContainer7
            // 
            this.splitContainer7.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.splitContainer7.IsSplitterFixed = true;
            this.splitContainer7.Location = new System.Drawing.Point(142, 70);
            this.splitContainer7.Name = "optSettingsContainer";
            this.splitContainer7.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer7.Panel1
            // 
            this.splitContainer7.Panel1.Controls.Add(this.lblOptSettings);
            // 
            // splitContainer7.Panel2
            // 
            this.splitContainer7.Panel2.Controls.Add(this.imgOptSettings);
            this.splitContainer7.Size = new System.Drawing.Size(135, 80);
            this.splitContainer7.SplitterDistance = 30;
            this.splitContainer7.SplitterWidth = 1;
            this.splitContainer7.TabIndex = 10;
            // 
            // lblOptSettings
            // 
            this.lblOptSettings.AutoSize = true;
            this.lblOptSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOptSettings.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblOptSettings.ForeColor = System.Drawing.Color.FromArgb(189, 189, 190);
            this.lblOptSettings.Location = new System.Drawing.Point(38, 7);
            this.lblOptSettings.Name = "lblOptSettings";
            this.lblOptSettings.Size = new System.Drawing.Size(68, 16);
            this.lblOptSettings.TabIndex = 11;
            this.lblOptSettings.Text = "Ρυθμίσεις";
            this.lblOptSettings.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.lblOptSettings.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // imgOptSettings
            // 
            this.imgOptSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgOptSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgOptSettings.Image = global::ZaldeMex.DesktopApp.Properties.Resources.OptionSettingsNormal;
            this.imgOptSettings.Location = new System.Drawing.Point(0, 0);
            this.imgOptSettings.Name = "imgOptSettings";
            this.imgOptSettings.Size = new System.Drawing.Size(135, 49);
            this.imgOptSettings.TabIndex = 2;
            this.imgOptSettings.TabStop = false;
            this.imgOptSettings.Click += new System.EventHandler(this.menu_Settings_Click);
            this.imgOptSettings.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.imgOptSettings.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // splitContainer6
            // 
            this.splitContainer6.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.splitContainer6.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitContainer6.IsSplitterFixed = true;
            this.splitContainer6.Location = new System.Drawing.Point(2, 70);
            this.splitContainer6.Name = "optSyncContainer";
            this.splitContainer6.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer6.Panel1
            // 
            this.splitContainer6.Panel1.Controls.Add(this.lblOptSync);
            // 
            // splitContainer6.Panel2
            // 
            this.splitContainer6.Panel2.Controls.Add(this.imgOptSync);
            this.splitContainer6.Size = new System.Drawing.Size(135, 80);
            this.splitContainer6.SplitterDistance = 30;
            this.splitContainer6.SplitterWidth = 1;
            this.splitContainer6.TabIndex = 9;
            // 
            // lblOptSync
            // 
            this.lblOptSync.AutoSize = true;
            this.lblOptSync.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOptSync.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblOptSync.ForeColor = System.Drawing.Color.FromArgb(189, 189, 190);
            this.lblOptSync.Location = new System.Drawing.Point(22, 7);
            this.lblOptSync.Name = "lblOptSync";
            this.lblOptSync.Size = new System.Drawing.Size(100, 16);
            this.lblOptSync.TabIndex = 10;
            this.lblOptSync.Text = "Συγχρονισμός";
            this.lblOptSync.Click += new System.EventHandler(this.menu_Sync_Click);
            this.lblOptSync.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.lblOptSync.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // imgOptSync
            // 
            this.imgOptSync.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgOptSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgOptSync.Image = global::ZaldeMex.DesktopApp.Properties.Resources.OptionSyncNormal;
            this.imgOptSync.Location = new System.Drawing.Point(0, 0);
            this.imgOptSync.Name = "imgOptSync";
            this.imgOptSync.Size = new System.Drawing.Size(135, 49);
            this.imgOptSync.TabIndex = 3;
            this.imgOptSync.TabStop = false;
            this.imgOptSync.Click += new System.EventHandler(this.menu_Sync_Click);
            this.imgOptSync.MouseLeave += new System.EventHandler(this.menuButton_MouseLeave);
            this.imgOptSync.MouseHover += new System.EventHandler(this.menuButton_MouseHover);
            // 
            // Logo
            // 
            this.Logo.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.Logo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Logo.Image = global::ZaldeMex.DesktopApp.Properties.Resources.ConnectorLogo1;
            this.Logo.Location = new System.Drawing.Point(10, 10);
            this.Logo.Name = "Logo";
            this.Logo.Size = new System.Drawing.Size(197, 40);
            this.Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.Logo.TabIndex = 8;
            this.Logo.TabStop = false;
            this.Logo.Click += new System.EventHandler(this.pbxCloudLogo_Click);
            // 
            // lblCurrVersion
            // 
            this.lblCurrVersion.AutoSize = true;
            this.lblCurrVersion.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCurrVersion.ForeColor = System.Drawing.Color.FromArgb(123, 124, 126);
            this.lblCurrVersion.Location = new System.Drawing.Point(219, 9);
            this.lblCurrVersion.Name = "lblCurrVersion";
            this.lblCurrVersion.Size = new System.Drawing.Size(62, 12);
            this.lblCurrVersion.TabIndex = 11;
            this.lblCurrVersion.Text = "v15.3.10.0";
            // 
            // MainLayout
            // 
            this.MainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainLayout.IsSplitterFixed = true;
            this.MainLayout.Location = new System.Drawing.Point(0, 0);
            this.MainLayout.Margin = new System.Windows.Forms.Padding(0);
            this.MainLayout.Name = "MainLayout";
            this.MainLayout.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // MainLayout.Panel1
            // 
            this.MainLayout.Panel1.Controls.Add(this.pnlMain);
            // 
            // MainLayout.Panel2
            // 
            this.MainLayout.Panel2.Controls.Add(this.FooterLayout);
            this.MainLayout.Size = new System.Drawing.Size(700, 449);
            this.MainLayout.SplitterDistance = 402;
            this.MainLayout.SplitterWidth = 1;
            this.MainLayout.TabIndex = 0;
            // 
            // FooterLayout
            // 
            this.FooterLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FooterLayout.IsSplitterFixed = true;
            this.FooterLayout.Location = new System.Drawing.Point(0, 0);
            this.FooterLayout.Name = "FooterLayout";
            // 
            // FooterLayout.Panel1
            // 
            this.FooterLayout.Panel1.Controls.Add(this.pnlFooterUpdating);
            this.FooterLayout.Panel1.Controls.Add(this.pnlFooterSyncing);
            this.FooterLayout.Panel1.Controls.Add(this.pnlFooterSuccess);
            this.FooterLayout.Panel1.Controls.Add(this.pnlFooterWarning);
            // 
            // FooterLayout.Panel2
            // 
            this.FooterLayout.Panel2.Controls.Add(this.UserFooterLayout);
            this.FooterLayout.Size = new System.Drawing.Size(700, 46);
            this.FooterLayout.SplitterDistance = 400;
            this.FooterLayout.SplitterWidth = 1;
            this.FooterLayout.TabIndex = 3;
            // 
            // pnlFooterUpdating
            // 
            this.pnlFooterUpdating.Controls.Add(this.lblFooterUpdating);
            this.pnlFooterUpdating.Controls.Add(this.imgFooterUpdating);
            this.pnlFooterUpdating.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooterUpdating.Location = new System.Drawing.Point(0, 0);
            this.pnlFooterUpdating.Name = "pnlFooterUpdating";
            this.pnlFooterUpdating.Size = new System.Drawing.Size(400, 46);
            this.pnlFooterUpdating.TabIndex = 3;
            this.pnlFooterUpdating.Visible = false;
            // 
            // lblFooterUpdating
            // 
            this.lblFooterUpdating.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFooterUpdating.AutoSize = true;
            this.lblFooterUpdating.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblFooterUpdating.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.lblFooterUpdating.ForeColor = System.Drawing.Color.Silver;
            this.lblFooterUpdating.Location = new System.Drawing.Point(39, 13);
            this.lblFooterUpdating.Name = "lblFooterUpdating";
            this.lblFooterUpdating.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFooterUpdating.Size = new System.Drawing.Size(242, 16);
            this.lblFooterUpdating.TabIndex = 3;
            this.lblFooterUpdating.Text = "Γίνεται έλεγχος για ενημερώσεις...";
            this.lblFooterUpdating.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imgFooterUpdating
            // 
            this.imgFooterUpdating.Image = global::ZaldeMex.DesktopApp.Properties.Resources.IconSyncing;
            this.imgFooterUpdating.Location = new System.Drawing.Point(11, 11);
            this.imgFooterUpdating.Name = "imgFooterUpdating";
            this.imgFooterUpdating.Size = new System.Drawing.Size(20, 20);
            this.imgFooterUpdating.TabIndex = 10;
            this.imgFooterUpdating.TabStop = false;
            // 
            // pnlFooterSyncing
            // 
            this.pnlFooterSyncing.Controls.Add(this.lblFooterSyncing);
            this.pnlFooterSyncing.Controls.Add(this.imgFooterSyncing);
            this.pnlFooterSyncing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooterSyncing.Location = new System.Drawing.Point(0, 0);
            this.pnlFooterSyncing.Name = "pnlFooterSyncing";
            this.pnlFooterSyncing.Size = new System.Drawing.Size(400, 46);
            this.pnlFooterSyncing.TabIndex = 2;
            this.pnlFooterSyncing.Visible = false;
            // 
            // lblFooterSyncing
            // 
            this.lblFooterSyncing.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFooterSyncing.AutoSize = true;
            this.lblFooterSyncing.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblFooterSyncing.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.lblFooterSyncing.ForeColor = System.Drawing.Color.Silver;
            this.lblFooterSyncing.Location = new System.Drawing.Point(39, 13);
            this.lblFooterSyncing.Name = "lblFooterSyncing";
            this.lblFooterSyncing.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFooterSyncing.Size = new System.Drawing.Size(232, 16);
            this.lblFooterSyncing.TabIndex = 3;
            this.lblFooterSyncing.Text = "Πραγματοποιείται συγχρονισμός...";
            this.lblFooterSyncing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imgFooterSyncing
            // 
            this.imgFooterSyncing.Image = global::ZaldeMex.DesktopApp.Properties.Resources.IconSyncing;
            this.imgFooterSyncing.Location = new System.Drawing.Point(11, 11);
            this.imgFooterSyncing.Name = "imgFooterSyncing";
            this.imgFooterSyncing.Size = new System.Drawing.Size(20, 20);
            this.imgFooterSyncing.TabIndex = 10;
            this.imgFooterSyncing.TabStop = false;
            // 
            // pnlFooterSuccess
            // 
            this.pnlFooterSuccess.Controls.Add(this.lblFooterSuccess);
            this.pnlFooterSuccess.Controls.Add(this.imgFooterSuccess);
            this.pnlFooterSuccess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooterSuccess.Location = new System.Drawing.Point(0, 0);
            this.pnlFooterSuccess.Name = "pnlFooterSuccess";
            this.pnlFooterSuccess.Size = new System.Drawing.Size(400, 46);
            this.pnlFooterSuccess.TabIndex = 1;
            this.pnlFooterSuccess.Visible = false;
            // 
            // lblFooterSuccess
            // 
            this.lblFooterSuccess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFooterSuccess.AutoSize = true;
            this.lblFooterSuccess.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblFooterSuccess.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.lblFooterSuccess.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(220)))), ((int)(((byte)(115)))));
            this.lblFooterSuccess.Location = new System.Drawing.Point(39, 13);
            this.lblFooterSuccess.Name = "lblFooterSuccess";
            this.lblFooterSuccess.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFooterSuccess.Size = new System.Drawing.Size(335, 16);
            this.lblFooterSuccess.TabIndex = 3;
            this.lblFooterSuccess.Text = "Ο συγχρονισμός πραγματοποιήθηκε με επιτυχία...";
            this.lblFooterSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imgFooterSuccess
            // 
            this.imgFooterSuccess.Image = global::ZaldeMex.DesktopApp.Properties.Resources.IconDone;
            this.imgFooterSuccess.Location = new System.Drawing.Point(14, 14);
            this.imgFooterSuccess.Name = "imgFooterSuccess";
            this.imgFooterSuccess.Size = new System.Drawing.Size(14, 14);
            this.imgFooterSuccess.TabIndex = 10;
            this.imgFooterSuccess.TabStop = false;
            // 
            // pnlFooterWarning
            // 
            this.pnlFooterWarning.Controls.Add(this.lblFooterWarning);
            this.pnlFooterWarning.Controls.Add(this.imgFooterWarning);
            this.pnlFooterWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooterWarning.Location = new System.Drawing.Point(0, 0);
            this.pnlFooterWarning.Name = "pnlFooterWarning";
            this.pnlFooterWarning.Size = new System.Drawing.Size(400, 46);
            this.pnlFooterWarning.TabIndex = 0;
            this.pnlFooterWarning.Visible = false;
            // 
            // lblFooterWarning
            // 
            this.lblFooterWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFooterWarning.AutoSize = true;
            this.lblFooterWarning.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblFooterWarning.Font = new System.Drawing.Font("Verdana", 13F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.lblFooterWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.lblFooterWarning.Location = new System.Drawing.Point(39, 13);
            this.lblFooterWarning.Name = "lblFooterWarning";
            this.lblFooterWarning.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFooterWarning.Size = new System.Drawing.Size(282, 16);
            this.lblFooterWarning.TabIndex = 2;
            this.lblFooterWarning.Text = "Υπήρξαν προβλήματα στο συγχρονισμό...";
            this.lblFooterWarning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imgFooterWarning
            // 
            this.imgFooterWarning.Image = global::ZaldeMex.DesktopApp.Properties.Resources.IconWarning;
            this.imgFooterWarning.Location = new System.Drawing.Point(14, 14);
            this.imgFooterWarning.Name = "imgFooterWarning";
            this.imgFooterWarning.Size = new System.Drawing.Size(14, 14);
            this.imgFooterWarning.TabIndex = 9;
            this.imgFooterWarning.TabStop = false;
            // 
            // UserFooterLayout
            // 
            this.UserFooterLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserFooterLayout.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.UserFooterLayout.IsSplitterFixed = true;
            this.UserFooterLayout.Location = new System.Drawing.Point(0, 0);
            this.UserFooterLayout.Margin = new System.Windows.Forms.Padding(0);
            this.UserFooterLayout.Name = "UserFooterLayout";
            // 
            // UserFooterLayout.Panel1
            // 
            this.UserFooterLayout.Panel1.Controls.Add(this.lblUsernane);
            this.UserFooterLayout.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            // 
            // UserFooterLayout.Panel2
            // 
            this.UserFooterLayout.Panel2.Controls.Add(this.imgUsername);
            this.UserFooterLayout.Size = new System.Drawing.Size(299, 46);
            this.UserFooterLayout.SplitterDistance = 242;
            this.UserFooterLayout.SplitterWidth = 1;
            this.UserFooterLayout.TabIndex = 0;
            // 
            // imgUsername
            // 
            this.imgUsername.Image = global::ZaldeMex.DesktopApp.Properties.Resources.IconUser;
            this.imgUsername.Location = new System.Drawing.Point(11, 5);
            this.imgUsername.Name = "imgUsername";
            this.imgUsername.Size = new System.Drawing.Size(32, 32);
            this.imgUsername.TabIndex = 2;
            this.imgUsername.TabStop = false;
            // 
            // pnlLoginView
            // 
            this.pnlLoginView.Controls.Add(this.LoginLayout);
            this.pnlLoginView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLoginView.Location = new System.Drawing.Point(0, 0);
            this.pnlLoginView.Name = "pnlLoginView";
            this.pnlLoginView.Size = new System.Drawing.Size(700, 600);
            this.pnlLoginView.TabIndex = 0;
            this.pnlLoginView.Visible = false;
            // 
            // LoginLayout
            // 
            this.LoginLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoginLayout.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.LoginLayout.IsSplitterFixed = true;
            this.LoginLayout.Location = new System.Drawing.Point(0, 0);
            this.LoginLayout.Name = "LoginLayout";
            this.LoginLayout.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // LoginLayout.Panel1
            // 
            this.LoginLayout.Panel1.Controls.Add(this.LogoLogin);
            this.LoginLayout.Panel1.Controls.Add(this.tileBar2);
            // 
            // LoginLayout.Panel2
            // 
            this.LoginLayout.Panel2.Controls.Add(this.pnlLogin);
            this.LoginLayout.Size = new System.Drawing.Size(700, 600);
            this.LoginLayout.SplitterWidth = 1;
            this.LoginLayout.TabIndex = 0;
            // 
            // LogoLogin
            // 
            this.LogoLogin.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.LogoLogin.Image = ((System.Drawing.Image)(resources.GetObject("LogoLogin.Image")));
            this.LogoLogin.Location = new System.Drawing.Point(10, 10);
            this.LogoLogin.Name = "LogoLogin";
            this.LogoLogin.Size = new System.Drawing.Size(197, 40);
            this.LogoLogin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LogoLogin.TabIndex = 11;
            this.LogoLogin.TabStop = false;
            // 
            // tileBar2
            // 
            this.tileBar2.AllowDrag = false;
            this.tileBar2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.tileBar2.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileBar2.Location = new System.Drawing.Point(0, 0);
            this.tileBar2.Name = "tileBar2";
            this.tileBar2.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar2.Size = new System.Drawing.Size(700, 50);
            this.tileBar2.TabIndex = 2;
            this.tileBar2.Text = "tileBar2";
            this.tileBar2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseDown);
            this.tileBar2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseMove);
            this.tileBar2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseUp);
            // 
            // pnlLogin
            // 
            this.pnlLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLogin.Location = new System.Drawing.Point(0, 0);
            this.pnlLogin.Name = "pnlLogin";
            this.pnlLogin.Size = new System.Drawing.Size(700, 549);
            this.pnlLogin.TabIndex = 0;
            // 
            // pnlMainView
            // 
            this.pnlMainView.Controls.Add(this.BodyLayout);
            this.pnlMainView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainView.Location = new System.Drawing.Point(0, 0);
            this.pnlMainView.Name = "pnlMainView";
            this.pnlMainView.Size = new System.Drawing.Size(700, 600);
            this.pnlMainView.TabIndex = 1;
            // 
            // pnlDisconnectedView
            // 
            this.pnlDisconnectedView.Controls.Add(this.DisconnectedLayout);
            this.pnlDisconnectedView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDisconnectedView.Location = new System.Drawing.Point(0, 0);
            this.pnlDisconnectedView.Name = "pnlDisconnectedView";
            this.pnlDisconnectedView.Size = new System.Drawing.Size(700, 600);
            this.pnlDisconnectedView.TabIndex = 2;
            this.pnlDisconnectedView.Visible = false;
            // 
            // DisconnectedLayout
            // 
            this.DisconnectedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DisconnectedLayout.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.DisconnectedLayout.Location = new System.Drawing.Point(0, 0);
            this.DisconnectedLayout.Name = "DisconnectedLayout";
            this.DisconnectedLayout.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // DisconnectedLayout.Panel1
            // 
            this.DisconnectedLayout.Panel1.Controls.Add(this.LogoDisconnected);
            this.DisconnectedLayout.Panel1.Controls.Add(this.tileBar4);
            // 
            // DisconnectedLayout.Panel2
            // 
            this.DisconnectedLayout.Panel2.Controls.Add(this.pnlDisconnected);
            this.DisconnectedLayout.Size = new System.Drawing.Size(700, 600);
            this.DisconnectedLayout.SplitterWidth = 1;
            this.DisconnectedLayout.TabIndex = 0;
            // 
            // LogoDisconnected
            // 
            this.LogoDisconnected.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.LogoDisconnected.Image = global::ZaldeMex.DesktopApp.Properties.Resources.ConnectorLogo;
            this.LogoDisconnected.Location = new System.Drawing.Point(10, 10);
            this.LogoDisconnected.Name = "LogoDisconnected";
            this.LogoDisconnected.Size = new System.Drawing.Size(197, 40);
            this.LogoDisconnected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LogoDisconnected.TabIndex = 10;
            this.LogoDisconnected.TabStop = false;
            // 
            // tileBar4
            // 
            this.tileBar4.AllowDrag = false;
            this.tileBar4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.tileBar4.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileBar4.Location = new System.Drawing.Point(0, 0);
            this.tileBar4.Name = "tileBar4";
            this.tileBar4.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar4.Size = new System.Drawing.Size(700, 50);
            this.tileBar4.TabIndex = 4;
            this.tileBar4.Text = "tileBar4";
            this.tileBar4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseDown);
            this.tileBar4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseMove);
            this.tileBar4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseUp);
            // 
            // pnlDisconnected
            // 
            this.pnlDisconnected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDisconnected.Location = new System.Drawing.Point(0, 0);
            this.pnlDisconnected.Name = "pnlDisconnected";
            this.pnlDisconnected.Size = new System.Drawing.Size(700, 549);
            this.pnlDisconnected.TabIndex = 0;
            // 
            // pnlIncompatibleView
            // 
            this.pnlIncompatibleView.Controls.Add(this.IncompatibleLayout);
            this.pnlIncompatibleView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIncompatibleView.Location = new System.Drawing.Point(0, 0);
            this.pnlIncompatibleView.Name = "pnlIncompatibleView";
            this.pnlIncompatibleView.Size = new System.Drawing.Size(700, 600);
            this.pnlIncompatibleView.TabIndex = 0;
            this.pnlIncompatibleView.Visible = false;
            // 
            // IncompatibleLayout
            // 
            this.IncompatibleLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IncompatibleLayout.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.IncompatibleLayout.IsSplitterFixed = true;
            this.IncompatibleLayout.Location = new System.Drawing.Point(0, 0);
            this.IncompatibleLayout.Name = "IncompatibleLayout";
            this.IncompatibleLayout.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // IncompatibleLayout.Panel1
            // 
            this.IncompatibleLayout.Panel1.Controls.Add(this.LogoIncompatible);
            this.IncompatibleLayout.Panel1.Controls.Add(this.tileBar3);
            // 
            // IncompatibleLayout.Panel2
            // 
            this.IncompatibleLayout.Panel2.Controls.Add(this.pnlIncompatible);
            this.IncompatibleLayout.Size = new System.Drawing.Size(700, 600);
            this.IncompatibleLayout.SplitterWidth = 1;
            this.IncompatibleLayout.TabIndex = 0;
            // 
            // LogoIncompatible
            // 
            this.LogoIncompatible.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.LogoIncompatible.Image = global::ZaldeMex.DesktopApp.Properties.Resources.ConnectorLogo1;
            this.LogoIncompatible.Location = new System.Drawing.Point(10, 10);
            this.LogoIncompatible.Name = "LogoIncompatible";
            this.LogoIncompatible.Size = new System.Drawing.Size(197, 40);
            this.LogoIncompatible.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.LogoIncompatible.TabIndex = 9;
            this.LogoIncompatible.TabStop = false;
            // 
            // tileBar3
            // 
            this.tileBar3.AllowDrag = false;
            this.tileBar3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.tileBar3.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileBar3.Location = new System.Drawing.Point(0, 0);
            this.tileBar3.Name = "tileBar3";
            this.tileBar3.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar3.Size = new System.Drawing.Size(700, 50);
            this.tileBar3.TabIndex = 3;
            this.tileBar3.Text = "tileBar3";
            this.tileBar3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseDown);
            this.tileBar3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseMove);
            this.tileBar3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseUp);
            // 
            // pnlIncompatible
            // 
            this.pnlIncompatible.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIncompatible.Location = new System.Drawing.Point(0, 0);
            this.pnlIncompatible.Name = "pnlIncompatible";
            this.pnlIncompatible.Size = new System.Drawing.Size(700, 549);
            this.pnlIncompatible.TabIndex = 0;
            // 
            // pnlLoadingView
            // 
            this.pnlLoadingView.Controls.Add(this.LoadingLayout);
            this.pnlLoadingView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLoadingView.Location = new System.Drawing.Point(0, 0);
            this.pnlLoadingView.Name = "pnlLoadingView";
            this.pnlLoadingView.Size = new System.Drawing.Size(700, 600);
            this.pnlLoadingView.TabIndex = 8;
            this.pnlLoadingView.Visible = false;
            // 
            // LoadingLayout
            // 
            this.LoadingLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoadingLayout.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.LoadingLayout.IsSplitterFixed = true;
            this.LoadingLayout.Location = new System.Drawing.Point(0, 0);
            this.LoadingLayout.Name = "LoadingLayout";
            this.LoadingLayout.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // LoadingLayout.Panel1
            // 
            this.LoadingLayout.Panel1.Controls.Add(this.pictureBoxLoadingLogo);
            this.LoadingLayout.Panel1.Controls.Add(this.tileBar5);
            // 
            // LoadingLayout.Panel2
            // 
            this.LoadingLayout.Panel2.Controls.Add(this.panel2);
            this.LoadingLayout.Size = new System.Drawing.Size(700, 600);
            this.LoadingLayout.SplitterDistance = 52;
            this.LoadingLayout.SplitterWidth = 1;
            this.LoadingLayout.TabIndex = 0;
            // 
            // pictureBoxLoadingLogo
            // 
            this.pictureBoxLoadingLogo.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.pictureBoxLoadingLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLoadingLogo.Image")));
            this.pictureBoxLoadingLogo.Location = new System.Drawing.Point(10, 10);
            this.pictureBoxLoadingLogo.Name = "pictureBoxLoadingLogo";
            this.pictureBoxLoadingLogo.Size = new System.Drawing.Size(197, 40);
            this.pictureBoxLoadingLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLoadingLogo.TabIndex = 10;
            this.pictureBoxLoadingLogo.TabStop = false;
            // 
            // tileBar5
            // 
            this.tileBar5.AllowDrag = false;
            this.tileBar5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(40)))), ((int)(((byte)(43)))));
            this.tileBar5.DropDownOptions.BeakColor = System.Drawing.Color.Empty;
            this.tileBar5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tileBar5.Location = new System.Drawing.Point(0, 0);
            this.tileBar5.Name = "tileBar5";
            this.tileBar5.ScrollMode = DevExpress.XtraEditors.TileControlScrollMode.ScrollButtons;
            this.tileBar5.Size = new System.Drawing.Size(700, 52);
            this.tileBar5.TabIndex = 4;
            this.tileBar5.Text = "tileBar5";
            this.tileBar5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseDown);
            this.tileBar5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseMove);
            this.tileBar5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlMain_MouseUp);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(700, 547);
            this.panel2.TabIndex = 0;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::ZaldeMex.DesktopApp.Properties.Resources.preloader_large_dark_bg;
            this.pictureBox2.Location = new System.Drawing.Point(300, 198);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(100, 100);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // logoutMainBtn
            // 
            this.logoutMainBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.logoutMainBtn.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.CloseNormal;
            this.logoutMainBtn.Location = new System.Drawing.Point(663, 10);
            this.logoutMainBtn.Name = "logoutMainBtn";
            this.logoutMainBtn.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.logoutMainBtn.Properties.Appearance.Options.UseBackColor = true;
            this.logoutMainBtn.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.logoutMainBtn.Properties.InitialImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.CloseNormal;
            this.logoutMainBtn.Properties.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.logoutMainBtn.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.logoutMainBtn.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.logoutMainBtn.Size = new System.Drawing.Size(18, 18);
            this.logoutMainBtn.TabIndex = 12;
            this.logoutMainBtn.ToolTipController = this.toolTipController;
            this.logoutMainBtn.Click += new System.EventHandler(this.MinimizeMainForm);
            this.logoutMainBtn.MouseLeave += new System.EventHandler(this.cbxMainBtn_MouseLeave);
            this.logoutMainBtn.MouseHover += new System.EventHandler(this.cbxMainBtn_MouseHover);
            // 
            // toolTipController
            // 
            this.toolTipController.Appearance.Font = new System.Drawing.Font("Verdana", 10F);
            this.toolTipController.Appearance.Options.UseFont = true;
            this.toolTipController.ShowBeak = true;
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // infoMainBtn
            // 
            this.infoMainBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.infoMainBtn.EditValue = global::ZaldeMex.DesktopApp.Properties.Resources.about_icon;
            this.infoMainBtn.Location = new System.Drawing.Point(635, 10);
            this.infoMainBtn.Name = "infoMainBtn";
            this.infoMainBtn.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.infoMainBtn.Properties.Appearance.Options.UseBackColor = true;
            this.infoMainBtn.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.infoMainBtn.Properties.InitialImageOptions.Image = global::ZaldeMex.DesktopApp.Properties.Resources.about_icon;
            this.infoMainBtn.Properties.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.infoMainBtn.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.infoMainBtn.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.infoMainBtn.Size = new System.Drawing.Size(16, 18);
            this.infoMainBtn.TabIndex = 11;
            this.infoMainBtn.ToolTipController = this.toolTipController;
            this.infoMainBtn.Click += new System.EventHandler(this.lblOpenCloud_Click);
            this.infoMainBtn.MouseLeave += new System.EventHandler(this.infoBtn_MouseLeave);
            this.infoMainBtn.MouseHover += new System.EventHandler(this.infoBtn_MouseHover);
            // 
            // pnlLoadingText
            // 
            this.pnlLoadingText.Controls.Add(this.lblPleaseWait);
            this.pnlLoadingText.Location = new System.Drawing.Point(0, 161);
            this.pnlLoadingText.Name = "pnlLoadingText";
            this.pnlLoadingText.Size = new System.Drawing.Size(700, 391);
            this.pnlLoadingText.TabIndex = 2;
            this.pnlLoadingText.Visible = false;
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.AutoSize = true;
            this.lblPleaseWait.Font = new System.Drawing.Font("Verdana", 14F);
            this.lblPleaseWait.Location = new System.Drawing.Point(65, 150);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new System.Drawing.Size(0, 23);
            this.lblPleaseWait.TabIndex = 1;
            this.lblPleaseWait.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // DXfMain
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(37, 40, 43);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 600);
            this.Controls.Add(this.minMainBtn);
            this.Controls.Add(this.infoMainBtn);
            this.Controls.Add(this.logoutMainBtn);
            this.Controls.Add(this.pnlLoadingText);
            this.Controls.Add(this.pnlLoadingView);
            this.Controls.Add(this.pnlDisconnectedView);
            this.Controls.Add(this.pnlLoginView);
            this.Controls.Add(this.pnlIncompatibleView);
            this.Controls.Add(this.pnlMainView);
            this.DoubleBuffered = true;
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.None;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "DXfMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DXfMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DXfMain_FormClosing);
            this.Load += new System.EventHandler(this.DXfMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.minMainBtn)).EndInit();
            this.BodyLayout.Panel1.ResumeLayout(false);
            this.BodyLayout.Panel1.PerformLayout();
            this.BodyLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BodyLayout)).EndInit();
            this.BodyLayout.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel1.PerformLayout();
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgOptDigitalAccounting)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgOptNotifications)).EndInit();
            this.splitContainer8.Panel1.ResumeLayout(false);
            this.splitContainer8.Panel1.PerformLayout();
            this.splitContainer8.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer8)).EndInit();
            this.splitContainer8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgOptUpdater)).EndInit();
            this.splitContainer7.Panel1.ResumeLayout(false);
            this.splitContainer7.Panel1.PerformLayout();
            this.splitContainer7.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer7)).EndInit();
            this.splitContainer7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgOptSettings)).EndInit();
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel1.PerformLayout();
            this.splitContainer6.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer6)).EndInit();
            this.splitContainer6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgOptSync)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
            this.MainLayout.Panel1.ResumeLayout(false);
            this.MainLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainLayout)).EndInit();
            this.MainLayout.ResumeLayout(false);
            this.FooterLayout.Panel1.ResumeLayout(false);
            this.FooterLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FooterLayout)).EndInit();
            this.FooterLayout.ResumeLayout(false);
            this.pnlFooterUpdating.ResumeLayout(false);
            this.pnlFooterUpdating.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFooterUpdating)).EndInit();
            this.pnlFooterSyncing.ResumeLayout(false);
            this.pnlFooterSyncing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFooterSyncing)).EndInit();
            this.pnlFooterSuccess.ResumeLayout(false);
            this.pnlFooterSuccess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFooterSuccess)).EndInit();
            this.pnlFooterWarning.ResumeLayout(false);
            this.pnlFooterWarning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgFooterWarning)).EndInit();
            this.UserFooterLayout.Panel1.ResumeLayout(false);
            this.UserFooterLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UserFooterLayout)).EndInit();
            this.UserFooterLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgUsername)).EndInit();
            this.pnlLoginView.ResumeLayout(false);
            this.LoginLayout.Panel1.ResumeLayout(false);
            this.LoginLayout.Panel1.PerformLayout();
            this.LoginLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LoginLayout)).EndInit();
            this.LoginLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoLogin)).EndInit();
            this.pnlMainView.ResumeLayout(false);
            this.pnlDisconnectedView.ResumeLayout(false);
            this.DisconnectedLayout.Panel1.ResumeLayout(false);
            this.DisconnectedLayout.Panel1.PerformLayout();
            this.DisconnectedLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DisconnectedLayout)).EndInit();
            this.DisconnectedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoDisconnected)).EndInit();
            this.pnlIncompatibleView.ResumeLayout(false);
            this.IncompatibleLayout.Panel1.ResumeLayout(false);
            this.IncompatibleLayout.Panel1.PerformLayout();
            this.IncompatibleLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.IncompatibleLayout)).EndInit();
            this.IncompatibleLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoIncompatible)).EndInit();
            this.pnlLoadingView.ResumeLayout(false);
            this.LoadingLayout.Panel1.ResumeLayout(false);
            this.LoadingLayout.Panel1.PerformLayout();
            this.LoadingLayout.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LoadingLayout)).EndInit();
            this.LoadingLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLoadingLogo)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoutMainBtn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoMainBtn.Properties)).EndInit();
            this.pnlLoadingText.ResumeLayout(false);
            this.pnlLoadingText.PerformLayout();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraBars.Navigation.TileBar tileBar1;
        /// <summary>
        /// Content area of the main view where LoadFormInContainer hosts child forms; LoadForm
        /// adjusts its padding per view.
        /// </summary>
        private System.Windows.Forms.Panel pnlMain;
        /// <summary>
        /// Footer username label; cleared on the login, incompatible and logged-out views.
        /// </summary>
        private System.Windows.Forms.Label lblUsernane;
        /// <summary>
        /// Minimise picture, hidden by the constructor.
        /// </summary>
        private System.Windows.Forms.PictureBox minMainBtn;
        private System.Windows.Forms.SplitContainer BodyLayout;
        private System.Windows.Forms.Label lblCurrVersion;
        private System.Windows.Forms.SplitContainer MainLayout;
        /// <summary>
        /// Panel1 stacks the four Fill-docked footer status panels on top of each other; the footer
        /// handlers keep at most one visible.
        /// </summary>
        private System.Windows.Forms.SplitContainer FooterLayout;
        private System.Windows.Forms.Panel pnlFooterSuccess;
        private System.Windows.Forms.SplitContainer UserFooterLayout;
        private System.Windows.Forms.Panel pnlFooterWarning;
        private System.Windows.Forms.Panel pnlLoginView;
        private System.Windows.Forms.SplitContainer LoginLayout;
        private System.Windows.Forms.PictureBox LogoLogin;
        /// <summary>
        /// Header tile bars like this one only serve as drag handles for moving the borderless
        /// window.
        /// </summary>
        private DevExpress.XtraBars.Navigation.TileBar tileBar2;
        private System.Windows.Forms.Panel pnlLogin;
        /// <summary>
        /// Holds the header menu, the content area and the footer.
        /// </summary>
        private System.Windows.Forms.Panel pnlMainView;
        private System.Windows.Forms.SplitContainer splitContainer6;
        private System.Windows.Forms.Label lblOptSync;
        private System.Windows.Forms.PictureBox imgOptSync;
        private System.Windows.Forms.PictureBox Logo;
        private System.Windows.Forms.PictureBox imgUsername;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.Label lblOptDigitalAccounting;
        private System.Windows.Forms.PictureBox imgOptDigitalAccounting;
        private System.Windows.Forms.SplitContainer splitContainer2;
        /// <summary>
        /// Relabelled and registered as the Upload item in the IsSol mode.
        /// </summary>
        private System.Windows.Forms.Label lblOptNotifications;
        private System.Windows.Forms.PictureBox imgOptNotifications;
        private System.Windows.Forms.SplitContainer splitContainer8;
        private System.Windows.Forms.Label lblOptUpdater;
        /// <summary>
        /// Its image switches to the has-update pictures when Updater_OnHasUpdate fires.
        /// </summary>
        private System.Windows.Forms.PictureBox imgOptUpdater;
        private System.Windows.Forms.SplitContainer splitContainer7;
        private System.Windows.Forms.Label lblOptSettings;
        private System.Windows.Forms.PictureBox imgOptSettings;
        private System.Windows.Forms.Panel pnlDisconnectedView;
        private System.Windows.Forms.SplitContainer DisconnectedLayout;
        private System.Windows.Forms.PictureBox LogoDisconnected;
        private DevExpress.XtraBars.Navigation.TileBar tileBar4;
        private System.Windows.Forms.Panel pnlDisconnected;
        private System.Windows.Forms.Panel pnlIncompatibleView;
        private System.Windows.Forms.SplitContainer IncompatibleLayout;
        private System.Windows.Forms.PictureBox LogoIncompatible;
        private DevExpress.XtraBars.Navigation.TileBar tileBar3;
        private System.Windows.Forms.Panel pnlIncompatible;
        private System.Windows.Forms.Panel pnlFooterUpdating;
        private System.Windows.Forms.PictureBox imgFooterUpdating;
        private System.Windows.Forms.Panel pnlFooterSyncing;
        private System.Windows.Forms.PictureBox imgFooterSyncing;
        private System.Windows.Forms.Label lblFooterUpdating;
        private System.Windows.Forms.Label lblFooterSyncing;
        private System.Windows.Forms.Label lblFooterWarning;
        private System.Windows.Forms.Label lblFooterSuccess;
        private System.Windows.Forms.PictureBox imgFooterSuccess;
        /// <summary>
        /// Shown by ShowLoading and LoadForm while a view is prepared or the session initialises.
        /// </summary>
        private System.Windows.Forms.Panel pnlLoadingView;
        private System.Windows.Forms.SplitContainer LoadingLayout;
        private System.Windows.Forms.PictureBox pictureBoxLoadingLogo;
        private DevExpress.XtraBars.Navigation.TileBar tileBar5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// Header close picture; its click hides the window to the tray instead of ending the app.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit logoutMainBtn;
        /// <summary>
        /// Opens the about box through lblOpenCloud_Click.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit infoMainBtn;
        private DevExpress.Utils.ToolTipController toolTipController;
        /// <summary>
        /// Overlay used by ShowLoadingText and removed by CloseLoadingText, placed over the main
        /// view's content area.
        /// </summary>
        private System.Windows.Forms.Panel pnlLoadingText;
        private System.Windows.Forms.Label lblPleaseWait;
        private System.Windows.Forms.PictureBox imgFooterWarning;

        #endregion
    }
}
