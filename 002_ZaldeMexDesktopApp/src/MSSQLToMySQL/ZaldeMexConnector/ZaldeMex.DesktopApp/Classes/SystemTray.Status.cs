namespace ZaldeMex.DesktopApp.Classes
{
    public partial class SystemTray
    {
        /// <summary>
        /// Κλείνει το μενού του εικονιδίου, αν είναι ανοιχτό.
        /// </summary>
        internal void HidePopupMenu()
        {
            _contextMenu.Close();
        }

        /// <summary>
        /// Εικονίδιο ανάλογα με την κατάσταση (αλλαγές ρυθμίσεων, σύνδεση, συγχρονισμός, ειδοποιήσεις).
        /// </summary>
        internal void SetTrayIconFromStatus(bool settingsChanged)
        {
            CheckTrayUpdate();
        }

        internal void SetDisconnected()
        {
            CheckTrayUpdate();
        }

        /// <summary>
        /// Μετά από σύνδεση/αποσύνδεση χρήστη.
        /// </summary>
        internal void ConfigureContainer()
        {
            HidePopupMenu();
            CheckTrayUpdate();
        }

        internal void RefreshStatus()
        {
            CheckTrayUpdate();
        }

        internal void RefreshErrorCount()
        {
            CheckTrayUpdate();
        }

        internal void ShowToolTip()
        {
            ShowNewVersionAvailable();
        }

        internal void UpdateConnectionsNotice()
        {
            ShowSettingsError();
        }

        /// <summary>
        /// Δεν υπάρχει νέα έκδοση: το εικονίδιο επιστρέφει στην κατάστασή του.
        /// </summary>
        internal void HidePreviewTrayIcon()
        {
            CheckTrayUpdate();
        }

        internal void HideIcon()
        {
            SetTrayVisibility();
        }

        internal void HideTrayIcon()
        {
            SetTrayVisibility();
        }

        internal void RemoveTrayIcon()
        {
            SetTrayVisibility();
        }

        internal void DisposeContextMenuStrip()
        {
            _contextMenu.Dispose();
        }
    }
}
