/*
 * Creates data collectors by domain and name, optionally with a storage, or a custom collector
 * from a custom report ID and a storage. Both attributes name poDataCollectorFactory.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.DataCollector;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(DataCollector.poDataCollectorFactory))]
    [poServiceObjectServer("Fenvovia", typeof(DataCollector.poDataCollectorFactory))]
    public interface IpoDataCollectorsFactory
    {
        poDataCollector Create(string domain, string name);
        poDataCollector Create(string domain, string name, poDataCollectorStorage storage);
        poCustomDataCollector Create(string customReportID, poDataCollectorStorage storage);
    }
}
