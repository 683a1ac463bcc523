/*
 * Holds an Oracle host, service name and credentials, builds an Easy Connect connection string
 * from them, and supplies Oracle-specific SQL pieces to shared query code. Attach copies trimmed
 * values from a settings model. When asked, it runs probe queries through OracleQuery to set the
 * active status and the product version, then calls Save. Each OracleQuery created here keeps this
 * instance and reads ConnectionString at execution time, so host, database and username must be
 * set before any query runs. Helper methods rewrite '@' parameters to Oracle ':' binds and wrap
 * queries for row-number pagination.
 */
using System;
using Oracle.ManagedDataAccess.Client;
using ZaldeMex.DesktopApp.Interfaces;
using System.Collections.Generic;
using System.Linq;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.DesktopApp.Classes;

namespace ZaldeMex.DesktopApp.Classes
{
    public partial class OracleDbConnection : DbConnection
    {
        #region Fields

        /// <summary>
        /// These fields are written either through the property setters via SetField or directly by
        /// Attach, which bypasses SetField.
        /// </summary>
        private string _host;
        private string _database;
        private string _username;
        private string _password;

        #endregion

        public override string ConnectionString
        {
            get
            {
                // Returns null unless host, database and username are all non-empty; the password
                // may be empty. OracleQuery treats null as no connection and skips execution.
                // Example: Host 'db1', Database 'ORCL', Username 'u', Password 'p' gives 'user
                // id=u;password=p;data source=//db1/ORCL'.
                if (
                    !String.IsNullOrEmpty(Host) &&
                    !String.IsNullOrEmpty(Database) &&
                    !String.IsNullOrEmpty(Username)
                    )
                {
                    return "user id=" + Username + ";password=" + Password + ";data source=//" + Host + "/" + Database + "";
                }
                else
                {
                    return null;
                }
            }
        }

        public override string Host
        {
            get
            {
                return _host;
            }

            set
            {
                SetField(ref _host, value);
            }
        }

        public override string Database
        {
            get
            {
                return _database;
            }
            set
            {
                SetField(ref _database, value);
            }
        }

        public override string Username
        {
            get
            {
                return _username;
            }
            set
            {
                SetField(ref _username, value);
            }
        }

        public override string Password
        {
            get
            {
                return _password;
            }
            set
            {
                SetField(ref _password, value);
            }
        }

        public OracleDbConnection()
        {

        }

        public override long GetDbSize()
        {
            try
            {
                // GROUP BY with HAVING leaves a single row holding the summed size of the data
                // files in the HRMS_DATA tablespace.
                var sql = "SELECT SUM(BYTES) AS BYTES             FROM DBA_DATA_FILES                    GROUP BY TABLESPACE_NAME               HAVING TABLESPACE_NAME = 'HRMS_DATA'   ";
                // ExecuteScalar<long> converts Oracle's decimal result to long. .Value throws when
                // it returns null, which happens on no row, no connection string or a query error.
                // That exception lands in the catch, so any failure reads as long.MaxValue rather
                // than zero.
                return new OracleQuery(sql, this).ExecuteScalar<long>().Value;
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                return long.MaxValue;
            }
        }

        public override DbConnection Attach(ecDbSettingModel setting, bool saveMode = true, bool checkIfActive = true)
        {
            _productType = setting.ecProductCode;

            // Null setting values become empty strings and the others are trimmed. This leaves
            // ConnectionString null when the host, database or username is missing.
            _host = setting.ecHost != null ? setting.ecHost.Trim() : String.Empty;
            _database = setting.ecDatabase != null ? setting.ecDatabase.Trim() : String.Empty;
            _username = setting.ecUsername != null ? setting.ecUsername.Trim() : String.Empty;
            _password = setting.ecPassword != null ? setting.ecPassword.Trim() : String.Empty;

            _productVersion = setting.ecProductVersion;

            // With checkIfActive false, no database round trip happens. _active keeps its earlier
            // value and the version comes only from the settings.
            if (checkIfActive)
            {
                _active = ValidateProduct(setting.ecProductCode);
            }

            _allowSync = setting.ecAllowSync;

            if (checkIfActive)
            {
                // A version read from ECLOUD_VERSION replaces the stored one. If that query fails
                // or finds no row it returns null, and the settings value stays.
                var productVersion = GetProductVersion();

                if (productVersion != null)
                {
                    _productVersion = FormatProductVersion(productVersion);
                }

                // Product codes above 100 fall back to version 1 when neither source supplied a
                // version.
                if (!_productVersion.HasValue && (int)_productType > 100)
                {
                    _productVersion = 1;
                }
            }

            // Save runs only when saveMode is on and the settings carry an allowSync value.
            if (saveMode && _allowSync != null)
            {
                Save((bool)_allowSync);
            }

            return this;
        }

