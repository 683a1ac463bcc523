/*
 * Enumerations for report layout: pivot field summary modes, vertical and horizontal object
 * alignment, which pages an object prints on, page size and page orientation.
 */
namespace Fenvovia.Libs.Base.Reports
{
    public enum poPivotUserFieldSummaryType
    {
        /// <summary>
        /// Default is the zero value, so an unset summary type field ends up here.
        /// </summary>
        Default,
        PercentOfColumn,
        PercentOfColumnGrandTotal,
        PercentOfRow,
        PercentOfRowGrandTotal
    }

    public enum poReportObjectVAllignment
    {
        Top,
        Bottom
    }

    public enum poReportObjectHAllignment
    {
        Left,
        Center,
        Right
    }

    public enum poReportObjectPrintOn
    {
        EveryPage,
        FirstPage,
        LastPage
    }

    public enum poReportPageKindEnum
    {
        A4,
        A3,
        A5,
        Letter,
        Legal,
        Executive,
        Custom
    }

    public enum poReportPageOrientationEnum
    {
        Portrait,
        Landscape
    }
}
