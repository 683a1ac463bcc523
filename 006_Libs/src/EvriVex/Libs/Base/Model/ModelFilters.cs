/*
 * Serializable carriers for grid state: a filter pairs a field name with a SqlOM comparison
 * operator and a value, and an order entry pairs a field name with a sort direction and a
 * position.
 */
using System;
using Reeb.SqlOM;

namespace EvriVex.Libs.Base.ModelObjects
{
    [Serializable]
    public class GridFilterDescription
    {
        public string FieldName { get; set; }
        public CompareOperator SqlOmFieldOperator { get; set; }
        public object FieldValue { get; set; }
    }

    [Serializable]
    public class GridOrderDescription
    {
        public string FieldName { get; set; }

        public bool IsAscending { get; set; }

        public int Position { get; set; }
    }
  
}
