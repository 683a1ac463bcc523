/*
 * A disposable database contract whose attributes give the server and client types as strings,
 * with the server one adding MethodName GetService. It covers text commands with poDbCommandArgs,
 * DataSet fill and save, transactions, SqlOM query execution through a renderer, sequences,
 * cascade deletes, bulk insert, and multi-process command members. The reader wrapper below is
 * disposable and exposes a DbDataReader.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM.Render;
using System;
using System.Data;
using System.Data.Common;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectServer("Fenvovia", "Fenvovia.Libs.Server", "Fenvovia.Libs.Server.Helpers.poDbServer", MethodName = "GetService")]
    [poServiceObjectClient("Fenvovia", "Fenvovia.Libs.Client", "Fenvovia.Libs.Client.Helpers.poDbClient")]
    public interface IpoDb : IDisposable
    {
        void Check();
        poDbType DbType
        {
            get;
        }

        object ExecuteScalar(string text, poDbCommandArgs args);
        T ExecuteScalar<T>(string text, poDbCommandArgs args);
        int ExecuteNonQuery(string text, poDbCommandArgs args);
        DataSet ExecuteResultSet(string text, poDbCommandArgs args);
        void FillDataSet(DataSet dataSet, string text, poDbCommandArgs args);
        void SaveDataSet(DataSet ds);
        /// <summary>
        /// This overload takes a table name and a nullable DataRowState in addition to the DataSet.
        /// </summary>
        void SaveDataSet(DataSet ds, string tableName, Nullable<DataRowState> rowState);


        /// <summary>
        /// BeginTransaction, Commit and RollBack are separate calls, and InTransaction exposes
        /// whether one is open.
        /// </summary>
        void BeginTransaction();
        void Commit();
        void RollBack();
        
        IpoObjectServices Services
        {
            get;
        }

        ISqlOmRenderer SqlOmRender
        {
            get;
        }

        /// <summary>
        /// Each query kind, update, insert and delete, has its own overload returning an int count,
        /// while select queries go to the result-set, fill and scalar members.
        /// </summary>
        int SqlOmExecuteNonQuery(poUpdateQuery updateQuery);
        int SqlOmExecuteNonQuery(poInsertQuery insertQuery);
        int SqlOmExecuteNonQuery(poDeleteQuery deleteQuery);
        DataSet SqlOmExecuteResultSet(poSelectQuery selectQuery);
        void SqlOmFillDataSet(DataSet dataSet, poSelectQuery selectQuery);
        object SqlOmExecuteScalar(poSelectQuery selectQuery);
        T SqlOmExecuteScalar<T>(poSelectQuery selectQuery);

        IpoDb Clone();


        /// <summary>
        /// The reader comes inside an IDisposable wrapper, so callers should dispose it, for
        /// example with a using block.
        /// </summary>
        IpoDbDataReader CreateDataReader(string text, poDbCommandArgs args);

        /// <summary>
        /// A sequence is tied either to a table and field, or to a callback that receives an IpoDb
        /// and returns a long. The same two forms exist for SequenceCreate.
        /// </summary>
        long SequenceNext(string name, string tableName, string fieldName);
        long SequenceNext(string name, Func<IpoDb, long> callback);
        void SequenceSet(string name, long pos);
        void SequenceDrop(string name);
        void SequenceCreate(string name, string tableName, string fieldName);
        void SequenceCreate(string name, Func<IpoDb, long> callback);

        void DeleteCascadeData(poCascadeJobArgs args);

        object SpecialCommand(string cmd, params object[] args);

        void BulkInsert(DataTable table);

        /// <summary>
        /// The multi-process members expose a support flag, a separator string, a count, and a
        /// formatting method for command text.
        /// </summary>
        bool MultiProcessSupported { get; }
        string MultiProcessSeparator { get; }
        int MultiProcessCount { get; }
        string MultiProcessFormatCommandText(string text);

        bool InTransaction { get; }
    }

    public interface IpoDbDataReader : IDisposable
    {
        DbDataReader DataReader
        {
            get;
        }
    }
}
