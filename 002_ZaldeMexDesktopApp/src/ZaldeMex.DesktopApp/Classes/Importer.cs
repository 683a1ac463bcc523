using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Timers;
using System.Xml.Linq;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.Libs.Base.XmlValidation;
using Fenvovia.Libs.Base.Helpers;
using EvriVex.Helpers.Classic;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// The data sync engine: the profile's database connections and one DataDocument per connector query,
    /// fetched from the ERP database in batches, validated and uploaded to the application server.
    /// </summary>
    public class Importer
    {
        private List<DataDocument> _documents = new List<DataDocument>();

        private HashSet<ProductTypeEnum> _lockLost = new HashSet<ProductTypeEnum>();

        private ProgressInfo _progressInfo = new ProgressInfo();

        public delegate void OnProgressHandler(Importer importer, ImporterEventArgs e);

        public event OnProgressHandler OnProgress;

        public Dictionary<ProductTypeEnum, DbConnection> Connections { get; set; }

        public Importer()
        {
            Connections = new Dictionary<ProductTypeEnum, DbConnection>();
        }

        #region Connections

        /// <summary>
        /// The sync state of every connection: true/false when set, null when never chosen
        /// </summary>
        public Dictionary<ProductTypeEnum, bool?> GetAllDbConnections()
        {
            return Connections.ToDictionary(c => c.Key, c => c.Value.AllowSyncNullable);
        }

        /// <summary>
        /// Adds or replaces the connection of its product
        /// </summary>
        public void AddDbConnection(DbConnection dbConnection)
        {
            Connections[dbConnection.ProductType] = dbConnection;
        }

        /// <summary>
        /// Keeps the database settings of a product on this computer (ops file), for GetLocalSetting
        /// </summary>
        public void AddDbConnection(ProductTypeEnum productType, string host, string database, string username, string password)
        {
            string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, Consts.XML_OPS_NAME);
            XDocument doc = XDocument.Load(xmlPath);

            if (doc.Root.Element("localdbsettings") == null)
            {
                doc.Root.Add(new XElement("localdbsettings"));
            }
            var settings = doc.Root.Element("localdbsettings");
            var setting = settings.Elements("dbsetting").Where(x => (string)x.Attribute("product") == productType.ToString()).FirstOrDefault();
            if (setting == null)
            {
                setting = new XElement("dbsetting", new XAttribute("product", productType.ToString()));
                settings.Add(setting);
            }
            setting.SetAttributeValue("host", host);
            setting.SetAttributeValue("db", database);
            setting.SetAttributeValue("user", username);
            setting.SetAttributeValue("pass", string.IsNullOrEmpty(password) ? string.Empty : poCrypto.EncryptStringAES(password));

            doc.Save(xmlPath);
        }

        public void RemoveDbConnection(ProductTypeEnum productType)
        {
            Connections.Remove(productType);
        }

        /// <summary>
        /// The database settings of a product kept on this computer, null when there are none
        /// </summary>
        public ecDbSettingModel GetLocalSetting(ProductTypeEnum productType)
        {
            string xmlPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, Consts.XML_OPS_NAME);
            XDocument doc = XDocument.Load(xmlPath);

            var settings = doc.Root.Element("localdbsettings");
            if (settings == null)
            {
                return null;
            }
            var setting = settings.Elements("dbsetting").Where(x => (string)x.Attribute("product") == productType.ToString()).FirstOrDefault();
            if (setting == null || string.IsNullOrEmpty((string)setting.Attribute("host")))
            {
                return null;
            }

            string password = (string)setting.Attribute("pass");
            return new ecDbSettingModel()
            {
                ecHost = (string)setting.Attribute("host"),
                ecDatabase = (string)setting.Attribute("db"),
                ecUsername = (string)setting.Attribute("user"),
                ecPassword = string.IsNullOrEmpty(password) ? string.Empty : poCrypto.DecryptStringAES(password),
                ecProductCode = productType
            };
        }

        #endregion

        #region Sync

        /// <summary>
        /// Loads the profile's database settings from the server and attaches a connection for each
        /// </summary>
        public void InitializeSettings()
        {
            var response = AppHelper.AppContext.GetAppServer.MethodGetSingle<ecDbSettingModel>(Consts.ZaldeMex, "ecCfgProfileDbSettings_GetItems", new Dictionary<string, object>());

            var connections = new Dictionary<ProductTypeEnum, DbConnection>();
            foreach (var setting in response.TResult ?? new List<ecDbSettingModel>())
            {
                try
                {
                    var dbConnection = DbConnectionFactory.GetDbConnection(setting.ecProductCode).Attach(setting, false, true);
                    if (dbConnection.AllowSync && !dbConnection.CheckCloudTables())
                    {
                        dbConnection.UpdateCloudTables();
                    }
                    connections[setting.ecProductCode] = dbConnection;
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);
                }
            }
            Connections = connections;
        }

        /// <summary>
        /// Builds one document per connector query of the connections that sync
        /// </summary>
        public void RefreshDocuments()
        {
            var connections = Connections.Where(c => c.Value.AllowSync && c.Value.Active == DbConnection.ConnectionStatusEnum.OK).ToDictionary(c => c.Key, c => c.Value);
            var productVersions = connections.Select(c => new ecProductVersionPair() { ecProductCode = c.Key, ecProductVersion = c.Value.ProductVersion ?? 0 }).ToList();

            var documents = new List<DataDocument>();
            if (productVersions.Count != 0)
            {
                var response = AppHelper.AppContext.GetAppServer.MethodGetSingle<ecConnectorQueryModel>(Consts.ZaldeMex, "ecCfgConnectorQueries_GetItems", new Dictionary<string, object>()
                {
                    { "ProductVersions", JSON.ToJSON(productVersions) }
                });

                var validator = GetValidator();
                foreach (var query in (response.TResult ?? new List<ecConnectorQueryModel>()).OrderBy(q => q.ecOrder))
                {
                    if (!connections.ContainsKey(query.ecProductCode))
                    {
                        continue;
                    }
                    try
                    {
                        var document = new DataDocument(query, connections[query.ecProductCode], validator);
                        document.OnValidate += Document_OnValidate;
                        documents.Add(document);
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(ex);
                    }
                }
            }
            _documents = documents;
        }

        /// <summary>
        /// Imports every document: fetches its rows in batches, validates them and uploads them; the version is saved
        /// when the server stored them. Runs in the sync worker (sender) and stops when it is cancelled.
        /// </summary>
        public void StartImport(string syncSessionId, object sender, DoWorkEventArgs e)
        {
            lock (_lockLost)
            {
                _lockLost.Clear();
            }
            _progressInfo = new ProgressInfo() { Start = DateTime.Now };
            foreach (var document in _documents)
            {
                _progressInfo.Items.Add(new ProgressInfo.Item() { Description = document.EntityCaption, Status = "Σε αναμονή" });
            }
            AppHelper.Application.LocalStorage.RemoveConflicts("importerror");
            RaiseProgress();

            for (int i = 0; i < _documents.Count; i++)
            {
                if (sender is BackgroundWorker && (sender as BackgroundWorker).CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                var document = _documents[i];
                var item = _progressInfo.Items[i];
                bool lockLost;
                lock (_lockLost)
                {
                    lockLost = _lockLost.Contains(document.ProductCode);
                }
                if (lockLost)
                {
                    item.Status = "Σε συγχρονισμό από άλλο Connector";
                }
                else
                {
                    try
                    {
                        ImportDocument(document, item, syncSessionId, sender, e);
                    }
                    catch (WebException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(ex);
                        item.Status = "Απέτυχε";
                        AppHelper.Application.LocalStorage.AddImportError(document.ID, document.EntityCaption + ": " + ex.Message, document.Valid, true);
                    }
                }

                _progressInfo.Percentage = (i + 1) * 100.0 / _documents.Count;
                RaiseProgress();
            }

            _progressInfo.End = DateTime.Now;
            RaiseProgress();
        }

        private void ImportDocument(DataDocument document, ProgressInfo.Item item, string syncSessionId, object sender, DoWorkEventArgs e)
        {
            item.Status = "Έλεγχος";
            RaiseProgress();

            if (!document.Validate(sender, e))
            {
                item.FailedCount = document.InvalidCount;
                item.Status = "Μη έγκυρα δεδομένα";
                AppHelper.Application.LocalStorage.AddImportError(document.ID, document.EntityCaption + ": " + document.Validator.validationEventArgs.Message, false, true);
                document.MoveNextSet(true);
                return;
            }

            item.Status = "Συγχρονισμός";
            bool retry = false;
            bool skip = false;
            DataTable filters = document.GetQueryFilter();
            double totalIterations = Math.Max(1, Math.Ceiling(filters.Rows.Count / 5.0));
            for (int i = 0; i < totalIterations && !skip && !e.Cancel; i++)
            {
                var conditions = new List<string>();
                for (int j = (i * 5); j < ((i + 1) * 5) && j < filters.Rows.Count; j++)
                {
                    conditions.Add(filters.Rows[j]["queryFilter"].ToString().Replace("'", "''"));
                }

                document.ResetFetchData();
                while (!skip && document.FetchData($"'{string.Join("','", conditions)}'", document.ecQueryType ?? 0))
                {
                    if (sender is BackgroundWorker && (sender as BackgroundWorker).CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    var response = AppHelper.AppContext.GetAppServer.MethodGetSingle<ecSyncEventModel>(Consts.ZaldeMex, "ecAbstract_Import", new Dictionary<string, object>()
                    {
                        { "SyncSessionID", syncSessionId },
                        { "QueryID", document.ID },
                        { "SyncEntity", document.SyncEntity },
                        { "JsonData", document.Json }
                    });

                    var syncEvent = response.TResult != null ? response.TResult.FirstOrDefault() : null;
                    if (syncEvent != null)
                    {
                        item.FailedCount += syncEvent.ecFailedRecords;
                        retry = retry || syncEvent.ecRetry;
                        skip = syncEvent.ecSkip;
                    }

                    item.UploadedCount = document.FetchUploadedRows;
                    item.ProgressCurrentPercent = document.FetchTotalRows == 0 ? 100 : Math.Min(100, document.FetchUploadedRows * 100 / document.FetchTotalRows);
                    RaiseProgress();
                }
            }

            if (e.Cancel)
            {
                item.Status = "Ακυρώθηκε";
                return;
            }

            document.MoveNextSet(retry);
            item.ProgressCurrentPercent = 100;
            item.Status = retry ? "Θα επαναληφθεί" : Consts.Completed;
        }

        /// <summary>
        /// Job "checklock" while syncing: keeps the sync lock of every connection; a product whose lock another
        /// connector holds is not imported any further
        /// </summary>
        public void CheckLock(object sender, ElapsedEventArgs e)
        {
            foreach (var connection in Connections.Values.ToList())
            {
                if (connection.AllowSync && !connection.isAvailableForSync())
                {
                    Logging.Log(string.Format("Sync lock of {0} is held by another connector", connection.ProductType));
                    lock (_lockLost)
                    {
                        _lockLost.Add(connection.ProductType);
                    }
                }
            }
        }

        private Validator GetValidator()
        {
            var validator = new Validator();
            try
            {
                foreach (var schema in Validator.GetSchemaList())
                {
                    validator.AddSchema(schema);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
            return validator;
        }

        private void Document_OnValidate(object sender, EventArgs e)
        {
            var document = sender as DataDocument;
            var item = _progressInfo.Items.ElementAtOrDefault(_documents.IndexOf(document));
            if (item != null && document.FetchTotalRows != 0)
            {
                item.ProgressCurrentPercent = Math.Min(100, document.ValidCount * 100 / document.FetchTotalRows);
            }
            RaiseProgress();
        }

        private void RaiseProgress()
        {
            if (OnProgress != null)
            {
                OnProgress(this, new ImporterEventArgs() { ProgressInfo = _progressInfo });
            }
        }

        #endregion

        public class ImporterEventArgs : EventArgs
        {
            public ProgressInfo ProgressInfo { get; set; }
        }

        /// <summary>
        /// Progress of a sync, one item per document (the Sync screen's grid)
        /// </summary>
        public class ProgressInfo
        {
            public BindingList<Item> Items { get; set; }

            public List<string> Warnings { get; set; }

            public DateTime Start { get; set; }

            public DateTime? End { get; set; }

            public double Percentage { get; set; }

            public ProgressInfo()
            {
                Items = new BindingList<Item>();
                Warnings = new List<string>();
            }

            public void ClearItems()
            {
                Items.Clear();
            }

            public class Item
            {
                public string Description { get; set; }

                public int UploadedCount { get; set; }

                public int FailedCount { get; set; }

                public int ProgressCurrentPercent { get; set; }

                public string Status { get; set; }
            }
        }
    }
}
