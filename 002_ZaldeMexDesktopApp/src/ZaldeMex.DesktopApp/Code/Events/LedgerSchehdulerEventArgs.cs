using System;
using EvriVex.ModelObjects.Tables;

namespace ZaldeMex.DesktopApp.Events
{
    public class LedgerSchehdulerEventArgs : EventArgs
    {
        public bool StartTransfer;
    }
}
