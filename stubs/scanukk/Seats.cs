// Stand-in for scanukk.dll (native library, exports connect / disconnect / disconnectAll): registers this workstation's
// OCR seat on the ledger database. A seat is a session on the database whose last statement is
// SELECT 'OCR USER ENABLED_<id>', which is what part 002's OcrScanHelper counts in master.dbo.sysprocesses against the
// seats the licence allows; the session stays open until the seat is disconnected. The connection string is the
// OLE DB one the callers pass (Provider=SQLOLEDB...), opened here through SqlClient without pooling.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace scanukk
{
    public static class Seats
    {
        private static readonly Dictionary<int, SqlConnection> seats = new Dictionary<int, SqlConnection>();
        private static readonly object locker = new object();

        public static void Connect(string connectionString, int id)
        {
            lock (locker)
            {
                Disconnect(id);

                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                builder.Remove("Provider");
                builder["Pooling"] = false;  // a disconnected seat's session must end, not wait in the pool

                var connection = new SqlConnection(builder.ConnectionString);
                connection.Open();
                using (var command = new SqlCommand("SELECT 'OCR USER ENABLED_" + id + "'", connection))
                {
                    command.ExecuteScalar();
                }
                seats[id] = connection;
            }
        }

        public static void Disconnect(int id)
        {
            lock (locker)
            {
                SqlConnection connection;
                if (seats.TryGetValue(id, out connection))
                {
                    seats.Remove(id);
                    connection.Dispose();
                }
            }
        }

        public static void DisconnectAll()
        {
            lock (locker)
            {
                foreach (var connection in seats.Values)
                {
                    connection.Dispose();
                }
                seats.Clear();
            }
        }
    }
}
