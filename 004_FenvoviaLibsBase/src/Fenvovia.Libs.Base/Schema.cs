/*
 * Serializable data classes describe a database table's schema: its fields with type, kind, size,
 * limits, forward reference and display info, its indexes and its foreign keys. They hold values
 * only, and the one derived value is IsDbField, computed from Kind.
 */
using System;
using Reeb.SqlOM;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Schema
{
    [Serializable]
    public class poSchemaDbTableField
    {
        public string Name { get; set; }
        public poSchemaDbFieldType FieldType { get; set; }
        public poSchemaDbFieldKind Kind { get; set; }
        public int Size { get; set; }
        public bool Required { get; set; }
        public object DefaultValue { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public string ForwardTableName { get; set; }
        public string ForwardFieldName { get; set; }
        public string DecimalsDriver { get; set; }
        public short IsExtension { get; set; }
        /// <summary>
        /// True only when Kind is Physical; it has no setter or backing field, so it always follows
        /// Kind and is not itself serialized.
        /// </summary>
        public bool IsDbField { get { return Kind == poSchemaDbFieldKind.Physical; } }
        public short IsUserDefined { get; set; }
        public poSchemaDbTableFieldDisplayInfo DisplayInfo { get; set; }

        public poSchemaDbTableField()
        {
        }
    }

    [Serializable]
    public class poSchemaDbTableIndex
    {
        public poSchemaDbTableIndex()
        {
        }

        /// <summary>
        /// IsUserDefined is not a parameter and stays 0 after this constructor.
        /// </summary>
        public poSchemaDbTableIndex(int id, string fields, bool unique)
        {
            ID = id;
            Fields = fields;
            Unique = unique;
        }

        public int ID { get; set; }
        public string Fields { get; set; }
        public bool Unique { get; set; }
        public short IsUserDefined { get; set; }
    }

    [Serializable]
    public class poSchemaDbTableFKey
    {
        public poSchemaDbTableFKey()
        {
        }

        /// <summary>
        /// As with the index constructor, IsUserDefined is left at 0.
        /// </summary>
        public poSchemaDbTableFKey(int id, string fields, string foreignTableName, string foreignFields)
        {
            ID = id;
            Fields = fields;
            ForeignTableName = foreignTableName;
            ForeignFields = foreignFields;
        }

        public int ID { get; set; }
        public string Fields { get; set; }
        public string ForeignTableName { get; set; }
        public string ForeignFields { get; set; }
        public short IsUserDefined { get; set; }
    }

}
