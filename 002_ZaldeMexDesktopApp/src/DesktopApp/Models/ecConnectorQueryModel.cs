/*
 * Plain data holder with only auto-properties and no logic, describing one query: its product,
 * sync entity, version limits, ordering and validation flags, with ProductTypeEnum taken from the
 * imported base library.
 */
using ZaldeMex.Libs.Base;

namespace ZaldeMex.DesktopApp.Models
{
    public class ecConnectorQueryModel
    {
        public string ecID { get; set; }
        public string ecProductName { get; set; }
        public ProductTypeEnum ecProductCode { get; set; }
        public string ecProductVersion { get; set; }
        public string ecQuery { get; set; }
        public string ecQueryFilter { get; set; }
        public string ecVersionQuery { get; set; }
        public string ecSyncEntity { get; set; }
        public string ecSyncEntityCaption { get; set; }
        public long? ecLatestSyncVersion { get; set; }
        public int? ecSyncVersionLimit { get; set; }
        public string ecProfileQueryID { get; set; }
        public int ecOrder { get; set; }
        public string ecMinMaxTable { get; set; }
        /// <summary>
        /// The default and profile settings are separate nullable ints, so each can be left unset
        /// independently of the other.
        /// </summary>
        public int? ecNeedsValidation_default { get; set; }
        public int? ecNeedsValidation_profile { get; set; }
        public int? ecQueryType { get; set; }
    }
}
