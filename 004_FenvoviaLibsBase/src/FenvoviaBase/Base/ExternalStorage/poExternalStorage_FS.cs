/*
 * Stores files in a pluggable backend and records each one as a row in the poExternalStorage
 * table. A poExternalStorage needs Init with an app context first, since every operation reads
 * AppContext. StorageKind and CreateService read the configured ExtStorageKind to pick a backend
 * service. UploadFile sends the file through a new service and then inserts the metadata row.
 * DownloadFile and Delete first load that row through GetFileInfo and hand the result to a
 * service. Each service lives for one call and is disposed by a using block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base;
using Reeb.SqlOM;
using System.Data.SqlClient;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Web;
using Newtonsoft.Json;
using System.ServiceModel;
using System.IO.Compression;

namespace Fenvovia.Libs.Base.ExternalStorage
{
    /// <summary>
    /// Record with a parent link, four free keys, size and revision count; FileSizeKB divides
    /// FileSize by 1000 in integer arithmetic, e.g. 2500 gives 2, and keeps null as null.
    /// </summary>
    [Serializable]
    public class poExternalStorageFsRec
    {
        public string ID { get; set; }
        public string ParentID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Int16 Kind { get; set; }
        public string FileID { get; set; }
        public Nullable<DateTime> Created { get; set; }
        public string UserID { get; set; }
        public string Key1 { get; set; }
        public string Key2 { get; set; }
        public string Key3 { get; set; }
        public string Key4 { get; set; }
        public Nullable<long> FileSize { get; set; }
        public Nullable<int> Revisions { get; set; }

        /// <summary>
        /// Convenience wrapper
        /// </summary>
        public Nullable<long> FileSizeKB { get { return this.FileSize.HasValue == false ? (Nullable<long>)null : this.FileSize == 0 ? 0 : this.FileSize / 1000; } }
    }

    /// <summary>
    /// Record tying an ExtStID and an ExtFsID to a user, a RefNumber and a Revision at a creation
    /// time.
    /// </summary>
    [Serializable]
    public class poExternalStorageFsHstRec
    {
        public string ID { get; set; }
        public DateTime Created { get; set; }
        public string ExtStID { get; set; }
        public string ExtFsID { get; set; }
        public string UserID { get; set; }
        public long RefNumber { get; set; }
        public long Revision { get; set; }
    }

    public class poEsFsUploadInfo
    {
        public string TeamID { get; set; }
    }

    /// <summary>
    /// The constructor is internal, so only this assembly creates instances, and Init must run
    /// before any member that reads AppContext.
    /// </summary>
    public class poExternalStorage
    {
        public IpoAppContext AppContext { get; private set; }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        internal poExternalStorage()
        {
        }

        /// <summary>
        /// Internal Init
        /// </summary>
        /// <param name="appContext"></param>
        protected internal virtual void Init( IpoAppContext appContext )
        {
            // The setter is private, so a subclass that overrides Init must call this base version
            // or AppContext stays null.
            this.AppContext = appContext;
        }

        public bool Active
        {
            get
            {
                // True for any non-blank kind, even one that StorageKind rejects, so Active can be
                // true while StorageKind throws.
                return !string.IsNullOrWhiteSpace( AppContext.SystemParams.ExtStorageKind );
            }
        }

        /// <summary>
        /// Looks the metadata row up by poID and returns false with info null when no row matches;
        /// otherwise it fills info from the first row.
        /// </summary>
        public bool GetFileInfo( string id, out poExternalStorageFileInfo info )
        {
            if ( string.IsNullOrWhiteSpace( id ) )
            {
                throw new poException( poExceptionType.System, "Storage Key Required" );
            }

            // Set before the query so the out parameter has a value on the not-found return.
            info = null;

            poSelectQuery query = new poSelectQuery( "poExternalStorage" );
            query.AddColumns( "*" );
            query.WherePhrase.Terms.Add( WhereTerm.CreateCompare( SqlExpression.Field( "poID" ), query.ParameterValue( id ), CompareOperator.Equal ) );

            System.Data.DataSet ds = AppContext.Db.SqlOmExecuteResultSet( query );
            if ( ds.Tables[0].Rows.Count == 0 )
            {
                return false;
            }

            // Convert.ToString turns a DBNull column into an empty string, whereas a DBNull poSize
            // or poKind makes Convert.ToInt64 or Convert.ToInt16 throw.
            info = new poExternalStorageFileInfo()
            {
                ID = Convert.ToString( ds.Tables[0].Rows[0]["poID"] ),
                OriginalDirectory = Convert.ToString( ds.Tables[0].Rows[0]["poOriginalDirectory"] ),
                OriginalFileName = Convert.ToString( ds.Tables[0].Rows[0]["poOriginalFileName"] ),
                StorageFileName = Convert.ToString( ds.Tables[0].Rows[0]["poStorageFileName"] ),
                StorageSubKey = Convert.ToString( ds.Tables[0].Rows[0]["poStorageSubKey"] ),
                StorageKey = Convert.ToString( ds.Tables[0].Rows[0]["poStorageKey"] ),
                UserID = Convert.ToString( ds.Tables[0].Rows[0]["poUserID"] ),
                Size = Convert.ToInt64( ds.Tables[0].Rows[0]["poSize"] ),
                Kind = Convert.ToInt16( ds.Tables[0].Rows[0]["poKind"] ),
            };
            return true;
        }

        /// <summary>
        /// The row is inserted only after service.UploadFile returns, so a failed upload leaves no
        /// row, while a failed insert leaves a stored file with no row; id is a new sequential GUID
        /// returned to the caller.
        /// </summary>
        public void UploadFile( string identityID, string key, string afileName, out string id, Action<long, long> callback )
        {
            if ( string.IsNullOrWhiteSpace( key ) )
            {
                throw new poException( poExceptionType.System, "Storage Key Required" );
            }

            using ( var service = CreateService() )
            {
                // Assigned inside the using block, so id is set only once a service was created.
                id = poSys.SequentialGuid();
                // The stored name is "f" plus 32 hex digits without dashes, plus the original
                // extension if there is one, e.g. report.pdf becomes f and 32 hex digits and then
                // .pdf.
                string filename2 = "f" + Guid.NewGuid().ToString( "N" );
                if ( !string.IsNullOrWhiteSpace( Path.GetExtension( afileName ) ) )
                {
                    filename2 += Path.GetExtension( afileName );
                }
                // Groups uploads by UTC day: "s" followed by the year, month and day as eight
                // digits.
                string subkey = "s" + DateTime.UtcNow.ToString( "yyyyMMdd" );

                // The wrapper forwards progress only when a callback was given, so callers may
                // pass null.
                service.UploadFile( afileName, key, subkey, filename2, ( value, max ) =>
                {
                    if ( callback != null )
                    {
                        callback( value, max );
                    }
                } );

                // The size is read from the local file after the upload has finished.
                FileInfo info = new FileInfo( afileName );

                poInsertQuery query = new poInsertQuery( "poExternalStorage" );
                query.Terms.Add( new UpdateTerm( "poID", query.ParameterValue( id ) ) );
                // poRefNumber takes the next value of the named database sequence.
                query.Terms.Add( new UpdateTerm( "poRefNumber", query.ParameterValue( AppContext.Db.SequenceNext( "POEXTERNALSTORAGE_REFNUMBER_GENID", "poExternalStorage", "poRefNumber" ) ) ) );
                query.Terms.Add( new UpdateTerm( "poSize", query.ParameterValue( info.Length ) ) );
                // Records the backend code that was configured at upload time.
                query.Terms.Add( new UpdateTerm( "poKind", query.ParameterValue( this.StorageKind ) ) );
                query.Terms.Add( new UpdateTerm( "poStorageFileName", query.ParameterValue( filename2 ) ) );
                query.Terms.Add( new UpdateTerm( "poStorageKey", query.ParameterValue( key ) ) );
                query.Terms.Add( new UpdateTerm( "poStorageSubKey", query.ParameterValue( subkey ) ) );
                // The original name and directory are stored apart, and GetFileInfo returns them
                // as two fields.
                query.Terms.Add( new UpdateTerm( "poOriginalFileName", query.ParameterValue( Path.GetFileName( afileName ) ) ) );
                query.Terms.Add( new UpdateTerm( "poOriginalDirectory", query.ParameterValue( Path.GetDirectoryName( afileName ) ) ) );
                query.Terms.Add( new UpdateTerm( "poUserID", query.ParameterValue( AppContext.Info.UserID ) ) );
                query.Terms.Add( new UpdateTerm( "poCreated", poSqlExpressionExt.DbDate( AppContext ) ) );
                // poIdentityID is left out of the insert when identityID is blank, unlike key,
                // which is required.
                if ( !string.IsNullOrWhiteSpace( identityID ) )
                {
                    query.Terms.Add( new UpdateTerm( "poIdentityID", query.ParameterValue( identityID ) ) );
                }
                AppContext.Db.SqlOmExecuteNonQuery( query );
            }
        }

        public void DownloadFile( string id, string fileName, Action<long, long> callback )
        {
            if ( string.IsNullOrWhiteSpace( id ) )
            {
                throw new poException( poExceptionType.System, "Storage Key Required" );
            }

            poExternalStorageFileInfo info;
            // Throws before any service is created when no metadata row exists.
            if ( !this.GetFileInfo( id, out info ) )
            {
                throw new poException( poExceptionType.Application, "File not found." );
            }

            using ( var service = this.CreateService() )
            {
                // The callback goes to the service as given; unlike UploadFile, it is not wrapped
                // against null.
                service.DownloadFile( info, fileName, callback );
            }
        }

        //0 - Storage Only
        //1 - Database Only
        //2 - Database & Storage
        internal void Delete( string id, short mode )
        {
            // In mode 2 the storage file goes first because GetFileInfo needs the row that the
            // second step deletes.
            if ( mode == 0 || mode == 2 )
            {
                if ( string.IsNullOrWhiteSpace( id ) )
                {
                    throw new poException( poExceptionType.System, "Storage Key Required" );
                }

                poExternalStorageFileInfo info;
                if ( !this.GetFileInfo( id, out info ) )
                {
                    throw new poException( poExceptionType.Application, "File not found." );
                }

                using ( var service = this.CreateService() )
                {
                    service.DeleteFile( info );
                }
            }
            // The id check above applies only to modes 0 and 2; mode 1 runs the delete with
            // whatever id it gets, and modes other than 0, 1 and 2 do nothing.
            if ( mode == 1 || mode == 2 )
            {
                poDeleteQuery query = new poDeleteQuery( "poExternalStorage" );
                query.WhereClause.Terms.Add( WhereTerm.CreateCompare( SqlExpression.Field( "POID" ), query.ParameterValue( id ), CompareOperator.Equal ) );
                AppContext.Db.SqlOmExecuteNonQuery( query );
            }
        }

        /// <summary>
        /// Deletes the storage file and then the row, so if the storage delete throws, the row
        /// stays.
        /// </summary>
        public void DeleteFile( string id )
        {
            this.Delete( id, 2 );
        }

        /// <summary>
        /// Matches the configured kind without regard to case through ToUpper, e.g. "ftp" gives 1;
        /// a blank or unrecognised value throws NotImplementedException.
        /// </summary>
        public Int16 StorageKind
        {
            get
            {
                if ( string.IsNullOrWhiteSpace( AppContext.SystemParams.ExtStorageKind ) )
                {
                    throw new NotImplementedException();
                }
                switch ( AppContext.SystemParams.ExtStorageKind.ToUpper() )
                {
                    case "NETDIR": return (Int16)0;
                    case "FTP": return (Int16)1;
                    case "CALNENIA": return (Int16)2;
                    default: throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Builds a new service for the current StorageKind and initialises it. If Init fails, the
        /// service is disposed before the exception is rethrown, so the caller gets either a ready
        /// service it must dispose or an exception.
        /// </summary>
        internal virtual poExternalStorageLocal CreateService()
        {
            poExternalStorageLocal service = null;
            try
            {
                switch ( this.StorageKind )
                {
                    case 0: service = new poExternalStorageNetWorkDirectory(); break;
                    case 1: service = new poExternalStorageFTPNew(); break;
                    case 2: service = new poStorageHttp_calnenia(); break;
                }
                // Catches a StorageKind code that has no case in the switch above.
                if ( service == null )
                {
                    throw new NotImplementedException();
                }
                // Every backend gets the same settings dictionary, holding only the
                // NetworkDirectory value.
                service.Init( AppContext, new Dictionary<string, object>() { { "NetworkDirectory", AppContext.SystemParams.ExtStorageNetDir } } );
                return service;
            }
            catch
            {
                if ( service != null )
                {
                    service.Dispose();
                }
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }
    }
}
