/*
 * Drives the application's notification-area icon: it owns a NotifyIcon and its context menu,
 * picks which resource icon (or a generated icon showing a count) to display, and copies that
 * choice onto the standalone notification form and the main form through SafeInvoke.
 * CheckTrayUpdate reads shared application state (disconnected, syncing, logged in, stored error
 * count, changed settings, unread count) and picks one icon by priority. Each balloon method that
 * sets a click action first detaches every known balloon handler, so the new action replaces the
 * old one rather than stacking. The context menu is rebuilt from scratch each time it opens and
 * emptied when it closes, so its items follow the current state. Icon clicks and menu items open
 * the notification form or child forms through MainForm.LoadForm.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Properties;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ZaldeMex.DesktopApp.Classes
{
    public partial class SystemTray
    {
        /// <summary>
        /// Resource icons loaded once and shared by every instance; unlike the generated count
        /// icon, they are never disposed here.
        /// </summary>
        private static readonly Icon _missingImage = Resources.SystemTray;
        private static readonly Icon _warningImage = Resources.SystemTrayWarning;
        private static readonly Icon _disconnectedImage = Resources.SystemTrayDisconnected;
        private static readonly Icon _syncingImage = Resources.SystemTraySyncing;
        private static readonly Icon _notificationImage = Resources.SystemTrayNotifications;

        private NotifyIcon _notyIcon;
        private ContextMenuStrip _contextMenu;
        /// <summary>
        /// Last icon built by SetTrayIcon, kept so it can be disposed once a newer one replaces it;
        /// the static resource icons are never stored here.
        /// </summary>
        private Icon _countIcon;

        /// <summary>
        /// Native call that frees the unmanaged handle created by Bitmap.GetHicon, which
        /// Icon.FromHandle does not take ownership of.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Starts with the disconnected icon and is visible at once; menu handlers are wired here,
        /// but the menu items themselves are added only when the menu opens.
        /// </summary>
        public SystemTray()
        {
            this._contextMenu = new ContextMenuStrip();
            this._notyIcon = new NotifyIcon
            {
                ContextMenuStrip = this._contextMenu,
                Icon = _disconnectedImage,
                Text = "Η εφαρμογή τρέχει στο παρασκήνιο!",
                Visible = true
            };

            this._contextMenu.Opening += ContextMenu_Opening;
            this._contextMenu.Closing += ContextMenu_Closing;

            this._notyIcon.MouseClick += _notyIcon_MouseClick;
        }

        #region Events

        /// <summary>
        /// Only the left button acts here, since right clicks are handled by the ContextMenuStrip.
        /// Outside IsSol mode the click shows the notification form; in IsSol mode it goes to
        /// ForceOpenSync.
        /// </summary>
        private void _notyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!AppHelper.Application.IsSol)
                {
                    OpenNotifications();
                    return;
                }

                ForceOpenSync();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Draws the count in black 18pt Helvetica at (6, 4) on a copy of the warning icon; for
        /// example, a count of 7 gives the warning image with "7" near its top left. Zero falls
        /// back to the default icon, and negative counts are drawn like any other non-zero value.
        /// </summary>
        internal void SetTrayIcon(int count)
        {
            if (count != 0)
            {
                Icon icon;
                using (var bitMap = _warningImage.ToBitmap())
                using (Brush brush = new SolidBrush(Color.Black))
                using (var font = new Font("Helvetica", 18.0f))
                using (var graphics = Graphics.FromImage(bitMap))
                {
                    graphics.DrawString(count.ToString(), font, brush, 6f, 4f);
                    // GetHicon creates an unmanaged handle; the icon is cloned so the result no
                    // longer depends on it, and the handle is then destroyed on Windows NT
                    // platforms.
                    var hIcon = bitMap.GetHicon();
                    using (var tempIcon = Icon.FromHandle(hIcon))
                    {
                        icon = (Icon)tempIcon.Clone();
                    }
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        DestroyIcon(hIcon);
                    }
                }

                // The new icon is assigned to the tray and both forms before the previous one is
                // disposed, so no control keeps pointing at a disposed icon during the swap.
                var previousIcon = _countIcon;
                _countIcon = icon;
                _notyIcon.Icon = icon;
                AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = icon);
                AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = icon);
                if (previousIcon != null)
                {
                    previousIcon.Dispose();
                }

                return;
            }

            _notyIcon.Icon = _missingImage;
            AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = _missingImage);
            AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = _missingImage);
        }

        /// <summary>
        /// Switches the tooltip between the unsaved-settings text and the default text also set in
        /// the constructor and in CheckUnreadTray.
        /// </summary>
        internal void SetTrayText(bool hasError = false)
        {
            _notyIcon.Text = hasError ? "Οι ρυθμίσεις δεν έχουν αποθηκευτεί." : "Η εφαρμογή τρέχει στο παρασκήνιο!";
        }

        /// <summary>
        /// Outside IsSol mode, fewer than three importer connections opens Settings; three or more,
        /// or IsSol mode, opens Sync. The left-click handler calls this only when IsSol is true, so
        /// on that path the Settings branch is not taken.
        /// </summary>
        private void ForceOpenSync()
        {
            if (AppHelper.Application.Importer.Connections.Count < 3 &&
                !AppHelper.Application.IsSol)
            {
                AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Settings, true, true);

                return;
            }

            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Sync, true, true);
        }

        private void Open_Digital()
        {
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.DigitalAccounting, true, true);
        }

        private void OpenNotifications()
        {
            AppHelper.Application.NotificationFormStandalone.Show();
            AppHelper.Application.NotificationFormStandalone.Activate();
        }

        private void notyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            AppHelper.Application.NotificationFormStandalone.Show();
            AppHelper.Application.NotificationFormStandalone.Activate();
        }

        private void _notyIcon_BalloonTipUploadClicked(object sender, EventArgs e)
        {
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Upload, true, true);
        }

        /// <summary>
        /// Picks one icon by priority: disconnected first, then syncing, then no logged-in user
        /// (disconnected icon again), then a stored error count drawn by SetTrayIcon, then changed
        /// settings (warning icon), then unread notifications, otherwise the default. For example,
        /// connected, idle, logged in, zero errors, unchanged settings and UnreadCount 3 gives the
        /// notifications icon with the plural tooltip.
        /// </summary>
        internal void CheckTrayUpdate()
        {
            if (!AppHelper.Application.IsDisconnected)
            {
                if (!AppHelper.Application.SyncManager.IsSyncing)
                {
                    if (AppHelper.Application.UserManager.IsUserLoggedIn())
                    {
                        // A non-zero stored error count outranks both changed settings and unread
                        // notifications.
                        var count_unread = AppHelper.Application.LocalStorage.GetErrorCount();
                        if (count_unread == 0)
                        {
                            if (AppHelper.Application.SettingsChanged)
                            {
                                _notyIcon.Icon = _warningImage;
                                AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = _warningImage);
                                AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = _warningImage);
                            }
                            else
                            {
                                if (AppHelper.Application.UnreadCount > 0)
                                {
                                    SetNotificationsIcon(AppHelper.Application.UnreadCount);
                                }
                                else
                                {
                                    _notyIcon.Icon = _missingImage;
                                    AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = _missingImage);
                                    AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = _missingImage);
                                }
                            }
                        }
                        else
                        {
                            SetTrayIcon(count_unread);
                        }

                        // Returns here so the logged-in case never falls through to the
                        // disconnected icon below.
                        return;
                    }

                    // Reached only when connected and not syncing but with no user logged in.
                    _notyIcon.Icon = _disconnectedImage;
                    AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = _disconnectedImage);
                    AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = _disconnectedImage);
                }
                else
                {
                    _notyIcon.Icon = _syncingImage;
                    AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = _syncingImage);
                    AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = _syncingImage);
                }
            }
            else
            {
                _notyIcon.Icon = _disconnectedImage;
                AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = _disconnectedImage);
                AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = _disconnectedImage);
            }
        }

        /// <summary>
        /// Sets only the text, so the title, balloon icon type and click handler left by an earlier
        /// balloon stay in effect.
        /// </summary>
        internal void ShowMissingTrayFile()
        {
            _notyIcon.BalloonTipText = "Υπάρχουν προβλήματα στην εισαγωγή των αρχείων που επιλέξατε!";
            _notyIcon.ShowBalloonTip(500);
        }

        /// <summary>
        /// A click on this balloon opens the Updater form; the handler swap happens after the
        /// balloon is shown.
        /// </summary>
        internal void ShowNewVersionAvailable()
        {
            _notyIcon.BalloonTipText = "Υπάρχει διαθέσιμη ενημέρωση προς εγκατάσταση!";
            _notyIcon.ShowBalloonTip(5000);
            DetachBalloonHandlers();
            _notyIcon.BalloonTipClicked += _notyIcon_BalloonTipUpdateClicked;
        }

        /// <summary>
        /// A click on this balloon opens the Settings form.
        /// </summary>
        internal void ShowErrorBalloonTip()
        {
            _notyIcon.BalloonTipText = "Παρακαλώ ελέγξτε τις ρυθμίσεις εφαρμογών!";
            _notyIcon.ShowBalloonTip(5000);
            DetachBalloonHandlers();
            _notyIcon.BalloonTipClicked += _notyIcon_BalloonTipClicked;
        }

        /// <summary>
        /// Warning balloon with a title that stays up longer; a click goes to Settings through the
        /// same handler as ShowErrorBalloonTip.
        /// </summary>
        internal void ShowSettingsError()
        {
            _notyIcon.BalloonTipIcon = ToolTipIcon.Warning;
            _notyIcon.BalloonTipText = "Οι ρυθμίσεις δεν έχουν αποθηκευτεί. Πατήστε εδώ για να μεταβείτε στις ρυθμίσεις.";
            _notyIcon.BalloonTipTitle = "ZaldeMex Connector";
            _notyIcon.ShowBalloonTip(15000);
            DetachBalloonHandlers();
            _notyIcon.BalloonTipClicked += _notyIcon_BalloonTipClicked;
        }

        /// <summary>
        /// Only the number of keys in the dictionary is used; the lists are never read. A count of
        /// 2 or more gets the plural wording, while 1, and also 0, get the singular. Unlike the
        /// other balloon methods, the handler is attached before the balloon is shown.
        /// </summary>
        internal void LoadNewNotifications(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewNotifications)
        {
            _notyIcon.BalloonTipIcon = ToolTipIcon.Info;
            _notyIcon.BalloonTipTitle = "Calnenia Connector";
            _notyIcon.BalloonTipText = NewNotifications.Count > 1 ? "Έχετε " + NewNotifications.Count + " νέες ειδοποιήσεις" : "Έχετε " + NewNotifications.Count + " νέα ειδοποίηση";
            DetachBalloonHandlers();
            _notyIcon.BalloonTipClicked += notyIcon_BalloonTipClicked;
            _notyIcon.ShowBalloonTip(15000);
        }

        private void _notyIcon_BalloonTipUpdateClicked(object sender, System.EventArgs e)
        {
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Updater, true, true);
        }

        private void _notyIcon_BalloonTipClicked(object sender, System.EventArgs e)
        {
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Settings, true, true);
        }

        /// <summary>
        /// Removing a handler that is not attached does nothing, so this can run before every
        /// balloon without tracking which handler was active.
        /// </summary>
        private void DetachBalloonHandlers()
        {
            _notyIcon.BalloonTipClicked -= _notyIcon_BalloonTipUpdateClicked;
            _notyIcon.BalloonTipClicked -= _notyIcon_BalloonTipClicked;
            _notyIcon.BalloonTipClicked -= notyIcon_BalloonTipClicked;
        }

        private void ContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // ContextMenuStrip sets Cancel when it has no items, and the menu is always empty here
            // because Closing clears it, so opening would be blocked without this reset.
            e.Cancel = false;
            // Clearing before adding keeps items from doubling if Opening fires again without a
            // Closing in between.
            RemoveItems();
            AddItems();
        }

        private void ContextMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            RemoveItems();
        }

        /// <summary>
        /// Open is always first and Exit always last. When disconnected, only a reconnect item sits
        /// between them. When connected and logged out, the site, digital accounting and password
        /// recovery items appear. When logged in outside IsSol mode: site, sync now, digital
        /// accounting and logout; in IsSol mode: upload and logout. The separator appears only when
        /// connected.
        /// </summary>
        private void AddItems()
        {
            _contextMenu.Items.Add("Άνοιγμα", null, Open_Main);

            if (!AppHelper.Application.IsDisconnected)
            {
                if (!AppHelper.Application.UserManager.IsUserLoggedIn())
                {
                    _contextMenu.Items.Add("ZaldeMex Online", null, Site_Click);
                    _contextMenu.Items.Add("Digital Accounting", null, Open_SyncOnline);
                    _contextMenu.Items.Add("Ανάκτηση Κωδικού", null, Forgot_Click);
                }

                // IsUserLoggedIn is queried a second time rather than using an else, so the two
                // blocks are independent checks.
                if (AppHelper.Application.UserManager.IsUserLoggedIn())
                {
                    if (!AppHelper.Application.IsSol)
                    {
                        _contextMenu.Items.Add("ZaldeMex Online", null, Site_Click);
                        // SyncData and CustomApplicationContext_OnInit are passed straight in as
                        // click handlers, so their signatures must fit EventHandler.
                        _contextMenu.Items.Add("Συγχρονισμός τώρα", null, AppHelper.Application.SyncManager.SyncData);
                        _contextMenu.Items.Add("Digital Accounting", null, Open_SyncOnline);
                        _contextMenu.Items.Add("Αποσύνδεση", null, Logout);
                    }
                    else
                    {
                        _contextMenu.Items.Add("Ανέβασμα Δεδομένων", null, Open_Upload);
                       
                        _contextMenu.Items.Add("Αποσύνδεση", null, Logout);
                    }
                }

                _contextMenu.Items.Add(new ToolStripSeparator());
            }
            else
            {
                _contextMenu.Items.Add("Επανασύνδεση", null, AppHelper.Application.CustomApplicationContext_OnInit);
            }

            _contextMenu.Items.Add("Έξοδος", null, Exit);
        }

        /// <summary>
        /// Only exactly three importer connections, outside IsSol mode and with no changed
        /// settings, brings up the notification form. Every other case sets ForceOpenMainForm and
        /// loads Sync, so two connections and four connections both open Sync.
        /// </summary>
        private void Open_Main(object sender, EventArgs e)
        {
            if (AppHelper.Application.Importer.Connections.Count == 3 && 
                !AppHelper.Application.IsSol && 
                !AppHelper.Application.SettingsChanged)
            {
                AppHelper.Application.NotificationFormStandalone.Show();
                AppHelper.Application.NotificationFormStandalone.Activate();
                return;
            }

            AppHelper.ForceOpenMainForm = true;
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Sync, true, true);
        }

        /// <summary>
        /// A non-zero count shows the fixed notifications icon with a count tooltip. Zero restores
        /// the default icon and the default tooltip text.
        /// </summary>
        internal void CheckUnreadTray(int count)
        {
            if (count != 0)
            {
                SetNotificationsIcon(count);
                return;
            }

            _notyIcon.Icon = _missingImage;
            AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = _missingImage);
            AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = _missingImage);
            _notyIcon.Text = "Η εφαρμογή τρέχει στο παρασκήνιο!";
        }

        private void SetNotificationsIcon(int count)
        {
            _notyIcon.Icon = _notificationImage;
            AppHelper.Application.NotificationFormStandalone.SafeInvoke(x => x.Icon = _notificationImage);
            AppHelper.Application.MainForm.SafeInvoke(x => x.Icon = _notificationImage);
            // A count of 1 gives the singular wording and 5 the plural; the number appears only in
            // the tooltip, never in the image.
            _notyIcon.Text = count > 1 ? "Έχετε " + count + " νέες ειδοποιήσεις" : "Έχετε " + count + " νέα ειδοποίηση";
        }

        private void Open_Settings(object sender, EventArgs e)
        {
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Settings, true, true);
        }

        /// <summary>
        /// Does nothing unless the user answers Yes. After logout, sync initialization is reset,
        /// the application init routine runs again and the Login form is loaded.
        /// </summary>
        private void Logout(object sender, EventArgs e)
        {
            var result = DXMessageBox.Show(Consts.LogoutConfirmationMessage, "Επιβεβαίωση εξόδου", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                AppHelper.Application.UserManager.LogoutUser();
                if (!AppHelper.Application.IsSol)
                {
                    AppHelper.Application.NotificationFormStandalone.HidePanel(false);
                    AppHelper.Application.NotificationFormStandalone = null;
                    AppHelper.Application.LocalNotifications = null;
                    AppHelper.Application.NotificationFormStandalone.Show();
                    AppHelper.Application.NotificationFormStandalone.Activate();
                }
                // HasInitialized is cleared before the init routine runs again.
                AppHelper.Application.SyncManager.HasInitialized = false;
                AppHelper.Application.CustomApplicationContext_OnInit(this, null);
                AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Login, true, false);
            }
        }

        private void Open_Login(object sender, EventArgs e)
        {
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Login, true, true);
        }

        /// <summary>
        /// Exit goes through the Exit child form instead of closing the application here.
        /// </summary>
        private void Exit(object sender, EventArgs e)
        {
            AppHelper.Application.MainForm.Opacity = 100;
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Exit, true, true);
        }

        /// <summary>
        /// Opens the address with its default handler through Process.Start.
        /// </summary>
        private void Site_Click(object sender, EventArgs e)
        {
            Process.Start("http://portal.vendor.example");
        }

        private void Forgot_Click(object sender, EventArgs e)
        {
            Process.Start("http://portal.vendor.example/el/Account/ForgotPassword");
        }

        private void Support_Click(object sender, EventArgs e)
        {
            Process.Start("http://portal.vendor.example/Contact/Form");
        }

        private void Open_Upload(object sender, EventArgs e)
        {
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.Upload, true, true);
        }

        /// <summary>
        /// Sets ForceOpenMainForm before loading, as Open_Main does for Sync; unlike most LoadForm
        /// calls in this class, the last argument here is false.
        /// </summary>
        private void Open_SyncOnline(object sender, EventArgs e)
        {
            AppHelper.ForceOpenMainForm = true;
            AppHelper.Application.MainForm.LoadForm(AppHelper.UI_ChildForms.DigitalAccounting, true, false);
        }

        /// <summary>
        /// Used by both Opening and Closing, so the menu is empty between uses.
        /// </summary>
        private void RemoveItems()
        {
            _contextMenu.Items.Clear();
        }

        /// <summary>
        /// Only hides the icon; the NotifyIcon and its menu are not disposed here.
        /// </summary>
        internal void SetTrayVisibility()
        {
            _notyIcon.Visible = false;
        }
        #endregion
    }
}