        /// <summary>
        /// Starts at WrongConnection and keeps it if the probe throws or if TG_VERSIONS yields
        /// null, empty or whitespace. When a value comes back, product codes below 100 give OK, and
        /// codes of 100 and above give WrongProduct.
        /// </summary>
        private ConnectionStatusEnum ValidateProduct(ProductTypeEnum productType)
        {
            ConnectionStatusEnum status = ConnectionStatusEnum.WrongConnection;
            try
            {
                var erpQuery = new OracleQuery("SELECT VER_NO FROM TG_VERSIONS", this);

                if (String.IsNullOrWhiteSpace(erpQuery.ExecuteScalar()))
                {
                    status = ConnectionStatusEnum.WrongConnection;
                }
                else
                {
                    var productVersion = true;

                    if ((int)productType < 100)
                    {
                        if (productVersion == true)
                        {
                            status = ConnectionStatusEnum.OK;
                        }
                        else
                        {
                            status = ConnectionStatusEnum.WrongVersion;
                        }
                    }
                    else
                    {
                        status = ConnectionStatusEnum.WrongProduct;
                    }
                }
            }
            catch
            {
            }

            return status;
        }

        /// <summary>
        /// Returns null when the query fails or finds no row, because the string ExecuteScalar logs
        /// errors and returns null instead of throwing.
        /// </summary>
        protected override string GetProductVersion()
        {
            return new OracleQuery(@"SELECT VER_NO FROM ECLOUD_VERSION", this).ExecuteScalar();
        }

        #region Cloud Specific Function Tooling

        /// <summary>
        /// Always reports the cloud tables as present, and UpdateCloudTables does nothing, so no
        /// cloud table upkeep runs for this connection type.
        /// </summary>
        internal override bool CheckCloudTables()
        {
            return true;
        }

        internal override void UpdateCloudTables()
        {
        }

        #endregion

        public override IQuery GetQuery(string script, Dictionary<string, object> parameters = null, Dictionary<string, object> replaceparams = null)
        {
            // The OracleQuery constructor applies the replacements and turns '@' markers into ':'.
            return new OracleQuery(script, this, parameters, replaceparams);
        }

        public override IQuery GetQuery(string script, int timeout, Dictionary<string, object> parameters = null)
        {
            return new OracleQuery(script, this, timeout, parameters);
        }

        public override string GetMinVersionQueryStatement(long fromVersion, string minMaxTable)
        {
            string query = "";

            if (minMaxTable == "syncTombstone")
            {
                // The tombstone table keeps its version in column v, while other tables use
                // syncversion. NVL returns fromVersion when no row reaches :minSyncVersion.
                // fromVersion and the table name are spliced into the text, and minSyncVersion
                // stays a bind variable.
                query = $"SELECT NVL(MIN(v),{fromVersion}) AS syncversion FROM  {minMaxTable} o WHERE o.v >= :minSyncVersion ";
            }
            else
            {
                query = $"SELECT NVL(MIN(syncversion),{fromVersion}) AS syncversion FROM  {minMaxTable} o WHERE o.syncVersion >= :minSyncVersion ";
            }
            return query;
        }

        public override string GetMaxVersionQueryStatement(long fromVersion, string minMaxTable)
        {
            string query = "";

            if (minMaxTable == "syncTombstone")
            {
                // Uses a strict '>', so rows exactly at :minSyncVersion are excluded, unlike the
                // '>=' in the minimum query.
                query = $"SELECT NVL(MAX(v), {fromVersion}) FROM  {minMaxTable} o WHERE o.v > :minSyncVersion ";
            }
            else
            {
                query = $"SELECT NVL(MAX(syncversion), {fromVersion}) FROM  {minMaxTable} o WHERE o.syncVersion > :minSyncVersion  ";
            }
            return query;
        }

        public override string GetEmptyDatasetQueryStatement()
        {
            // The false predicate on DUAL yields a one-column result with no rows.
            return "SELECT 0 FROM DUAL WHERE 1=0";
        }

        public override string ProcessStatementParams(string query)
        {
            // Every '@' in the text becomes ':', so '@id' turns into ':id'.
            return query.Replace("@", ":");
        }

        public override string ProcessStatementParamKeys(string key)
        {
            // Strips both prefixes, so a key written '@id' or ':id' binds as 'id'.
            key = key.Replace("@", "");
            key = key.Replace(":", "");
            return key;
        }

        public override string PaginateQuery(string originalQuery, string queryFilter, string orderByColumn, int iFrom, int iLength = 20)
        {
            // iFrom is a zero-based page index and the bounds are inclusive. Example: iLength 20
            // and iFrom 2 give from = 41 and to = 60.
            int from = 1 + iLength * iFrom;
            int to = iLength + iLength * iFrom;
            // ROW_NUMBER over orderByColumn numbers the rows, and COUNT(*) OVER () puts the
            // unpaged total on every returned row as PaginateQuery_TotalRows.
            return $@"SELECT * FROM ( 
  SELECT 
    COUNT(*) OVER () AS PaginateQuery_TotalRows, 
    ROW_NUMBER() OVER (ORDER BY o.{orderByColumn}) AS PaginateQuery_seq, 
    o.* 
  FROM 
  ( 
{originalQuery}  ) o 
  ORDER BY o.{orderByColumn}) dummy 
WHERE PaginateQuery_seq BETWEEN {from} AND {to}";
        }

    }
}
