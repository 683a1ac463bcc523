using EvriVex.ModelObjects.Tables;


namespace ZaldeMex.DesktopApp.Events
{
   public class OnCompleteTransferToLedgerEventArgs
    {
    }
}
