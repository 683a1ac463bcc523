using System;
using System.Data;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Script.Classes;
using Fenvovia.Libs.Base.Script.Engine;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    /// <summary>
    /// Fenvovia db wrapper
    /// </summary>
    public class scDbWrapper : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="appContext">Application context</param>
        /// <param name="database">Database connection</param>
        /// <param name="owner">Is this owner of the connection</param>
        public scDbWrapper(IpoAppContext appContext, IpoDb database, bool owner)
        {
            AppContext = appContext;
            _db = database;
            _owner = owner;
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~scDbWrapper()
        {
            // Exceptions are swallowed so that a failure during finalization cannot escape the
            // finalizer thread.
            try
            {
                Dispose();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Dispose runs at most once; the flag is set in finally, so a failed dispose is not
            // retried.
            if (_disposed)
                return;
            try
            {
                // The connection is disposed only when this wrapper owns it; otherwise the caller
                // keeps responsibility for it.
                if (_db != null && _owner)
                {
                    _db.Dispose();
                    _db = null;
                }
                // If disposing throws, the finalizer stays registered, but it returns at once
                // because the flag is already set.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                // The reference is dropped even on failure, so the connection is never disposed a
                // second time.
                _db = null;
                poSys.SilentException(ex);
            }
            finally
            {
                _disposed = true;
            }
        }
        /// <summary>
        /// Execute scalar value
        /// </summary>
        /// <param name="text">SQL text</param>
        /// <param name="args">Arguments</param>
        /// <returns>Scalar value</returns>
        public object ExecuteScalar(string text, poDbCommandArgs args)
        {
            // After an owning wrapper is disposed, _db is null and every forwarding call fails.
            return _db.ExecuteScalar(text, args);
        }
        /// <summary>
        /// Execute non query
        /// </summary>
        /// <param name="text">SQL text</param>
        /// <param name="args">Arguments</param> 
        /// <returns>Modified count</returns>
        public int ExecuteNonQuery(string text, poDbCommandArgs args)
        {
            return _db.ExecuteNonQuery(text, args);
        }
        /// <summary>
        /// Execute result set
        /// </summary>
        /// <param name="text">SQL text</param>
        /// <param name="args">Arguments</param>
        /// <returns>Result set</returns>
        public DataSet ExecuteResultSet(string text, poDbCommandArgs args)
        {
            return _db.ExecuteResultSet(text, args);
        }      
        /// <summary>
        /// Fill data set
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="text"></param>
        /// <param name="args"></param>
        public void FillDataSet(DataSet dataSet, string text, poDbCommandArgs args)
        {
            _db.FillDataSet(dataSet, text, args);
        }
        /// <summary>
        /// Create data reader
        /// </summary>
        /// <param name="text"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public scDbDataReader CreateDataReader(string text, poDbCommandArgs args)
        {
            // The returned wrapper holds the underlying reader and must be disposed by the caller.
            return new scDbDataReader(_db.CreateDataReader(text, args));
        }
        /// <summary>
        /// Render SELECT
        /// </summary>
        /// <param name="selectQuery">SELECT query</param> 
        /// <returns>SQL text</returns>
        public string RenderSelect(Reeb.SqlOM.SelectQuery selectQuery)
        {
            return _db.SqlOmRender.RenderSelect(selectQuery);
        }
        /// <summary>
        /// Render UPDATE
        /// </summary>
        /// <param name="updateQuery">UPDATE query</param>        
        /// <returns>SQL text</returns>
        public string RenderUpdate(Reeb.SqlOM.UpdateQuery updateQuery)
        {
            return _db.SqlOmRender.RenderUpdate(updateQuery);
        }
        /// <summary>
        /// Render DELETE
        /// </summary>
        /// <param name="deleteQuery">DELETE query</param> 
        /// <returns>SQL text</returns>
        public string RenderDelete(Reeb.SqlOM.DeleteQuery deleteQuery)
        {
            return _db.SqlOmRender.RenderDelete(deleteQuery);
        }
        /// <summary>
        /// Render INSERT
        /// </summary>
        /// <param name="insertQuery">INSERT query</param> 
        /// <returns>SQL text</returns>
        public string RenderInsert(Reeb.SqlOM.InsertQuery insertQuery)
        {
            return _db.SqlOmRender.RenderInsert(insertQuery);
        }
        /// <summary>
        /// Render UNION
        /// </summary>
        /// <param name="sqlUnion">Union</param> 
        /// <returns>SQL text</returns>
        public string RenderUnion(Reeb.SqlOM.SqlUnion sqlUnion)
        {
            return _db.SqlOmRender.RenderUnion(sqlUnion);
        }

        #endregion
        #region Attributes

        private IpoAppContext AppContext;
        private IpoDb _db;
        private readonly bool _owner;
        private bool _disposed;

        public class scDbDataReader : IDisposable
        {
            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="dataReader"></param>
            public scDbDataReader(IpoDbDataReader dataReader)
            {
                _dr = dataReader;
            }
            /// <summary>
            /// Destructor
            /// </summary>
            ~scDbDataReader()
            {
                try
                {
                    Dispose();
                }
                catch
                {
                }
            }
            /// <summary>
            /// Read next line
            /// </summary>
            /// <returns></returns>
            public bool Read()
            {
                // Only rows returned through this method are counted, so Count can add them to the
                // rows still left to read.
                bool hasRow = Reader.Read();
                if (hasRow)
                    _readCount++;
                return hasRow;
            }
            /// <summary>
            /// Get rows count
            /// </summary>
            /// <returns></returns>
            public long Count()
            {
                // Counting drains every remaining row of the underlying reader into an in-memory
                // table, then later reads come from that table. The count is computed once and
                // cached; later calls return the same total without reading again.
                if (_buffer == null)
                {
                    // Field names must be captured from the underlying reader before buffering,
                    // because the buffer's columns are added without names and get default ones,
                    // so lookups by name keep using these original indexes.
                    initSchema();
                    DataTable table = new DataTable();
                    object[] values = new object[_dr.DataReader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                        table.Columns.Add(null, typeof(object));
                    while (_dr.DataReader.Read())
                    {
                        _dr.DataReader.GetValues(values);
                        table.Rows.Add(values);
                    }
                    // Rows already consumed through Read are no longer in the reader, so they are
                    // added back. For example, 3 rows read and 5 remaining gives a total of 8, and
                    // the next Read returns the fourth row from the buffer.
                    _total = _readCount + table.Rows.Count;
                    _buffer = table.CreateDataReader();
                }
                return _total;
            }
            /// <summary>
            /// Columns count
            /// </summary>
            public int ColumnsCount { get { return Reader.FieldCount; } }
            /// <summary>
            /// Get filed value by fieldName (case insensitive)
            /// </summary>
            /// <param name="fieldName"></param>
            /// <returns></returns>
            public object this[string fieldName]
            {
                get { return this.GetValue(fieldName); }
            }
            /// <summary>
            /// Get filed value by fieldIndex
            /// </summary>
            /// <param name="fieldIndex"></param>
            /// <returns></returns>
            public object this[int fieldIndex]
            {
                get { return this.GetValue(fieldIndex); }
            }
            /// <summary>
            /// Init schema
            /// </summary>
            void initSchema()
            {
                if (_fieldNames == null)
                {
                    _fieldNames = new System.Collections.Generic.Dictionary<string, int>();
                    for (int i = 0; i < Reader.FieldCount; i++)
                    {
                        // Keys are upper-cased so lookups ignore case; if two columns share a
                        // name, the later index wins.
                        _fieldNames[Reader.GetName(i).ToUpper()] = i;
                    }
                }
            }
            /// <summary>
            /// Get value
            /// </summary>
            /// <param name="fieldName">Field name</param>
            /// <returns></returns>
            public object GetValue(string fieldName)
            {
                this.initSchema();
                // An unknown field name throws from the dictionary lookup instead of returning
                // null.
                return Reader.GetValue(_fieldNames[fieldName.ToUpper()]);
            }
            /// <summary>
            /// Get value
            /// </summary>
            /// <param name="fieldIndex">Field index</param>
            /// <returns></returns>
            public object GetValue(int fieldIndex)
            {
                initSchema();
                return Reader.GetValue(fieldIndex);
            }
            /// <summary>
            /// Close datareader
            /// </summary>
            public void Close()
            {
                if (_dr != null)
                    _dr.DataReader.Close();
            }
            /// <summary>
            /// Dispose
            /// </summary>
            public void Dispose()
            {
                if (_disposed)
                    return;
                try
                {
                    if (_dr != null)
                    {
                        // The reader is closed before it is disposed, and closing is skipped when
                        // it is already closed.
                        if (!_dr.DataReader.IsClosed)
                            _dr.DataReader.Close();

                        _dr.Dispose();
                        _dr = null;
                    }

                    GC.SuppressFinalize(this);
                }
                catch(Exception ex)
                {
                    _dr = null;
                    poSys.SilentException(ex);
                }
                finally
                {
                    _disposed = true;
                }
            }

            #region Attributes

            private IpoDbDataReader _dr;
            private System.Collections.Generic.Dictionary<string, int> _fieldNames;
            private System.Data.Common.DbDataReader _buffer;
            private long _readCount;
            private long _total;

            /// <summary>
            /// Once Count has run, the buffer takes over from the underlying reader for all reads
            /// and values.
            /// </summary>
            private System.Data.Common.DbDataReader Reader { get { return _buffer ?? _dr.DataReader; } }
            private bool _disposed;

            #endregion
        }

        #endregion

    }
}
