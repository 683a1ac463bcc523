/*
 * Wraps one SQL Server command: the constructors fix the script text, named parameters, a timeout
 * and a connection, and each execute method opens a fresh SqlConnection from that connection's
 * string, runs the script and logs the elapsed time. Execute fills a DataSet and, after logging,
 * lets errors reach the caller, while the two ExecuteScalar forms return the first column of the
 * first row and turn SQL failures, an empty connection string or a database null into null.
 * Script, Params and Connection raise PropertyChanged only when assigned after construction,
 * because the constructors write the fields directly.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ZaldeMex.DesktopApp.Interfaces;
using ZaldeMex.DesktopApp.Helpers;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Data.OleDb;

namespace ZaldeMex.DesktopApp.Classes
{
    public class Query : NotifyPropertyChangedBase, IQuery
    {
        
        #region fields

        private string script;
        private Dictionary<string, object> parameters;
        private DbConnection connection;
        /// <summary>
        /// Command timeout in seconds, as SqlCommand.CommandTimeout expects; Consts.DefaultTimeOut
        /// unless the second constructor supplies a value.
        /// </summary>
        private int timeout;

        public string Script
        {
            get { return script; }
            set { SetField(ref script, value, () => Script); }
        }

        public Dictionary<string, object> Params
        {
            get { return parameters; }
            set { SetField(ref parameters, value, () => Params); }
        }

        public DbConnection Connection
        {
            get { return connection; }
            set { SetField(ref connection, value, () => Connection); }
        }

        /// <summary>
        /// Within this class it serves only as a label in the query log messages.
        /// </summary>
        public string Key { get; set; }
        #endregion

        #region constructors

        public Query(string script, DbConnection connection, Dictionary<string, object> parameters = null, Dictionary<string, object> replaceparams = null)
        {

            timeout = Consts.DefaultTimeOut;

            // Plain text substitution, done once before the script is stored: each key found in
            // the script is replaced by the value's ToString(), e.g. {"@@table": "Orders"} turns
            // "SELECT * FROM @@table" into "SELECT * FROM Orders". Unlike Params, these values go
            // into the script text rather than being sent as SQL parameters, and keys are applied
            // in the dictionary's enumeration order.
            if (replaceparams != null && replaceparams.Count > 0)
            {
                foreach (var item in replaceparams)
                {
                    script = script.Replace(item.Key, item.Value.ToString());
                }                
            }

            this.script = script;
            this.connection = connection;
            this.parameters = parameters;
        }

        /// <summary>
        /// Chains to the first constructor, which sets the default timeout, and then overwrites
        /// that default with the given value.
        /// </summary>
        public Query(string script, DbConnection connection, int timeout, Dictionary<string, object> parameters = null): this(script, connection, parameters, null)
        {
            this.timeout = timeout;

        }
        #endregion

        #region methods
        public DataSet Execute()
        {
            var st = Stopwatch.StartNew();
            var dt = new DataSet();
            // Only the connection string of Connection is used, and a new SqlConnection is created
            // and disposed on each call; with an empty string nothing runs, yet an empty DataSet
            // is still logged and returned.
            if (!string.IsNullOrEmpty(this.Connection.ConnectionString))
            {
                var sqlcommand = new SqlCommand();
                try
                {

                    using (var cn = new SqlConnection(this.Connection.ConnectionString))
                    {
                        var da = new SqlDataAdapter();
                        sqlcommand = new SqlCommand(Script, cn);
                        sqlcommand.CommandTimeout = timeout;

                        if (this.Params != null)
                        {
                            foreach (var item in this.Params)
                            {
                                // Keys must match the parameter names written in the script, e.g.
                                // "@id"; AddWithValue infers the SQL type from each value.
                                sqlcommand.Parameters.AddWithValue(item.Key, item.Value);
                            }
                        }
                        da.SelectCommand = sqlcommand;
                        try
                        {
                            cn.Open();
                            da.Fill(dt);
                        }
                        catch (SqlException ex)
                        {                            
                            // SQL errors are logged together with the failing command and then
                            // re-thrown; the outer handler logs the exception again before it
                            // reaches the caller.
                            Logging.Log(ex);
                            Logging.Log("Command in fault:", sqlcommand, null);
                            throw;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                    throw;
                }
            }
            Logging.LogQuery("Query " + Key + " in " + st.ElapsedMilliseconds + "ms", this, dt);
                return dt;
        }

        public T? ExecuteScalar<T>() where T : struct
        {
            var st = Stopwatch.StartNew();
            object ret = new object();
            if (!string.IsNullOrEmpty(this.Connection.ConnectionString))
            {
                try
                {
                    using (var cn = new SqlConnection(this.Connection.ConnectionString))
                    {
                        var sqlcommand = new SqlCommand(Script, cn);
                        sqlcommand.CommandTimeout = timeout;
                        if (this.Params != null)
                        {
                            foreach (var item in this.Params)
                            {
                                sqlcommand.Parameters.AddWithValue(item.Key, item.Value);
                            }
                        }

                        try
                        {

                            cn.Open();
                            ret = sqlcommand.ExecuteScalar();
                            Logging.LogQuery("Query " + Key + " in " + st.ElapsedMilliseconds + "ms", this, ret);
                            
                        }
                        catch (SqlException ex)
                        {
                            Logging.Log(ex);
                            Console.WriteLine(ex.Message);
                            // Unlike Execute, SQL and other errors are swallowed here and reach
                            // the caller only as a null result.
                            return null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                    Logging.Log(ex.Message);
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
            if (ret == null || Convert.IsDBNull(ret))
            {
                return null;
            }
            // The unboxing cast below needs the boxed runtime type to be exactly T, so int to long
            // is the one conversion handled: a boxed 5 with T = long yields 5L.
            if (ret as int? != null && typeof(T) == typeof(long))
            {
                return (T?)(object)Convert.ToInt64(ret);
            } 
            return (T?)ret;
        }

        public string ExecuteScalar()
        {
            var st = Stopwatch.StartNew();
            object ret = new object();
            if (!string.IsNullOrEmpty(this.Connection.ConnectionString))
            {
                try
                {
                    using (var cn = new SqlConnection(this.Connection.ConnectionString))
                    {
                        var sqlcommand = new SqlCommand(Script, cn);
                        sqlcommand.CommandTimeout = timeout;
                        if (this.Params != null)
                        {
                            foreach (var item in this.Params)
                            {
                                sqlcommand.Parameters.AddWithValue(item.Key, item.Value);
                            }
                        }

                        try
                        {

                            cn.Open();
                            ret = sqlcommand.ExecuteScalar();
                            Logging.LogQuery("Query " + Key + " in " + st.ElapsedMilliseconds + "ms", this, ret);
                        }
                        catch (SqlException ex)
                        {
                            Logging.Log(ex);
                            Console.WriteLine(ex.Message);
                            return null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                    Logging.Log(ex.Message);
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
            // A query that returns no row gives null from ExecuteScalar, which the cast passes
            // through unchanged; a database null is mapped to null here, and any other non-string
            // result fails the cast.
            if (Convert.IsDBNull(ret))
            {
                return null;
            }
            return (string)ret;
        }
        #endregion
    }
}
