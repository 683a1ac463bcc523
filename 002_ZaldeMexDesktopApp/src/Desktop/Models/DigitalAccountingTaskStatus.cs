/*
 * Lists the lifecycle states of an accounting task, ending in completion or cancellation.
 */
namespace ZaldeMex.DesktopApp.Models
{
    public enum DigitalAccountingTaskStatusEnum { Created, Running, Completed, Cancelled }        
}
