/*
 * Enumerates how accounting tasks start and which product they target.
 */
namespace ZaldeMex.DesktopApp.Models
{
    public enum DigitalAccountingTaskStartKindEnum { Scheduled, Manual }

    /// <summary>
    /// Unassigned members continue from the previous value, so Pylon is 3, ScanHrm 4, Singular 102
    /// and SoftOne 103.
    /// </summary>
    public enum ProductTypeEnum { Tax = 0, Hrm = 1, Log = 2, Pylon, ScanHrm, Test = 100, XLine = 101, Singular, SoftOne};
}
