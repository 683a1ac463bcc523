/*
 * Holds one settable string, message, and does not derive from EventArgs.
 */
namespace ZaldeMex.DesktopApp.Events
{
    public class MicrosoftEventArgs
    {
        public string message { get; set; }
    }
}
