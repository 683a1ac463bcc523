/*
 * Wraps one SQL script, its parameter dictionary and a DbConnection, and runs it through the
 * managed Oracle driver on a fresh OracleConnection for each call. The constructor applies plain
 * text replacements first and then lets the connection rewrite parameter markers. Each execution
 * method maps dictionary keys to bind names the same way and binds them by name. Execute returns a
 * DataSet and rethrows failures after logging, while both ExecuteScalar methods log failures and
 * return null instead. Key only labels timing entries in the query log.
 */
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Interfaces;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace ZaldeMex.DesktopApp.Classes
{
    public class OracleQuery : NotifyPropertyChangedBase, IQuery
    {
        private string _script;
        public string Script
        {
            get => _script;
            // The setter runs the value through the connection's marker rewrite, so Connection
            // must already be set. The constructor writes _script directly instead.
            set => SetField(ref _script, Connection.ProcessStatementParams(value));
        }

        private Dictionary<string, object> _paramsCollection;
        public Dictionary<string, object> Params
        {
            get => _paramsCollection;
            set => SetField(ref _paramsCollection, value);
        }

        private DbConnection _conn;
        public DbConnection Connection
        {
            get => _conn;
            set => SetField(ref _conn, value);
        }

        /// <summary>
        /// Passed to CommandTimeout, which is in seconds. Defaults to Consts.ExecTimeout.
        /// </summary>
        private int _timeout;

        public string Key { get; set; }

        public OracleQuery(string script, DbConnection connection, Dictionary<string, object> parameters = null, Dictionary<string, object> replaceparams = null)
        {
            _timeout = Consts.ExecTimeout;
            // Replacements are plain text substitutions applied in dictionary order, before '@'
            // becomes ':'. They can splice in names or literals that a bind variable can't carry,
            // and any '@' they introduce is rewritten too. Example: key '{tbl}' with value 'EMP'
            // turns 'SELECT * FROM {tbl}' into 'SELECT * FROM EMP'. A null value throws on
            // ToString.
            if (replaceparams != null)
            {
                if (replaceparams.Count > 0)
                {
                    foreach (var replaceparam in replaceparams)
                    {
                        script = script.Replace(replaceparam.Key, replaceparam.Value.ToString());
                    }
                }
            }
            this._conn = connection;
            this._script = connection.ProcessStatementParams(script);
            this._paramsCollection = parameters;
        }

        /// <summary>
        /// Chains to the main constructor without replacements, then overrides the default timeout.
        /// </summary>
        public OracleQuery(string script, DbConnection connection, int timeout, Dictionary<string, object> parameters = null) : this(script, connection, parameters)
        {
            this._timeout = timeout;
        }

        public DataSet Execute()
        {
            Stopwatch sw = Stopwatch.StartNew();
            DataSet ds = new DataSet();

            // With no connection string nothing runs, and an empty DataSet is still logged and
            // returned.
            if (!string.IsNullOrEmpty(Connection.ConnectionString))
            {
                try
                {
                    using (OracleConnection con = new OracleConnection(Connection.ConnectionString))
                    {
                        OracleDataAdapter da = new OracleDataAdapter();
                        OracleCommand cmd = new OracleCommand(_script, con);
                        // Binding by name lets the dictionary order differ from the order of
                        // markers in the script.
                        cmd.BindByName = true;
                        cmd.CommandTimeout = _timeout;

                        if (this._paramsCollection != null)
                        {
                            foreach (var par in _paramsCollection)
                            {
                                // Keys lose any '@' or ':' so they match the ':name' markers left
                                // in the script.
                                var newKey = Connection.ProcessStatementParamKeys(par.Key);
                                cmd.Parameters.Add(newKey, par.Value);
                            }
                        }

                        da.SelectCommand = cmd;
                        try
                        {
                            con.Open();
                            da.Fill(ds);
                        }
                        catch (OracleException ex)
                        {
                            // Oracle errors are logged with the failing command and rethrown. The
                            // outer catch logs them again and rethrows, so callers of Execute must
                            // handle the exception.
                            Logging.Log(ex);
                            Logging.Log("Command in fault:", cmd);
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

            Logging.LogQuery($"Query {Key} in {sw.ElapsedMilliseconds}ms", this, ds);

            return ds;
        }

        public T? ExecuteScalar<T>() where T : struct
        {
            Stopwatch sw = Stopwatch.StartNew();
            object ret = new object();

            // Returns null on an empty connection string, on any exception while connecting or
            // executing, or on a DBNull first value.
            if (!string.IsNullOrEmpty(Connection.ConnectionString))
            {
                try
                {
                    using (OracleConnection con = new OracleConnection(Connection.ConnectionString))
                    {
                        OracleCommand cmd = new OracleCommand(_script, con);
                        cmd.BindByName = true;

                        cmd.CommandTimeout = _timeout;

                        if (this._paramsCollection != null)
                        {
                            foreach (var par in _paramsCollection)
                            {
                                var newKey = Connection.ProcessStatementParamKeys(par.Key);
                                cmd.Parameters.Add(newKey, par.Value);
                            }
                        }

                        try
                        {
                            con.Open();
                            ret = cmd.ExecuteScalar();

                            // The timing covers opening the connection and running the command.
                            Logging.LogQuery($"Query {Key} in {sw.ElapsedMilliseconds}ms", this, ret);
                        }
                        catch (OracleException ex)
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
                    Logging.Log(ex.Message + ", Connection: //" + Connection.Host + "/" + Connection.Database);
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
            if (Convert.IsDBNull(ret))
            {
                return null;
            }
            // Oracle NUMBER values arrive as decimal, and unboxing a decimal straight to long
            // would fail, so for T long they are converted. A fractional value is rounded to the
            // nearest integer. Example: a SUM returning 1048576m yields 1048576L.
            if ((ret as decimal?).HasValue && typeof(T) == typeof(long))
            {
                return (T)(object)Convert.ToInt64(ret);
            }

            // When no row is returned, ret is a null reference and the cast yields null. Any other
            // type must match T exactly, and this line sits outside the catch blocks.
            return (T?)ret;
        }

        public string ExecuteScalar()
        {
            Stopwatch sw = Stopwatch.StartNew();
            object ret = new object();

            // Follows the same null rules as the generic version: null on an empty connection
            // string, an exception or DBNull.
            if (!string.IsNullOrEmpty(Connection.ConnectionString))
            {
                try
                {
                    using (OracleConnection con = new OracleConnection(Connection.ConnectionString))
                    {
                        OracleCommand cmd = new OracleCommand(_script, con);
                        cmd.BindByName = true;

                        cmd.CommandTimeout = _timeout;

                        if (this._paramsCollection != null)
                        {
                            foreach (var par in _paramsCollection)
                            {
                                var newKey = Connection.ProcessStatementParamKeys(par.Key);
                                cmd.Parameters.Add(newKey, par.Value);
                            }
                        }

                        try
                        {
                            con.Open();
                            ret = cmd.ExecuteScalar();

                            Logging.LogQuery($"Query {Key} in {sw.ElapsedMilliseconds}ms", this, ret);
                        }
                        catch (OracleException ex)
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
                    Logging.Log(ex.Message + ", Connection: //" + Connection.Host + "/" + Connection.Database);
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
            if (Convert.IsDBNull(ret))
            {
                return null;
            }

            // This is a cast, not a conversion, so the column must hold text. No row gives a null
            // reference and therefore null.
            return (string)ret;
        }
    }
}
