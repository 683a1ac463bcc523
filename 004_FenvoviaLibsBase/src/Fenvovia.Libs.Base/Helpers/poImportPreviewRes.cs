/*
 * Data shapes for an import preview. Each poImportPreviewRes pairs an entity and its lookup
 * definition with value items mapping a value found to its replacement.
 */
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poImportPreviewRes
    {
        public string Entity { get; set; }
        public string Description { get; set; }
        public Fenvovia.Libs.Base.Schema.poDbTableLookUpArray Def { get; set; }
        public List<poImportValueItem> ImportValues { get; set; }
    }
    public class poImportValueItem
    {
        /// <summary>
        /// The value as found in the imported data; ValueReplace holds what it is to be replaced
        /// with.
        /// </summary>
        public object ValueFound { get; set; }
        public object ValueReplace { get; set; }
    }
    public class poImportPreviewResList : List<poImportPreviewRes>
    {
    }
}
