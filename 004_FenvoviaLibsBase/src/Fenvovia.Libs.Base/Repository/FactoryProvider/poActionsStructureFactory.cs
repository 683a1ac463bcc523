/*
 * Builds action structures on request by asking the schema manager for a match on schema type and
 * domain name, passing along the app context stored by Init.
 */
namespace Fenvovia.Libs.Base.Repository.FactoryProvider
{
    using Fenvovia.Libs.Base.Interfaces;
    using Fenvovia.Libs.Base.Schema;

    internal class poActionsStructureFactory : IpoActionsStructureFactory, IpoAppContextInit
    {
        IpoAppContext _applicationContext;

        void IpoAppContextInit.Init(IpoAppContext applicationContext)
        {
            this._applicationContext = applicationContext;
        }

        public poActionsStructure Create(string schemaType, string domainName)
        {
            // If Init has not run first, the stored context is still null when it is passed here.
            return poSchemaManager.Instance.Get<poSchemaActionsStructureAttribute, poActionsStructure>(schemaType, domainName, this._applicationContext);
        }
    }
}
