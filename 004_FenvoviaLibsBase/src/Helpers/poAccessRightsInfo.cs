/*
 * Serializable record of one action's access rights, holding View, Insert, Modify and Delete each
 * as a short.
 */
using Reeb.SqlOM;
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable]
    public class poAccessRightsInfo
    {
        public string Action { get; set; }
        public short View { get; set; }
        public short Insert { get; set; }
        public short Modify { get; set; }
        public short Delete { get; set; }
    }

}
