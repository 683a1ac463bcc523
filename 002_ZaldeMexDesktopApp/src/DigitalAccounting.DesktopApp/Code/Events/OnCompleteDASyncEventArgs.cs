/*
 * Declares an empty class with no members, so an instance carries no data.
 */
namespace ZaldeMex.DesktopApp.Events
{
    public class OnCompleteDASyncEventArgs
    {
    }
}
