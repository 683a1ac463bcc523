/*
 * Stores a .LD bridge file and its metadata as a new CONNECTORFILES row in the SQL Server database
 * configured for the Log product, then moves the file and its .meta companion into a Processed
 * subfolder. The constructor captures the connection settings once. ImportFile checks its input,
 * opens its own SqlConnection, confirms the table through TableExists, and builds a parameterised
 * insert, converting epoch-second fields with the two date helpers. A database or read failure is
 * logged and reported as false, with the source file left in place. The file moves run only after
 * a successful insert.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class BridgeFilesImport
    {
        /// <summary>
        /// Connection settings for the Log product, read once in the constructor. When null, every
        /// ImportFile call returns false before it touches the file.
        /// </summary>
        private DbConnection _dbConnection = null;

        public BridgeFilesImport()
        {
            _dbConnection = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log];
        }

        /// <summary>
        /// Returns true only after the row is inserted and both files are moved. Returns false on a
        /// missing connection, a wrong extension, a missing file, a missing table or an exception
        /// raised during the database work.
        /// </summary>
        public bool ImportFile(string file, ConnectorFiles model)
        {
            if (_dbConnection == null) return false;
            // The comparison ignores case through ToUpper, so "x.ld" passes. "x.ld.meta" fails
            // because only the last extension is checked.
            if (!Path.GetExtension(file).ToUpper().Equals(".LD")) return false;
            if (!File.Exists(file)) return false;
            // For "in\x.LD" the targets become "in\Processed\x.LD" and "in\Processed\x.LD.meta".
            var processedFolder = Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + "Processed";
            var destFile = processedFolder + Path.DirectorySeparatorChar + Path.GetFileName(file);
            var metaFile = destFile + ".meta";
            try
            {
                using (var sqlCon = new SqlConnection("Server=" + _dbConnection.Host + ";Database=" + _dbConnection.Database + ";User Id=" + _dbConnection.Username + ";Password=" + _dbConnection.Password + ";"))
                {
                    sqlCon.Open();
                    try
                    {
                        // Returning here still runs the finally block, so the connection is closed
                        // and nothing is written or moved.
                        if (!TableExists(sqlCon))
                        {
                            Logging.Log("Invalid CONNECTORFILES schema");
                            return false;
                        }
                        var sqlCommand = new SqlCommand("INSERT INTO [dbo].[CONNECTORFILES] ([VAT], [CRDATE], [FRDATE], [TODATE],[IMDATE],[BRANCHES],[CIRCUITS],[STATUS],[FILENAME],[FILE],[COUNT],[UPDATEDINVOICES])VALUES (@VAT, @CRDATE, @FRDATE, @TODATE, @IMDATE, @BRANCHES, @CIRCUITS, @STATUS, @FILENAME, @FILE, @COUNT, @UPDATEDINVOICES)", sqlCon)
                        {
                            CommandTimeout = 180
                        };
                        // Nullable model fields are sent as DBNull so the column receives SQL NULL
                        // instead of a value.
                        if (!model.Vat.HasValue)
                        {
                            sqlCommand.Parameters.Add("@VAT", System.Data.SqlDbType.Int).Value = DBNull.Value;
                        }
                        else
                        {
                            sqlCommand.Parameters.Add("@VAT", System.Data.SqlDbType.Int).Value = model.Vat;
                        }
                        sqlCommand.Parameters.Add("@BRANCHES", System.Data.SqlDbType.Text).Value = model.Branches;
                        sqlCommand.Parameters.Add("@FILENAME", System.Data.SqlDbType.Text).Value = model.Filename;
                        // FrDate and ToDate hold seconds since the 1970 epoch and are stored as
                        // UTC. CrDate below is shifted to the machine's local time zone instead.
                        if (!model.FrDate.HasValue)
                        {
                            sqlCommand.Parameters.Add("@FRDATE", System.Data.SqlDbType.DateTime).Value = DBNull.Value;
                        }
                        else
                        {
                            sqlCommand.Parameters.Add("@FRDATE", System.Data.SqlDbType.DateTime).Value = GetDateTimeUtc(model.FrDate.Value);
                        }
                        if (!model.ToDate.HasValue)
                        {
                            sqlCommand.Parameters.Add("@TODATE", System.Data.SqlDbType.DateTime).Value = DBNull.Value;
                        }
                        else
                        {
                            sqlCommand.Parameters.Add("@TODATE", System.Data.SqlDbType.DateTime).Value = GetDateTimeUtc(model.ToDate.Value);
                        }
                        if (!model.CrDate.HasValue)
                        {
                            sqlCommand.Parameters.Add("@CRDATE", System.Data.SqlDbType.DateTime).Value = DBNull.Value;
                        }
                        else
                        {
                            sqlCommand.Parameters.Add("@CRDATE", System.Data.SqlDbType.DateTime).Value = GetDateTimeLocal(model.CrDate.Value);
                        }
                        // The import time is the local clock at the moment of insert, not a value
                        // from the model.
                        sqlCommand.Parameters.Add("@IMDATE", System.Data.SqlDbType.DateTime).Value = DateTime.Now;
                        if (!model.Count.HasValue)
                        {
                            sqlCommand.Parameters.Add("@COUNT", System.Data.SqlDbType.Int).Value = DBNull.Value;
                        }
                        else
                        {
                            sqlCommand.Parameters.Add("@COUNT", System.Data.SqlDbType.Int).Value = model.Count.Value;
                        }
                        sqlCommand.Parameters.Add("@CIRCUITS", System.Data.SqlDbType.Text).Value = model.Circuits;
                        // Every new row starts with status 0.
                        sqlCommand.Parameters.Add("@STATUS", System.Data.SqlDbType.SmallInt).Value = 0;

                        var fileSource = File.ReadAllBytes(file);
                        // The file is read fully into memory first. Size -1 maps the parameter to
                        // varbinary(max), so the whole content is sent whatever its length.
                        sqlCommand.Parameters.Add("@FILE", System.Data.SqlDbType.VarBinary, -1).Value = fileSource;
                        if (!model.UpdatedInvoices.HasValue)
                        {
                            sqlCommand.Parameters.Add("@UPDATEDINVOICES", System.Data.SqlDbType.SmallInt).Value = DBNull.Value;
                        }
                        else
                        {
                            sqlCommand.Parameters.Add("@UPDATEDINVOICES", System.Data.SqlDbType.SmallInt).Value = model.UpdatedInvoices.Value;
                        }
                        sqlCommand.ExecuteNonQuery();
                    }
                    finally
                    {
                        sqlCon.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message, then the inner exception if there is one, then the full
                // exception. The source file and its .meta file stay where they are.
                Logging.Log("Problem with bridge file import: " + ex.Message);
                if (ex.InnerException != null)
                {
                    Logging.Log("Problem with bridge file import - Inner Exception: " + ex.InnerException.ToString());
                }
                Logging.Log(ex);
                return false;
            }
            // create folder
            if (!Directory.Exists(processedFolder))
            {
                // create the directory
                Directory.CreateDirectory(processedFolder);
            }
            // replace existing file
            if (File.Exists(destFile))
            {
                // Deleting first lets File.Move succeed when an earlier import already left a file
                // of the same name in Processed.
                File.Delete(destFile);
            }
            // move file to processed folder
            File.Move(file, destFile);
            // replace existing meta file
            if (File.Exists(metaFile))
            {
                // The metadata file is replaced in the same way. The move that follows expects a
                // ".meta" file beside the source, and File.Move throws if it is absent. That
                // exception is outside the try block, so it reaches the caller.
                File.Delete(metaFile);
            }
            // move meta file to processed folder
            File.Move(file + ".meta", metaFile);
            return true;
        }
        /// <summary>
        /// Treats the value as seconds after midnight UTC at the 1970 epoch start, so 86400 yields
        /// midnight UTC one day later. ToUniversalTime leaves a Utc-kind value unchanged.
        /// </summary>
        private DateTime GetDateTimeUtc(long ticks)
        {
            var date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return date.AddSeconds(ticks).ToUniversalTime();
        }
        /// <summary>
        /// Uses the same epoch arithmetic but converts to local time, so 0 becomes the epoch
        /// instant as seen in the machine's time zone.
        /// </summary>
        private DateTime GetDateTimeLocal(long ticks)
        {
            var date = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return date.AddSeconds(ticks).ToLocalTime();
        }
        private bool TableExists(SqlConnection sqlCon)
        {
            // Matches only user tables (xtype U) named CONNECTORFILES. When no row matches,
            // ExecuteScalar returns null, which yields false.
            SqlCommand sqlCommand = new SqlCommand("SELECT name FROM sys.sysobjects WHERE Name = N'CONNECTORFILES' AND xtype = N'U'", sqlCon);
            return sqlCommand.ExecuteScalar() != null;
        }
    }
}
