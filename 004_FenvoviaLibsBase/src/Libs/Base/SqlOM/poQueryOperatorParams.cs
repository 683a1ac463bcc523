/*
 * Holds the inputs for a query operation over two Reeb.SqlOM FromTerm sources: two lists of field
 * names, extra join conditions as a WhereClause, a callback that receives a poSelectQuery, a
 * database type and a join flag. The class only stores these values; other code reads and acts on
 * them.
 */
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Reeb.SqlOM;
using System;
using System.Collections.Generic;
namespace Fenvovia.Libs.Base.SqlOM
{
    [Serializable]
    public class poQueryOperatorParams
    {
        private FromTerm _fromTerm1;
        private FromTerm _fromTerm2;
        
        /// <summary>
        /// Both lists start as null, not empty, so readers must assign them or handle null.
        /// </summary>
        private List<string> _fieldNames;
        private List<string> _nonComparableFieldNames;
        

        /// <summary>
        /// Callback taking a poSelectQuery and a short; it stays null unless assigned.
        /// </summary>
        private Action<poSelectQuery, short> _extendQuery;
        private WhereClause _extraJoinTerms;

       
       
        

        private poDbType _dbType;
        private bool _useJoin;

        #region properties
        public FromTerm FromTerm1
        {
            get { return this._fromTerm1; }
            set { this._fromTerm1 = value; }
        }

        public FromTerm FromTerm2
        {
            get { return this._fromTerm2; }
            set { this._fromTerm2 = value; }
        }

        public List<string> FieldNames
        {
            get { return this._fieldNames; }
            set { this._fieldNames = value; }
        }

        public List<string> NonComparableFieldNames
        {
            get { return this._nonComparableFieldNames; }
            set { this._nonComparableFieldNames = value; }
        }

        public Action<poSelectQuery, short> ExtendQuery
        {
            get { return this._extendQuery; }
            set { this._extendQuery = value; }
        }

        public WhereClause ExtraJoinTerms
        {
            get { return this._extraJoinTerms; }
            set { this._extraJoinTerms = value; }
        }


        public poDbType DbType
        {
            get { return this._dbType; }
            set { this._dbType = value; }
        }

        public bool UseJoin
        {
            get { return this._useJoin; }
            set { this._useJoin = value; }
        }
        #endregion

        /// <summary>
        /// Sets UseJoin to false explicitly; every other field keeps its type's default value.
        /// </summary>
        public poQueryOperatorParams()
        {
           // default params

            this.UseJoin = false;
        }
    }
}
