/*
 * Keeps one shared helper per connection string for OCR seat handling and licence checks. Get
 * validates the string by opening a connection, reuses the held instance for an equal string, and
 * for a different one disconnects every native seat before replacing it. Seat calls go through
 * ScanNative, whose static constructor extends the process PATH before the first native call. The
 * queries read the S2 value of APP, decrypted by Elib, to find a module code and a user limit,
 * count or list hosts whose running SQL matches an OCR marker, and test for an OCRPORT table; each
 * opens its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using EvriVex.Helpers.Classic;

namespace ZaldeMex.DesktopApp.Helpers
{
    public sealed class OcrScanHelper
    {
        #region Static Fields

        /// <summary>
        /// The single instance returned by Get; it is replaced only when Get receives a connection
        /// string that differs from the stored one.
        /// </summary>
        private static OcrScanHelper? OcrManager;

        #endregion

        #region Const Fields

        private static readonly string GetConnectedUsersQry = "select count(distinct hostname) as iusers from master.dbo.sysprocesses where dbid = DB_ID(@p0) and (SELECT TEXT FROM fn_get_sql(sql_handle)) LIKE 'SELECT ''OCR USER ENABLED_%'''";

        /// <summary>
        /// Same session filter as the count query, returning one row per host name.
        /// </summary>
        private static readonly string GetOcrWorkstationsInfoQry = "select HOSTNAME from master.dbo.sysprocesses where dbid = DB_ID(@p0) and (SELECT TEXT FROM fn_get_sql(sql_handle)) LIKE 'SELECT ''OCR USER ENABLED_%''' GROUP BY HOSTNAME";

        private static readonly string SelectSlcQry = "SELECT S2 FROM APP";

        private static readonly string CheckForOcrPort = "SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'dbo' AND TABLE_NAME = 'OCRPORT'";

        #endregion

        #region Fields

        /// <summary>
        /// Kept in the form the caller gave, including any Provider key; it is converted for
        /// SqlClient on every use.
        /// </summary>
        private readonly string ConnectionString;

        #endregion

        #region Constructors

        private OcrScanHelper(string constr)
        {
            ConnectionString = constr;
        }

        private OcrScanHelper()
        {
            ConnectionString = null;
        }

        ~OcrScanHelper()
        {
        }

        #endregion

        #region Public Methods and Operators

        public static OcrScanHelper Get(string constr)
        {
            if (string.IsNullOrEmpty(constr))
            {
                throw new Exception("A connection string must be set!");
            }

            // The check runs on every call, even when the same string is already held; only
            // SqlException becomes this error, while a malformed string throws from the conversion
            // step instead.
            if (!TestConnection(constr))
            {
                throw new Exception("Τα στοιχεία σύνδεσης στη βάση δεδομένων της λογιστικής είναι λανθασμένα!");
            }

            if (OcrManager == null)
            {
                OcrManager = new OcrScanHelper(constr);
            }
            else if (!constr.Equals(OcrManager.ConnectionString))
            {
                // Seats opened through the old instance are dropped before the new instance takes
                // its place.
                OcrManager.OCRUserDisconnectAll();
                OcrManager = new OcrScanHelper(constr);
            }

            return OcrManager;
        }

        public void OCRUserDisconnectAll()
        {
            ScanNative.DisconnectAll();
        }

        public void OCRUserConnect(int id)
        {
            ScanNative.Connect(ConnectionString, id);
        }

        public void OCRUserDisconnect(int id)
        {
            ScanNative.Disconnect(id);
        }

        #endregion

        #region Methods

        public List<string> GetConnectedWorkstations()
        {
            var result = new List<string>();

            var dbName = GetDbName();
            if (string.IsNullOrEmpty(dbName)) return result;

            using var ocrinfo = GetTable(GetOcrWorkstationsInfoQry, dbName);
            if (ocrinfo.Rows.Count > 0)
            {
                for (var i = 0; i < ocrinfo.Rows.Count; i++)
                {
                    // sysprocesses pads host names with spaces, so each is trimmed.
                    result.Add(ocrinfo.Rows[i][0].ToString().Trim());
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true when no limit is set or the limit is exceeded: with an allowed count of 3,
        /// four connected hosts give true and three give false.
        /// </summary>
        public bool CheckUsers()
        {
            var iusers = GetAllowedUsers();
            if (iusers == 0) return true;

            return GetCurrentUsers() > iusers;
        }

        private int GetCurrentUsers()
        {
            var dbName = GetDbName();
            // Without a database name the count is reported as 100000, so CheckUsers reports the
            // limit as exceeded for any smaller allowed count.
            if (string.IsNullOrEmpty(dbName)) return 100000;

            using var orows = GetTable(GetConnectedUsersQry, dbName);

            if (orows.Rows.Count > 0)
            {
                return Convert.ToInt32(orows.Rows[0][0]);
            }
            return 0;
        }

        #endregion

        #region Modules

        public bool HasModule79520()
        {
            using var orows = GetTable(SelectSlcQry);

            if (orows.Rows.Count <= 0) return false;

            // Control characters with code 1 are trimmed from both ends of the decrypted text
            // before it is split on semicolons.
            var slc = Elib.Decrypt(orows.Rows[0][0].ToString()).Trim('\x01');

            if (string.IsNullOrEmpty(slc)) return false;

            var token = slc.Split(';');
            return token.Any(t => t.StartsWith("79520"));
        }

        public bool HasModuleDigitalAccount()
        {
            var allowedUsers = GetAllowedUsers();
            return allowedUsers > 0;
        }

        public int GetAllowedUsers()
        {
            using var orows = GetTable(SelectSlcQry);

            if (orows.Rows.Count <= 0) return 0;

            var slc = Elib.Decrypt(orows.Rows[0][0].ToString()).Trim('\x01');

            if (string.IsNullOrEmpty(slc)) return 0;

            var tokens = slc.Split(';');
            for (var i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].StartsWith("du"))
                {
                    // The first token starting with "du" decides: "du5" gives 5, while "du" alone
                    // or a non-numeric rest makes Convert throw a FormatException.
                    return Convert.ToInt32(tokens[i].Substring(2));
                }
            }

            return 0;
        }

        public bool HasOcrPort()
        {
            using var orows = GetTable(CheckForOcrPort);
            return orows.Rows.Count > 0;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// The connection is never opened, so Database comes from the parsed string's catalog
        /// setting and is empty when none is given.
        /// </summary>
        private string GetDbName()
        {
            using var conn = new SqlConnection(ToSqlConnectionString(ConnectionString));
            return conn.Database;
        }

        private DataTable GetTable(string query, params string[] parameters)
        {
            var result = new DataTable();

            using var conn = new SqlConnection(ToSqlConnectionString(ConnectionString));
            using var com = new SqlCommand(query, conn);
            foreach (var parameter in parameters)
            {
                com.Parameters.AddWithValue("@p" + com.Parameters.Count, parameter);
            }
            using var oda = new SqlDataAdapter(com);
            oda.Fill(result);

            return result;
        }

        private static bool TestConnection(string constr)
        {
            try
            {
                // Only a successful open and close counts as valid; errors other than SqlException
                // propagate to Get.
                using var conn = new SqlConnection(ToSqlConnectionString(constr));
                conn.Open();
                conn.Close();
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }

        /// <summary>
        /// The callers give an OLE DB connection string (Provider=SQLOLEDB...); the same SQL Server is reached through SqlClient,
        /// which takes the string without its provider.
        /// </summary>
        private static string ToSqlConnectionString(string constr)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = constr };
            // When there is no Provider key, Remove does nothing and the other keys pass through.
            builder.Remove("Provider");
            return builder.ConnectionString;
        }

        #endregion
    }

    internal static class ScanNative
    {
        static ScanNative()
        {
            // An 8-byte IntPtr means a 64-bit process, which gets the x64 folder; any other size
            // gets x86.
            var dllpath = $"{AppHelper.Application.ExecutableFolder}\\x64\\";
            if (IntPtr.Size != 8)
                dllpath = $"{AppHelper.Application.ExecutableFolder}\\x86\\";

            // Only the current process's PATH changes, and a static constructor runs once, so the
            // folder is appended once per process.
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + dllpath, EnvironmentVariableTarget.Process);
        }

        // scanukk.dll: its managed stand-in (stubs/scanukk)
        internal static void Connect(string connectionString, int id) => scanukk.Seats.Connect(connectionString, id);

        internal static void Disconnect(int id) => scanukk.Seats.Disconnect(id);

        internal static void DisconnectAll() => scanukk.Seats.DisconnectAll();
    }
}
