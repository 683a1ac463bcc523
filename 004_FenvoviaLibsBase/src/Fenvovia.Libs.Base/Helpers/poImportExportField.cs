/*
 * Plain data holder describing one field of an import or export: its name, caption, type, width,
 * position and two short flags.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poImportExportField
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public Type DataType { get; set; }
        public int Width { get; set; }
        public int Index { get; set; }
        public short IsSearchKey { get; set; }
        public short CanImport { get; set; }
    }
}
