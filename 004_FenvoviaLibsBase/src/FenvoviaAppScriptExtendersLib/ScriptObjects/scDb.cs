using System;
using System.Reflection;
using Fenvovia.Libs.Base.Script.Classes;
using Fenvovia.Libs.Base.Script.Engine;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;
using System.Data;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    /// <summary>
    /// Fenvovia db script wrapper
    /// </summary>
    public class scDb : scScriptObject
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public scDb() : base(null)
        { }

        /// <summary>
        /// Initilize
        /// </summary>
        protected internal override void Init(
            IpoAppContext appContext,
            string variableName,
            System.Collections.Generic.Dictionary<string, object> namedArgs)
        {
            base.Init(appContext, variableName, namedArgs);

            AppContext = appContext;
            _wrapper = new scDbWrapper(appContext, appContext.Db, false);
        }


        #region Public Methods

        /// <summary>
        /// Execute scalar value
        /// </summary>
        /// <param name="text">SQL text</param>
        /// <param name="args">Arguments</param>
        /// <returns>Scalar value</returns>
        public object ExecuteScalar(string text, poDbCommandArgs args)
        {
            return _wrapper.ExecuteScalar(text, args);
        }
        /// <summary>
        /// Execute non query
        /// </summary>
        /// <param name="text">SQL text</param>
        /// <param name="args">Arguments</param>
        /// <returns>Modified count</returns>
        public int ExecuteNonQuery(string text, poDbCommandArgs args)
        {
            return _wrapper.ExecuteNonQuery(text, args);
        }
        /// <summary>
        /// Execute result set
        /// </summary>
        /// <param name="text">SQL text</param>
        /// <param name="args">Arguments</param>
        /// <returns>Result set</returns>
        public DataSet ExecuteResultSet(string text, poDbCommandArgs args)
        {
            return _wrapper.ExecuteResultSet(text, args);
        }
        /// <summary>
        /// Execute query
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="text"></param>
        /// <param name="args"></param>
        public void Execute(DataSet dataSet, string text, poDbCommandArgs args)
        {
            _wrapper.FillDataSet(dataSet, text, args);
        }
        /// <summary>
        /// Render SELECT
        /// </summary>
        /// <param name="selectQuery">SELECT query</param> 
        /// <returns>SQL text</returns>
        public string RenderSelect(Reeb.SqlOM.SelectQuery selectQuery)
        {
            return _wrapper.RenderSelect(selectQuery);
        }
        /// <summary>
        /// Render UPDATE
        /// </summary>
        /// <param name="updateQuery">UPDATE query</param>        
        /// <returns>SQL text</returns>
        public string RenderUpdate(Reeb.SqlOM.UpdateQuery updateQuery)
        {
            return _wrapper.RenderUpdate(updateQuery);
        }
        /// <summary>
        /// Render DELETE
        /// </summary>
        /// <param name="deleteQuery">DELETE query</param> 
        /// <returns>SQL text</returns>
        public string RenderDelete(Reeb.SqlOM.DeleteQuery deleteQuery)
        {
            return _wrapper.RenderDelete(deleteQuery);
        }
        /// <summary>
        /// Render INSERT
        /// </summary>
        /// <param name="insertQuery">INSERT query</param> 
        /// <returns>SQL text</returns>
        public string RenderInsert(Reeb.SqlOM.InsertQuery insertQuery)
        {
            return _wrapper.RenderInsert(insertQuery);
        }
        /// <summary>
        /// Render UNION
        /// </summary>
        /// <param name="sqlUnion">Union</param> 
        /// <returns>SQL text</returns>
        public string RenderUnion(Reeb.SqlOM.SqlUnion sqlUnion)
        {
            return _wrapper.RenderUnion(sqlUnion);
        }
        /// <summary>
        /// Create proxy data reader to perform easy data lookup
        /// </summary>
        /// <param name="text">SQL text</param>
        /// <param name="args">Sql Arguments</param>
        /// <param name="packetSize">Number of rows readed per request</param>
        /// <returns>Datareader</returns>
        public scProxyDataReader CreateProxyDataReader(string text, poDbCommandArgs args, int packetSize = 1000)
        {
            var result = new scProxyDataReader();
            result.Init(AppContext, text, args, packetSize);
            return result;
        }

        /// <summary>
        /// Create connection for external database or new connection instance
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="connectionTimeout">Connection Timeout</param> 
        /// <param name="commandTimeout">Command timeout</param>         
        /// <returns>Connection wrapper</returns>
        public scDbWrapper CreateSQLConnection(string connectionString, int connectionTimeout, int commandTimeout)
        {
            if(_defaultDbFactory == null)
                _defaultDbFactory = poSys.LoadType("Fenvovia.Libs.Db", "Fenvovia.Libs.Db.poDbFactory").GetMethod("CreateDb");

            if (!string.IsNullOrEmpty(connectionString))
            {
                return new scDbWrapper(AppContext, (IpoDb)_defaultDbFactory.Invoke(null, new object[]
                {
                    "SQL Server",
                    connectionString,
                    connectionTimeout,
                    commandTimeout
                }), true);
            }

            var connStr = poSys.GetConnectionString(AppContext);

            return new scDbWrapper(AppContext, (IpoDb)_defaultDbFactory.Invoke(null, new object[]
           {
                    "SQL Server",
                    connStr,
                    connectionTimeout,
                    commandTimeout
           }), true);
        }

        #endregion

        #region Attributes

        IpoAppContext AppContext;
        scDbWrapper _wrapper;
        static MethodInfo _defaultDbFactory;
        #endregion


    }
}
