/*
 * Imports a JPEG into the SQL Server database named by the Tax connection settings, then moves the
 * file into a "Processed" folder beside it. DoImportFile checks the file, opens one connection and
 * reads a flag from ESDATA to choose one of two storage layouts. One layout writes a row straight
 * into PARTY_FILES. The other stores the file once in APP_FILES, matched by SHA-256 hash, and
 * links it to the party through APP_FILES_PARTY. Both layouts first check the target table and
 * party row, and take new IDs from the COUNTERS table; any exception is logged and turns into
 * false.
 */
using Calnenia.API.Digital;
using Calnenia.API.Digital.Models;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class TaxImport
    {
        /// <summary>
        /// Looked up once when the object is built; when it is null, every DoImportFile call
        /// returns false without touching the file.
        /// </summary>
        private DbConnection conInfo;

        public TaxImport()
        {
            this.conInfo = AppHelper.Application.Importer.Connections[ProductTypeEnum.Tax];
        }

        /// <summary>
        /// Returns true only when the database step succeeded and the file was moved; cmpcode
        /// carries the party ID as text.
        /// </summary>
        public bool DoImportFile(string file, string cmpcode, string username, string imgdescr)
        {
            if (this.conInfo == null)
                return false;

            // Upper-casing makes the check case-insensitive, so "a.Jpeg" passes, while ".png" or a
            // name with no extension returns false before any database work.
            if (!Path.GetExtension(file).ToUpper().Equals(".JPG") && !Path.GetExtension(file).ToUpper().Equals(".JPEG"))
                return false;

            if (!System.IO.File.Exists(file))
                return false;

            // For "C:\scan\a.jpg" this gives folder "C:\scan\Processed" and moveFile
            // "C:\scan\Processed\a.jpg".
            string folder = Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + "Processed";
            string moveFile = folder + Path.DirectorySeparatorChar + Path.GetFileName(file);

            try
            {
                using (var con = new SqlConnection("Server=" + conInfo.Host + ";" +
                                                    "Database=" + conInfo.Database + ";" +
                                                    "User Id=" + conInfo.Username + ";" +
                                                    "Password=" + conInfo.Password + ";"))
                {
                    con.Open();
                    // The finally closes the connection on every exit from the switch, including
                    // the early false returns.
                    try
                    {
                        // The layout is read again for each imported file, so changing the ESDATA
                        // flag affects the next call.
                        FilesCircuitType _filesCircuitType = GetFilesCircuit(con);
                        switch (_filesCircuitType)
                        {
                            case FilesCircuitType.PartyFiles:
                            {
                                // A false from either branch returns before the move, so the
                                // source file stays where it is.
                                if (!ImportPartyFiles(con, file, cmpcode, imgdescr))
                                    return false;
                                break;
                            }
                            case FilesCircuitType.AppFiles:
                            {
                                if (!ImporAppFiles(con, file, cmpcode, imgdescr))
                                    return false;
                                break;
                            }
                        }
                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message, inner exception and full exception are logged separately; the file
                // is not moved in this case.
                Logging.Log("Problem with import in Tax: " + ex.Message);
                if (ex.InnerException != null)
                {
                    Logging.Log("Problem with import in Tax - Inner Exception: " + ex.InnerException.ToString());
                }
                Logging.Log(ex);
                return false;
            }

            // This step runs outside the try, so an IO exception here reaches the caller even
            // though the database rows are already written.
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            // An earlier processed copy with the same name is deleted first, because File.Move
            // throws when the target exists.
            if (File.Exists(moveFile))
                File.Delete(moveFile);

            System.IO.File.Move(file, moveFile);
            return true;
        }

        /// <summary>
        /// Writes the whole file into PARTY_FILES with fixed SOURCE 1 and STATUS 0, after checking
        /// the table and the party.
        /// </summary>
        private bool ImportPartyFiles(SqlConnection con, string file, string cmpcode, string imgdescr)
        {
            if (!HasTable(con, "PARTY_FILES"))
            {
                Logging.Log("Invalid PARTY_FILES schema");
                return false;
            }

            if (!HasPartyID(con, cmpcode))
            {
                Logging.Log("Invalid PARTY ID : " + cmpcode);
                return false;
            }

            // The ID comes from the COUNTERS row keyed "partyfiles", not from the PARTY_FILES
            // table itself.
            int _ID = GetMaxID(con, "partyfiles");

            var qry = new SqlCommand("INSERT INTO PARTY_FILES (PARTYID, FILENAME, FILEC, DESCR, ID, SOURCE, STATUS) " +
                "VALUES (@PARTYID, @FILENAME, @FILEC, @DESCR, @ID, 1, 0)", con) { CommandTimeout = 180 };
            // The string is assigned to an Int parameter; it is converted when the command runs,
            // so text that is not a number throws there.
            qry.Parameters.Add("@PARTYID", System.Data.SqlDbType.Int).Value = cmpcode;
            qry.Parameters.Add("@FILENAME", System.Data.SqlDbType.Text).Value = Path.GetFileName(file);
            qry.Parameters.Add("@FILEC", System.Data.SqlDbType.VarBinary, -1).Value = GetBinary(file);
            qry.Parameters.Add("@DESCR", System.Data.SqlDbType.Text).Value = imgdescr;
            qry.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = _ID;
            qry.ExecuteNonQuery();

            return true;
        }

        /// <summary>
        /// Deduplicates by content: with a hash match of ID 42, it adds a link to 42 unless this
        /// party already has one; with no match, it inserts a new APP_FILES row and then links
        /// that.
        /// </summary>
        private bool ImporAppFiles(SqlConnection con, string file, string cmpcode, string imgdescr)
        {
            if (!HasTable(con, "APP_FILES"))
            {
                Logging.Log("Invalid APP_FILES schema");
                return false;
            }
            if (!HasPartyID(con, cmpcode))
            {
                Logging.Log("Invalid PARTY ID : " + cmpcode);
                return false;
            }

            bool _bindSaccessfully = false;

            // GetBinary returns null for a file that vanished, which makes the hash call throw;
            // DoImportFile catches it.
            String _hashKey = GetFileHash(GetBinary(file));
            int _appFileID = GetFilesByHash(con, _hashKey);
            if (_appFileID > 0)
            {
                _bindSaccessfully = BindFileToTheSameParty(con, cmpcode, _appFileID.ToString());
            }
            else
            {
                int _ID = GetMaxID(con, "APP_FILES");
                // IMPORT_SOURCE and both user columns are fixed at 1, and both dates take the same
                // local clock time.
                var qry = new SqlCommand(string.Format("INSERT INTO APP_FILES (F_NAME, FILE_DATA, DESCR, ID, IMPORT_SOURCE, USER_CREATE, USER_UPDATE,CREATE_DATE,UPDATE_DATE, FILE_HASH ) " +
                                                        " VALUES (@FILENAME, @FILEC, @DESCR, @ID, 1, 1, 1,@CREATEDATE,@UPDATEDATE,@FILEHASH)")
                    , con)
                { CommandTimeout = 180 };
                qry.Parameters.Add("@PARTYID", System.Data.SqlDbType.Int).Value = cmpcode;
                qry.Parameters.Add("@FILENAME", System.Data.SqlDbType.Text).Value = Path.GetFileName(file);
                qry.Parameters.Add("@FILEC", System.Data.SqlDbType.VarBinary, -1).Value = GetBinary(file);
                // An empty or null description falls back to the file name.
                qry.Parameters.Add("@DESCR", System.Data.SqlDbType.Text).Value = string.IsNullOrEmpty(imgdescr) ? Path.GetFileName(file) : imgdescr;
                qry.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = _ID;
                qry.Parameters.Add("@CREATEDATE", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                qry.Parameters.Add("@UPDATEDATE", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                qry.Parameters.Add("@FILEHASH", System.Data.SqlDbType.Text).Value = _hashKey;

                qry.ExecuteNonQuery();

                _appFileID = _ID;
            }
            // A link row is added whenever no link was found and the ID is positive; a
            // non-positive ID with no link returns false.
            if (!_bindSaccessfully && _appFileID > 0)
            {
                var qry = new SqlCommand(string.Format("INSERT INTO APP_FILES_PARTY (APP_FILE_ID, PARTY_ID, COMMENT) " +
                    "VALUES (@FILEID, @PARTYID,'')"), con) { CommandTimeout = 180 };
                qry.Parameters.Add("@PARTYID", System.Data.SqlDbType.Int).Value = cmpcode;
                qry.Parameters.Add("@FILEID", System.Data.SqlDbType.Int).Value = _appFileID;
                qry.ExecuteNonQuery();
            }
            else if (!_bindSaccessfully)
                return false;
            return true;
        }

        private bool HasTable(SqlConnection con, string tblname)
        {
            // Searches INFORMATION_SCHEMA.TABLES of the connected database by name alone, so a
            // table of that name in any schema counts.
            var qry = new SqlCommand("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'" + tblname + "')\r\n" +
                "BEGIN\r\n" +
                "   Select 1\r\n" +
                "END\r\n" +
                "Else Select 0", con);
            object val = qry.ExecuteScalar();
            return val != null && val != DBNull.Value && Convert.ToInt32(val) == 1;
        }

        /// <summary>
        /// A non-numeric ID is logged and checked as -1, a null string converts to 0, and a value
        /// out of int range throws an OverflowException up to DoImportFile.
        /// </summary>
        private bool HasPartyID(SqlConnection con, string PARTYID)
        {
            int _party = -1;
            try
            {
                _party = Convert.ToInt32(PARTYID);
            }
            catch (FormatException)
            {
                Logging.Log("PARTY ID is not a valid number: " + PARTYID);
            }

            var qry = new SqlCommand("SELECT 1 FROM PARTY WHERE ID = " + _party, con);
            // ExecuteScalar returns null when no row matches, so any existing PARTY row gives
            // true.
            return qry.ExecuteScalar() != null;
        }

        /// <summary>
        /// Inserts nothing; it only reports whether APP_FILES_PARTY already links this file to this
        /// party, which ImporAppFiles uses to skip a duplicate link.
        /// </summary>
        private bool BindFileToTheSameParty(SqlConnection con, string PARTYID, string pFileID)
        {

            var qry = new SqlCommand("Select * from APP_FILES_PARTY Where  PARTY_ID = @PARTYID and APP_FILE_ID = @FILEID", con);
            qry.Parameters.Add("@PARTYID", System.Data.SqlDbType.Int).Value = PARTYID;
            qry.Parameters.Add("@FILEID", System.Data.SqlDbType.Int).Value = pFileID;
            return qry.ExecuteScalar() != null;
        }

        /// <summary>
        /// Reads the counter, adds one and stores it back: a stored 41 becomes 42 and 42 is
        /// returned; with no row for tbl, a row with 1 is inserted and 1 is returned.
        /// </summary>
        private int GetMaxID(SqlConnection con, string tbl)
        {
            var qry = new SqlCommand("SELECT MAX(ID) FROM COUNTERS WHERE tbl = '" + tbl + "'", con);
            object val = qry.ExecuteScalar();

            int id = 1;
            if (val == null || val == DBNull.Value)
            {
                var qry2 = new SqlCommand("INSERT INTO COUNTERS (TBL, ID) VALUES ('" + tbl + "', @NEWID)", con);
                qry2.Parameters.Add("@NEWID", System.Data.SqlDbType.Int).Value = id;
                qry2.ExecuteNonQuery();
            }
            else
            {
                id = Convert.ToInt32(val) + 1;
                var qry2 = new SqlCommand("UPDATE COUNTERS SET ID = @NEWID WHERE TBL = '" + tbl + "'", con);
                qry2.Parameters.Add("@NEWID", System.Data.SqlDbType.Int).Value = id;
                qry2.ExecuteNonQuery();
            }

            return id;
        }

        /// <summary>
        /// Loads the whole file into one array with a single Read; a file longer than int.MaxValue
        /// bytes makes Convert.ToInt32 throw.
        /// </summary>
        private byte[] GetBinary(string fname)
        {
            if (!File.Exists(fname))
                return null;

            using (FileStream stream = new FileStream(fname, FileMode.Open, FileAccess.Read))
            {
                int streamLength = Convert.ToInt32(stream.Length);
                byte[] fileBytes = new byte[streamLength];
                stream.Read(fileBytes, 0, streamLength);
                stream.Close();

                return fileBytes;
            }
        }

        /// <summary>
        /// Only an ESDATA "FilesMigrated" value of 1 selects AppFiles; any other value, or no row,
        /// selects PartyFiles.
        /// </summary>
        private FilesCircuitType GetFilesCircuit(SqlConnection con)
        {
            var qry = new SqlCommand(@"Select Value from ESDATA Where name = 'FilesMigrated'", con);
            object val = qry.ExecuteScalar();
            if (val == null || Convert.ToInt32(val) != 1)
                return FilesCircuitType.PartyFiles;
            else
                return FilesCircuitType.AppFiles;

        }

        /// <summary>
        /// Returns the id of the first matching APP_FILES row, or 0 when none matches; a null hash
        /// is searched as an empty string.
        /// </summary>
        public static int GetFilesByHash(SqlConnection con, String HashKey)
        {
            var qry = new SqlCommand("select id from APP_FILES where FILE_HASH = @HASH", con);
            qry.Parameters.Add("@HASH", System.Data.SqlDbType.NVarChar).Value = (object)HashKey ?? string.Empty;
            var val = qry.ExecuteScalar();
            if (val == null)
                return 0;
            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Gives 64 lowercase hex characters, two per hash byte, so a byte 0x0A becomes "0a"; this
        /// must match the FILE_HASH values stored earlier.
        /// </summary>
        public static string GetFileHash(byte[] input)
        {
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                var data = sha256.ComputeHash(input);
                var sBuilder = new System.Text.StringBuilder();
                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }
                return sBuilder.ToString();
            }
        }

        /// <summary>
        /// Returned only by GetFilesCircuit and consumed by the switch in DoImportFile; the numbers
        /// are never written to the database here.
        /// </summary>
        public enum FilesCircuitType
        {
            PartyFiles = 1,
            AppFiles = 2
        }
    }
}
