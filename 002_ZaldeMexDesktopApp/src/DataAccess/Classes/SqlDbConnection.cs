/*
 * Implements a SQL Server connection: it holds host, database, user and password, builds a
 * connection string from them, and runs Query objects against itself to read database size,
 * product name and version. Attach copies a settings model into the fields. It can then probe the
 * database to set connection status and version, and optionally saves. For sync,
 * isAvailableForSync claims a session lock for this installation through a stored procedure, and
 * releaseLock deletes that lock row. The remaining methods return SQL Server statement text:
 * min/max sync-version queries, an empty result set, and ROW_NUMBER-based paging wrappers.
 */
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ZaldeMex.DesktopApp.Models;
using System.Text.RegularExpressions;

namespace ZaldeMex.DesktopApp.Classes
{
    public partial class SqlDbConnection : DbConnection
    {
        public override String ConnectionString
        {
            get
            {
                // The password is not checked, so a blank password still gives a string. For
                // example, host "srv", database "d", user "u" and password "" give
                // "Server=srv;Database=d;User Id=u;Password=;". If any of the first three is empty
                // the result is null.
                if (!String.IsNullOrEmpty(pHost) && !String.IsNullOrEmpty(pDatabase) && !String.IsNullOrEmpty(pUsername)) {
                    return String.Format("Server={0};Database={1};User Id={2};Password={3};", pHost, pDatabase, pUsername, pPassword);
                }
                return null;
            }
        }

        #region Properties

        public override String Host
        {
            get
            {
                return pHost;
            }
            set
            {
                // The setters go through SetField with a lambda naming the property, while Attach
                // writes the backing fields directly, so whatever SetField does is skipped there.
                this.SetField(ref pHost, value, () => Host);
            }
        }
        string pHost;

        public override String Database
        {
            get
            {
                return pDatabase;
            }
            set
            {
                this.SetField(ref pDatabase, value, () => Database);
            }
        }
        string pDatabase;

        public override String Username
        {
            get
            {
                return pUsername;
            }
            set
            {
                this.SetField(ref pUsername, value, () => Username);
            }
        }
        string pUsername;

        public override String Password
        {
            get
            {
                return pPassword;
            }
            set
            {
                this.SetField(ref pPassword, value, () => Password);
            }
        }
        string pPassword;
        #endregion

        #region Constructors
        public SqlDbConnection() : base() { }
        #endregion

        public override Int64 GetDbSize()
        {
            try {
                // sys.database_files reports size in 8 KB pages and type 0 selects data (rows)
                // files. Dividing by 128.0 gives megabytes and multiplying by 1024*1024 gives
                // bytes, so 1280 pages becomes 10 MB, which is 10485760 bytes.
                Int64? result = new Query("SELECT CONVERT(BIGINT, (df.size/128.0)*1024*1024) AS bytes FROM sys.database_files df WHERE type = 0", this).ExecuteScalar<Int64>();
                return result.Value;
            }
            catch(Exception ex) {
                Logging.Log(ex);
                // Any failure is logged and reported as the largest possible size instead of
                // throwing.
                return Int64.MaxValue;
            }
        }

        public override DbConnection Attach(ecDbSettingModel setting, Boolean saveMode = true, Boolean checkIfActive = true) {
            this._productType = setting.ecProductCode;
            // Null settings become empty strings and are trimmed, so ConnectionString returns null
            // when host, database or user is missing.
            this.pHost = setting.ecHost != null ? setting.ecHost.Trim() : String.Empty;
            this.pDatabase = setting.ecDatabase != null ? setting.ecDatabase.Trim() : String.Empty;
            this.pUsername = setting.ecUsername != null ? setting.ecUsername.Trim() : String.Empty;
            this.pPassword = setting.ecPassword != null ? setting.ecPassword.Trim() : String.Empty;
            this._productVersion = setting.ecProductVersion;

            if(checkIfActive) { //otherwise we already know the state
                // Only here is the connection status replaced. When checkIfActive is false, the
                // previous _active value stays.
                this._active = this.getProductInfo(setting.ecProductCode);
            }

            this._allowSync = setting.ecAllowSync;

            if(checkIfActive) {
                // A version read from the database overrides the one taken from the settings. A
                // null read keeps the settings value.
                String versionStr = this.GetProductVersion();
                if(versionStr != null) {
                    this._productVersion = this.FormatProductVersion(versionStr);
                }

                // Product types ordered after Test that still have no version default to 1.
                if(!this._productVersion.HasValue && this._productType > ProductTypeEnum.Test) {
                    this._productVersion = 1;
                }
            }

            // Saving needs both saveMode and an allow-sync value from the settings. A null
            // ecAllowSync skips Save.
            if(saveMode && this._allowSync.HasValue) {
                this.Save(this._allowSync.Value);
            }

            return this;
        }

