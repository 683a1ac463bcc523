using System;
using System.IO;
using System.Xml.Serialization;

namespace Fenvovia.Libs.Config
{
    /// <summary>
    /// Settings of the machine: read once from poSystemConfig.xml beside the program (all off when the file is missing)
    /// </summary>
    [Serializable]
    [XmlRoot("poSystemConfig")]
    public class poSystemConfig
    {
        private const string FileName = "poSystemConfig.xml";

        private static readonly object _lock = new object();
        private static poSystemConfig _instance;

        public static poSystemConfig Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName));
                    }
                    return _instance;
                }
            }
        }

        private static poSystemConfig Load(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return new poSystemConfig();
            }
            using (var reader = new StreamReader(fileName))
            {
                return (poSystemConfig)new XmlSerializer(typeof(poSystemConfig)).Deserialize(reader);
            }
        }

        // Trace to database (poTrace)
        public bool TraceEnabled { get; set; }
        public string TraceConnectionString { get; set; }
        /// <summary>poTraceKind values separated by ';'</summary>
        public string TraceKinds { get; set; }
        /// <summary>poTraceLevel values separated by ';'</summary>
        public string TraceLevels { get; set; }

        // Profiler of the sessions and calls (poSystemCounters)
        public int ProfilerLevel { get; set; }
        /// <summary>Seconds between two refreshes; below 10 the profiler is off</summary>
        public int ProfilerInterval { get; set; }
        public string ProfilerDB { get; set; }

        public string SchedulerHostURI { get; set; }

        // Web service host (poWebServiceHost)
        public int ChannelMaxConcurrentCalls { get; set; }
        public int ChannelMaxConcurrentCallsPerIP { get; set; }

        public bool MobileAppCompressDataFinal { get; set; }
        public bool BigDataIsDisabled { get; set; }
        public bool WebClient { get; set; }
    }
}
