/*
 * Plain data holders for values keyed by table and field name: a field entry that carries its
 * schema info and display text, and a serializable set of proposed values stored as table, field
 * and value triples.
 */
using Fenvovia.Libs.Base.Schema;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poDataObjectsTemplateField
    {
        public int Order { get; set; }
        public int ParentOrder { get; set; }
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public object Value { get; set; }
        public string DisplayValue { get; set; }
        public poDbTableFieldInfo FieldInfo { get; set; }
        public poDataObjectsTemplateField()
        {
            // Starts with an empty field info object, so FieldInfo is not null right after
            // construction.
            FieldInfo = new poDbTableFieldInfo();
        }
    }

    [Serializable]
    public class poDataObjectsTemplatesData
    {
        public List<poDataObjectsTemplateValue> ProposeValues { get; set; }

        public poDataObjectsTemplatesData()
        {
            // Starts as an empty list, so values can be added without a null check.
            ProposeValues = new List<poDataObjectsTemplateValue>();
        }
    }

    [Serializable]
    public class poDataObjectsTemplateValue
    {
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public object Value { get; set; }
    }
}
