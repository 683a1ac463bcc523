/*
 * A single-method factory that builds a poActionsStructure for a domain and name. The client
 * attribute points at poActionsStructureFactory.
 */
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Repository.FactoryProvider;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(poActionsStructureFactory))]
    public interface IpoActionsStructureFactory
    {
        poActionsStructure Create(string domain, string name);
    }
}
