/*
 * Defines plain data types used across the base library and a serialization surrogate that writes
 * a DataSet in one of three payload forms, chosen by its total row count. GetObjectData picks one
 * of these: inline uncompressed bytes, deflated bytes built in a pooled memory-mapped record, or a
 * deflated temporary file whose name is sent instead of the data. SetObjectData reads the stored
 * DataMode value back and reverses the matching path, pulling a large file chunk by chunk through
 * the app context. Both directions share one NetDataContractSerializer setup, whose binder limits
 * which types may be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using Fenvovia.Libs.Config;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;
using System.Data;
using Fenvovia.Libs.GlobalResources;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using System.Threading;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.ComponentModel;
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Carries the fields of an update check reply; only property storage is shown, with no logic.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poCheckForUpdateResponse
    {
        public String Serial { get; set; }
        public int RunningMode { get; set; }
        public string Dkey { get; set; }
        public string FileUrl { get; set; }
        public int Length { get; set; }
        public string Version { get; set; }
        public DateTime EndDate { get; set; }
        public bool Expired { get; set; }
        public int Status { get; set; }
        public string ResponseDescription { get; set; }
        public List<poCheckForUpdateOtherFilesResponse> OtherFiles { get; set; }
    }

    /// <summary>
    /// Keeps a list of registered app contexts that is shared between threads. Every access takes
    /// the same lock, and GetAppContexts hands back a copy so callers can iterate without holding
    /// it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poJoinedAppContexts
    {
        private Object syncRoot = new object();
        private List<IpoAppContext> appContexts;

        public void Register(IpoAppContext appContext)
        {
            lock (syncRoot)
            {
                // Duplicates are not rejected, so one context can be registered twice; each Remove
                // call then drops only the first occurrence.
                appContexts.Add(appContext);
            }
        }

        public void UnRegister(IpoAppContext appContext)
        {
            lock (syncRoot)
            {
                appContexts.Remove(appContext);
            }
        }

        public IpoAppContext[] GetAppContexts()
        {
            lock (syncRoot)
            {
                return appContexts.ToArray();
            }
        }

        public poJoinedAppContexts()
        {
            appContexts = new List<IpoAppContext>();
        }
    }

    [Serializable]
    public class poDataTemplate
    {
        private Dictionary<String, Object> namedArgs;
        private byte[] data;

        /// <summary>
        /// Starts with an empty dictionary, so NamedArgs is non-null unless a caller assigns null
        /// through the setter; Data stays null until it is set.
        /// </summary>
        public poDataTemplate()
        {
            NamedArgs = new Dictionary<string, object>();
        }

        public Dictionary<String, Object> NamedArgs
        {
            get { return namedArgs; }
            set { namedArgs = value; }
        }

        public Byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
    }

    [Serializable]
    public class poVendorLicence
    {
        public String Name { get; set; }
        public String TIN { get; set; }
        public String Prefix { get; set; }
        /// <summary>
        /// Issued and Expires are tick counts (100-nanosecond intervals) that the DateTime
        /// properties below convert; a value outside DateTime's tick range makes those getters
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public long Issued { get; set; }
        public long Expires { get; set; }
        public String IssuedShortDate { get; set; }
        public String ExpirationShortDate { get; set; }
        public String Assemblies { get; set; }

        /// <summary>
        /// The result has DateTimeKind.Unspecified, since new DateTime(long) records no time zone.
        /// </summary>
        public DateTime IssuedDateTime { get { return new DateTime(Issued); } }

        public DateTime ExpirationDateTime { get { return new DateTime(Expires); } }
    }

    /// <summary>
    /// Stands in for DataSet during serialization. A surrogate built with a null app context can
    /// still write data but cannot read the chunked big-data form.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class poDataSetSerializationSurrogate : ISerializationSurrogate
    {
        /// <summary>
        /// Null on the server side; a non-null context is one of the conditions for writing big
        /// data and is required for reading it.
        /// </summary>
        IpoAppContext clientContext = null;
        /// <summary>
        /// 512 * 512 - 4 = 262140 bytes. This is both the size below which a compressed file is
        /// sent inline and the chunk size requested when pulling a file.
        /// </summary>
        const int ChunkSize = (int)(512 * 512) - 4;
        private bool bigDataEnabled = true;

        public poDataSetSerializationSurrogate(IpoAppContext appContext)
        {
            clientContext = appContext;
        }

        private ISerializer CreateSerializer()
        {
            return new BinaryImpl();
        }

        public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
        {
            DataSet ds = obj as DataSet;
            // Binary remoting format on the set and on each table makes the DataSet's own
            // serialized form binary rather than the XML default.
            ds.RemotingFormat = SerializationFormat.Binary;

            foreach (DataTable table in ds.Tables)
            {
                table.RemotingFormat = SerializationFormat.Binary;

                foreach (DataColumn column in table.Columns)
                {
                    if (column.DataType == typeof(DateTime))
                    {
                        // Unspecified mode keeps DateTime values in these columns from being
                        // shifted between time zones when the set is rebuilt on the other side.
                        column.DateTimeMode = DataSetDateTime.Unspecified;
                    }
                }
            }

            var ser = CreateSerializer();

            // Rows are summed over all tables, so three tables with 2000 rows each count as 6000.
            int recCount = 0;

            for (int i = 0; i < ds.Tables.Count; i++)
            {
                recCount += ds.Tables[i].Rows.Count;
            }

            // A set of 4999 rows goes inline uncompressed. Exactly 5000 skips this branch but also
            // fails the > 5000 test below, so it ends in SerializeCompressed, as do larger sets
            // when any big-data condition is off.
            if (recCount < 5000)
            {
                // Small DataSet - No Big Data

                using (MemoryStream ms = new MemoryStream())
                {
                    ser.Serialize(ms, ds);
                    ms.Flush();
                    info.AddValue("DataMode", (int)MemMappedDataMode.UncompressedBinaryMemMapped);
                    info.AddValue("Data", ms.ToArray());
                }

                // The DataSet passed in is disposed on every path, so the caller must not use it
                // after serialization.
                ds.Dispose();
                return;
            }

            if (poSystemConfig.Instance.BigDataIsDisabled == false            // Big Data Enabled at All
                && clientContext != null                // From Client
                && bigDataEnabled == true                        // Not Disabled First
                && recCount > 5000)                           // Big Enough
            {
                // DataSet is 5000+ Records - Use Big Data Chunks
                SerializeBigData(ds, info, ser);
            }
            else
            {
                SerializeCompressed(ds, info, ser);
            }
        }

        /// <summary>
        /// Deflates the set into a temporary file, then either embeds the bytes or sends only the
        /// file name, depending on the compressed size.
        /// </summary>
        private void SerializeBigData(DataSet ds, SerializationInfo info, ISerializer ser)
        {
            // Create Big Data File
            bool wasBig = false;
            String bigDataFile = poSys.BigDataFileName();

            // Try Compress the Data
            using (FileStream dataFile = new FileStream(bigDataFile,
                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 8192))
            {
                // Write Deflated Data to File
                using (DeflateStream stream = new DeflateStream(dataFile, CompressionMode.Compress, true))
                {
                    ser.Serialize(stream, ds);
                    // Closing the DeflateStream flushes its final block, while leaveOpen keeps the
                    // file open, so the length checked next is the full compressed size.
                    stream.Close();
                }

                // Check if Compressed Data is Small
                if (dataFile.Length < ChunkSize)
                {
                    // As Standard Data

                    info.AddValue("DataMode", (int)MemMappedDataMode.CompressedBinaryMemMapped);
                    // Below 262140 bytes, the content is read back and tagged with the same mode
                    // SerializeCompressed uses. The reader therefore inflates it with
                    // DeserializeData and needs no app context, and the file is deleted
                    // afterwards.
                    byte[] data = new byte[dataFile.Length];
                    dataFile.Position = 0;
                    dataFile.Read(data, 0, data.Length);
                    info.AddValue("Data", data);
                    wasBig = true;
                    // Delete Temp File
                }
                else
                {
                    // The file stays on disk under this name so the reading side can fetch it
                    // through BigDataGetChunk requests.
                    info.AddValue("DataMode", (int)MemMappedDataMode.CompressedBigDataMemMapped);
                    info.AddValue("Data", bigDataFile);
                    // Leave the File
                }
            }

            if (wasBig)
            {
                DeleteDataFile(bigDataFile);
            }

            ds.Dispose();
        }

        /// <summary>
        /// Deletion failures are passed to SilentException instead of being thrown, so a temp file
        /// that cannot be removed does not fail serialization.
        /// </summary>
        private void DeleteDataFile(String dataFile)
        {
            try
            {
                if (File.Exists(dataFile))
                {
                    poSys.WriteLog(poSysLogScale.Normal, "Delete Mem File: {0}", Path.GetFileName(dataFile));
                    File.Delete(dataFile);
                }
            }
            catch (Exception e0)
            {
                poSys.SilentException(e0);
            }
        }

        /// <summary>
        /// Deflates into a pooled memory-mapped record and copies the result out; the record is
        /// returned to the pool in finally, even if serialization throws.
        /// </summary>
        private void SerializeCompressed(DataSet ds, SerializationInfo info, ISerializer ser)
        {
            poFileMemMapped.Rec rec = poFileMemMapped.GetMappedFile();

            try
            {
                using (DeflateStream stream = new DeflateStream(rec.Stream, CompressionMode.Compress, true))
                {
                    ser.Serialize(stream, ds);
                    // Closing first flushes the remaining compressed bytes into rec.Stream before
                    // they are copied out.
                    stream.Close();
                    info.AddValue("DataMode", (int)MemMappedDataMode.CompressedBinaryMemMapped);
                    info.AddValue("Data", rec.ToArray());
                }
            }
            finally
            {
                poFileMemMapped.FreeMappedFile(rec);
            }

            ds.Dispose();

        }

        /// <summary>
        /// Reads the DataMode written by GetObjectData and returns the rebuilt DataSet; obj is
        /// ignored, and the returned object is used in its place.
        /// </summary>
        public object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            var ser = CreateSerializer();

            switch ((MemMappedDataMode)info.GetInt32("DataMode"))
            {
                case MemMappedDataMode.CompressedBinaryMemMapped:
                    return DeserializeData(info, ser, true);

                case MemMappedDataMode.CompressedBigDataMemMapped:
                    // Big data can only be fetched through the app context, so a surrogate without
                    // one rejects this mode.
                    if (clientContext == null)
                    {
                        throw new Exception("AppContext is NULL (DataSet SerializationSurrogate)");
                    }

                    return DeserializeBigData(info, ser);

                case MemMappedDataMode.UncompressedBinaryMemMapped:

                    return DeserializeData(info, ser, false);

                // Any other mode value, including an unknown number, throws NotSupportedException.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Pulls the remote file into a pooled record chunk by chunk, then inflates it in one pass.
        /// </summary>
        private object DeserializeBigData(SerializationInfo info, ISerializer ser)
        {
            int serverChunkSize = ChunkSize;

            // Get Big Data FileName on Server
            String fileName = info.GetString("Data");

            // Create Tem Memory Buffer
            poFileMemMapped.Rec rec = poFileMemMapped.GetMappedFile();

            try
            {
                // Request Chunks until File is Transmitted
                for (int chunkNumber = 0; chunkNumber < Int32.MaxValue; chunkNumber++)
                {
                    object[] data = clientContext.CallObjectProxyMethod(
                        "Fenvovia", "Generic", "BigDataGetChunk", fileName, chunkNumber, serverChunkSize)
                        as object[];

                    if (data == null)
                    {
                        break;
                    }

                    // The reply is read as an array with the buffer at index 0 and the byte count
                    // at index 1; only that many bytes are written.
                    rec.Stream.Write(data[0] as byte[], 0, Convert.ToInt32(data[1]));

                    if (Convert.ToInt32(data[1]) != serverChunkSize)
                    {
                        break;
                    }

                    Thread.Sleep(1);
                }

                // Rewind so inflation starts from the first chunk.
                rec.Stream.Position = 0;

                using (DeflateStream stream = new DeflateStream(rec.Stream, CompressionMode.Decompress, true))
                {
                    return ser.Deserialize(stream);
                }
            }
            finally
            {
                poFileMemMapped.FreeMappedFile(rec);
            }
        }

        /// <summary>
        /// Reverses the two inline forms. Compressed bytes are staged in a pooled record and
        /// inflated, while uncompressed bytes are read straight from a MemoryStream over the array.
        /// </summary>
        private object DeserializeData(SerializationInfo info, ISerializer ser, bool compressed)
        {
            if (compressed)
            {
                poFileMemMapped.Rec rec = poFileMemMapped.GetMappedFile();

                try
                {
                    byte[] data = info.GetValue("Data", typeof(byte[])) as byte[];
                    rec.Stream.Write(data, 0, data.Length);
                    rec.Stream.Position = 0;

                    using (DeflateStream stream = new DeflateStream(rec.Stream, CompressionMode.Decompress, true))
                    {
                        return ser.Deserialize(stream);
                    }
                }
                finally
                {
                    poFileMemMapped.FreeMappedFile(rec);
                }
            }
            else
            {
                using (MemoryStream ms = new MemoryStream(info.GetValue("Data", typeof(byte[])) as byte[]))
                {
                    ms.Position = 0;
                    return ser.Deserialize(ms);
                }
            }
        }

        /// <summary>
        /// Abstraction through which the surrogate obtains its serializer via CreateSerializer;
        /// BinaryImpl is the only implementation here.
        /// </summary>
        private abstract class ISerializer
        {
            public abstract void Serialize(Stream stream, Object dataSet);
            public abstract Object Deserialize(Stream stream);
        }

        private class BinaryImpl : ISerializer
        {
            private NetDataContractSerializer netSerializer;

            /// <summary>
            /// Creates a Binary Serializer for Big Data
            /// </summary>
            public BinaryImpl()
            {
                netSerializer = new NetDataContractSerializer();
                // The Remoting context state and the Simple assembly format, which writes assembly
                // names without version details, apply to both writing and reading.
                netSerializer.Context = new StreamingContext(StreamingContextStates.Remoting);
                netSerializer.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                netSerializer.Binder = new DataSetBinder();
            }

            /// <summary>
            /// Accepts only types from the core library or the DataSet assembly, matching assembly
            /// names by simple name; anything else makes deserialization throw
            /// SerializationException.
            /// </summary>
            private sealed class DataSetBinder : SerializationBinder
            {
                public override Type BindToType(string assemblyName, string typeName)
                {
                    // throwOnError is false, so an unknown type name, or an assembly for which
                    // ResolveAssembly returns null, yields null and is turned into the exception
                    // below.
                    Type type = Type.GetType(typeName + ", " + assemblyName, ResolveAssembly, null, false);
                    if (type == null || !IsAllowed(type))
                    {
                        throw new SerializationException("Type not allowed: " + typeName);
                    }
                    return type;
                }

                private static System.Reflection.Assembly ResolveAssembly(System.Reflection.AssemblyName name)
                {
                    foreach (System.Reflection.Assembly a in new[] { typeof(object).Assembly, typeof(DataSet).Assembly })
                    {
                        if (String.Equals(a.GetName().Name, name.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            return a;
                        }
                    }
                    return null;
                }

                private static bool IsAllowed(Type type)
                {
                    // Arrays, pointers and by-ref types are judged by their element type, so
                    // string[] passes while an array of a type from another assembly does not.
                    if (type.HasElementType)
                    {
                        return IsAllowed(type.GetElementType());
                    }
                    // A generic type passes only if every type argument passes on its own; for
                    // example, List<int> passes, but a List of a type from another assembly does
                    // not.
                    if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                    {
                        return false;
                    }
                    if (type.Assembly != typeof(object).Assembly && type.Assembly != typeof(DataSet).Assembly)
                    {
                        return false;
                    }
                    String ns = type.Namespace ?? String.Empty;
                    // Even within the two allowed assemblies, delegates, the System.Security and
                    // System.Reflection namespaces and System.DelegateSerializationHolder are
                    // refused.
                    return !typeof(Delegate).IsAssignableFrom(type)
                        && !ns.StartsWith("System.Security")
                        && !ns.StartsWith("System.Reflection")
                        && type.FullName != "System.DelegateSerializationHolder";
                }
            }

            public override void Serialize(Stream stream, Object dataSet)
            {
                netSerializer.Serialize(stream, dataSet);
            }

            public override Object Deserialize(Stream stream)
            {
                return netSerializer.Deserialize(stream);
            }
        }
    }
}
