/*
 * Two enums whose members carry poEnumItemAttribute with a numeric id, a caption and a sortOrder
 * that is separate from the member value. In CalcMethod the sortOrder reverses the numeric order:
 * InitVal (1) has sortOrder 0 and Sequential (0) has 1.
 */
using Fenvovia.Libs.Base.Attributes;

namespace EvriVex.Libs.Base.Flags
{
    /// <summary>
    /// Values for Distribution Charge Calculate Method
    /// </summary>
    public enum CalcMethod
    {
        /// <summary>
        /// Sequential
        /// </summary>
        [poEnumItemAttribute(2015, caption = "Sequential", sortOrder = 1)]
        Sequential = 0,


        /// <summary>
        /// Initvalue
        /// </summary>
        [poEnumItemAttribute(2015, caption = "InitVal", sortOrder = 0)]
        InitVal = 1
    }

    /// <summary>
    /// The values 0 to 6 line up with sortOrder 0 to 6, and the attribute ids run on consecutively
    /// from 301310.
    /// </summary>
    public enum DiscountTypes
    {
        [poEnumItemAttribute(301310, caption = "Item", sortOrder = 0)]
        Item = 0,

        [poEnumItemAttribute(301311, caption = "Trader", sortOrder = 1)]
        Trader = 1,

        [poEnumItemAttribute(301312, caption = "DiscPolicy", sortOrder = 2)]
        DiscPolicy = 2,

        [poEnumItemAttribute(301313, caption = "PaymentMethod", sortOrder = 3)]
        PaymentMethod = 3,

        [poEnumItemAttribute(301314, caption = "DocLine", sortOrder = 4)]
        DocLine = 4,

        [poEnumItemAttribute(301315, caption = "CommPolicy", sortOrder = 5)]
        CommPolicy = 5,

        [poEnumItemAttribute(301316, caption = "Document", sortOrder = 6)]
        Document = 6
    }

}
