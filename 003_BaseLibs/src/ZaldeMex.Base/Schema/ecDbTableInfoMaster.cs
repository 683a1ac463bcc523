/*
 * Declares a table-info type that adds nothing to ecDbTableInfo.
 */
namespace ZaldeMex.Libs.Base.Schema
{
    public class ecDbTableInfoMaster : ecDbTableInfo
    {
    }
}
