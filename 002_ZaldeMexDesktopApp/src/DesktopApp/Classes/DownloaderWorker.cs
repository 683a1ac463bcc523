/*
 * Three sealed workers that differ only in the TaskType set after the base constructor runs.
 * StartAsync then creates a logged task of that sync kind.
 */
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class GDriveDownloaderWorker : DigitalBackgroundWorker
    {
        public GDriveDownloaderWorker() : base()
        {
            TaskType = DigitalAccountingTaskTypeEnum.SyncFromGDrive;
        }
    }

    public sealed class GMailDownloaderWorker : DigitalBackgroundWorker
    {
        public GMailDownloaderWorker() : base()
        {
            TaskType = DigitalAccountingTaskTypeEnum.SyncFromGMail;
        }
    }


    public sealed class OneDriveDownloaderWorker : DigitalBackgroundWorker
    {
        public OneDriveDownloaderWorker() : base()
        {
            TaskType = DigitalAccountingTaskTypeEnum.SyncFromΟneDrive;
        }
    }



}
