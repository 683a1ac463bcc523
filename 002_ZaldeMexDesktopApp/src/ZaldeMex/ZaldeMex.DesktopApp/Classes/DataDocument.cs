/*
 * Holds one connector query for one sync entity and pages its rows out as XML. The constructor
 * fixes a version window (minSyncVersion to maxSyncVersion), taken from the app server for query
 * type 2 and from the local database otherwise. FetchData pulls one page per call from the
 * matching source, turns the first table into XML and runs it through Data/entity.xslt with the
 * entity name. It keeps the result in xData, which Json exposes, and raises latestSyncVersion to
 * the highest version seen. Validate pages through the same query, hands each transformed page to
 * the Validator, updates counts and raises OnValidate. The fetch methods share batchIndex and the
 * row counters; ResetFetchData and MoveNextSet reset paging, and MoveNextSet also calls Save
 * unless it is a retry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.Xml.Xsl;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.Libs.Base.XmlValidation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using EvriVex.Helpers;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;

using Application = System.Windows.Forms.Application;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// Only ProductCode raises change notifications through SetField; every other property is a
    /// plain getter or setter.
    /// </summary>
    public class DataDocument : NotifyPropertyChangedBase
    {
        public delegate void OnValidateHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised with null EventArgs when validation is skipped, and after each page that the
        /// validator checks.
        /// </summary>
        public event OnValidateHandler OnValidate;

        /// <summary>
        /// Query type that makes the constructor and FetchData use the app server
        /// (GetMinMaxVersions, GetDataToDownload) instead of the local database connection.
        /// </summary>
        private const int DownloadOnDemandQueryType = 2;

        #region Private Vars
        private string id;
        private string productName;
        private ProductTypeEnum productCode;
        private string productVersion;
        private string query;
        private string versionQuery;
        private string syncEntity;
        private string entityCaption;
        private string filterQuery;
        private string minMaxTable;
        private string profileQueryID;
        /// <summary>
        /// Null from the query model becomes -1 in the constructor; FetchData only ever raises it
        /// to the highest version found in a page.
        /// </summary>
        private long? latestSyncVersion;
        private long minSyncVersion;
        private long maxSyncVersion;
        /// <summary>
        /// Default validation setting of the entity; the profile setting overrides it in
        /// NeedsValidation.
        /// </summary>
        private int? needsValidationDefault;
        private int? needsValidationProfile;
        private int order = 0;
        private int? entityQueryType;
        private DbConnection dbConnection;
        private XDocument xData;
        private Validator validator;
        private bool synced = false;
        private DateTime? dateFrom = null;
        private DateTime? dateTo = null;
        private string companyVat;
        private string xLineUser;
        private List<string> entitiesForSync;
        private string dateLimit;
        /// <summary>
        /// -1 means paging has not started; FetchData turns it into the first page index, which
        /// differs by query type.
        /// </summary>
        private int batchIndex = -1;
        /// <summary>
        /// Page size for FetchData and for GetDataToDownload.
        /// </summary>
        private int rowsToFetchPerIteration = Consts.RowsToFetchPerIteration;
        /// <summary>
        /// Page size for Validate, which pages separately from FetchData and keeps its own index.
        /// </summary>
        private int rowsPerBatch = Consts.RowsPerBatch;
        /// <summary>
        /// Total row count reported by the source in an extra column of each page, read from the
        /// first row.
        /// </summary>
        private int fetchTotalRows = 0;
        private int fetchUploadedRows = 0;
        private int fetchCurrentRows = 0;
        /// <summary>
        /// Overwritten, not summed, by each failed validation with the number of entity elements in
        /// the error document.
        /// </summary>
        private int invalidCount = 0;
        private int validCount = 0;
        /// <summary>
        /// Cleared by the first failed validation and set back to true only by MoveNextSet.
        /// </summary>
        private bool valid = true;
        #endregion

        #region Public Vars
        public int ecOrder
        {
            get { return this.order; }
        }

        public int? ecQueryType
        {
            get { return this.entityQueryType; }
        }

        /// <summary>
        /// The profile value wins over the entity default, and 0 skips validation. Example: profile
        /// null and default 1 gives 1; profile 0 and default 1 gives 0; both null gives 0.
        /// </summary>
        public int NeedsValidation
        {
            get
            {
                if (this.needsValidationProfile.HasValue)
                {
                    return this.needsValidationProfile.Value;
                }
                else if (this.needsValidationDefault.HasValue)
                {
                    return this.needsValidationDefault.Value;
                }

                return 0;
            }
        }

        /// <summary>
        /// Grows with each successful FetchData; neither ResetFetchData nor MoveNextSet clears it.
        /// </summary>
        public int FetchUploadedRows
        {
            get { return this.fetchUploadedRows; }
        }

        /// <summary>
        /// Row count of the latest page, including an empty one, but left unchanged when the source
        /// returned no table at all.
        /// </summary>
        public int FetchCurrentRows
        {
            get { return this.fetchCurrentRows; }
        }

        public int FetchTotalRows
        {
            get { return this.fetchTotalRows; }
        }

        public bool Valid
        {
            get { return this.valid; }
        }

        public int InvalidCount
        {
            get { return this.invalidCount; }
        }

        public int ValidCount
        {
            get { return this.validCount; }
        }

        public Validator Validator
        {
            get { return this.validator; }
        }

        /// <summary>
        /// Serialises the root of the current page; gives "{}" before any fetch, after MoveNextSet
        /// clears xData, or when the transform produced no root.
        /// </summary>
        public string Json
        {
            get
            {
                if (this.xData != null && this.xData.Root != null)
                {
                    return JSON.ToJSON(this.xData.Root);
                }

                return "{}";
            }
        }

        public string ID
        {
            get { return this.id; }
        }

        public string ProductName
        {
            get { return this.productName; }
        }

        public ProductTypeEnum ProductCode
        {
            get { return this.productCode; }
            set { SetField(ref this.productCode, value, () => ProductCode); }
        }

        public string ProductVersion
        {
            get { return this.productVersion; }
        }

        public string Query
        {
            get { return this.query; }
        }

        public string VersionQuery
        {
            get { return this.versionQuery; }
        }

        public string SyncEntity
        {
            get { return this.syncEntity; }
        }

        public string EntityCaption
        {
            get { return this.entityCaption; }
        }

        /// <summary>
        /// Settable from outside, so a caller can override what the constructor and FetchData
        /// derived.
        /// </summary>
        public long? LatestSyncVersion
        {
            get { return this.latestSyncVersion; }
            set { this.latestSyncVersion = value; }
        }

        public bool Synced
        {
            get { return this.synced; }
            set { this.synced = value; }
        }
        #endregion

        /// <summary>
        /// Copies the query model and works out the version window. Example for a local query with
        /// no stored version: latestSyncVersion becomes -1, so GetMinVersion is asked with 0 and
        /// GetMaxVersion with -1. Any failure is logged and rethrown, so no instance is created.
        /// </summary>
        public DataDocument(ecConnectorQueryModel query, DbConnection dbConnection)
        {
            this.id = query.ecID;
            this.productName = query.ecProductName;
            this.productCode = query.ecProductCode;
            this.productVersion = query.ecProductVersion;
            this.query = query.ecQuery;
            this.filterQuery = query.ecQueryFilter;
            this.minMaxTable = query.ecMinMaxTable;
            this.versionQuery = query.ecVersionQuery;
            this.syncEntity = query.ecSyncEntity;
            this.entityCaption = query.ecSyncEntityCaption;
            this.latestSyncVersion = query.ecLatestSyncVersion;
            this.profileQueryID = query.ecProfileQueryID;
            this.needsValidationDefault = query.ecNeedsValidation_default;
            this.needsValidationProfile = query.ecNeedsValidation_profile;
            this.order = query.ecOrder;
            this.entityQueryType = query.ecQueryType;
            this.dbConnection = dbConnection;

            // Makes .Value safe below and starts a first sync from version 0 (-1 + 1).
            if (!this.latestSyncVersion.HasValue)
            {
                this.latestSyncVersion = -1;
            }

            Logging.Log(string.Format("Entity {0}, Creating Query", this.syncEntity));
            try
            {
                if (this.entityQueryType == DownloadOnDemandQueryType)
                {
                    // For type 2 with no min/max table nothing is queried, so both bounds stay at
                    // their default of 0.
                    if (!string.IsNullOrWhiteSpace(this.minMaxTable))
                    {
                        // The server gets the latest version and the table name; its answer is
                        // cached in memory with a lifetime of 60 * 60.
                        ServerResponse<List<Dictionary<string, object>>> minMaxVersionsResponse
                            = AppHelper.AppContext.GetAppServer
                                       .MethodGetSingle<Dictionary<string, object>>("ZaldeMex",
                                                                                    "ecCfgProfileQueries_GetMinMaxVersions",
                                                                                    new Dictionary<string, object>
                                                                                    {
                                                                                        {
                                                                                            "LatestVersion",
                                                                                            this.latestSyncVersion
                                                                                        },
                                                                                        {
                                                                                            "MinMaxTable",
                                                                                            this.minMaxTable
                                                                                        }
                                                                                    },
                                                                                    Cache.CacheType.Memory,
                                                                                    60 * 60);

                        // If no row comes back, both bounds stay 0; otherwise the minVersion and
                        // maxVersion columns of the first row are used.
                        if (minMaxVersionsResponse.TResult.Count != 0)
                        {
                            this.minSyncVersion = Convert.ToInt64(minMaxVersionsResponse.TResult[0]["minVersion"]);
                            this.maxSyncVersion = Convert.ToInt64(minMaxVersionsResponse.TResult[0]["maxVersion"]);
                        }
                    }
                }
                else
                {
                    // The minimum is computed first because GetMaxVersion falls back to
                    // minSyncVersion + 1. The minimum search starts just past the latest synced
                    // version, while the maximum gets the latest version itself.
                    this.minSyncVersion = GetMinVersion(this.latestSyncVersion.Value + 1);
                    this.maxSyncVersion = GetMaxVersion(this.latestSyncVersion.Value);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);

                // Rethrowing after logging makes the constructor fail instead of leaving an object
                // with a half-built window.
                throw;
            }

            Logging.Log(string.Format("Entity {0}, Query created for versions {1} to {2}",
                                      this.syncEntity,
                                      this.minSyncVersion,
                                      this.maxSyncVersion));
        }

        /// <summary>
        /// Runs the basic constructor first, so the version window already exists, and then reads
        /// optional filter values from the two parameter dictionaries. Any key that is missing or
        /// null falls back to a default.
        /// </summary>
        public DataDocument(ecConnectorQueryModel query,
                            DbConnection dbConnection,
                            Validator Validator,
                            Dictionary<string, object> SyncExtraParams = null,
                            Dictionary<string, object> SyncReplaceParams = null)
            : this(query,
                   dbConnection)
        {
            this.validator = Validator;

            // The default starts on the first day of last month. A supplied value must be a boxed
            // DateTime, or the cast throws InvalidCastException.
            DateTime dateFrom = (DateTime) (SyncExtraParams != null
                                            && SyncExtraParams.ContainsKey("DateFrom")
                                            && SyncExtraParams["DateFrom"] != null
                                                ? SyncExtraParams["DateFrom"]
                                                : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1));

            this.dateFrom = dateFrom;

            // The default ends one millisecond before the first day of next month, so for a run in
            // month M the default range covers all of months M-1 and M.
            DateTime dateTo
                = (DateTime)
                  (SyncExtraParams != null
                   && SyncExtraParams.ContainsKey("DateTo")
                   && SyncExtraParams["DateTo"] != null
                       ? SyncExtraParams["DateTo"]
                       : new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddMilliseconds(-1));

            this.dateTo = dateTo;

            // "ALL" is bound as @companyVat when no company is given.
            this.companyVat
                = SyncExtraParams != null
                  && SyncExtraParams.ContainsKey("CompanyVAT")
                  && SyncExtraParams["CompanyVAT"] != null
                      ? (string)SyncExtraParams["CompanyVAT"]
                      : "ALL";

            // Comes from the replace dictionary, not the extra dictionary, and defaults to "dbo";
            // FetchData and Validate pass it as @XLineUser.
            this.xLineUser
                = SyncReplaceParams != null
                  && SyncReplaceParams.ContainsKey("XLineUser")
                  && SyncReplaceParams["XLineUser"] != null
                      ? (string)SyncReplaceParams["XLineUser"]
                      : "dbo";

            // A supplied value must be a List<string>, or the cast throws.
            this.entitiesForSync
                = SyncExtraParams != null
                  && SyncExtraParams.ContainsKey("EntitiesForSync")
                  && SyncExtraParams["EntitiesForSync"] != null
                      ? (List<string>)SyncExtraParams["EntitiesForSync"]
                      : new List<string>();

            // Fetches a global date limit with no parameters, cached like the other server calls.
            var ecCfgConnectorQueries_GetDateLimit
                = AppHelper.AppContext.GetAppServer
                           .MethodGetSingle<Dictionary<string, object>>("ZaldeMex",
                                                                        "ecCfgConnectorQueries_GetDateLimit",
                                                                        new Dictionary<string, object>(),
                                                                        Cache.CacheType.Memory,
                                                                        60 * 60);

            // With no row returned, dateLimit stays null and is passed that way as @DateLimit.
            // Otherwise the ECDATEFILTER column of the first row is taken as a string.
            if (ecCfgConnectorQueries_GetDateLimit.TResult.Count != 0)
            {
                this.dateLimit = ecCfgConnectorQueries_GetDateLimit.TResult[0]["ECDATEFILTER"].ToString();
            }
        }

        /// <summary>
        /// Asks the local database for the lowest version at or after syncVersion in minMaxTable.
        /// Returns -1 when no table is set or the query throws.
        /// </summary>
        private long GetMinVersion(long syncVersion)
        {
            if (string.IsNullOrWhiteSpace(this.minMaxTable))
            {
                return -1;
            }

            string statement = "";
            try
            {
                // The connection builds the SQL for its own dialect; the version is then bound as
                // @minSyncVersion rather than placed in the text.
                statement = this.dbConnection.GetMinVersionQueryStatement(syncVersion,
                                                                          this.minMaxTable);

                var response = this.dbConnection.GetQuery(statement,
                                                          new Dictionary<string, object>
                                                          {
                                                              {
                                                                  "@minSyncVersion",
                                                                  syncVersion
                                                              }
                                                          },
                                                          null).ExecuteScalar<long>();

                return response.Value;
            }
            catch (Exception ex)
            {
                // The statement is logged before the exception so the failing SQL can be seen; it
                // is empty if building the statement itself failed.
                Logging.Log(statement);
                Logging.Log(ex);

                return -1;
            }
        }

        /// <summary>
        /// Same lookup as GetMinVersion but for the highest version. Both fallbacks return
        /// minSyncVersion + 1, so with no table and a minimum of -1 the maximum becomes 0.
        /// </summary>
        private long GetMaxVersion(long syncVersion)
        {
            if (string.IsNullOrWhiteSpace(this.minMaxTable))
            {
                return this.minSyncVersion + 1;
            }

            string statement = "";

            try
            {
                statement = this.dbConnection.GetMaxVersionQueryStatement(syncVersion,
                                                                          this.minMaxTable);

                var response = this.dbConnection.GetQuery(statement,
                                                          new Dictionary<string, object>
                                                          {
                                                              {
                                                                  "@minSyncVersion",
                                                                  syncVersion
                                                              }
                                                          },
                                                          null).ExecuteScalar<long>();

                return response.Value;
            }
            catch (Exception ex)
            {
                Logging.Log(statement);
                Logging.Log(ex);

                return this.minSyncVersion + 1;
            }
        }

        /// <summary>
        /// Writes maxSyncVersion to the server as the profile's latest version, so the next
        /// constructor call starts after this window.
        /// </summary>
        public void Save()
        {
            ServerResponse<List<ecCfgProfileQueryModel>> response
                = AppHelper.AppContext.GetAppServer
                           .MethodGetSingle<ecCfgProfileQueryModel>("ZaldeMex",
                                                                    "ecCfgProfileQueries_SaveItem",
                                                                    new Dictionary<string, object>
                                                                    {
                                                                        {
                                                                            "ProfileQueryID", this.profileQueryID
                                                                        },
                                                                        {
                                                                            "LatestVersion", this.maxSyncVersion
                                                                        },
                                                                        {
                                                                            "QueryID", this.id
                                                                        }
                                                                    },
                                                                    Cache.CacheType.Memory,
                                                                    60 * 60);
            // Only a successful reply with a row updates profileQueryID, so later saves send the
            // returned id; otherwise the old id is kept.
            if ("OK" == response.Status
                && response.TResult.Count != 0)
            {
                this.profileQueryID = response.TResult[0].ecProfileQueryID;
            }
        }

        /// <summary>
        /// Runs the filter query with the window, date range and company values and returns its
        /// first table. Validate reads its queryFilter column.
        /// </summary>
        public DataTable GetQueryFilter()
        {
            // With no filter query, the connection's empty-dataset statement is stored in its
            // place, so later calls reuse it.
            if (string.IsNullOrWhiteSpace(this.filterQuery))
            {
                this.filterQuery = this.dbConnection.GetEmptyDatasetQueryStatement();
            }

            DataSet response = this.dbConnection.GetQuery(this.filterQuery,
                                                          new Dictionary<string, object>
                                                          {
                                                              {"@minSyncVersion", this.minSyncVersion},
                                                              {"@maxSyncVersion", this.maxSyncVersion},
                                                              {"@dateFrom", this.dateFrom},
                                                              {"@dateTo", this.dateTo},
                                                              {"@companyVat", this.companyVat}
                                                          },
                                                          null)
                                                .Execute();

            // If the result has no tables, indexing throws and an empty DataTable is returned
            // instead.
            try
            {
                return response.Tables[0];
            }
            catch
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// Gets one page of server data for the entity at the current batchIndex, deserialises the
        /// JSON result into a DataTable and wraps it in a DataSet. A non-OK status gives an empty
        /// DataSet, which FetchData treats like a missing table.
        /// </summary>
        public DataSet GetDataToDownload()
        {
            var minSyncVersion = this.minSyncVersion;
            var maxSyncVersion = this.maxSyncVersion;

            var dataSynced
                = AppHelper.AppContext.GetAppServer
                           .MethodGetSingle<object>("ZaldeMex",
                                                    "ecAbstract_GetDataToDownload",
                                                    new Dictionary<string, object>
                                                    {
                                                        {"SyncEntity", this.syncEntity},
                                                        {"MinSyncVersion", minSyncVersion},
                                                        {"MaxSyncVersion", maxSyncVersion},
                                                        {"BatchStart", this.batchIndex},
                                                        {"BatchLength", this.rowsToFetchPerIteration}
                                                    },
                                                    Cache.CacheType.Memory,
                                                    60 * 60);

            if (dataSynced.Status == "OK")
            {
                var dataTable
                    = JSON.FromJSON<DataTable>(dataSynced.Result);

                return new DataSet
                       {
                           Tables = { dataTable }
                       };
            }

            return new DataSet();
        }

        /// <summary>
        /// Restarts paging without touching fetchUploadedRows, fetchCurrentRows or the validation
        /// state.
        /// </summary>
        public void ResetFetchData()
        {
            this.batchIndex = -1;
            this.fetchTotalRows = 0;
        }

        /// <summary>
        /// Turns rows of name/value maps into a DataTable. The first row sets both the column names
        /// and the column types. An empty list gives a table with no columns, a null value in the
        /// first row throws at GetType, and later rows must keep the same key order and compatible
        /// types.
        /// </summary>
        private static DataTable StatementToTable(List<Dictionary<string, object>> rows)
        {
            DataTable result = new DataTable();

            if (rows.Count == 0)
            {
                return result;
            }

            result.Columns.AddRange(rows.First().Select(c => new DataColumn(c.Key)).ToArray());

            int columnIndex = 0;
            foreach (var value in rows.First().Values.ToList())
            {
                result.Columns[columnIndex].DataType = value.GetType();

                columnIndex++;
            }

            rows.ForEach(r => result.Rows.Add(r.Select(c => c.Value).Cast<object>().ToArray()));

            return result;
        }

        /// <summary>
        /// Dohvaca podatke iz ecAbstract query-a
        /// </summary>
        public bool FetchData(string queryFilter,
                              int queryType)
        {
            // Page numbering differs by source. Type 2 goes -1, 1, 2, 3 over calls, while local
            // queries go -1, 0, 1, 2, so PaginateQuery gets 0 on the first call.
            if (queryType == DownloadOnDemandQueryType && this.batchIndex == -1)
            {
                this.batchIndex = 1;
            }
            else
            {
                this.batchIndex += 1;
            }

            DataSet data = new DataSet();
            if (queryType == DownloadOnDemandQueryType)
            {
                data = GetDataToDownload();
            }
            else
            {
                // The connection wraps the query with the filter, ordering on syncid and using the
                // page index and size. The wrapped query adds PaginateQuery_TotalRows and
                // PaginateQuery_seq, which are removed below.
                string pagedQuery
                    = this.dbConnection.PaginateQuery(this.query,
                                                      queryFilter,
                                                      "syncid",
                                                      this.batchIndex,
                                                      this.rowsToFetchPerIteration);

                pagedQuery = this.dbConnection.ProcessStatementParams(pagedQuery);

                // The value parameters and the XLineUser/DateLimit pair go into separate arguments
                // of GetQuery.
                data = this.dbConnection.GetQuery(pagedQuery,
                                                  new Dictionary<string, object>
                                                  {
                                                      {"@minSyncVersion", this.minSyncVersion},
                                                      {"@maxSyncVersion", this.maxSyncVersion},
                                                      {"@dateFrom", this.dateFrom},
                                                      {"@dateTo", this.dateTo},
                                                      {"@companyVat", this.companyVat}
                                                  },
                                                  new Dictionary<string, object>
                                                  {
                                                      {"@XLineUser", this.xLineUser},
                                                      {"@DateLimit", this.dateLimit}
                                                  })
                               .Execute();
            }

            // Stays an empty document when the source gave no table, and is then passed to the
            // transform as it is.
            XDocument customersAmEx = new XDocument();
            if (data.Tables.Count != 0)
            {
                // Set before the empty check, so an empty page records 0.
                this.fetchCurrentRows = data.Tables[0].Rows.Count;

                if (data.Tables[0].Rows.Count != 0)
                {
                    if (queryType == DownloadOnDemandQueryType)
                    {
                        this.fetchTotalRows = Convert.ToInt32(data.Tables[0].Rows[0]["EvriVex_TotalRows"]);
                    }
                    else
                    {
                        this.fetchTotalRows = Convert.ToInt32(data.Tables[0].Rows[0]["PaginateQuery_TotalRows"]);
                    }
                }
                else
                {
                    // An empty page ends fetching with false and leaves xData holding the previous
                    // page.
                    return false;
                }

                // The total-row column, and for local queries the sequence column, are dropped so
                // they do not reach the XML. Remove throws ArgumentException if a column is
                // missing.
                if (data.Tables[0].Columns.Count != 0)
                {
                    if (queryType == DownloadOnDemandQueryType)
                    {
                        data.Tables[0].Columns.Remove("EvriVex_TotalRows");
                    }
                    else
                    {
                        data.Tables[0].Columns.Remove("PaginateQuery_TotalRows");
                        data.Tables[0].Columns.Remove("PaginateQuery_seq");
                    }
                }

                // Writes the table as XML into memory, then rewinds the stream; without Position =
                // 0 the reader would start at the end and load nothing.
                using (var ms = new System.IO.MemoryStream())
                using (var tw = new System.Xml.XmlTextWriter(ms, System.Text.Encoding.UTF8)
                                {
                                    Formatting = System.Xml.Formatting.None
                                })
                {
                    data.Tables[0].WriteXml(tw);
                    ms.Position = 0;

                    var xmlReader = System.Xml.XmlReader.Create(ms);
                    // Moves past the XML declaration to the root element before XDocument.Load.
                    xmlReader.MoveToContent();

                    customersAmEx = XDocument.Load(xmlReader);
                }
            }

            XsltArgumentList customersXsltArgument = new XsltArgumentList();
            // The stylesheet gets the entity name as its "entity" parameter, in no namespace.
            customersXsltArgument.AddParam("entity", "", this.syncEntity);

            //Entity Xslt Transformation
            this.xData = new XDocument();
            // Replaces the previous page's document, so xData only ever holds the current page.
            using (var writer = this.xData.CreateWriter())
            {
                System.Xml.Xsl.XslCompiledTransform xslt = new XslCompiledTransform();
                // The stylesheet is loaded again on each call from Data/entity.xslt under the
                // application's startup folder.
                xslt.Load(System.Xml.XmlReader.Create(Application.StartupPath + "/Data/entity.xslt"));
                xslt.Transform(customersAmEx.CreateReader(), customersXsltArgument, writer);
            }

            /* Save Latest Sync Version for next BG worker iteration(for this entity) */
            try
            {
                // Type 2 data carries versions in ECREVISIONNUMBER elements and local data in
                // syncversion elements. Example: latest 10 with page values 12 and 15 gives 15. A
                // page without such elements makes Max throw on an empty list, and a non-numeric
                // value throws too; either is caught and the version stays as it was.
                if (queryType == DownloadOnDemandQueryType)
                {
                    this.latestSyncVersion
                        = Math.Max(this.latestSyncVersion.Value,
                                   this.xData.Root
                                       .Descendants()
                                       .Where(x => x.Name.LocalName == "ECREVISIONNUMBER")
                                       .Select(x => x)
                                       .ToList()
                                       .Max(p => Convert.ToInt64(p.Value)));
                }
                else
                {
                    this.latestSyncVersion
                        = Math.Max(this.latestSyncVersion.Value,
                                   this.xData.Root
                                       .Descendants()
                                       .Where(x => x.Name.LocalName == "syncversion")
                                       .Select(x => x)
                                       .ToList()
                                       .Max(p => Convert.ToInt64(p.Value)));
                }
            }
            catch
            {
                /* ignore errors here */
            }

            if (this.xData != null)
            {
                if (this.xData.Root != null)
                {
                    // Counts elements named after the sync entity at any depth in the transformed
                    // page and adds them to the running total.
                    this.fetchUploadedRows
                        += this.xData.Root
                               .Descendants()
                               .Where(IsSyncEntityElement)
                               .Select(x => x)
                               .ToList()
                               .Count;
                }
                else
                {
                    // A transform with no root element counts as a failed fetch.
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// When NeedsValidation is 0 it skips all work and returns true. Otherwise it runs the main
        /// query once per group of five filter values, pages through each group, transforms every
        /// non-empty page and validates it. Cancellation is checked only when sender is a
        /// BackgroundWorker, and e must then be non-null.
        /// </summary>
        public bool Validate(object sender,
                             DoWorkEventArgs e)
        {
            if (this.NeedsValidation == 0)
            {
                // The skip path raises OnValidate but leaves validCount and invalidCount as they
                // were.
                Logging.Log($"Validation skipped, ProfileValidation:{this.needsValidationProfile}, EntityValidation:{this.needsValidationDefault}");

                this.OnValidate(this,
                                null);

                return true;
            }

            DataTable dt = this.GetQueryFilter();

            /* Validation support limited to 5 */
            double totalIterations = Math.Max(1, Math.Ceiling(dt.Rows.Count / 5.0));
            // Math.Max keeps at least one pass, so with no filter rows the query still runs once
            // with ''. Example: 12 filter rows give Ceiling(2.4) = 3 groups, rows 0-4, 5-9 and
            // 10-11.
            for (int i = 0; i < totalIterations; i++)
            {
                var filters = new List<string>();

                for (int j = (i * 5); j < ((i + 1) * 5) && j < dt.Rows.Count; j++)
                {
                    // Single quotes are doubled so each value stays one SQL string literal once it
                    // is placed in the IN-style list below.
                    filters.Add(dt.Rows[j]["queryFilter"].ToString().Replace("'", "''"));
                }

                // Example: values A and B become 'A','B'; an empty group becomes ''.
                var conditionString = $"'{string.Join("','", filters)}'";

                var bIndex = 0;
                var bSize = this.rowsPerBatch;
                var finished = false;

                var fetchedRows = 0;
                while (!finished)
                {
                    // break only leaves this group's paging loop, but every later group meets the
                    // same pending flag on its first step and stops at once.
                    if (sender is BackgroundWorker && (sender as BackgroundWorker).CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    // @queryFilter is replaced in the query text, not bound as a parameter. The
                    // result is wrapped, ordered by syncid and paginated through
                    // Sql.PaginateQuery, not through the connection's own PaginateQuery.
                    var queryFilter
                        = Sql.PaginateQuery($"SELECT * FROM ( {this.query.Replace("@queryFilter", conditionString)}) o " +
                                            $"ORDER BY o.syncid",
                                            bIndex,
                                            bSize);

                    var data = this.dbConnection.GetQuery(queryFilter,
                                                          new Dictionary<string, object>
                                                          {
                                                              {"@minSyncVersion", this.minSyncVersion},
                                                              {"@maxSyncVersion", this.maxSyncVersion},
                                                              {"@dateFrom", this.dateFrom},
                                                              {"@dateTo", this.dateTo},
                                                              {"@companyVat", this.companyVat}
                                                          },
                                                          new Dictionary<string, object>
                                                          {
                                                              {"@XLineUser", this.xLineUser},
                                                              {"@DateLimit", this.dateLimit}
                                                          })
                                     .Execute();

                    /* Incremental batches. After first iteration, we want to increment batch */
                    bIndex++;

                    // A missing table or an empty page ends paging for this group.
                    if (data.Tables.Count != 0)
                    {
                        if (data.Tables[0].Rows.Count == 0)
                        {
                            finished = true;
                        }
                        else
                        {
                            // fetchedRows keeps the size of the current page for the valid-count
                            // arithmetic below.
                            this.fetchTotalRows = Convert.ToInt32(data.Tables[0].Rows[0]["PaginateQuery_TotalRows"]);
                            fetchedRows = data.Tables[0].Rows.Count;
                        }

                        if (data.Tables[0].Rows.Count > 0)
                        {
                            Logging.Log("Retrieved rows " + (bIndex + 1) * bSize + " of " + data.Tables[0].Rows[0]["PaginateQuery_TotalRows"]);
                        }
                        else
                        {
                            Logging.Log("No rows retrieved");
                        }

                        /* Fix for null/empty entity documents */
                        if (data.Tables[0].Columns.Count != 0)
                        {
                            // Remove throws ArgumentException if either paging column is absent,
                            // so the query result must carry both.
                            data.Tables[0].Columns.Remove("PaginateQuery_TotalRows");
                            data.Tables[0].Columns.Remove("PaginateQuery_seq");
                        }
                    }
                    else
                    {
                        finished = true;
                    }

                    // Only pages with rows are converted, transformed and validated.
                    if (!finished)
                    {
                        XDocument customersAmEx = new XDocument();

                        using (var ms = new System.IO.MemoryStream())
                        using (var tw = new System.Xml.XmlTextWriter(ms, System.Text.Encoding.UTF8)
                                        {
                                            Formatting = System.Xml.Formatting.None
                                        })
                        {
                            data.Tables[0].WriteXml(tw);
                            ms.Position = 0;

                            var xmlReader = System.Xml.XmlReader.Create(ms);
                            xmlReader.MoveToContent();

                            // Same XML round trip as in FetchData, except the loaded page stays
                            // local and does not replace xData.
                            customersAmEx = System.Xml.Linq.XDocument.Load(xmlReader, System.Xml.Linq.LoadOptions.None);
                        }

                        XsltArgumentList xsltArgument = new XsltArgumentList();
                        xsltArgument.AddParam("entity",
                                              "",
                                              this.syncEntity);

                        /* Transformation */
                        XDocument xml_ecAbstract = new XDocument();
                        using (var writer = xml_ecAbstract.CreateWriter())
                        {
                            System.Xml.Xsl.XslCompiledTransform xslt = new XslCompiledTransform();
                            xslt.Load(System.Xml.XmlReader.Create(Application.StartupPath
                                                                  + "/Data/entity.xslt"));
                            xslt.Transform(customersAmEx.CreateReader(),
                                           xsltArgument,
                                           writer);
                        }

                        /* Calnenia XML Validation */
                        if (this.validator != null)
                        {
                            // Snapshot used with the overwritten invalidCount to work out this
                            // page's valid rows.
                            int InvalidBefore = this.invalidCount;
                            XDocument validationErrors = null;
                            // Both documents are passed by ref, so the validator may replace them.
                            // A failure stops paging for this group only; the outer loop still
                            // goes on with the next group of filters.
                            if (!this.validator.ValidateDocument(ref xml_ecAbstract, ref validationErrors))
                            {
                                this.valid = false;
                                finished = true; /* force break */

                                if (validationErrors != null && validationErrors.Root != null)
                                {
                                    // Counts error-document elements whose local name is the sync
                                    // entity, in the same way FetchData counts rows.
                                    this.invalidCount
                                        = (from x in validationErrors.Root.Descendants()
                                           where IsInvalidEntityElement(x)
                                           select x).ToList().Count;
                                }

                                Logging.Log("Validation failed for data of previous query. See next exception for error details!",
                                            this.validator.validationEventArgs.Exception.Message,
                                            validationErrors != null ? JSON.ToJSON(validationErrors.Root) : null);
                                Logging.Log(this.validator.validationEventArgs.Exception);
                            }
                            else
                            {
                                Logging.Log("Validation successful!");
                            }

                            // Example: a 100-row page where invalidCount goes from 0 to 7 adds 93;
                            // a page that passes leaves invalidCount unchanged and adds 100. With
                            // no validator, no counts change and OnValidate is not raised.
                            this.validCount += fetchedRows - this.InvalidCount + InvalidBefore;

                            // Raised after the counts are updated, so handlers read this page's
                            // ValidCount and InvalidCount.
                            this.OnValidate(this,
                                            null);
                        }
                    }
                }
            }

            // valid is never reset inside Validate, so one failed page on any earlier run makes
            // every later call return false until MoveNextSet.
            if (!this.valid)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the current page, validity and paging before the next set. A normal move also
        /// persists maxSyncVersion through Save; a retry skips Save, so the stored version does not
        /// advance. The valid/invalid counts and fetchUploadedRows are kept.
        /// </summary>
        public void MoveNextSet(bool retry)
        {
            this.xData = null;
            this.valid = true;
            this.fetchTotalRows = 0;
            this.batchIndex = -1;

            if (!retry)
            {
                this.Save();
            }
        }

        /// <summary>
        /// Matches on local name only, so an element's namespace is ignored.
        /// </summary>
        private bool IsSyncEntityElement(XElement element)
        {
            return element.Name.LocalName == this.syncEntity;
        }

        private bool IsInvalidEntityElement(XElement element)
        {
            return element.Name.LocalName == this.syncEntity;
        }
    }
}
