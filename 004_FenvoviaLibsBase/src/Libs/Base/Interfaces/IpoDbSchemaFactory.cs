/*
 * Schema lookup for database tables. It lists table names, optionally including virtual ones, and
 * fetches a table definition or table info by name, with or without a domain, either directly or
 * from cache. It also finds a field's foreign key in simple or complex form, maps a logical name
 * to a table name, and clears one table from the cache.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Schema;
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(poDbSchemaFactory))]
    [poServiceObjectServer("Fenvovia", typeof(poDbSchemaFactory))]
    public interface IpoDbSchemaFactory
    {
        string[] GetTableNames(bool includeVirtuals);
        poSchemaDbTable GetDbTable(string tableName);
        poSchemaDbTable GetDbTable(string domain, string tableName);
        poSchemaDbTable GetDbTableFromCache(string tableName);
        poSchemaDbTable GetDbTableFromCache(string domain, string tableName);
        poDbTableInfo GetDbTableInfo(string tableName);
        poDbTableInfo GetDbTableInfo(string domain, string tableName);
        poDbTableInfo GetDbTableInfoFromCache(string domain, string tableName);
        poDbTableInfo GetDbTableInfoFromCache(string tableName);
        poSchemaDbTableFKey GetFieldFKey(poSchemaDbTable table, string fieldName);
        poSchemaDbTableFKey GetFieldFKey(string tableName, string fieldName);
        poSchemaDbTableFKey GetFieldFKeyComplex(poSchemaDbTable table, string fieldName);
        string GetTableNameFromLogicalName(string logicalName);
        List<String> GetTableNames();
        /// <summary>
        /// ClearDbTableCache takes only a table name and has no domain overload, unlike the lookup
        /// methods above.
        /// </summary>
        void ClearDbTableCache(string tableName);
    }
}
