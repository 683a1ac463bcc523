/*
 * Declares a lookup-master type that adds nothing to its base.
 */
namespace ZaldeMex.Libs.Base.Schema
{
    public class ecDbTableLookUpMaster : EvriVex.Libs.Base.Schema.acDbTableLookUpMaster
    {
    }
}
