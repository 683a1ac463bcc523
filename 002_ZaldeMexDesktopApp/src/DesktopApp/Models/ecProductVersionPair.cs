/*
 * Pairs a product code with a non-nullable long version number.
 */
using ZaldeMex.Libs.Base;

namespace ZaldeMex.DesktopApp.Models
{
    public class ecProductVersionPair
    {
        public ProductTypeEnum ecProductCode { get; set; }
        public long ecProductVersion { get; set; }
    }
}
