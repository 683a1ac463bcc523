// Stand-in for Reeb.SqlOM (SQL object model library, not served by any package):
// FROM clause, tables, sub-queries and joins, with the members of the customised version
// (FromTerm.Expr/RefName, FromClause.GetFromTerm/Clone).
using System;
using System.Collections.Generic;

namespace Reeb.SqlOM
{
    /// <summary>
    /// A table or sub-query in the FROM clause.
    /// </summary>
    [Serializable]
    public class FromTerm
    {
        private FromTermType _Type;
        private string _Expr;
        private SelectQuery _Query;
        private string _Alias;

        private FromTerm(FromTermType type, string expr, string alias)
        {
            _Type = type;
            _Expr = expr;
            _Alias = alias;
        }

        public FromTermType Type { get { return _Type; } }
        /// <summary>Table name, or the SQL text of a sub-query</summary>
        public string Expr { get { return _Expr; } }
        public SelectQuery Query { get { return _Query; } }
        public string Alias { get { return _Alias; } }

        /// <summary>The name the other terms refer to it by: the alias, else the table name</summary>
        public string RefName
        {
            get
            {
                if (!string.IsNullOrEmpty(_Alias))
                {
                    return _Alias;
                }
                return _Type == FromTermType.Table ? _Expr : null;
            }
        }

        public static FromTerm Table(string tableName)
        {
            return new FromTerm(FromTermType.Table, tableName, null);
        }

        public static FromTerm Table(string tableName, string alias)
        {
            return new FromTerm(FromTermType.Table, tableName, alias);
        }

        public static FromTerm SubQuery(string sql, string alias)
        {
            return new FromTerm(FromTermType.SubQuery, sql, alias);
        }

        public static FromTerm SubQuery(SelectQuery query, string alias)
        {
            FromTerm term = new FromTerm(FromTermType.SubQueryObj, null, alias);
            term._Query = query;
            return term;
        }
    }

    [Serializable]
    public class JoinCondition
    {
        public JoinCondition(string leftField, string rightField)
        {
            this.LeftField = leftField;
            this.RightField = rightField;
        }

        public string LeftField { get; private set; }
        public string RightField { get; private set; }
    }

    [Serializable]
    public class JoinTerm
    {
        internal JoinTerm(JoinType type, FromTerm leftTable, FromTerm rightTable, WhereClause conditions)
        {
            this.Type = type;
            this.LeftTable = leftTable;
            this.RightTable = rightTable;
            this.Conditions = conditions;
        }

        public JoinType Type { get; private set; }
        public FromTerm LeftTable { get; private set; }
        public FromTerm RightTable { get; private set; }
        public WhereClause Conditions { get; private set; }
    }

    [Serializable]
    public class FromClause
    {
        private FromTerm _BaseTable;
        private List<JoinTerm> _Joins = new List<JoinTerm>();

        public FromTerm BaseTable
        {
            get { return _BaseTable; }
            set { _BaseTable = value; }
        }

        public List<JoinTerm> Joins { get { return _Joins; } }

        public bool IsEmpty { get { return _BaseTable == null; } }

        /// <summary>Read without locks (set through SelectQuery.ReadUncommitted)</summary>
        internal bool ReadUncommitted { get; set; }

        public void Join(JoinType type, FromTerm leftTable, FromTerm rightTable, string leftField, string rightField)
        {
            Join(type, leftTable, rightTable, new JoinCondition(leftField, rightField));
        }

        public void Join(JoinType type, FromTerm leftTable, FromTerm rightTable, params JoinCondition[] conditions)
        {
            WhereClause clause = new WhereClause(WhereClauseRelationship.And);
            foreach (JoinCondition condition in conditions)
            {
                clause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(condition.LeftField, leftTable), SqlExpression.Field(condition.RightField, rightTable), CompareOperator.Equal));
            }
            Join(type, leftTable, rightTable, clause);
        }

        public void Join(JoinType type, FromTerm leftTable, FromTerm rightTable, WhereClause conditions)
        {
            _Joins.Add(new JoinTerm(type, leftTable, rightTable, conditions));
        }

        /// <summary>The base or joined term with this alias (or table name); null if none</summary>
        public FromTerm GetFromTerm(string refName)
        {
            if (_BaseTable != null && string.Equals(_BaseTable.RefName, refName, StringComparison.OrdinalIgnoreCase))
            {
                return _BaseTable;
            }
            foreach (JoinTerm join in _Joins)
            {
                if (string.Equals(join.RightTable.RefName, refName, StringComparison.OrdinalIgnoreCase))
                {
                    return join.RightTable;
                }
            }
            return null;
        }

        public FromClause Clone()
        {
            FromClause clone = new FromClause();
            clone._BaseTable = _BaseTable;
            clone._Joins.AddRange(_Joins);
            clone.ReadUncommitted = this.ReadUncommitted;
            return clone;
        }
    }
}
