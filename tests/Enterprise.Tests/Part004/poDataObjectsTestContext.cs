using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM.Render;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// Server context for data objects: its database is a TestDb, its customization a TestCustomization
    /// </summary>
    internal class TestDataContext : TestAppContext
    {
        public TestDataContext(TestDb db)
        {
            Info.Domains.Add("Fenvovia");
            Db = db;
            AddService<IpoDbSchemaFactory>(new NoExtensionFields());
            AddService<IpoCustomization>(poSys.Create<TestCustomization>(this));
            SystemParams = poSys.Create<poSystemParams>(this);
        }

        /// <summary>
        /// The host scans the schema at start; in the tests the scan finds no table information
        /// </summary>
        public static void SchemaScannedEmpty()
        {
            var manager = poSchemaManager.Instance;
            if (manager.SortedSchemaItems == null)
            {
                typeof(poSchemaManager).GetProperty("SortedSchemaItems").SetValue(manager, new SortedDictionary<string, poSchemaItem>());
                typeof(poSchemaManager).GetProperty("SchemaItems").SetValue(manager, new List<poSchemaItem>());
            }
        }

        private class NoExtensionFields : IpoDbSchemaFactory
        {
            public poSchemaDbTable GetDbTable(string tableName) { return null; }
            public string[] GetTableNames(bool includeVirtuals) { throw new NotSupportedException(); }
            public poSchemaDbTable GetDbTable(string domain, string tableName) { throw new NotSupportedException(); }
            public poSchemaDbTable GetDbTableFromCache(string tableName) { throw new NotSupportedException(); }
            public poSchemaDbTable GetDbTableFromCache(string domain, string tableName) { throw new NotSupportedException(); }
            public poDbTableInfo GetDbTableInfo(string tableName) { throw new NotSupportedException(); }
            public poDbTableInfo GetDbTableInfo(string domain, string tableName) { throw new NotSupportedException(); }
            public poDbTableInfo GetDbTableInfoFromCache(string domain, string tableName) { throw new NotSupportedException(); }
            public poDbTableInfo GetDbTableInfoFromCache(string tableName) { throw new NotSupportedException(); }
            public poSchemaDbTableFKey GetFieldFKey(poSchemaDbTable table, string fieldName) { throw new NotSupportedException(); }
            public poSchemaDbTableFKey GetFieldFKey(string tableName, string fieldName) { throw new NotSupportedException(); }
            public poSchemaDbTableFKey GetFieldFKeyComplex(poSchemaDbTable table, string fieldName) { throw new NotSupportedException(); }
            public string GetTableNameFromLogicalName(string logicalName) { throw new NotSupportedException(); }
            public List<string> GetTableNames() { throw new NotSupportedException(); }
            public void ClearDbTableCache(string tableName) { throw new NotSupportedException(); }
        }
    }

    /// <summary>
    /// Database of the tests: answers reads from its tables (without filtering) and records every statement handed to it,
    /// rendered by the SqlOM renderer with the parameter values written in
    /// </summary>
    internal class TestDb : IpoDb
    {
        private readonly SqlOmRenderer renderer = new SqlOmRenderer();

        public TestDb()
        {
            Tables = new DataSet();
            Statements = new List<string>();
        }

        public DataSet Tables { get; private set; }
        public List<string> Statements { get; private set; }

        public poDbType DbType { get { return poDbType.MsSQL; } }
        public ISqlOmRenderer SqlOmRender { get { return renderer; } }

        public DataSet ExecuteResultSet(string text, poDbCommandArgs args)
        {
            var result = new DataSet();
            var name = Regex.Match(text, @"from\s+(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
            result.Tables.Add(Tables.Tables.Contains(name) ? Tables.Tables[name].Copy() : new DataTable(name));
            return result;
        }

        public void SqlOmFillDataSet(DataSet dataSet, poSelectQuery selectQuery)
        {
            Record(renderer.RenderSelect(selectQuery), selectQuery.Args);
            if (Tables.Tables.Contains(selectQuery.Args.TableName))
            {
                dataSet.Tables[selectQuery.Args.TableName].Merge(Tables.Tables[selectQuery.Args.TableName], false, MissingSchemaAction.Ignore);
            }
        }

        public int SqlOmExecuteNonQuery(poInsertQuery insertQuery) { return Record(renderer.RenderInsert(insertQuery), insertQuery.Args); }
        public int SqlOmExecuteNonQuery(poUpdateQuery updateQuery) { return Record(renderer.RenderUpdate(updateQuery), updateQuery.Args); }
        public int SqlOmExecuteNonQuery(poDeleteQuery deleteQuery) { return Record(renderer.RenderDelete(deleteQuery), deleteQuery.Args); }

        private int Record(string sql, poDbCommandArgs args)
        {
            foreach (var arg in args.OrderByDescending(a => a.Name.Length))
            {
                sql = sql.Replace(arg.Name, arg.Value is string ? "'" + arg.Value + "'" : Convert.ToString(arg.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            Statements.Add(sql);
            return 1;
        }

        public bool MultiProcessSupported { get { return false; } }
        public bool InTransaction { get { return false; } }
        public void Dispose() { }

        public void Check() { throw new NotSupportedException(); }
        public object ExecuteScalar(string text, poDbCommandArgs args) { throw new NotSupportedException(); }
        public T ExecuteScalar<T>(string text, poDbCommandArgs args) { throw new NotSupportedException(); }
        public int ExecuteNonQuery(string text, poDbCommandArgs args) { throw new NotSupportedException(); }
        public void FillDataSet(DataSet dataSet, string text, poDbCommandArgs args) { throw new NotSupportedException(); }
        public void SaveDataSet(DataSet ds) { throw new NotSupportedException(); }
        public void SaveDataSet(DataSet ds, string tableName, DataRowState? rowState) { throw new NotSupportedException(); }
        public void BeginTransaction() { throw new NotSupportedException(); }
        public void Commit() { throw new NotSupportedException(); }
        public void RollBack() { throw new NotSupportedException(); }
        public IpoObjectServices Services { get { throw new NotSupportedException(); } }
        public DataSet SqlOmExecuteResultSet(poSelectQuery selectQuery) { throw new NotSupportedException(); }
        public object SqlOmExecuteScalar(poSelectQuery selectQuery) { throw new NotSupportedException(); }
        public T SqlOmExecuteScalar<T>(poSelectQuery selectQuery) { throw new NotSupportedException(); }
        public IpoDb Clone() { throw new NotSupportedException(); }
        public IpoDbDataReader CreateDataReader(string text, poDbCommandArgs args) { throw new NotSupportedException(); }
        public long SequenceNext(string name, string tableName, string fieldName) { throw new NotSupportedException(); }
        public long SequenceNext(string name, Func<IpoDb, long> callback) { throw new NotSupportedException(); }
        public void SequenceSet(string name, long pos) { throw new NotSupportedException(); }
        public void SequenceDrop(string name) { throw new NotSupportedException(); }
        public void SequenceCreate(string name, string tableName, string fieldName) { throw new NotSupportedException(); }
        public void SequenceCreate(string name, Func<IpoDb, long> callback) { throw new NotSupportedException(); }
        public void DeleteCascadeData(poCascadeJobArgs args) { throw new NotSupportedException(); }
        public object SpecialCommand(string cmd, params object[] args) { throw new NotSupportedException(); }
        public void BulkInsert(DataTable table) { throw new NotSupportedException(); }
        public string MultiProcessSeparator { get { throw new NotSupportedException(); } }
        public int MultiProcessCount { get { throw new NotSupportedException(); } }
        public string MultiProcessFormatCommandText(string text) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Customization records for everyone, kept in memory: objectKey -> data
    /// </summary>
    internal class TestCustomization : poCustomizationBase
    {
        public static readonly Dictionary<string, poCustomizationData> Records = new Dictionary<string, poCustomizationData>();

        protected override DataSet GetDbRecs(string id)
        {
            var table = new DataTable();
            foreach (var column in new[] { "poobjectkey", "pogroupid", "pouserid", "pokey3", "pokey4", "pokey5", "poname" })
            {
                table.Columns.Add(column);
            }
            foreach (var objectKey in Records.Keys)
            {
                table.Rows.Add(objectKey, null, Guid.Empty.ToString(), null, null, null, "default");
            }
            var result = new DataSet();
            result.Tables.Add(table);
            return result;
        }

        protected override poCustomizationData GetCore(string id, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
        {
            poCustomizationData data;
            return Records.TryGetValue(objectKey, out data) ? data : null;
        }

        protected override void SaveCore(string id, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name, poCustomizationData data) { throw new NotSupportedException(); }
        protected override void DeleteCore(string id, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name) { throw new NotSupportedException(); }
    }
}
