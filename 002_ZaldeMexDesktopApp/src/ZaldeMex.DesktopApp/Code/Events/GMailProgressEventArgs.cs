/*
 * Event data deriving from EventArgs that reports a processed count against a total, along with
 * the GMailDownloaderWorker instance and a GMailResult value.
 */
using System;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Events
{
    public class GMailProgressEventArgs : EventArgs
    {
        public int TotalDocuments { get; set; }
        public int ProcessedDocuments { get; set; }
        public GMailDownloaderWorker Worker { get; set; }
        public GMailResult Result { get; set; }
    }
}
