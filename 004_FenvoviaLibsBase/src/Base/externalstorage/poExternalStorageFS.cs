/*
 * Keeps a folder-and-file tree in the poExternalStorageFS table, scoped by four key values, and
 * stores the file contents through a poExternalStorage. Initialize must run first. It fixes the
 * keys, the storage root folder, and whether re-uploading an existing name keeps history or fails.
 * Writing methods first resolve a blank parent to a shared root row, which is created on demand,
 * then check for a same-named entry, then insert or update rows. File bytes go to and from the
 * base storage by the blob ID kept in POEXTSTID. When history is on, each overwrite copies the
 * previous blob ID into poExternalStorageFH and raises POREVISIONS.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
namespace Fenvovia.Libs.Base.ExternalStorage
{
    /// <summary>
    /// Instances can only be created inside this assembly, because the constructor is internal, and
    /// they are unusable until Initialize has supplied the base storage and keys.
    /// </summary>
    public class poExternalStorageFS
    {
        /// <summary>
        /// Set by Initialize; it supplies AppContext and does the actual upload, download and
        /// delete of content. It is null until then, so reading AppContext before Initialize throws
        /// NullReferenceException.
        /// </summary>
        private poExternalStorage _baseStorage;

        public string Root { get; private set; }
        /// <summary>
        /// Listing and name lookups use these as equality filters, and every new row stores them,
        /// so each distinct key set sees its own tree under the shared root. GetRecInfo,
        /// DownloadFile and DeleteFile look up by ID alone and ignore them.
        /// </summary>
        public string Key1 { get; private set; }
        public string Key2 { get; private set; }
        public string Key3 { get; private set; }
        public string Key4 { get; private set; }
        /// <summary>
        /// When false, UploadFile rejects a file name already present in the target folder. When
        /// true, it replaces that entry's content and records the old blob in history.
        /// </summary>
        public bool HistoryActive { get; private set; }

        /// <summary>
        /// Cache entry whose flag records that the root row has already been checked, which lets
        /// EnsureParentID skip the database after the first time.
        /// </summary>
        private class RootCacheItem : IpoCacheItem
        {
            public bool RootChecked;
        }

        internal poExternalStorageFS()
        {
            Root = "@@FS";
        }

        internal void Initialize(poExternalStorage baseStorage, string root, string key1, string key2, string key3, string key4, bool historyActive)
        {
            // All four keys are mandatory because every scoped query filters on them. Blank or
            // whitespace values throw before any state changes, so a failed Initialize leaves Root
            // and the keys untouched.
            if (string.IsNullOrWhiteSpace(key1) || string.IsNullOrWhiteSpace(key2) || string.IsNullOrWhiteSpace(key3) || string.IsNullOrWhiteSpace(key4))
                throw new poException(poExceptionType.System, "Key1,Key2,Key3,Key4 Required");

            if (string.IsNullOrWhiteSpace(root))
                throw new poException(poExceptionType.System, "Root Required");
            // If root is an absolute path, Path.Combine returns root alone and the "@@FS" prefix
            // is dropped.
            Root = Path.Combine(Root, root);
            _baseStorage = baseStorage;
            Key1 = key1;
            Key2 = key2;
            Key3 = key3;
            Key4 = key4;
            HistoryActive = historyActive;
        }

        public IpoAppContext AppContext
        {
            get
            {
                return _baseStorage.AppContext;
            }
        }

        /// <summary>
        /// Replaces a null, empty or whitespace parentID with poSys.EmptyGUID, the root row's ID,
        /// and makes sure that row exists. Any other value is left unchanged and is not checked for
        /// existence. The ref parameter lets the caller continue with the resolved ID.
        /// </summary>
        private void EnsureParentID(ref string parentID)
        {
            if (!string.IsNullOrWhiteSpace(parentID))
                return;
            parentID = poSys.EmptyGUID;
            // The cache entry is keyed by poSys.EmptyGUID and created empty on first use. The
            // check below therefore runs once per cache lifetime for every instance sharing this
            // AppContext.Cache, not once per call.
            poExternalStorageFS.RootCacheItem cacheItem = AppContext.Cache.Get<RootCacheItem>(poSys.EmptyGUID, (e) => new RootCacheItem());
            if (!cacheItem.RootChecked)
            {
                poSelectQuery c = new poSelectQuery("poExternalStorageFS");
                c.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Count, SqlExpression.Field("*")), "acount"));
                c.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POID", c.BaseTable), c.ParameterValue(poSys.EmptyGUID), CompareOperator.Equal));
                // Counts rows with the root ID, and inserts the root only when that count is zero.
                // The root is its own parent, has kind 0 like a directory, is named "<root>", and
                // gets EmptyGUID for all four keys.
                if (Convert.ToInt32(AppContext.Db.SqlOmExecuteScalar(c)) == 0)
                {
                    poInsertQuery d = new poInsertQuery("poExternalStorageFS");
                    d.Terms.Add(new UpdateTerm("poID", d.ParameterValue(parentID)));
                    d.Terms.Add(new UpdateTerm("poParentID", d.ParameterValue(parentID)));
                    d.Terms.Add(new UpdateTerm("poRefNumber", d.ParameterValue(AppContext.Db.SequenceNext("POEXTERNALSTORAGEFS_REFNUMBER_GENID", "poExternalStorageFS", "poRefNumber"))));
                    d.Terms.Add(new UpdateTerm("poName", d.ParameterValue("<root>")));
                    d.Terms.Add(new UpdateTerm("poKind", d.ParameterValue(0)));
                    d.Terms.Add(new UpdateTerm("poKey1", d.ParameterValue(poSys.EmptyGUID)));
                    d.Terms.Add(new UpdateTerm("poKey2", d.ParameterValue(poSys.EmptyGUID)));
                    d.Terms.Add(new UpdateTerm("poKey3", d.ParameterValue(poSys.EmptyGUID)));
                    d.Terms.Add(new UpdateTerm("poKey4", d.ParameterValue(poSys.EmptyGUID)));
                    d.Terms.Add(new UpdateTerm("poCreated", poSqlExpressionExt.DbDate(AppContext)));
                    d.Terms.Add(new UpdateTerm("poUserID", d.ParameterValue(AppContext.Info.UserID)));
                    AppContext.Db.SqlOmExecuteNonQuery(d);
                }
                // The flag is set only after the check or insert succeeds. If either throws, the
                // flag stays false and the next call tries again.
                cacheItem.RootChecked = true;
            }
        }

        /// <summary>
        /// Lists the direct children of parentID (the root when blank) that carry this instance's
        /// four keys. Directories and files both appear, in whatever order the database returns
        /// them.
        /// </summary>
        public List<poExternalStorageFsRec> GetRecs(string parentID)
        {
            EnsureParentID(ref parentID);
            List<poExternalStorageFsRec> results = new List<poExternalStorageFsRec>();
            poSelectQuery q = new poSelectQuery("poExternalStorageFS", "A");
            FromTerm tB = FromTerm.Table("poExternalStorage", "B");

            q.AddColumn("POID", q.BaseTable, "ID");
            q.AddColumn("PONAME", q.BaseTable, "NAME");
            q.AddColumn("PODESCRIPTION", q.BaseTable, "DESCRIPTION");
            q.AddColumn("POKIND", q.BaseTable, "KIND");
            q.AddColumn("POCREATED", q.BaseTable, "CREATED");
            q.AddColumn("POKEY1", q.BaseTable, "KEY1");
            q.AddColumn("POKEY2", q.BaseTable, "KEY2");
            q.AddColumn("POKEY3", q.BaseTable, "KEY3");
            q.AddColumn("POKEY4", q.BaseTable, "KEY4");
            q.AddColumn("POEXTSTID", q.BaseTable, "FILEID");
            q.AddColumn("POPARENTID", q.BaseTable, "PARENTID");
            q.AddColumn("POUSERID", q.BaseTable, "USERID");
            q.AddColumn("POREVISIONS", q.BaseTable, "REVISIONS");
            q.AddColumn("POSIZE", tB, "FILESIZE");

            // A left join to poExternalStorage on the blob ID keeps directories, which have no
            // POEXTSTID, in the result. For them FILESIZE is null, so FileSize comes back null.
            q.FromClause.Join(JoinType.Left, q.BaseTable, tB, "POEXTSTID", "POID");
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKEY1", q.BaseTable), q.ParameterValue(this.Key1), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKEY2", q.BaseTable), q.ParameterValue(this.Key2), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKEY3", q.BaseTable), q.ParameterValue(this.Key3), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKEY4", q.BaseTable), q.ParameterValue(this.Key4), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POPARENTID", q.BaseTable), q.ParameterValue(parentID), CompareOperator.Equal));

            DataTable foo = this.AppContext.Db.SqlOmExecuteResultSet(q).Tables[0];

            foreach (DataRow row in foo.Rows)
            {
                // Convert.ToString turns DBNull into an empty string, so a missing description or
                // FileID reads as "" rather than null; only FileSize and Revisions map DBNull to
                // null. Revisions is null for directories and the root, which are inserted without
                // poRevisions, and 0 for a file never overwritten.
                results.Add(new poExternalStorageFsRec
                {
                    ID = Convert.ToString(row["ID"]),
                    Name = Convert.ToString(row["NAME"]),
                    Description = Convert.ToString(row["DESCRIPTION"]),
                    Kind = Convert.ToInt16(row["KIND"]),
                    Created = Convert.ToDateTime(row["CREATED"]),
                    Key1 = Convert.ToString(row["KEY1"]),
                    Key2 = Convert.ToString(row["KEY2"]),
                    Key3 = Convert.ToString(row["KEY3"]),
                    Key4 = Convert.ToString(row["KEY4"]),
                    FileID = Convert.ToString(row["FILEID"]),
                    ParentID = Convert.ToString(row["PARENTID"]),
                    UserID = Convert.ToString(row["USERID"]),
                    FileSize = poSys.IsNull(row["FILESIZE"]) ? (long?)null : Convert.ToInt64(row["FILESIZE"]),
                    Revisions = poSys.IsNull(row["REVISIONS"]) ? (int?)null : Convert.ToInt32(row["REVISIONS"])
                });
            }
            return results;
        }

        /// <summary>
        /// Fetches one record by POID, using the same columns and mapping as GetRecs but without
        /// the key or parent filters. Returns null when no row matches, and also when more than one
        /// does.
        /// </summary>
        public poExternalStorageFsRec GetRecInfo(string id)
        {
            List<poExternalStorageFsRec> results = new List<poExternalStorageFsRec>();
            poSelectQuery q = new poSelectQuery("poExternalStorageFS", "A");
            FromTerm tB = FromTerm.Table("poExternalStorage", "B");

            q.AddColumn("POID", q.BaseTable, "ID");
            q.AddColumn("PONAME", q.BaseTable, "NAME");
            q.AddColumn("PODESCRIPTION", q.BaseTable, "DESCRIPTION");
            q.AddColumn("POKIND", q.BaseTable, "KIND");
            q.AddColumn("POCREATED", q.BaseTable, "CREATED");
            q.AddColumn("POKEY1", q.BaseTable, "KEY1");
            q.AddColumn("POKEY2", q.BaseTable, "KEY2");
            q.AddColumn("POKEY3", q.BaseTable, "KEY3");
            q.AddColumn("POKEY4", q.BaseTable, "KEY4");
            q.AddColumn("POEXTSTID", q.BaseTable, "FILEID");
            q.AddColumn("POPARENTID", q.BaseTable, "PARENTID");
            q.AddColumn("POUSERID", q.BaseTable, "USERID");
            q.AddColumn("POREVISIONS", q.BaseTable, "REVISIONS");
            q.AddColumn("POSIZE", tB, "FILESIZE");

            q.FromClause.Join(JoinType.Left, q.BaseTable, tB, "POEXTSTID", "POID");
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POID", q.BaseTable), q.ParameterValue(id), CompareOperator.Equal));
            DataTable foo = this.AppContext.Db.SqlOmExecuteResultSet(q).Tables[0];

            foreach (DataRow row in foo.Rows)
            {
                results.Add(new poExternalStorageFsRec
                {
                    ID = Convert.ToString(row["ID"]),
                    Name = Convert.ToString(row["NAME"]),
                    Description = Convert.ToString(row["DESCRIPTION"]),
                    Kind = Convert.ToInt16(row["KIND"]),
                    Created = Convert.ToDateTime(row["CREATED"]),
                    Key1 = Convert.ToString(row["KEY1"]),
                    Key2 = Convert.ToString(row["KEY2"]),
                    Key3 = Convert.ToString(row["KEY3"]),
                    Key4 = Convert.ToString(row["KEY4"]),
                    FileID = Convert.ToString(row["FILEID"]),
                    ParentID = Convert.ToString(row["PARENTID"]),
                    UserID = Convert.ToString(row["USERID"]),
                    FileSize = poSys.IsNull(row["FILESIZE"]) ? (long?)null : Convert.ToInt64(row["FILESIZE"]),
                    Revisions = poSys.IsNull(row["REVISIONS"]) ? (int?)null : Convert.ToInt32(row["REVISIONS"])
                });
            }
            if (results.Count != 1)
                return null;
            return results[0];
        }

        /// <summary>
        /// Finds the ID of the entry with this exact name and kind under parentID in this key set.
        /// Kind is 0 for directories and 1 for files, as CreateDirectory and UploadFile write them.
        /// Because kind is part of the match, a directory and a file may share a name.
        /// </summary>
        public string GetRecordID(string parentID, short kind, string name)
        {
            EnsureParentID(ref parentID);
            poSelectQuery q = new poSelectQuery("poExternalStorageFS");
            q.AddColumns("POID");
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKEY1", q.BaseTable), q.ParameterValue(this.Key1), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKEY2", q.BaseTable), q.ParameterValue(this.Key2), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKEY3", q.BaseTable), q.ParameterValue(this.Key3), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKEY4", q.BaseTable), q.ParameterValue(this.Key4), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POPARENTID", q.BaseTable), q.ParameterValue(parentID), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POKIND", q.BaseTable), q.ParameterValue((object)kind), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("PONAME", q.BaseTable), q.ParameterValue(name), CompareOperator.Equal));
            // ExecuteScalar yields the first column of the first row, so with several matches only
            // one ID comes back. No row, or a DBNull value, gives null.
            object foo = this.AppContext.Db.SqlOmExecuteScalar(q);
            if (poSys.IsNull(foo))
                return null;
            return Convert.ToString(foo);
        }

        /// <summary>
        /// Uploads the local file at fileName through the base storage and records it under
        /// parentID by its bare file name, so "C:\in\a.txt" is stored as "a.txt". storageID returns
        /// the record's ID: a new sequential GUID for a new name, or the existing ID when history
        /// replaces content. callback is passed through to the base storage upload.
        /// </summary>
        public void UploadFile(string identityID, string parentID, string fileName, poEsFsUploadInfo uploadInfo, out string storageID, Action<long, long> callback)
        {
            EnsureParentID(ref parentID);
            poInsertQuery q = null;
            // The duplicate check runs before anything is uploaded, so a rejected name never
            // reaches the base storage.
            string oldFileStorageID = GetRecordID(parentID, 1, Path.GetFileName(fileName));
            if (!string.IsNullOrWhiteSpace(oldFileStorageID) && !HistoryActive)
                throw new poException(poExceptionType.System, "Name Exists");

            storageID = poSys.SequentialGuid();
            string storageFileID;

            // Content is uploaded before any row is written because both branches below need
            // storageFileID, the blob ID the base storage hands back.
            _baseStorage.UploadFile(identityID, this.Root, fileName, out storageFileID, callback);

            // Worked case with history on: uploading "a.txt" twice into one folder first inserts a
            // row with poRevisions 0. The second upload adds a poExternalStorageFH row holding the
            // first blob ID, points the same poExternalStorageFS row at the new blob, and raises
            // POREVISIONS to 1.
            if (!string.IsNullOrWhiteSpace(oldFileStorageID) && HistoryActive)
            {
                storageID = oldFileStorageID;
                /*Read Old File Info*/
                poSelectQuery oldFileQuery = new poSelectQuery("poExternalStorageFS");
                oldFileQuery.AddColumns("*");
                oldFileQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POID", oldFileQuery.BaseTable), oldFileQuery.ParameterValue(oldFileStorageID), CompareOperator.Equal));
                DataSet oldFileData = this.AppContext.Db.SqlOmExecuteResultSet(oldFileQuery);

                /*Add History*/
                q = new poInsertQuery("poExternalStorageFH");
                q.Terms.Add(new UpdateTerm("poID", q.ParameterValue(poSys.SequentialGuid())));
                q.Terms.Add(new UpdateTerm("poRefNumber", q.ParameterValue(this.AppContext.Db.SequenceNext("POEXTERNALSTORAGEFH_REFNUMBER_GENID", "poExternalStorageFH", "poRefNumber"))));
                // Rows[0] is the record GetRecordID just found. Its current blob ID is copied into
                // history here, before the update below overwrites poExtSTID, so these two
                // statements must stay in this order.
                q.Terms.Add(new UpdateTerm("poExtSTID", q.ParameterValue(oldFileData.Tables[0].Rows[0]["poExtSTID"])));
                q.Terms.Add(new UpdateTerm("poExtFSID", q.ParameterValue(oldFileStorageID)));
                q.Terms.Add(new UpdateTerm("poCreated", poSqlExpressionExt.DbDate(AppContext)));
                q.Terms.Add(new UpdateTerm("poUserID", q.ParameterValue(AppContext.Info.UserID)));
                AppContext.Db.SqlOmExecuteNonQuery(q);

                /*Update Storage*/
                poUpdateQuery q2 = new poUpdateQuery("poExternalStorageFS");
                q2.Terms.Add(new UpdateTerm("poExtSTID", q2.ParameterValue(storageFileID)));
                q2.Terms.Add(new UpdateTerm("poCreated", poSqlExpressionExt.DbDate(AppContext)));
                q2.Terms.Add(new UpdateTerm("poUserID", q2.ParameterValue(AppContext.Info.UserID)));
                // The count is incremented in SQL rather than from a value read earlier. poCreated
                // and poUserID are reset to reflect this upload, while name, parent, keys and
                // identity stay as they were.
                q2.Terms.Add(new UpdateTerm("POREVISIONS", SqlExpression.Raw("POREVISIONS + 1")));
                q2.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POID"), q2.ParameterValue(oldFileStorageID), CompareOperator.Equal));
                AppContext.Db.SqlOmExecuteNonQuery(q2);
            }
            else
            {
                // New entry: kind 1 with zero revisions, scoped to this instance's keys and the
                // resolved parent.
                q = new poInsertQuery("poExternalStorageFS");
                q.Terms.Add(new UpdateTerm("poID", q.ParameterValue(storageID)));
                q.Terms.Add(new UpdateTerm("poRefNumber", q.ParameterValue(this.AppContext.Db.SequenceNext("POEXTERNALSTORAGEFS_REFNUMBER_GENID", "poExternalStorageFS", "poRefNumber"))));
                q.Terms.Add(new UpdateTerm("poParentID", q.ParameterValue(parentID)));
                q.Terms.Add(new UpdateTerm("poName", q.ParameterValue(Path.GetFileName(fileName))));
                q.Terms.Add(new UpdateTerm("poExtSTID", q.ParameterValue(storageFileID)));
                q.Terms.Add(new UpdateTerm("poKind", q.ParameterValue(1)));
                q.Terms.Add(new UpdateTerm("poRevisions", q.ParameterValue(0)));
                q.Terms.Add(new UpdateTerm("poKey1", q.ParameterValue(this.Key1)));
                q.Terms.Add(new UpdateTerm("poKey2", q.ParameterValue(this.Key2)));
                q.Terms.Add(new UpdateTerm("poKey3", q.ParameterValue(this.Key3)));
                q.Terms.Add(new UpdateTerm("poKey4", q.ParameterValue(this.Key4)));
                q.Terms.Add(new UpdateTerm("poCreated", poSqlExpressionExt.DbDate(AppContext)));
                q.Terms.Add(new UpdateTerm("poUserID", q.ParameterValue(AppContext.Info.UserID)));

                // identityID and the upload info's TeamID are added only when non-blank; otherwise
                // those columns are left out of the insert.
                if (!string.IsNullOrWhiteSpace(identityID))
                    q.Terms.Add(new UpdateTerm("poIdentityID", q.ParameterValue(identityID)));

                if (uploadInfo != null)
                    if (!string.IsNullOrEmpty(uploadInfo.TeamID))
                        q.Terms.Add(new UpdateTerm("poHubTmID", q.ParameterValue(uploadInfo.TeamID)));
                AppContext.Db.SqlOmExecuteNonQuery(q);
            }
        }

        /// <summary>
        /// Adds a kind 0 entry named name under parentID and returns its new sequential GUID. It
        /// throws "Directory Exists" if a directory with that name is already there in this key
        /// set, but a file of the same name does not block it. The description is stored only when
        /// it is not blank.
        /// </summary>
        public string CreateDirectory(string identityID, string parentID, string name, string description = null)
        {
            EnsureParentID(ref parentID);
            string dirStorageID = null;
            dirStorageID = GetRecordID(parentID, 0, name);
            if (dirStorageID != null)
                throw new poException(poExceptionType.System, "Directory Exists");
            poInsertQuery q = new poInsertQuery("poExternalStorageFS");
            dirStorageID = poSys.SequentialGuid();
            q.Terms.Add(new UpdateTerm("poID", q.ParameterValue(dirStorageID)));
            q.Terms.Add(new UpdateTerm("poParentID", q.ParameterValue(parentID)));
            q.Terms.Add(new UpdateTerm("poRefNumber", q.ParameterValue(this.AppContext.Db.SequenceNext("POEXTERNALSTORAGEFS_REFNUMBER_GENID", "poExternalStorageFS", "poRefNumber"))));
            q.Terms.Add(new UpdateTerm("poName", q.ParameterValue(name)));
            if (!string.IsNullOrWhiteSpace(description))
                q.Terms.Add(new UpdateTerm("poDescription", q.ParameterValue(description)));
            q.Terms.Add(new UpdateTerm("poKind", q.ParameterValue(0)));
            q.Terms.Add(new UpdateTerm("poKey1", q.ParameterValue(this.Key1)));
            q.Terms.Add(new UpdateTerm("poKey2", q.ParameterValue(this.Key2)));
            q.Terms.Add(new UpdateTerm("poKey3", q.ParameterValue(this.Key3)));
            q.Terms.Add(new UpdateTerm("poKey4", q.ParameterValue(this.Key4)));

            q.Terms.Add(new UpdateTerm("poCreated", poSqlExpressionExt.DbDate(AppContext)));
            q.Terms.Add(new UpdateTerm("poUserID", q.ParameterValue(AppContext.Info.UserID)));

            if (!string.IsNullOrWhiteSpace(identityID))
                q.Terms.Add(new UpdateTerm("poIdentityID", q.ParameterValue(identityID)));

            AppContext.Db.SqlOmExecuteNonQuery(q);
            return dirStorageID;
        }

        /// <summary>
        /// Returns the history rows that UploadFile saved for record id, one per overwritten
        /// version, each holding the blob ID that version used. Revision is numbered from 1 in
        /// POREFNUMBER order, so refs 40, 12 and 25 get revisions 3, 1 and 2.
        /// </summary>
        public List<poExternalStorageFsHstRec> GetFileHistory(string id)
        {
            List<poExternalStorageFsHstRec> results = new List<poExternalStorageFsHstRec>();
            GetRecInfo(id);
            poSelectQuery foo = new poSelectQuery("poExternalStorageFH");
            foo.AddColumns("POID");
            foo.AddColumns("POREFNUMBER");
            foo.AddColumns("POEXTSTID");
            foo.AddColumns("POEXTFSID");
            foo.AddColumns("POCREATED");
            foo.AddColumns("POUSERID");
            foo.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POEXTFSID", foo.BaseTable), foo.ParameterValue(id), CompareOperator.Equal));

            foreach (DataRow row in AppContext.Db.SqlOmExecuteResultSet(foo).Tables[0].Rows)
            {
                poExternalStorageFsHstRec extFSH = new poExternalStorageFsHstRec();
                extFSH.ID = Convert.ToString(row["POID"]);
                extFSH.ExtFsID = Convert.ToString(row["POEXTFSID"]);
                extFSH.ExtStID = Convert.ToString(row["POEXTSTID"]);
                extFSH.UserID = Convert.ToString(row["POUSERID"]);
                extFSH.RefNumber = Convert.ToInt64(row["POREFNUMBER"]);
                extFSH.Created = Convert.ToDateTime(row["POCREATED"]);
                results.Add(extFSH);
            }

            // The sorted copy holds the same objects as results, so setting Revision here numbers
            // them in place. The list returned below still keeps the database's row order.
            var orderedResult = results.OrderBy((e) => e.RefNumber).ToList();
            for (int i = 0; i < orderedResult.Count; i++)
                orderedResult[i].Revision = i + 1;
            return results;
        }

        /// <summary>
        /// Resolves id to its record and passes that record's blob ID, the target fileName and
        /// callback to the base storage. A blank or unknown id throws before the storage is called.
        /// </summary>
        public void DownloadFile(string id, string fileName, Action<long, long> callback)
        {
            if (string.IsNullOrWhiteSpace(id))
                throw new poException(poExceptionType.System, "Storage Key Required");

            var foo = GetRecInfo(id);
            if (foo == null)
                throw new poException(poExceptionType.System, "Invalid ID");

            _baseStorage.DownloadFile(foo.FileID, fileName, callback);
        }

        /// <summary>
        /// Removes a record and its current blob, looked up by ID alone. The base storage is called
        /// with 0 before the row is deleted and with 1 after, so the row disappears between the two
        /// calls. This method does not remove any poExternalStorageFH rows that refer to the
        /// record.
        /// </summary>
        public void DeleteFile(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
                throw new poException(poExceptionType.System, "Storage Key Required");

            poExternalStorageFsRec foo = GetRecInfo(id);

            if (foo == null)
                throw new poException(poExceptionType.System, "Invalid ID");

            _baseStorage.Delete(foo.FileID, 0);

            poDeleteQuery q = new poDeleteQuery("poExternalStorageFS");
            q.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("POID"), q.ParameterValue(id), CompareOperator.Equal));
            this.AppContext.Db.SqlOmExecuteNonQuery(q);

            _baseStorage.Delete(foo.FileID, 1);
            return;
        }
    }
}