        /// <summary>
        /// Starts from WrongConnection, which is also returned for a null product name, a name
        /// outside the three groups, or any exception. The query timeout is 10.
        /// </summary>
        private ConnectionStatusEnum getProductInfo(ProductTypeEnum _productType) {
            ConnectionStatusEnum resultProductType = ConnectionStatusEnum.WrongConnection;

            try {
                // Product types ordered before Test are recognised by the PRODUCTNAME value in the
                // APP table.
                if(_productType < ProductTypeEnum.Test) {
                    String productName = new Query("SELECT PRODUCTNAME FROM APP", this, 10, null).ExecuteScalar();

                    if(productName != null) {
                        String activeSessionsRes = new Query("IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME='ACTIVESESSIONS') SELECT '1' ELSE SELECT '0'", this, 10, null).ExecuteScalar();
                        Boolean activeSessionsExists = activeSessionsRes == "1";

                        bool isTaxSystem = productName == "TaxSystem";
                        bool isLog = productName == "extrasx" || productName == "hyperlog" || productName == "businesslog" || productName == "isol" || productName == "themida";
                        bool isHrm = productName == "HYPERM" || productName == "extram2" || productName == "bMisthodosia" || productName == "PYLON";

                        // A recognised database without the ACTIVESESSIONS table is reported as
                        // WrongVersion whatever its product name. Otherwise the name's group must
                        // match the requested product type to give OK.
                        if(activeSessionsExists) {
                            if(isTaxSystem) {
                                resultProductType = _productType == ProductTypeEnum.Tax ? ConnectionStatusEnum.OK : ConnectionStatusEnum.WrongConnection;
                            }
                            else if(isLog) {
                                resultProductType = _productType == ProductTypeEnum.Log ? ConnectionStatusEnum.OK : ConnectionStatusEnum.WrongConnection;
                            }
                            else if(isHrm) {
                                resultProductType = _productType == ProductTypeEnum.Hrm ? ConnectionStatusEnum.OK : ConnectionStatusEnum.WrongConnection;
                            }
                        }
                        else {
                            return ConnectionStatusEnum.WrongVersion;
                        }
                    }
                }
                else {
                    // Test and later types are recognised only by an ERPVERSION table, and only
                    // XLine counts as OK when that table exists. If it is absent, WrongConnection
                    // stays.
                    String erpVersionStr = new Query("IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME='ERPVERSION') SELECT '1' ELSE SELECT '0'", this, 10, null).ExecuteScalar();
                    if(erpVersionStr == "1") {
                        resultProductType = _productType == ProductTypeEnum.XLine ? ConnectionStatusEnum.OK : ConnectionStatusEnum.WrongConnection;
                    }
                }
            }
            catch {
                // return default result
            }

            return resultProductType;
        }

        protected override String GetProductVersion()
        {
            return new Query("SELECT VERSION FROM APP", this).ExecuteScalar();
        }

        /// <summary>
        /// Returns true when active sessions are disabled or this connection does not allow sync.
        /// It returns false with no connection string or on any exception. Otherwise the stored
        /// procedure's return value decides.
        /// </summary>
        internal override Boolean isAvailableForSync() {
            if(Consts.AllowActiveSessions) {
                Int32 isLocked = 0;
                if(!String.IsNullOrEmpty(this.ConnectionString)) {
                    try {
                        if(this.AllowSync) {
                            using(SqlConnection dbConn = new SqlConnection(this.ConnectionString)) {
                                SqlCommand dbCmd = new SqlCommand("spActiveSessions", dbConn) { CommandType = CommandType.StoredProcedure };
                                // The lock is keyed by the installation ID, the same value
                                // releaseLock deletes by.
                                dbCmd.Parameters.AddWithValue("@guid", AppHelper.Application.InstallationID);
                                SqlParameter retVal = new SqlParameter();
                                retVal.Direction = ParameterDirection.ReturnValue;
                                dbCmd.Parameters.Add(retVal);
                                dbConn.Open();
                                dbCmd.ExecuteNonQuery();
                                // The return value is only filled in after execution and is cast
                                // to Int32. A return of 1 means this installation may sync, and
                                // any other value means it may not.
                                isLocked = (Int32)retVal.Value;
                            }

                            if(isLocked == 1) {
                                return true;
                            }
                            else {
                                return false;
                            }
                        }
                        else {
                            return true;
                        }
                    }
                    catch {
                        return false;
                    }
                }
                else {
                    return false;
                }
            }
            else {
                return true;
            }
        }

        /// <summary>
        /// Removes this installation's ActiveSessions row so that others can sync. A null
        /// installation ID is sent as DBNull. Failures are only logged, and nothing runs without a
        /// connection string.
        /// </summary>
        internal override void releaseLock() {
            if(!String.IsNullOrEmpty(this.ConnectionString)) {
                try {
                    using(SqlConnection dbConn = new SqlConnection(this.ConnectionString)) {
                        SqlCommand dbCmd = new SqlCommand("delete from ActiveSessions where guid = @guid", dbConn);
                        dbCmd.Parameters.AddWithValue("@guid", (object)AppHelper.Application.InstallationID ?? DBNull.Value);
                        dbConn.Open();
                        dbCmd.ExecuteNonQuery();
                    }
                }
                catch(Exception ex) {
                    Logging.Log("Failed to delete lock for guid " + AppHelper.Application.InstallationID);
                    Logging.Log(ex);
                }
            }
        }

