using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys: DataTable columns, images and colours, network time
    /// </summary>
    public partial class poSys
    {
        #region DataTable

        public static DataColumn AddDataTableFieldDateTime(DataTable table, string name)
        {
            DataColumn column = table.Columns.Add(name, typeof(DateTime));
            column.DateTimeMode = DataSetDateTime.Unspecified;
            return column;
        }

        public static DataColumn AddDataTableColumn(DataTable table, poSchemaDbFieldType fieldType, string name, int size, bool allowNull)
        {
            DataColumn column;
            switch (fieldType)
            {
                case poSchemaDbFieldType.Guid:
                case poSchemaDbFieldType.VarChar:
                case poSchemaDbFieldType.Memo:
                    column = table.Columns.Add(name, typeof(string));
                    if (fieldType != poSchemaDbFieldType.Memo && size > 0)
                    {
                        column.MaxLength = size;
                    }
                    break;
                case poSchemaDbFieldType.Int16:
                    column = table.Columns.Add(name, typeof(short));
                    break;
                case poSchemaDbFieldType.Int32:
                    column = table.Columns.Add(name, typeof(int));
                    break;
                case poSchemaDbFieldType.Int64:
                    column = table.Columns.Add(name, typeof(long));
                    break;
                case poSchemaDbFieldType.Decimal:
                    column = table.Columns.Add(name, typeof(decimal));
                    break;
                case poSchemaDbFieldType.DateTime:
                    column = AddDataTableFieldDateTime(table, name);
                    break;
                case poSchemaDbFieldType.Blob:
                    column = table.Columns.Add(name, typeof(byte[]));
                    break;
                default:
                    throw new NotSupportedException(fieldType.ToString());
            }
            column.AllowDBNull = allowNull;
            return column;
        }

        #endregion

        #region Images and colours

        /// <summary>
        /// Image bytes a browser can show: JPEG, PNG and GIF are kept, other formats become PNG
        /// </summary>
        public static byte[] ConvertImageToWebFormat(Stream stream)
        {
            using (Image image = Image.FromStream(stream))
            {
                if (image.RawFormat.Equals(ImageFormat.Jpeg) || image.RawFormat.Equals(ImageFormat.Png) || image.RawFormat.Equals(ImageFormat.Gif))
                {
                    using (MemoryStream original = new MemoryStream())
                    {
                        stream.Position = 0;
                        stream.CopyTo(original);
                        return original.ToArray();
                    }
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Lighter (percent &gt; 0) or darker (percent &lt; 0) colour
        /// </summary>
        public static Color ChangeColorBrightness(Color color, int percent)
        {
            float factor = Math.Max(-100, Math.Min(100, percent)) / 100f;
            float red = color.R, green = color.G, blue = color.B;
            if (factor < 0)
            {
                red *= 1 + factor;
                green *= 1 + factor;
                blue *= 1 + factor;
            }
            else
            {
                red += (255 - red) * factor;
                green += (255 - green) * factor;
                blue += (255 - blue) * factor;
            }
            return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
        }

        #endregion

        #region Network time

        /// <summary>
        /// Reads the time from the time service (NIST daytime protocol, RFC 867). Its address is the app setting
        /// "poNistTimeServer", else the environment variable FENVOVIA_NIST_TIME_SERVER, as host[:port]
        /// (default localhost:13). When the service cannot be read, now is the local time and the result false.
        /// </summary>
        public static bool GetNistTimeFromCalnenia(out DateTime now)
        {
            now = DateTime.Now;
            try
            {
                string[] address = Setting("poNistTimeServer", "FENVOVIA_NIST_TIME_SERVER", "localhost:13").Split(':');
                int port = address.Length > 1 ? int.Parse(address[1], CultureInfo.InvariantCulture) : 13;
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult connect = client.BeginConnect(address[0], port, null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(3)))
                    {
                        return false;
                    }
                    client.EndConnect(connect);
                    client.ReceiveTimeout = 3000;
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    {
                        // JJJJJ YY-MM-DD HH:MM:SS TT L H msADV UTC(NIST) *
                        Match m = Regex.Match(reader.ReadToEnd(), @"\d{2}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}");
                        if (!m.Success)
                        {
                            return false;
                        }
                        now = DateTime.ParseExact(m.Value, "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                SilentException(ex);
                return false;
            }
        }

        #endregion
    }
}
