// Stand-in for Oracle.ManagedDataAccess.Client (ODP.NET managed driver, not served for net4x): the connection, command,
// parameters, data adapter and exception that part 002's OracleQuery calls. No Oracle server can be had here, so opening
// a connection fails the way it does when no server listens at the data source (ORA-12541), and a command never runs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : IDisposable
    {
        private readonly string connectionString;

        public OracleConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Open()
        {
            throw new OracleException("ORA-12541: TNS:no listener at " + DataSource());
        }

        public void Dispose()
        {
        }

        /// <summary>The "data source" entry of the connection string (//host/service).</summary>
        private string DataSource()
        {
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("data source", StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }

    /// <summary>Parameters by name (the callers bind by name).</summary>
    public sealed class OracleParameterCollection : Dictionary<string, object>
    {
    }

    public sealed class OracleCommand
    {
        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OracleConnection Connection { get; set; }
        public bool BindByName { get; set; }
        public int CommandTimeout { get; set; }
        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();

        /// <summary>A connection never opens here, so a command has none to run on.</summary>
        public object ExecuteScalar()
        {
            throw new InvalidOperationException("Connection must be open for this operation");
        }
    }

    public sealed class OracleDataAdapter
    {
        public OracleCommand SelectCommand { get; set; }

        /// <summary>Opens the command's connection, as a data adapter does with a closed one.</summary>
        public int Fill(DataSet dataSet)
        {
            SelectCommand.Connection.Open();
            return 0;
        }
    }

    public sealed class OracleException : DbException
    {
        public OracleException(string message) : base(message)
        {
        }
    }
}
