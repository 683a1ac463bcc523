using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Customization
{
    /// <summary>
    /// User-defined fields, indexes and foreign keys of a table, kept for everyone under the table's name (NameArgs["Table"] is a poSchemaDbTable).
    /// </summary>
    public class poCustomizationDbTableExtension : poCustomizationServiceBase
    {
    }
}
