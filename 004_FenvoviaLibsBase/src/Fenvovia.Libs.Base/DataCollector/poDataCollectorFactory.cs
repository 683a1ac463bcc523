/*
 * Builds and initializes data collectors: schema-registered collectors are found by schema and
 * collector name and created by reflection, while custom-report collectors are built from a guid.
 * Init must run first, because every Create passes the stored application context into the
 * collector's Init.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.DataCollector
{
    class poDataCollectorFactory : IpoDataCollectorsFactory, IpoAppContextInit 
    {
        IpoAppContext _appContext;

        public void Init(IpoAppContext appContext)
        {
            _appContext = appContext;
        }

        public poDataCollector Create(string schemaName, string collectorName)
        {
            // The resolved type must derive from poDataCollector, because Init is called on the
            // cast result.
            var dataCollector = Activator.CreateInstance(poSchemaManager.Instance.SchemaGetType<poSchemaDataCollectorAttribute>(schemaName, collectorName)) as poDataCollector;

            dataCollector.Init(_appContext, null);
            // Only this overload, the one without storage, checks the report title.
            dataCollector.CheckReportTitle();

            return dataCollector;
        }

        public poDataCollector Create(string schemaName, string collectorName, poDataCollectorStorage dataStorage)
        {
            var dataCollector = Activator.CreateInstance(poSchemaManager.Instance.SchemaGetType<poSchemaDataCollectorAttribute>(schemaName, collectorName)) as poDataCollector;

            dataCollector.Init(_appContext, dataStorage);

            return dataCollector;
        }

        public poCustomDataCollector Create(string guid, poDataCollectorStorage dataStorage)
        {
            var dataCollector = poCustomDataCollector.CreateFromCustomReport(_appContext, guid);

            dataCollector.Init(_appContext, dataStorage);

            return dataCollector;
        }
    }
}
