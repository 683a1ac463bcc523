using System;
using System.Data;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Mono.Data.Sqlite;
using Reeb.SqlOM.Render;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// IpoDb over an in-memory SQLite database (Mono's), for tests: SqlOM queries are rendered by the
    /// SQL Server renderer, whose [quoted] names, @parameters and current_timestamp SQLite reads too
    /// </summary>
    internal sealed class SqliteTestDb : IpoDb
    {
        private readonly SqliteConnection _Connection = new SqliteConnection("Data Source=:memory:");
        private readonly ISqlOmRenderer _Renderer = new SqlOmRenderer();

        public SqliteTestDb(params string[] ddl)
        {
            _Connection.Open();
            foreach (string text in ddl)
            {
                ExecuteNonQuery(text, null);
            }
        }

        private SqliteCommand Command(string text, poDbCommandArgs args)
        {
            SqliteCommand cmd = _Connection.CreateCommand();
            cmd.CommandText = text;
            if (args != null)
            {
                foreach (poDbCommandArg arg in args)
                {
                    cmd.Parameters.Add(new SqliteParameter(arg.Name, arg.Value ?? DBNull.Value));
                }
            }
            return cmd;
        }

        public poDbType DbType { get { return poDbType.MsSQL; } }
        public ISqlOmRenderer SqlOmRender { get { return _Renderer; } }

        public object ExecuteScalar(string text, poDbCommandArgs args)
        {
            using (SqliteCommand cmd = Command(text, args)) return cmd.ExecuteScalar();
        }

        public T ExecuteScalar<T>(string text, poDbCommandArgs args) { return (T)Convert.ChangeType(ExecuteScalar(text, args), typeof(T)); }

        public int ExecuteNonQuery(string text, poDbCommandArgs args)
        {
            using (SqliteCommand cmd = Command(text, args)) return cmd.ExecuteNonQuery();
        }

        public DataSet ExecuteResultSet(string text, poDbCommandArgs args)
        {
            DataSet ds = new DataSet();
            FillDataSet(ds, text, args);
            return ds;
        }

        public void FillDataSet(DataSet dataSet, string text, poDbCommandArgs args)
        {
            using (SqliteCommand cmd = Command(text, args))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
            {
                adapter.Fill(dataSet, args == null ? "Table" : args.TableName);
            }
        }

        public int SqlOmExecuteNonQuery(poUpdateQuery updateQuery) { return ExecuteNonQuery(_Renderer.RenderUpdate(updateQuery), updateQuery.Args); }
        public int SqlOmExecuteNonQuery(poInsertQuery insertQuery) { return ExecuteNonQuery(_Renderer.RenderInsert(insertQuery), insertQuery.Args); }
        public int SqlOmExecuteNonQuery(poDeleteQuery deleteQuery) { return ExecuteNonQuery(_Renderer.RenderDelete(deleteQuery), deleteQuery.Args); }
        public DataSet SqlOmExecuteResultSet(poSelectQuery selectQuery) { return ExecuteResultSet(_Renderer.RenderSelect(selectQuery), selectQuery.Args); }
        public void SqlOmFillDataSet(DataSet dataSet, poSelectQuery selectQuery) { FillDataSet(dataSet, _Renderer.RenderSelect(selectQuery), selectQuery.Args); }
        public object SqlOmExecuteScalar(poSelectQuery selectQuery) { return ExecuteScalar(_Renderer.RenderSelect(selectQuery), selectQuery.Args); }
        public T SqlOmExecuteScalar<T>(poSelectQuery selectQuery) { return ExecuteScalar<T>(_Renderer.RenderSelect(selectQuery), selectQuery.Args); }

        public long SequenceNext(string name, string tableName, string fieldName)
        {
            return Convert.ToInt64(ExecuteScalar("select coalesce(max([" + fieldName + "]), 0) + 1 from [" + tableName + "]", null));
        }

        public void Dispose() { _Connection.Dispose(); }

        // not used by the tests
        public void Check() { }
        public void SaveDataSet(DataSet ds) { throw new NotSupportedException(); }
        public void SaveDataSet(DataSet ds, string tableName, DataRowState? rowState) { throw new NotSupportedException(); }
        public void BeginTransaction() { throw new NotSupportedException(); }
        public void Commit() { throw new NotSupportedException(); }
        public void RollBack() { throw new NotSupportedException(); }
        public IpoObjectServices Services { get { return null; } }
        public IpoDb Clone() { throw new NotSupportedException(); }
        public IpoDbDataReader CreateDataReader(string text, poDbCommandArgs args) { throw new NotSupportedException(); }
        public long SequenceNext(string name, Func<IpoDb, long> callback) { throw new NotSupportedException(); }
        public void SequenceSet(string name, long pos) { throw new NotSupportedException(); }
        public void SequenceDrop(string name) { throw new NotSupportedException(); }
        public void SequenceCreate(string name, string tableName, string fieldName) { throw new NotSupportedException(); }
        public void SequenceCreate(string name, Func<IpoDb, long> callback) { throw new NotSupportedException(); }
        public void DeleteCascadeData(poCascadeJobArgs args) { throw new NotSupportedException(); }
        public object SpecialCommand(string cmd, params object[] args) { throw new NotSupportedException(); }
        public void BulkInsert(DataTable table) { throw new NotSupportedException(); }
        public bool MultiProcessSupported { get { return false; } }
        public string MultiProcessSeparator { get { return null; } }
        public int MultiProcessCount { get { return 1; } }
        public string MultiProcessFormatCommandText(string text) { return text; }
        public bool InTransaction { get { return false; } }
    }
}
