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
                case ProductTypeEnum.ScanCasher: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.MobileCashier: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.Dyter: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.Log: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.ScanCasherCS: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.ScanPos: return GetDbConnection(DbConnectionType.SqlServer);
                case ProductTypeEnum.ScanHrm: return GetDbConnection(DbConnectionType.Oracle);
                default: throw new Exception("Invalid ProductTypeEnum");
            }
        }
    }
}
