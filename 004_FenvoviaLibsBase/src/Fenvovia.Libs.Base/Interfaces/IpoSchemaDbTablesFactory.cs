/*
 * Looks up schema table definitions by name, or by domain and name, and lists table names with or
 * without virtual tables. Both attributes reference poSchemaDbTablesFactory by type.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Schema.Factories;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(poSchemaDbTablesFactory))]
    [poServiceObjectServer("Fenvovia", typeof(poSchemaDbTablesFactory))]
    public interface IpoSchemaDbTablesFactory
    {
        string[] GetTableNames(bool includeVirtuals);

        poSchemaDbTable GetTable(string name);

        poSchemaDbTable GetTable(string domain, string name);
    }
}
