/*
 * Wraps the single flag IsInitialSync in an object with no other members.
 */
namespace ZaldeMex.DesktopApp.Models
{
    public class ecIsInitialSyncModel
    {
        public bool IsInitialSync { get; set; }
    }
}
