/*
 * Event data with two public boolean fields, IsRunning and IsCancelling, both false unless set.
 */
using System;

namespace ZaldeMex.DesktopApp.Events
{
    public class GDriveDownloaderWorkerEventArgs : EventArgs
    {
        public bool IsRunning;
        public bool IsCancelling;
    }
}
