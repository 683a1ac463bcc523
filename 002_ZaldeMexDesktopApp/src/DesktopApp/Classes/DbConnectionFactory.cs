/*
 * Creates the concrete DbConnection subclass for a database engine or for a product type. The
 * product overload maps each product to an engine and delegates to the engine overload. ScanHrm
 * uses Oracle, and the other listed products use SQL Server. Unlisted enum values throw a generic
 * Exception in either overload.
 */
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using ZaldeMex.DesktopApp.Models;
using Oracle.ManagedDataAccess.Client;

namespace ZaldeMex.DesktopApp.Classes
{
    public static class DbConnectionFactory
    {
        /// <summary>
        /// Returns a new, unconfigured instance on each call, so callers must fill in host,
        /// database and credentials themselves.
        /// </summary>
        public static DbConnection GetDbConnection(DbConnectionType dbConnectionType)
        {
            switch (dbConnectionType)
            {
                case DbConnectionType.SqlServer: return new SqlDbConnection();
                case DbConnectionType.Oracle: return new OracleDbConnection();
                default: throw new Exception("Invalid DbConnectionType");
            }
        }

        public static DbConnection GetDbConnection(ProductTypeEnum productType)
        {
            switch (productType)
            {
                case ProductTypeEnum.Tax: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.Hrm: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.XLine: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.Log: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.Singular: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.SoftOne: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.ScanHrm: return GetDbConnection(DbConnectionType.Oracle);
                default: throw new Exception("Invalid ProductTypeEnum");
            }
        }
    }
}
