/*
 * Script file open modes and Excel column alignments, each pinned to an explicit integer.
 */
namespace Fenvovia.Libs.Base.Script.FileProviders
{
    public enum scFileMode
    {
        Create = 0,
        Overwrite = 1,
        Append = 2,
        Read = 3
    }

    /// <summary>
    /// Values run from 0 to 7 in a fixed order.
    /// </summary>
    public enum scExcelColumnAlignment
    {
        General = 0,
        Left = 1,
        Center = 2,
        CenterContinuous = 3,
        Right = 4,
        Fill = 5,
        Distributed = 6,
        Justify = 7
    }

}
