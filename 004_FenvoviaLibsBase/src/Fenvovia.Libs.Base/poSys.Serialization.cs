using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Newtonsoft.Json;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys: binary serialization (optionally compressed), cloning, JSON and compression helpers
    /// </summary>
    public partial class poSys
    {
        #region Binary serialization

        public static byte[] Serialize(object graph, bool compress)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                if (compress)
                {
                    using (GZipStream zs = new GZipStream(ms, CompressionMode.Compress, true))
                    {
                        new BinaryFormatter().Serialize(zs, graph);
                    }
                }
                else
                {
                    new BinaryFormatter().Serialize(ms, graph);
                }
                return ms.ToArray();
            }
        }

        public static object Deserialize(byte[] data, bool compress)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream(data))
            {
                if (compress)
                {
                    using (GZipStream zs = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        return new BinaryFormatter().Deserialize(zs);
                    }
                }
                return new BinaryFormatter().Deserialize(ms);
            }
        }

        public static T Deserialize<T>(byte[] data, bool compress)
        {
            return (T)Deserialize(data, compress);
        }

        /// <summary>
        /// Deep copy through binary serialization
        /// </summary>
        public static T CloneObject<T>(T obj)
        {
            if (obj == null)
            {
                return default(T);
            }
            return Deserialize<T>(Serialize(obj, false), false);
        }

        public static bool ExceptionIsSerializable(Exception ex)
        {
            try
            {
                Serialize(ex, false);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Base64 for URLs: '-' and '_' for '+' and '/', padding replaced by its count
        /// </summary>
        public static string UrlTokenEncode(byte[] input)
        {
            if (input == null || input.Length == 0)
            {
                return string.Empty;
            }
            string s = Convert.ToBase64String(input);
            int pad = s.Length - s.TrimEnd('=').Length;
            return s.Substring(0, s.Length - pad).Replace('+', '-').Replace('/', '_') + pad.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Compression

        public static byte[] CompressString(string text, Encoding encoding)
        {
            byte[] data = encoding.GetBytes(text ?? string.Empty);
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream zs = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    zs.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }

        public static byte[] DecompressBuffer(byte[] buffer)
        {
            using (MemoryStream input = new MemoryStream(buffer))
            using (GZipStream zs = new GZipStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zs.CopyTo(output);
                return output.ToArray();
            }
        }

        #endregion

        #region JSON

        /// <summary>
        /// JSON with the framework settings: ISO dates, invariant culture, dates left unspecified
        /// </summary>
        public static string JsonSerializeObject(object graph)
        {
            return JsonConvert.SerializeObject(graph, new JsonSerializerSettings()
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                Culture = CultureInfo.InvariantCulture,
                DateTimeZoneHandling = DateTimeZoneHandling.Unspecified
            });
        }

        public static string JsonConvertSerialize(object graph)
        {
            return JsonConvert.SerializeObject(graph);
        }

        public static T JsonConvertDeserialize<T>(string data)
        {
            return JsonConvert.DeserializeObject<T>(data);
        }

        #endregion
    }
}
