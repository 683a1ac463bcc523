/*
 * Event data deriving from EventArgs that reports a processed count against a total, along with
 * the GDriveDownloaderWorker instance and a GDriveResult value.
 */
using System;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Events
{
    public class GDriveProgressEventArgs : EventArgs
    {
        public int TotalDocuments { get; set; }
        public int ProcessedDocuments { get; set; }
        public GDriveDownloaderWorker Worker { get; set; }
        public GDriveResult Result { get; set; }
    }
}
