/*
 * A background worker whose task type is set to the scanner value when it is constructed.
 */
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class ScannerWorker : DigitalBackgroundWorker
    {
        public ScannerWorker() : base()
        {
            TaskType = DigitalAccountingTaskTypeEnum.Scanner;
        }
    }
}
