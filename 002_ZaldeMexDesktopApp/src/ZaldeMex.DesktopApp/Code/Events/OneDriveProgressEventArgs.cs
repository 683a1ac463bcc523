/*
 * Event data deriving from EventArgs that reports a processed count against a total, along with
 * the OneDriveDownloaderWorker instance and a OneDriveResult value.
 */
using System;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Events
{
    public class OneDriveProgressEventArgs : EventArgs
    {
        public int TotalDocuments { get; set; }
        public int ProcessedDocuments { get; set; }
        public OneDriveDownloaderWorker Worker { get; set; }
        public OneDriveResult Result { get; set; }
    }
}