        public override IQuery GetQuery(String script, Dictionary<String, Object> parameters = null, Dictionary<String, Object> replaceparams = null)
        {
            return new Query(script, this, parameters, replaceparams);
        }

        public override IQuery GetQuery(String script, Int32 timeout, Dictionary<String, Object> parameters = null)
        {
            return new Query(script, this, timeout, parameters);
        }

        public override String GetMinVersionQueryStatement(Int64 fromVersion, String minMaxTable)
        {
            String query = "";

            if(minMaxTable == "syncTombstone") {
                query = "SELECT ISNULL(MIN(v)," + fromVersion + ") AS syncversion FROM  " + minMaxTable + " o WHERE o.v >= @minSyncVersion";
            }
            else {
                query = "SELECT ISNULL(MIN(syncversion)," + fromVersion + ") AS syncversion FROM  " + minMaxTable + " o WHERE o.syncVersion >= @minSyncVersion";
            }

            return query;
        }

        public override String GetMaxVersionQueryStatement(Int64 fromVersion, String minMaxTable)
        {
            String returnQuery = "";

            if(minMaxTable == "syncTombstone") {
                // Unlike the min statement, this uses a strict ">", so a table whose highest
                // version equals @minSyncVersion yields fromVersion.
                returnQuery = "SELECT ISNULL(MAX(v), " + fromVersion + ") FROM  " + minMaxTable + " o WHERE o.v > @minSyncVersion";
            }
            else {
                returnQuery = "SELECT ISNULL(MAX(syncversion), " + fromVersion + ") FROM  " + minMaxTable + " o WHERE o.syncVersion > @minSyncVersion";
            }

            return returnQuery;
        }

        public override String GetEmptyDatasetQueryStatement()
        {
            // The condition is never true, so this returns no rows.
            return "SELECT 0 WHERE 1=0";
        }

        public override String ProcessStatementParams(String query)
        {
            // SQL Server takes parameter text as written, so the query and keys pass through
            // unchanged.
            return query;
        }

        public override String ProcessStatementParamKeys(String key)
        {
            return key;
        }

        public override String PaginateQuery(String originalQuery, String queryFilter, String orderByColumn, Int32 iFrom, Int32 iLength = 20)
        {
            //DEfine pagination query structure
            //SELECT * FROM (SELECT 1, 2) o ORDER BY o.1 ASC

            //Enter filter in the query
            //SELECT * FROM (SELECT 1, 2 WHERE 4=4) o ORDER BY o.1 ASC

            String paginationQuery = "SELECT * FROM ( " + originalQuery.Replace("@queryFilter", queryFilter) + ") o";
            paginationQuery = paginationQuery + " ORDER BY o." + orderByColumn;

            paginationQuery = paginationQuery.Trim();

            if(paginationQuery.Substring(0,6).ToLower() != "select") {
                throw new Exception("Paginate Queries must start with SELECT");
            }

            // With RightToLeft, the match is the last "order by" in the text, which is the clause
            // appended above. The group captures the text after it up to the end.
            Regex rxOrder = new Regex(@"order by (.*?)$", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.RightToLeft);
            if(!rxOrder.IsMatch(paginationQuery)) {
                throw new Exception("Paginate Queries must containt order by");
            }

            // For the first page, TOP iLength with a windowed COUNT(*) gives the total row count
            // on every row. Substring(6, m.Index - 6) keeps the text between the leading SELECT
            // and the final ORDER BY.
            if(iFrom == 0) {
                Match m = rxOrder.Match(paginationQuery);

                paginationQuery = "SELECT TOP " + iLength.ToString() +
                                " COUNT(*) OVER(PARTITION BY 1) AS  PaginateQuery_TotalRows, ROW_NUMBER() OVER(ORDER BY " + m.Groups[1].ToString().Replace(';', ' ') + ") AS PaginateQuery_seq,\n" +
                                paginationQuery.Substring(6, m.Index - 6);
            }
            else {
                // For later pages, a CTE numbers every row, the total is the largest sequence
                // number, and rows are filtered by sequence. For iLength 20 and iFrom 2, that is
                // BETWEEN 41 AND 60. The leading semicolon ends any previous statement before
                // WITH, and semicolons in the order text are blanked so they cannot end ROW_NUMBER
                // early.
                Match m = rxOrder.Match(paginationQuery);

                paginationQuery = ";WITH PaginateQuery_cols AS\n" +
                            "(\n" +
                                 "SELECT ROW_NUMBER() OVER(ORDER BY " + m.Groups[1].ToString().Replace(';', ' ') + ") AS PaginateQuery_seq,\n" +
                                 paginationQuery.Substring(6, m.Index - 6) +
                            "   \n)\nSELECT (SELECT MAX(PaginateQuery_seq) FROM PaginateQuery_cols) AS 'PaginateQuery_TotalRows', *\n" +
                            "FROM PaginateQuery_cols\n" +
                            "WHERE PaginateQuery_seq BETWEEN " + ((1 + (iLength * iFrom))) + " AND " + (iLength + (iLength * iFrom)) + "\n" +
                            "ORDER BY PaginateQuery_seq";
            }

            return paginationQuery;
        }
    }
}
