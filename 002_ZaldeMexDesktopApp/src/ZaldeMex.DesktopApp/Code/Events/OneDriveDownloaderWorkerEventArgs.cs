/*
 * Event data with two public boolean fields, IsRunning and IsCancelling, both false unless set.
 */
using System;
using ZaldeMex.DesktopApp.Classes;

namespace ZaldeMex.DesktopApp.Events
{
    public class OneDriveDownloaderWorkerEventArgs : EventArgs
    {
        public bool IsRunning;
        public bool IsCancelling;
    }
}
