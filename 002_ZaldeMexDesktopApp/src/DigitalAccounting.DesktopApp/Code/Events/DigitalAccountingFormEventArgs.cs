/*
 * Holds a single settable flag, TransferToLedgerEnabled, and does not derive from EventArgs.
 */
using EvriVex.ModelObjects;

namespace ZaldeMex.DesktopApp.Events
{
    public class DigitalAccountingFormEventArgs
    {
        public bool TransferToLedgerEnabled { get; set; }
    }
}
