/*
 * Holds serializable parameter objects for tasks and the flows they run, plus a small info record
 * fetched through the application context. poTaskParams nests one poDynamicFlowParams and a list
 * of poTaskMultiCheckParams, both created with the object so callers can fill them without null
 * checks. Its numbered Guid, String, Decimal, DateTime and Atsk slots, with Memo and Blob, are
 * plain storage with no typed meaning of their own.
 */
using System.Collections.Generic;
using System;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{   
    [Serializable]
    public class poTaskParamsInfo : IpoCacheItem
    {
        public string ID { get; set; }
        public string Scope { get; set; }
        public short? ViewDays { get; set; }

        public static poTaskParamsInfo GetInfo(IpoAppContext appContext)
        {
            // Passes the "TaskParams" object name and its "GetInfo" method to the context's
            // generic call, which returns the result typed as poTaskParamsInfo.
            return appContext.CallObjectMethod<poTaskParamsInfo>("Fenvovia", "TaskParams", "GetInfo");
        }

    }

    [Serializable]
    public class poTaskParams
    {
        public string FlowID { get; set; }
        public string Name { get; set; }
        public short? Usage { get; set; }
        /// <summary>
        /// Starts at 0 rather than null, so a new instance has a value here, while Usage has no
        /// default and stays null until assigned.
        /// </summary>
        public short? IsDynamic { get; set; } = 0;
        public string SubDomain { get; set; }
        /// <summary>
        /// Created up front with an empty check list, though a serializer or caller can still set
        /// either to null.
        /// </summary>
        public poDynamicFlowParams DynamicParams { get; set; } = new poDynamicFlowParams();
        public List<poTaskMultiCheckParams> MultiCheckParams { get; set; } = new List<poTaskMultiCheckParams>();


        public string TsttID { get; set; }
        public string ParentTaskID { get; set; }

        public string Guid01 { get; set; }
        public string Guid02 { get; set; }
        public string Guid03 { get; set; }
        public string Guid04 { get; set; }
        public string Guid05 { get; set; }

        public string String01 { get; set; }
        public string String02 { get; set; }
        public string String03 { get; set; }
        public string String04 { get; set; }
        public string String05 { get; set; }

        public decimal? Decimal01 { get; set; }
        public decimal? Decimal02 { get; set; }
        public decimal? Decimal03 { get; set; }
        public decimal? Decimal04 { get; set; }
        public decimal? Decimal05 { get; set; }

        public DateTime? DateTime01 { get; set; }
        public DateTime? DateTime02 { get; set; }
        public DateTime? DateTime03 { get; set; }
        public DateTime? DateTime04 { get; set; }
        public DateTime? DateTime05 { get; set; }

        public string Atsk01 { get; set; }
        public string Atsk02 { get; set; }
        public string Atsk03 { get; set; }
        public string Atsk04 { get; set; }
        public string Atsk05 { get; set; }

        public string Memo { get; set; }
        public byte[] Blob { get; set; }
    }

    [Serializable]
    public class poTaskMultiCheckParams
    {
        public string Description { get; set; }
        public short Required { get; set; }
    }

    [Serializable]
    public class poDynamicFlowParams
    {
        public short? IsAdvanced { get; set; } = 0;
        /// <summary>
        /// Unlike SimpleFlowParams below, this has no initialiser and is null on a new instance.
        /// </summary>
        public poDataObjectsStorage AdvFlowStorage { get; set; }
        public poDynamicSimpleFlowParams SimpleFlowParams { get; set; } = new poDynamicSimpleFlowParams();
    }
}
