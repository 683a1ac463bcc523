using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// One customization record (pocustomization.podata): the object it keeps and named values.
    /// Stored serialized, so subclasses must be [Serializable] too.
    /// </summary>
    [Serializable]
    public class poCustomizationData : IpoCacheItem
    {
        private object fGraph;
        private Dictionary<string, object> fNameArgs;

        public poCustomizationData()
        {
            NameArgs = new Dictionary<string, object>();
        }

        public object Graph
        {
            get { return fGraph; }
            set { fGraph = value; }
        }

        public Dictionary<string, object> NameArgs
        {
            get { return fNameArgs; }
            set { fNameArgs = value; }
        }
    }
}
