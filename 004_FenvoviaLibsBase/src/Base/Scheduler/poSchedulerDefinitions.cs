/*
 * Enumerations for report e-mail recipient kinds, scheduler task kinds and Windows scheduler user
 * types.
 */
namespace Fenvovia.Libs.Base.Scheduler
{
    public enum poSchedulerReportEmailKind
    {
        To,
        Cc,
        Bcc
    }

    public enum poSchedulerTaskKind
    {
        Every,
        Daily,
        Windows
    }

    public enum poWinSchedulerUserType
    {
        Current,
        Network,
        Defined
    }

}
