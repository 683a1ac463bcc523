/*
 * A database table schema held as plain settable objects: a Table holds lists of Field, Index and
 * ForeignKey entries, and key and index columns are given as strings rather than references to
 * Field objects.
 */
using Fenvovia.Libs.Base;
using System;
using System.Collections.Generic;


namespace EvriVex.ModelObjects.TableScehma
{
    public class Table
    {
        public string Name { get; set; }
        public string Domain { get; set; }
        public List<Field> Fields { get; set; }
        public List<Index> Indexes { get; set; }
        public List<ForeignKey> ForeignKeys { get; set; }
        /// <summary>
        /// The primary-key columns are named in one string, and nothing here links them to the
        /// entries in Fields.
        /// </summary>
        public string PKeyFields { get; set; }
        public string ShortName { get; set; }
        public int IsUserDefined { get; set; }
    }

    public class Field
    {
        public string Name { get; set; }
        public poSchemaDbFieldType FieldType { get; set; }
        public poSchemaDbFieldKind Kind { get; set; }
        public int Size { get; set; }
        public Boolean Required { get; set; }
        public string DefaultValue { get; set; }
        /// <summary>
        /// MinValue, MaxValue and the forward and decimals properties are typed object, so callers
        /// must check or cast the runtime type before using them.
        /// </summary>
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public object ForwardTableName { get; set; }
        public object ForwardFieldName { get; set; }
        public object DecimalsDriver { get; set; }
        public int IsExtension { get; set; }
        public Boolean IsDbField { get; set; }
        public int IsUserDefined { get; set; }
        public object DisplayInfo { get; set; }
    }

    public class Index
    {
        public int ID { get; set; }
        public String Fields { get; set; }
        public Boolean Unique { get; set; }
        public int IsUserDefined { get; set; }
    }


    public class ForeignKey
    {
        public int ID { get; set; }
        /// <summary>
        /// Both sides of the key are plain strings of column names rather than Field references,
        /// and they are matched to the two tables only by name.
        /// </summary>
        public String Fields { get; set; }
        public String ForeignTableName { get; set; }
        public String ForeignFields { get; set; }
        public int IsUserDefined { get; set; }
    }
}
