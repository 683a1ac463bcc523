using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Interfaces;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.Libs.Base.XmlValidation;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The data sync (SyncManager's sync step: Importer.RefreshDocuments + StartImport) from a small ERP database to the application server.
    [Collection("Part002")]
    public class SyncTests : ProgramTest
    {
        /// <summary>
        /// The ERP database: tables by name. A query reads the table named after its first FROM (SQL Server's "Invalid object
        /// name" when there is none) and returns the rows of the page it asks for (TOP n or PaginateQuery_seq BETWEEN a AND b)
        /// </summary>
        private class ErpConnection : SqlDbConnection
        {
            public readonly Dictionary<string, DataTable> Tables = new Dictionary<string, DataTable>();

            public ErpConnection(ProductTypeEnum product)
            {
                _productType = product;
                _productVersion = 1;
                _active = ConnectionStatusEnum.OK;
                _allowSync = true;
            }

            public override IQuery GetQuery(string script, Dictionary<string, object> parameters = null, Dictionary<string, object> replaceparams = null)
            {
                return new ErpQuery() { Script = script, Connection = this };
            }

            public override IQuery GetQuery(string script, int timeout, Dictionary<string, object> parameters = null)
            {
                return GetQuery(script);
            }
        }

        private class ErpQuery : IQuery
        {
            public string Key { get; set; }
            public string Script { get; set; }
            public Dictionary<string, object> Params { get; set; }
            public DbConnection Connection { get; set; }

            public DataSet Execute()
            {
                var result = new DataSet();
                var from = Regex.Match(Script, @"FROM (\w+)");
                if (!from.Success)
                {
                    result.Tables.Add();
                    return result;
                }
                DataTable table;
                if (!((ErpConnection)Connection).Tables.TryGetValue(from.Groups[1].Value, out table))
                {
                    throw new Exception("Invalid object name '" + from.Groups[1].Value + "'.");
                }
                var page = Regex.Match(Script, @"TOP (\d+)|BETWEEN (\d+) AND (\d+)");
                int first = page.Groups[1].Success ? 1 : int.Parse(page.Groups[2].Value);
                int last = page.Groups[1].Success ? int.Parse(page.Groups[1].Value) : int.Parse(page.Groups[3].Value);
                var rows = result.Tables.Add(table.TableName);
                rows.Columns.Add("PaginateQuery_TotalRows", typeof(int));
                rows.Columns.Add("PaginateQuery_seq", typeof(int));
                foreach (DataColumn column in table.Columns)
                {
                    rows.Columns.Add(column.ColumnName, column.DataType);
                }
                for (int seq = first; seq <= Math.Min(last, table.Rows.Count); seq++)
                {
                    rows.Rows.Add(new object[] { table.Rows.Count, seq }.Concat(table.Rows[seq - 1].ItemArray).ToArray());
                }
                return result;
            }

            public T? ExecuteScalar<T>() where T : struct { return null; }

            public string ExecuteScalar() { return null; }
        }

        // customers: code must be a number
        private const string CustomerXsd =
            @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://lorlenex.schemas/customerXmlSchema.xsd' elementFormDefault='qualified'>
                <xs:element name='customer'><xs:complexType><xs:sequence>
                  <xs:element name='syncid' type='xs:int'/><xs:element name='syncversion' type='xs:int'/><xs:element name='code' type='xs:int'/>
                </xs:sequence></xs:complexType></xs:element>
              </xs:schema>";

        private static readonly string Xslt = Path.Combine(Application.StartupPath, "Data", "entity.xslt");
        private readonly bool copiedXslt;
        private readonly Importer importer;

        public SyncTests()
        {
            // the program reads Data/entity.xslt beside its exe, here the test host's
            if (!File.Exists(Xslt))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Xslt));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "entity.xslt"), Xslt);
                copiedXslt = true;
            }
            SchemaList(new List<string>() { CustomerXsd });
            Assert.Equal(UserManager.LoginState.Success, Login());
            importer = AppHelper.Application.Importer;
            Server.Answers["ecAbstract_Import"] = a => LocalServer.Table(new ecSyncEventModel());
        }

        public override void Dispose()
        {
            SchemaList(null);
            if (copiedXslt)
            {
                File.Delete(Xslt);
                if (!Directory.EnumerateFileSystemEntries(Path.GetDirectoryName(Xslt)).Any())
                {
                    Directory.Delete(Path.GetDirectoryName(Xslt));
                }
            }
            base.Dispose();
        }

        // Validator.GetSchemaList reads them once from the program folder
        private static void SchemaList(List<string> schemas)
        {
            typeof(Validator).GetField("schemaList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, schemas);
        }

        private static DataTable Customers(int count, string name = "customers", string code = null)
        {
            var table = new DataTable(name);
            table.Columns.Add("syncid", typeof(int));
            table.Columns.Add("syncversion", typeof(int));
            table.Columns.Add("code", typeof(string));
            for (int i = 1; i <= count; i++)
            {
                table.Rows.Add(i, 100 + i, code ?? i.ToString());
            }
            return table;
        }

        private static ecConnectorQueryModel Query(string id, string table, ProductTypeEnum product = ProductTypeEnum.Log, int validate = 0)
        {
            return new ecConnectorQueryModel()
            {
                ecID = id, ecProductCode = product, ecOrder = int.Parse(id.Substring(1)), ecProfileQueryID = "p" + id,
                ecQuery = "SELECT syncid, syncversion, code FROM " + table + " WHERE @queryFilter = @queryFilter",
                ecSyncEntity = "customer", ecSyncEntityCaption = table, ecNeedsValidation_default = validate
            };
        }

        private ErpConnection Erp(ProductTypeEnum product, params DataTable[] tables)
        {
            var erp = new ErpConnection(product);
            foreach (var table in tables)
            {
                erp.Tables[table.TableName] = table;
            }
            importer.AddDbConnection(erp);
            return erp;
        }

        private Importer.ProgressInfo Sync(params ecConnectorQueryModel[] queries)
        {
            Importer.ProgressInfo progress = null;
            Importer.OnProgressHandler handler = (s, e) => progress = e.ProgressInfo;
            Server.Answers["ecCfgConnectorQueries_GetItems"] = a => LocalServer.Table(queries);
            importer.OnProgress += handler;
            try
            {
                importer.RefreshDocuments();
                importer.StartImport("session1", null, new DoWorkEventArgs(null));
            }
            finally
            {
                importer.OnProgress -= handler;
            }
            return progress;
        }

        // the syncids of the rows of each upload
        private List<int[]> Uploads(string queryId)
        {
            return Server.Calls("ecAbstract_Import").Where(a => (string)a["QueryID"] == queryId)
                .Select(a => Regex.Matches((string)a["JsonData"], @"""syncid"":""?(\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray()).ToList();
        }

        [Fact]
        public void Sync_validates_and_uploads_a_query_in_batches_and_then_saves_its_version()
        {
            Erp(ProductTypeEnum.Log, Customers(2500));

            var progress = Sync(Query("q1", "customers", validate: 1));

            var uploads = Uploads("q1");
            Assert.Equal(new[] { 1000, 1000, 500 }, uploads.Select(u => u.Length));
            Assert.Equal(Enumerable.Range(1, 2500), uploads.SelectMany(u => u));
            Assert.All(Server.Calls("ecAbstract_Import"), a => Assert.Equal(new object[] { "session1", "customer" }, new[] { a["SyncSessionID"], a["SyncEntity"] }));
            var saved = Assert.Single(Server.Calls("ecCfgProfileQueries_SaveItem"));
            Assert.Equal(new object[] { "pq1", "q1" }, new[] { saved["ProfileQueryID"], saved["QueryID"] });

            var item = Assert.Single(progress.Items);
            Assert.Equal(new object[] { Consts.Completed, 2500, 100 }, new object[] { item.Status, item.UploadedCount, item.ProgressCurrentPercent });
            Assert.Equal(100, progress.Percentage);
            Assert.NotNull(progress.End);
        }

        [Fact]
        public void A_page_of_a_query_with_a_windowed_order_by_is_numbered_by_its_last_order_by()
        {
            var page = Sql.PaginateQuery("SELECT * FROM ( SELECT syncid, code, ROW_NUMBER() OVER (ORDER BY code) AS rank\nFROM customers) o ORDER BY o.syncid", 1, 10);

            Assert.Contains("ROW_NUMBER() OVER(ORDER BY o.syncid) AS PaginateQuery_seq", page);
            Assert.Contains("ROW_NUMBER() OVER (ORDER BY code) AS rank\nFROM customers) o", page);
        }

        [Fact]
        public void A_document_that_fails_is_recorded_and_the_sync_goes_on()
        {
            var invalid = Customers(1001, "invalid");
            invalid.Rows[1000]["code"] = "x";  // on the second page the validation reads
            Erp(ProductTypeEnum.Log, invalid, Customers(3));
            Server.Answers["ecAbstract_Import"] = a => LocalServer.Table(new ecSyncEventModel() { ecRetry = (string)a["QueryID"] == "q3", ecFailedRecords = 1 });

            // q1: an invalid row, q2: no such table, q3: the server asks for a retry, q4: stored
            var progress = Sync(Query("q1", "invalid", validate: 1), Query("q2", "suppliers"), Query("q3", "customers"), Query("q4", "customers"));

            Assert.Equal(new[] { "Μη έγκυρα δεδομένα", "Απέτυχε", "Θα επαναληφθεί", Consts.Completed }, progress.Items.Select(i => i.Status));
            Assert.Equal(new[] { 1, 0, 1, 1 }, progress.Items.Select(i => i.FailedCount));
            Assert.Empty(Uploads("q1"));
            Assert.Single(Uploads("q3"));
            Assert.Equal(new object[] { "q4" }, Server.Calls("ecCfgProfileQueries_SaveItem").Select(a => a["QueryID"]));

            // the errors are kept for the tray and the next sync starts them anew
            var storage = AppHelper.Application.LocalStorage;
            Assert.Equal(2, Call(storage, "GetImportErrorCount"));
            Server.Answers["ecCfgConnectorQueries_GetItems"] = a => LocalServer.Table(Query("q4", "customers"));
            importer.RefreshDocuments();
            importer.StartImport("session2", null, new DoWorkEventArgs(null));
            Assert.Equal(0, Call(storage, "GetImportErrorCount"));

            // without the application server the sync stops
            Server.Dispose();
            Assert.Throws<WebException>(() => importer.StartImport("session3", null, new DoWorkEventArgs(null)));
        }

        [Fact]
        public void The_first_page_of_a_query_with_a_windowed_order_by_is_numbered_by_its_last_order_by()
        {
            var page = new ErpConnection(ProductTypeEnum.Log).PaginateQuery("SELECT syncid, code, ROW_NUMBER() OVER (ORDER BY code) AS rank\nFROM customers", "1 = 1", "syncid", 0);

            Assert.Contains("ROW_NUMBER() OVER(ORDER BY o.syncid) AS PaginateQuery_seq", page);
            Assert.Contains("ROW_NUMBER() OVER (ORDER BY code) AS rank\nFROM customers) o", page);
        }

        [Fact]
        public void A_product_whose_sync_lock_is_lost_is_not_imported_any_further()
        {
            // the check-lock job runs while q1 uploads; the connection can't keep its lock (spActiveSessions)
            Erp(ProductTypeEnum.Log, Customers(3));
            Server.Answers["ecAbstract_Import"] = a =>
            {
                importer.CheckLock(null, null);
                return LocalServer.Table(new ecSyncEventModel());
            };

            var progress = Sync(Query("q1", "customers"), Query("q2", "customers"));

            Assert.Equal(new[] { Consts.Completed, "Σε συγχρονισμό από άλλο Connector" }, progress.Items.Select(i => i.Status));
            Assert.Empty(Uploads("q2"));
        }

        [Fact]
        public void A_sync_that_ends_in_an_error_is_scheduled_again()
        {
            var app = AppHelper.Application;
            app.StopJob("sync");  // as the sync's start does
            var error = new RunWorkerCompletedEventArgs(null, new WebException("Unable to connect to the remote server"), false);

            Assert.Throws<WebException>(() => Call(app.SyncManager, "BackgroundWorkerSyncData_RunWorkerCompleted", null, error));

            var jobs = (IEnumerable<CustomApplicationContext.CustomTimer>)typeof(CustomApplicationContext).GetField("CustomTimers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);
            Assert.Contains(jobs, j => j.Key == "sync");
        }
    }
}
