/*
 * Serializable grid filter and ordering descriptions; a filter's integer operator is converted on
 * read to a Reeb.SqlOM compare operator through the Kendo helper.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;

namespace EvriVex.ModelObjects
{
    [Serializable()]
    public class GridFilterDescription
    {
        /// <summary>
        /// Left out of JavaScriptSerializer output.
        /// </summary>
        [ScriptIgnore()]
        public int FieldOperator { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// Recomputed from FieldOperator on each read.
        /// </summary>
        public Reeb.SqlOM.CompareOperator SqlOmFieldOperator
        {
            get
            {
                return EvriVex.ServerTransformations.Kendo.GetSqlOmCompare(FieldOperator);
            }
            private set
            {
                //Do not use...
            }
        }
        public object FieldValue { get; set; }
    }
    [Serializable()]
    public class GridOrderDescription
    {
        public string FieldName { get; set; }
        public bool IsAscending { get; set; }

        /// <summary>
        /// Ordering position alongside field name and direction.
        /// </summary>
        public int Position { get; set; }
    }
}
