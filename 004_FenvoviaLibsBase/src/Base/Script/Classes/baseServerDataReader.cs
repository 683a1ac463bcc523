/*
 * Lists the server data reader states; Open shares value 0 with Undefined, so the two compare
 * equal.
 */
using Fenvovia.Libs.Base.Attributes;


namespace Fenvovia.Libs.Base.Script.Classes
{
    public enum scServerDataReaderState
    {
        Undefined,
        Open = Undefined,
        Read,
        Closed,
        Error
    }
}
