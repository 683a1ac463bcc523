/*
 * Looks up database table schemas and table info either by a short table name or by a
 * "domain;table" name. Loading is handed to an IpoSchemaDbTablesFactory service taken from the app
 * context, and results can be kept in the context cache. Init must run first, because every other
 * member reads context. A map from upper-cased short name to full name is built lazily and lets
 * callers pass just a table name. Cache entries use the upper-cased "DOMAIN;TABLE" key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Schema
{
internal class poDbSchemaFactory : IpoDbSchemaFactory, IpoAppContextInit
{
  IpoAppContext context;
  /// <summary>
  /// Keys are upper-cased short names and values are full "domain;table" names. The map is filled
  /// once, so tables added afterwards are not found by short name, and a short name shared by
  /// several domains keeps the last full name seen.
  /// </summary>
  Dictionary<string, string> tableNamesMap;



  void IpoAppContextInit.Init(IpoAppContext appContext) { context = appContext; }

  public poSchemaDbTable GetDbTable(string name)
  {
    EnsureTableNamesMap();
    // A name without ';' is a short name, resolved through the map; for example "orders" becomes
    // key "ORDERS", which maps to something like "Sales;Orders". An unknown short name returns
    // null.
    if (name.Split(';').Length == 1)
    {
      if (!tableNamesMap.ContainsKey(name.ToUpper())) return null;
      name = tableNamesMap[name.ToUpper()];
    }
    return ((IpoObjectServices)context).GetService<IpoSchemaDbTablesFactory>().GetTable(name);
  }

  public poSchemaDbTable GetDbTable(string domain, string tableName)
  {
    return ((IpoObjectServices)context).GetService<IpoSchemaDbTablesFactory>().GetTable(domain, tableName);
  }

  public poSchemaDbTable GetDbTableFromCache(string name)
  {
    EnsureTableNamesMap();
    if (name.Split(';').Length == 1)
    {
      if (!tableNamesMap.ContainsKey(name.ToUpper())) return null;
      name = tableNamesMap[name.ToUpper()];
    }
    // By here the name holds at least one ';'. Only the first two segments are used.
    return GetDbTableFromCache(name.Split(';')[0], name.Split(';')[1]);

  }

  public poSchemaDbTable GetDbTableFromCache(string domain, string tableName)
  {
    // Upper-casing both parts makes cache lookups case-insensitive. The delegate builds the item
    // from the tables service whenever the cache needs to load it.
    return context.Cache.Get(domain.ToUpper() + ";" + tableName.ToUpper(),
      delegate(IpoAppContext appContext)
      {
        return new DbTableCacheItem { Table = ((IpoObjectServices)appContext).GetService<IpoSchemaDbTablesFactory>().GetTable(domain, tableName) };
      }).Table;
  }

  public void ClearDbTableCache(string name)
  {
    EnsureTableNamesMap();
    if (name.Split(';').Length == 1)
    {
      if (!tableNamesMap.ContainsKey(name.ToUpper())) return;
      name = tableNamesMap[name.ToUpper()];
    }
    // Marks the table item dirty under the same key GetDbTableFromCache uses. Cached table info
    // under that key is not touched.
    context.Cache.SetDirty<DbTableCacheItem>(name.Split(';')[0].ToUpper() + ";" + name.Split(';')[1].ToUpper());
  }

  public poDbTableInfo GetDbTableInfo(string name)
  {
    EnsureTableNamesMap();
    // Unlike GetDbTable, this always goes through the map. A "domain;table" string can never
    // match, since map keys hold no ';', so it returns null.
    if (!tableNamesMap.ContainsKey(name.ToUpper())) return null;
    return poSchemaManager.Instance.GetOrDefault<poSchemaDbTableInfoAttribute, poDbTableInfo>
      (tableNamesMap[name.ToUpper()].Split(';')[0], tableNamesMap[name.ToUpper()].Split(';')[1], context);
  }

  public poDbTableInfo GetDbTableInfo(string domain, string tableName)
  {
    return poSchemaManager.Instance.GetOrDefault<poSchemaDbTableInfoAttribute, poDbTableInfo>(domain, tableName, context);
  }

  public poDbTableInfo GetDbTableInfoFromCache(string name)
  {
    EnsureTableNamesMap();
    if (!tableNamesMap.ContainsKey(name.ToUpper())) return null;
    return GetDbTableInfoFromCache(tableNamesMap[name.ToUpper()].Split(';')[0], tableNamesMap[name.ToUpper()].Split(';')[1]);
  }

  public poDbTableInfo GetDbTableInfoFromCache(string domain, string tableName)
  {
    return context.Cache.Get(domain.ToUpper() + ";" + tableName.ToUpper(),
          delegate(IpoAppContext appContext)
          {
            return new DbTableInfoCacheItem
            {
              TableInfo = poSchemaManager.Instance.GetOrDefault<poSchemaDbTableInfoAttribute, poDbTableInfo>
              (domain, tableName, appContext)
            };
          }).TableInfo;
  }

  /// <summary>
  /// Every name from GetTableNames(false) needs a ';', or the indexing below throws.
  /// </summary>
  void EnsureTableNamesMap()
  {
    if (tableNamesMap == null)
    {
      tableNamesMap = new Dictionary<string, string>();
      foreach (var name in ((IpoObjectServices)context).GetService<IpoSchemaDbTablesFactory>().GetTableNames(false))
      {
        tableNamesMap[name.Split(';')[1].ToUpper()] = name;
      }
    }
  }

  public poSchemaDbTableFKey GetFieldFKey(poSchemaDbTable table, string fieldName)
  {
    // Compares case-insensitively against the whole Fields string, so a composite key matches only
    // if the exact joined string is passed.
    var fKey = table.ForeignKeys.FirstOrDefault(
      p => (String.Compare(p.Fields, fieldName, true) == 0));

    if (fKey == null) return null;
    return fKey;
  }

  public poSchemaDbTableFKey GetFieldFKeyComplex(poSchemaDbTable table, string fieldName)
  {
    // The field must equal one of the ';'-separated Fields, case-sensitively. The key is kept only
    // if the foreign table's PKeyFields string is one of its ForeignFields. Only the first
    // matching key is checked.
    var fKey = table.ForeignKeys.FirstOrDefault(p => p.Fields.Split(';').Contains(fieldName));
    if (fKey != null)
    {
      var fTable = GetDbTableFromCache(fKey.ForeignTableName);
      if (fTable != null && fKey.ForeignFields.Split(';').Contains(fTable.PKeyFields))
        return fKey;
    }
    return null;
  }

  public poSchemaDbTableFKey GetFieldFKey(string tableName, string fieldName)
  {
    var table = GetDbTable(tableName);
    if (table == null)
      return null;

    return GetFieldFKey(table, fieldName);
  }

  public string GetTableNameFromLogicalName(string logicalName)
  {
    // Builds the object for the logical "domain;name" and asks it for its table name. The using
    // block disposes the object afterwards.
    using (IpoObject pObj = context.CreateObject(logicalName.Split(';')[0], logicalName.Split(';')[1]))
    {
      return pObj.InvokeMethod<string>("GetTableName");
    }
  }

  public List<string> GetTableNames()
  {
    List<string> names = new List<string>();
    foreach (string fullName in ((IpoObjectServices)context).GetService<IpoSchemaDbTablesFactory>().GetTableNames(false))
    {
      string[] aSplitted = fullName.Split(';');
      // Names without ';' are kept whole. Identical table names from different domains collapse
      // into one entry: "Sales;Orders" and "Archive;Orders" give "Orders" once.
      string name = aSplitted.Length == 1 ? aSplitted[0] : aSplitted[1];
      if (!names.Contains(name))
        names.Add(name);
    }
    return names;
  }

  public string[] GetTableNames(bool excludeContentTables)
  {
    return ((IpoObjectServices)context).GetService<IpoSchemaDbTablesFactory>().GetTableNames(excludeContentTables);
  }

  /// <summary>
  /// Wrappers that let the table and its info be stored as cache items.
  /// </summary>
  class DbTableInfoCacheItem : IpoCacheItem
  {
    public poDbTableInfo TableInfo { get; set; }
  }

  class DbTableCacheItem : IpoCacheItem
  {
    public poSchemaDbTable Table { get; set; }
  }

}
}
