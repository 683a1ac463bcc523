/*
 * Two serializable trace types: poLicTraceData holds one item's values, and poLicTraceESData
 * groups such items under shared identifying strings.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers.Others
{
    [Serializable]
    public class poLicTraceData
    {
        public int Id { get; set; }
        public int NValue { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public int Sample { get; set; }
        public int Year { get; set; }
        public int Type { get; set; }
        public string SValue { get; set; }
    }

    [Serializable]
    public class poLicTraceESData
    {
        public string Guid { get; set; }
        public string ProductId { get; set; }
        public string Version { get; set; }
        public List<poLicTraceData> Data { get; set; }

        /// <summary>
        /// Data starts as an empty list so callers can add items right away; the public setter can
        /// still replace it.
        /// </summary>
        public poLicTraceESData()
        {
            Data = new List<poLicTraceData>();
        }

    }
}
