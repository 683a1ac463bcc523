/*
 * Lists and creates app importers whose schema domain belongs to the current application.
 * SchemaItems queries the schema manager on each access and keeps the registered import classes
 * whose domain is among AppContext's domains. Items is built from them once, as a cached list of
 * class name, description and menu name for the importers reporting IsAvailable. Get instantiates
 * one importer by class full name. All three read AppContext, so the interface Init must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.AppImports;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.AppImports
{
    /// <summary>
    /// Factory production of Importer object
    /// </summary>
    class poAppImportsFactory : IpoAppImportsFactory, IpoAppContextInit
    {
        IpoAppContext AppContext;

        /// <summary>
        /// Cache for Items; null until the first read, then reused on every later read.
        /// </summary>
        List<Tuple<string, string, string>> _items;

        /// <summary>
        /// Names of App imports
        /// </summary>
        public List<Tuple<string, string, string>> Items
        {
            get
            {
                // Prepare lazily
                if (poSys.IsNull(_items))
                {
                    _items = new List<Tuple<string, string, string>>();
                    foreach (poSchemaItem schemaImport in SchemaItems)
                    {
                        // Each schema item is instantiated so that its availability and display
                        // texts can be read.
                        poAppImport imp = poSchemaManager.Instance.Get<poAppImport>(schemaImport, AppContext);
                        if (imp.IsAvailable)
                        {
                            _items.Add(new Tuple<string, string, string>(schemaImport.ClassFullName, imp.Description, imp.MenuName));
                        }
                    }
                }
                return _items;
            }
        }

        /// <summary>
        /// Init context
        /// </summary>
        /// <param name="appContext"></param>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            AppContext = appContext;
        }

        /// <summary>
        /// Prepare App import object
        /// </summary>
        /// <param name="importClass"></param>
        public poAppImport Get(string importClass)
        {
            // Matches by exact class full name; when nothing matches, null is passed on to the
            // schema manager.
            poSchemaItem pio = SchemaItems.FirstOrDefault(p => p.ClassFullName == importClass);
            return poSchemaManager.Instance.Get<poAppImport>(pio, AppContext);
        }

        /// <summary>
        /// Schema items
        /// </summary>
        public List<poSchemaItem> SchemaItems
        {
            get
            {
                return poSchemaManager.Instance.SchemaGetItems<poSchemaAppImportAttribute>(
                    p => AppContext.SchemaApplication.ExistInDomains(p.Domain));
            }
        }

    }
}
