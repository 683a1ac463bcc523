/*
 * Event data deriving from EventArgs that carries a processed count against a total, three
 * TimeSpan durations and a TransferToLedgerWorker reference, all settable by whoever raises it.
 */
using System;
using ZaldeMex.DesktopApp.Classes;
namespace ZaldeMex.DesktopApp.Events
{

    public class ProcessDocumentEventArgs : EventArgs
    {
        public int TotalDocuments { get; set; }
        public int ProcessedDocuments { get; set; }
        public TimeSpan ProcessElapsed { get; set; }
        public TimeSpan OcrProcessElapsed { get; set; }
        public TimeSpan MeanProcessTime { get; set; }
        public TransferToLedgerWorker Worker { get; set; }
    }
}
