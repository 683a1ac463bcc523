namespace ZaldeMex.DesktopApp.Classes
{
    public abstract partial class DbConnection
    {
        /// <summary>
        /// Κανένας άλλος connector δεν συγχρονίζει τη βάση: παίρνει το κλείδωμα του συγχρονισμού.
        /// </summary>
        internal virtual bool IsConnectorIdle()
        {
            return isAvailableForSync();
        }

        /// <summary>
        /// Τέλος συγχρονισμού: αφήνει το κλείδωμα.
        /// </summary>
        internal virtual void OnSyncCompleted()
        {
            releaseLock();
        }

        internal virtual bool isAvailableForSync()
        {
            return true;
        }

        internal virtual void releaseLock()
        {
        }

        internal virtual bool CheckCloudTables()
        {
            return true;
        }

        internal virtual void UpdateCloudTables()
        {
        }
    }
}
