/*
 * Holds the settings for one importable field: its database type, size, nullability, names,
 * ordering, lookup source, enum kind and grouping, with the constructor supplying defaults.
 */
using Fenvovia.Libs.Base.Schema;
using System;

namespace Fenvovia.Libs.Base.AppImports
{
    public partial class poAppImportField
    {
        public poSchemaDbFieldType FieldType { get; set; }

        public String DecimalsDriver { get; set; }
        public int Size { get; set; }
        public bool AllowNull { get; set; }
        public String FieldName { get; set; }

        public String InternalFieldName { get; set; }
        public String Description { get; set; }

        public int BasicOrder { get; set; }

        public string LookupDomain { get; set; }

        public string LookupTableName { get; set; }

        public string LookupFieldName { get; set; }

        public string LookupResultField { get; set; }

        public string LookupVersion { get; set; }


        public string TableName { get; set; }

        public bool IsEnum { get; set; }

        public EnumType EnumKind { get; set; }
        public string FieldGroup { get; set; }

        public bool LookupMultiSelect { get; set; }

        public bool IsTimeField { get; set; }

        public poAppImportField()
        {
            // A new field accepts nulls until a caller sets AllowNull to false, and its properties
            // object is created here, so it is not null right after construction.
            this.AllowNull = true;
            this.LookupMultiSelect = false;
            this.fieldProperties = new poAppImportFieldProperties();
        }
    }
}
