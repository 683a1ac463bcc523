/*
 * Declares a facilities service interface, extending IpoFacilities and bound by attribute to the
 * acFacilities type, that reports a maximum warehouse count.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Interfaces;
using EvriVex.Libs.Base.Helpers;

namespace EvriVex.Libs.Base.Interfaces
{
    [poServiceObjectClient(clientApp: poAppName.EvriVex, facilityType: typeof(acFacilities))]
    public interface IacFacilities : IpoFacilities
    {
        int GetMaxWarehouses();
    }
}
