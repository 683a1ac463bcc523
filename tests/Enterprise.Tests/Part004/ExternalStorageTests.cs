using System;
using System.IO;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.ExternalStorage;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// External storage of kind NETDIR (a directory), with its records in the database, made by poExternalStorageFactory
    /// </summary>
    public class ExternalStorageTests
    {
        private static readonly string[] Tables =
        {
            "create table poSystemParams (poExtStgKind text, poExtStgDir text)",
            "create table poExternalStorage (poID text, poRefNumber integer, poSize integer, poKind integer, poStorageFileName text, poStorageKey text," +
            " poStorageSubKey text, poOriginalFileName text, poOriginalDirectory text, poUserID text, poCreated datetime, poIdentityID text)",
            "create table poExternalStorageFS (poID text, poRefNumber integer, poParentID text, poName text, poDescription text, poExtSTID text, poKind integer," +
            " poRevisions integer, poKey1 text, poKey2 text, poKey3 text, poKey4 text, poCreated datetime, poUserID text, poIdentityID text, poHubTmID text)"
        };

        [Fact]
        public void DirectoryStorageUploadsListsDownloadsAndDeletes()
        {
            string dir = Path.Combine(Path.GetTempPath(), "poExtStg" + Guid.NewGuid().ToString("N"));
            string storage = Path.Combine(dir, "storage");
            string src = Path.Combine(dir, "report.txt");
            byte[] data = System.Text.Encoding.UTF8.GetBytes("quarterly report");
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(src, data);
            try
            {
                using (var db = new SqliteTestDb(Tables))
                {
                    db.ExecuteNonQuery("insert into poSystemParams values ('NETDIR', @dir)", new poDbCommandArgs("@dir", storage));
                    poExternalStorageFS fs = poExternalStorageFactory.CreateFS(new TestAppContext(db), "Docs", "k1", "k2", "k3", "k4", false);

                    string id;
                    fs.UploadFile(null, null, src, null, out id, null);

                    poExternalStorageFsRec rec = Assert.Single(fs.GetRecs(null));
                    Assert.Equal(id, rec.ID);
                    Assert.Equal("report.txt", rec.Name);
                    Assert.Equal((long)data.Length, rec.FileSize);
                    Assert.Single(Directory.GetFiles(storage, "*", SearchOption.AllDirectories));

                    string dst = Path.Combine(dir, "downloaded.txt");
                    fs.DownloadFile(id, dst, null);
                    Assert.Equal(data, File.ReadAllBytes(dst));

                    // without history a second file of the same name is refused
                    string id2;
                    Assert.Throws<poException>(() => fs.UploadFile(null, null, src, null, out id2, null));

                    fs.DeleteFile(id);
                    Assert.Empty(fs.GetRecs(null));
                    Assert.Empty(Directory.GetFiles(storage, "*", SearchOption.AllDirectories));
                    Assert.Equal(0L, Convert.ToInt64(db.ExecuteScalar("select count(*) from poExternalStorage", null)));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Server context with a database and the framework's cache and system params; nothing else works
        /// </summary>
        private class TestAppContext : IpoAppContext
        {
            public TestAppContext(IpoDb db)
            {
                Db = db;
                Info = new poAppContextInfo();
                Info.DatabaseAlias = Guid.NewGuid().ToString("N");
                Info.UserID = poSys.SequentialGuid();
                Cache = poSys.Create<poCache>(this);
                SystemParams = poSys.Create<poSystemParams>(this);
            }

            public poAppContextInfo Info { get; private set; }
            public bool IsServer { get { return true; } }
            public IpoCache Cache { get; private set; }
            public IpoDb Db { get; private set; }
            public poSystemParams SystemParams { get; private set; }
            public T GetService<T>() { return Db is T ? (T)Db : default(T); }
            public object CallObjectMethod(string domain, string name, string methodName, params object[] args) { throw new NotSupportedException(); }
            public object CallObjectProxyMethod(string domain, string name, string methodName, params object[] args) { throw new NotSupportedException(); }
            public T CallObjectMethod<T>(string domain, string name, string methodName, params object[] args) { throw new NotSupportedException(); }
            public T CallObjectProxyMethod<T>(string domain, string name, string methodName, params object[] args) { throw new NotSupportedException(); }
            public IpoObject CreateObject(string domain, string name) { throw new NotSupportedException(); }
            public IpoObject CreateObject<T>() { throw new NotSupportedException(); }
            public IpoObject CreateObject(Type t) { throw new NotSupportedException(); }
            public IpoObject CreateObjectProxy(string domain, string name) { throw new NotSupportedException(); }
            public IpoObject CreateObjectProxy<T>() { throw new NotSupportedException(); }
            public IpoObject CreateObjectProxy(Type t) { throw new NotSupportedException(); }
            public poAsyncHandle AsyncHandle { get { return null; } }
            public bool IsAsync { get { return false; } }
            public poSchemaApplication SchemaApplication { get { return null; } }
            public IpoAppContext Clone() { throw new NotSupportedException(); }
            public bool IsClone { get { return false; } }
            public string PerformanceCounterID { get { return null; } }
            public void RegisterService(object obj) { }
            public void Dispose() { }
        }
    }
}
