/*
 * Sort direction for ordering, with Ascending as 0 and Descending as 1.
 */
using System.Linq.Expressions;

namespace Fenvovia.Libs.Base.LINQ
{
    public enum poOrderByDirection
    {
        Ascending = 0,
        Descending = 1
    }
}
