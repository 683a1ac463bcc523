/*
 * Flat serializable record with lowercase property names; it carries trace values both as numbers
 * and as a string, plus one timestamp, with no logic.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers.Others
{
    [Serializable]
    public class poTraceGetDataRec
    {
        public string guid { get; set; }
        public string pid { get; set; }
        public string version { get; set; }
        public int id { get; set; }
        public int type { get; set; }
        public int nvalue { get; set; }
        public string svalue { get; set; }
        public int max { get; set; }
        public int min { get; set; }
        public int sample { get; set; }
        public int year { get; set; }
        /// <summary>
        /// Holds DateTime.MinValue until it is set.
        /// </summary>
        public DateTime recdt { get; set; }
    }
}
