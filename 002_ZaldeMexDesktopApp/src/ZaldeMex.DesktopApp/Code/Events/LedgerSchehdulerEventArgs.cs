/*
 * EventArgs subclass with a single public boolean field, StartTransfer, which is false unless set.
 */
using System;

namespace ZaldeMex.DesktopApp.Events
{
    public class LedgerSchehdulerEventArgs : EventArgs
    {
        public bool StartTransfer;
    }
}
