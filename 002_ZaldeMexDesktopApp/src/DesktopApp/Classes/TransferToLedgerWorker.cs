/*
 * A worker whose only change is the TransferToLedger TaskType, so its tasks are logged under that
 * type.
 */
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class TransferToLedgerWorker : DigitalBackgroundWorker
    {
        public TransferToLedgerWorker() : base()
        {
            TaskType = DigitalAccountingTaskTypeEnum.TransferToLedger;
        }
    }

    

}
