/*
 * Empty subclass that adds no members to poSelectQuery.
 */
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.SqlOM
{
    public class poDummyQuery : poSelectQuery
    {
    }
}
