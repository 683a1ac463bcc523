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
            " poRevisions integer, poKey1 text, poKey2 text, poKey3 text, poKey4 text, poCreated datetime, poUserID text, poIdentityID text, poHubTmID text)",
            "create table poExternalStorageFH (poID text, poRefNumber integer, poExtSTID text, poExtFSID text, poCreated datetime, poUserID text)"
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
                    poExternalStorageFS fs = poExternalStorageFactory.CreateFS(ServerContext(db), "Docs", "k1", "k2", "k3", "k4", false);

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

        [Fact]
        public void UploadOfASameNamedFileWithHistoryKeepsTheRecordOfTheFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "poExtStg" + Guid.NewGuid().ToString("N"));
            string src = Path.Combine(dir, "report.txt");
            Directory.CreateDirectory(dir);
            File.WriteAllText(src, "first");
            try
            {
                using (var db = new SqliteTestDb(Tables))
                {
                    db.ExecuteNonQuery("insert into poSystemParams values ('NETDIR', @dir)", new poDbCommandArgs("@dir", Path.Combine(dir, "storage")));
                    poExternalStorageFS fs = poExternalStorageFactory.CreateFS(ServerContext(db), "Docs", "k1", "k2", "k3", "k4", true);

                    string id, id2;
                    fs.UploadFile(null, null, src, null, out id, null);
                    File.WriteAllText(src, "second");
                    fs.UploadFile(null, null, src, null, out id2, null);

                    // the second upload is a new revision of the same record, and its id finds the new content
                    Assert.Equal(id, id2);
                    Assert.Equal(1, Assert.Single(fs.GetRecs(null)).Revisions);
                    string dst = Path.Combine(dir, "downloaded.txt");
                    fs.DownloadFile(id2, dst, null);
                    Assert.Equal("second", File.ReadAllText(dst));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Server context with a database and the framework's cache and system params
        /// </summary>
        private static TestAppContext ServerContext(IpoDb db)
        {
            var ctx = new TestAppContext { Db = db };
            ctx.Info.DatabaseAlias = Guid.NewGuid().ToString("N");
            ctx.Info.UserID = poSys.SequentialGuid();
            ctx.Cache = poSys.Create<poCache>(ctx);
            ctx.SystemParams = poSys.Create<poSystemParams>(ctx);
            return ctx;
        }
    }
}
