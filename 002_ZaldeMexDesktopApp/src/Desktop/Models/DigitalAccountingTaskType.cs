/*
 * Identifies the kind of work an accounting task performs; members run 0 to 4, with Other fixed at
 * 99.
 */
namespace ZaldeMex.DesktopApp.Models
{
    public enum DigitalAccountingTaskTypeEnum
    {
        Scanner,            // 0
        TransferToLedger,   // 1
        SyncFromGDrive,     // 2
        SyncFromGMail,      // 3
        SyncFromΟneDrive,   // 4
        Other = 99,         // 99
    }
}
