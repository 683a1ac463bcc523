/*
 * Auto-property holder for one database connection's host, database, credentials, product and
 * flags, where ecAllowSync may be null as well as true or false.
 */
using ZaldeMex.Libs.Base;

namespace ZaldeMex.DesktopApp.Models
{
    public class ecDbSettingModel
    {
        public string ecID { get; set; }
        public string ecHost { get; set; }
        public string ecDatabase { get; set; }
        public string ecUsername { get; set; }
        public string ecPassword { get; set; }
        public ProductTypeEnum ecProductCode { get; set; }
        public long? ecProductVersion { get; set; }
        public bool ecActive { get; set; }
        public bool? ecAllowSync { get; set; }
    }
}
