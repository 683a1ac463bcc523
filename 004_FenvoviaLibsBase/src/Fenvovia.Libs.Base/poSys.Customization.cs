using System;
using System.Linq;
using Fenvovia.Libs.Base.Customization;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys: tables of the user-defined (custom) objects
    /// </summary>
    public partial class poSys
    {
        /// <summary>
        /// Table of a custom object by its name, or null
        /// </summary>
        public static poSchemaDbTable GetCustomTable(IpoAppContext appContext, string tableName)
        {
            IpoObjectServices services = (IpoObjectServices)appContext;
            IpoCustomObjectsHelper helper = services.GetService<IpoCustomObjectsHelper>();
            foreach (poCustomizationListItem item in services.GetService<IpoCustomization>().GetService<poCustomizationCustomObjects>().GetList())
            {
                poCustomizationCustomObjectData data = helper.Get(item.ObjectKey);
                poSchemaDbTable table = data == null || data.DbTables == null ? null :
                    data.DbTables.FirstOrDefault(p => string.Equals(p.Name, tableName, StringComparison.OrdinalIgnoreCase));
                if (table != null)
                {
                    return table;
                }
            }
            return null;
        }
    }
}
