using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.DataObjects
{
    /// <summary>
    /// Structure of a storage: one poDataObjectStructure per table, filled by poDataObjectsFactory from the schema attributes.
    /// </summary>
    public class poDataObjectsStructure
    {
        public poDataObjectsStructure()
        {
            TablesStruct = new Dictionary<string, poDataObjectStructure>();
            DataObjectStruct = new Dictionary<Type, poDataObjectStructure>();
        }

        /// <summary>
        /// Table structures by upper case table name
        /// </summary>
        public Dictionary<string, poDataObjectStructure> TablesStruct { get; private set; }

        /// <summary>
        /// Table structures by data object type
        /// </summary>
        public Dictionary<Type, poDataObjectStructure> DataObjectStruct { get; private set; }
    }

    /// <summary>
    /// Structure of the table of one data object type (poSchemaDbTableAttribute, poSchemaDbTablePkeyAttribute).
    /// </summary>
    public class poDataObjectStructure
    {
        public poDataObjectStructure()
        {
            Fields = new Dictionary<string, poDataObjectFieldStructure>();
            DbFields = new Dictionary<string, poDataObjectFieldStructure>();
            Flags = new Dictionary<Enum, object>();
        }

        /// <summary>
        /// Upper case table name
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Table name as registered in the schema
        /// </summary>
        public string RegisteredTableName { get; set; }

        public string Domain { get; set; }

        /// <summary>
        /// Primary key fields, separated by ';'
        /// </summary>
        public string PrimaryKey { get; set; }

        public string ParentTableName { get; set; }

        public int TreeLevel { get; set; }

        /// <summary>
        /// Fields by upper case property name
        /// </summary>
        public Dictionary<string, poDataObjectFieldStructure> Fields { get; private set; }

        /// <summary>
        /// Fields by upper case field name
        /// </summary>
        public Dictionary<string, poDataObjectFieldStructure> DbFields { get; private set; }

        public Dictionary<Enum, object> Flags { get; private set; }
    }

    /// <summary>
    /// Structure of one field (poSchemaDbTableFieldAttribute) or child collection (poSchemaDbTableCollectionFieldAttribute) of a data object.
    /// </summary>
    public class poDataObjectFieldStructure
    {
        /// <summary>
        /// Upper case field name
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Upper case property name
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Field name as declared
        /// </summary>
        public string RefFieldName { get; set; }

        /// <summary>
        /// Property name as declared
        /// </summary>
        public string RefPropertyName { get; set; }

        public string TableName { get; set; }
        public poSchemaDbFieldType FieldType { get; set; }
        public poSchemaDbFieldKind Kind { get; set; }
        public int Size { get; set; }
        public bool Required { get; set; }
        public object DefaultValue { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public string DecimalsDriver { get; set; }
        public string ForwardTableName { get; set; }
        public string ForwardFieldName { get; set; }

        /// <summary>
        /// Property holding the soundex of this field
        /// </summary>
        public string SoundexField { get; set; }

        /// <summary>
        /// Name of the relation to the child table (collection fields)
        /// </summary>
        public string ForeignName { get; set; }
        public string ChildTableName { get; set; }
        public string ChildFieldName { get; set; }

        public short IsExtension { get; set; }
        public short IsUserDefined { get; set; }
    }
}
