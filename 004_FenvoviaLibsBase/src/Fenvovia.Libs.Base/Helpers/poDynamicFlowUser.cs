/*
 * Serializable holder for one user in a dynamic flow: two string identifiers plus a nullable short
 * Required flag that the constructor sets to 0 rather than leaving null.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable]
    public class poDynamicFlowUser
    {
        string usrsid;
        string ustmid;
        short? required;

        public string UsrsID { get => usrsid; set => usrsid = value; }
        public string UstmID { get => ustmid; set => ustmid = value; }
        public short? Required { get => required; set => required = value; }

        public poDynamicFlowUser()
        {
            required = 0;
        }
    }
}
