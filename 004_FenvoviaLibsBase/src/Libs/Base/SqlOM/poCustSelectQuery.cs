/*
 * Describes a custom select query and the extra columns attached to it. CustomQuery keeps the
 * query text, and AddedFields lists the extra fields. Each added field names its own table, the
 * key fields that link that table to a parent table, a depth, an alias, a caption, a type and a
 * size. Both classes are serializable property holders. The only logic between them is the key
 * string that poCustSelectQueryAddedField builds from its table and key properties.
 */
using System;
using System.Collections.Generic;
using Reeb.SqlOM;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.SqlOM
{
    [Serializable]
    public class poCustSelectQueryAddedField
    {

        /// <summary>
        /// Fills ID from poSys.GuidToString() at construction, so a new field has an ID before any
        /// other property is set; ParentID stays null until it is assigned.
        /// </summary>
        public poCustSelectQueryAddedField()
        {
            // default params

            this.ID = poSys.GuidToString();
        }


        private string _id;
        public string ID
            { 
            get { return this._id; }
            set { this._id = value; }
        }

        private string _parentId;
        public string ParentID
        {
            get { return this._parentId; }
            set { this._parentId = value; }
        }

        private string _fieldName;
        public string FieldName
        {
            get { return this._fieldName; }
            set { this._fieldName = value; }
        }

        private string _tableName;
        public string TableName
        {
            get { return this._tableName; }
            set { this._tableName = value; }
        }

        private string _tableKeyFields;
        public string TableKeyFields
        {
            get { return this._tableKeyFields; }
            set { this._tableKeyFields = value; }
        }

        private string _parentKeyFields;
        public string ParentKeyFields
        {
            get { return this._parentKeyFields; }
            set { this._parentKeyFields = value; }
        }

        private string _parentTableName;
        public string ParentTableName
        {
            get { return this._parentTableName; }
            set { this._parentTableName = value; }
        }

        private string _tableUniqueName;
        public string TableUniqueName
        {
            get { return this._tableUniqueName; }
            set { this._tableUniqueName = value; }
        }

        private int _depth;
        public int Depth
        {
            get { return this._depth; }
            set { this._depth = value; }
        }

        private string _alias;
        public string Alias
        {
            get { return this._alias; }
            set { this._alias = value; }
        }

        private string _caption;
        public string Caption
        {
            get { return this._caption; }
            set { this._caption = value; }
        }

        private poSchemaDbFieldType _fieldType;
        public poSchemaDbFieldType FieldType
        {
            get { return this._fieldType; }
            set { this._fieldType = value; }
        }
        /// <summary>
        /// Nullable, so a field with no size can be told apart from a size of 0.
        /// </summary>
        private int? _fieldSize;
        public int? FieldSize
        {
            get { return this._fieldSize; }
            set { this._fieldSize = value; }
        }

        #region Serializib string uniqueKey

        /// <summary>
        /// Replaces any value that poSys.IsNull flags with the string form of Guid.Empty. This way
        /// each slot of BuildedUniqueKey holds a fixed placeholder instead of collapsing to nothing
        /// between two separators.
        /// </summary>
        private string CheckForNull(string s)
        {
            if (poSys.IsNull(s))
            {
                Guid emptyGuid = Guid.Empty;
                return emptyGuid.ToString();
            }
            else
            {
                return s;
            }
        }


        /// <summary>
        /// Joins seven parts with ';' in a fixed order: FieldName, TableName, TableKeyFields,
        /// ParentKeyFields, ParentTableName, TableUniqueName and Depth. ID, ParentID, Alias,
        /// Caption, FieldType and FieldSize are left out, so two fields that differ only in those
        /// produce the same key. Example: FieldName "Qty" and TableName "Order" with the next four
        /// properties null give "Qty;Order;", then four Guid.Empty strings separated by ';', then
        /// the Depth text after passing through the same check.
        /// </summary>
        public string BuildedUniqueKey
        {
            get
            {
                return CheckForNull(this.FieldName) + ";" +
               CheckForNull(this.TableName) + ";" +
               CheckForNull(this.TableKeyFields) + ";" +
               CheckForNull(this.ParentKeyFields) + ";" +
               CheckForNull(this.ParentTableName) + ";" +
               CheckForNull(this.TableUniqueName) + ";" +
               CheckForNull(this.Depth.ToString());
            }
        }
        #endregion
    }




    /// <summary>
    /// Pairs custom query text with its extra fields; no code here checks that the fields match
    /// CustomQuery.
    /// </summary>
    [Serializable]
    public class poCustSelectQuery
    {

        /// <summary>
        /// Starts AddedFields as an empty list so callers can add to it at once; the setter accepts
        /// any list, including null, which would undo this.
        /// </summary>
        public poCustSelectQuery()
        {
            // default params


            this.AddedFields = new List<poCustSelectQueryAddedField>();
        }


        private string _customQuery;
        public string CustomQuery
        {
            get { return this._customQuery; }
            set { this._customQuery = value; }
        }

        private List<poCustSelectQueryAddedField> _addedFields;
        public List<poCustSelectQueryAddedField> AddedFields
        {
            get { return this._addedFields; }
            set { this._addedFields = value; }
        }


    }
}
