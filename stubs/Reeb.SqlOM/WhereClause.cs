// Stand-in for Reeb.SqlOM (SQL object model library, not served by any package):
// WHERE/HAVING/ON conditions, with the members of the customised version (WhereTerm.Raw, WhereClause.Clone).
using System;
using System.Collections.Generic;

namespace Reeb.SqlOM
{
    /// <summary>
    /// One condition: a comparison, IN, IS [NOT] NULL, [NOT] EXISTS or raw SQL.
    /// </summary>
    [Serializable]
    public class WhereTerm
    {
        private WhereTermType _Type;
        private SqlExpression _Expr1;
        private SqlExpression _Expr2;
        private CompareOperator _Op;
        private SqlConstantCollection _Values;
        private string _Sql;

        private WhereTerm(WhereTermType type)
        {
            _Type = type;
        }

        public WhereTermType Type { get { return _Type; } }
        public SqlExpression Expr1 { get { return _Expr1; } }
        public SqlExpression Expr2 { get { return _Expr2; } }
        public CompareOperator Op { get { return _Op; } }
        public SqlConstantCollection Values { get { return _Values; } }
        /// <summary>Sub-query of IN/EXISTS or the raw condition</summary>
        public string Sql { get { return _Sql; } }

        public static WhereTerm CreateCompare(SqlExpression expr1, SqlExpression expr2, CompareOperator op)
        {
            WhereTerm term = new WhereTerm(WhereTermType.Compare);
            term._Expr1 = expr1;
            term._Expr2 = expr2;
            term._Op = op;
            return term;
        }

        public static WhereTerm CreateIn(SqlExpression expr, SqlConstantCollection values)
        {
            WhereTerm term = new WhereTerm(WhereTermType.In);
            term._Expr1 = expr;
            term._Values = values;
            return term;
        }

        public static WhereTerm CreateIn(SqlExpression expr, string subQuery)
        {
            WhereTerm term = new WhereTerm(WhereTermType.InSubQuery);
            term._Expr1 = expr;
            term._Sql = subQuery;
            return term;
        }

        public static WhereTerm CreateNotIn(SqlExpression expr, SqlConstantCollection values)
        {
            WhereTerm term = CreateIn(expr, values);
            term._Type = WhereTermType.NotIn;
            return term;
        }

        public static WhereTerm CreateIsNull(SqlExpression expr)
        {
            WhereTerm term = new WhereTerm(WhereTermType.IsNull);
            term._Expr1 = expr;
            return term;
        }

        public static WhereTerm CreateIsNotNull(SqlExpression expr)
        {
            WhereTerm term = new WhereTerm(WhereTermType.IsNotNull);
            term._Expr1 = expr;
            return term;
        }

        public static WhereTerm CreateExists(string subQuery)
        {
            WhereTerm term = new WhereTerm(WhereTermType.Exists);
            term._Sql = subQuery;
            return term;
        }

        public static WhereTerm CreateNotExists(string subQuery)
        {
            WhereTerm term = new WhereTerm(WhereTermType.NotExists);
            term._Sql = subQuery;
            return term;
        }

        public static WhereTerm Raw(string sql)
        {
            WhereTerm term = new WhereTerm(WhereTermType.Raw);
            term._Sql = sql;
            return term;
        }
    }

    [Serializable]
    public class WhereTermCollection : List<WhereTerm>
    {
    }

    /// <summary>
    /// Terms and sub-clauses joined by AND or OR.
    /// </summary>
    [Serializable]
    public class WhereClause
    {
        private WhereClauseRelationship _Relationship;
        private WhereTermCollection _Terms = new WhereTermCollection();
        private WhereClauseCollection _SubClauses = new WhereClauseCollection();

        public WhereClause(WhereClauseRelationship relationship)
        {
            _Relationship = relationship;
        }

        public WhereClauseRelationship Relationship { get { return _Relationship; } }
        public WhereTermCollection Terms { get { return _Terms; } }
        public WhereClauseCollection SubClauses { get { return _SubClauses; } }

        /// <summary>True when neither the clause nor any sub-clause holds a term</summary>
        public bool IsEmpty
        {
            get
            {
                if (_Terms.Count > 0)
                {
                    return false;
                }
                foreach (WhereClause subClause in _SubClauses)
                {
                    if (!subClause.IsEmpty)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>Copies the clause and its sub-clauses; the terms themselves are shared</summary>
        public WhereClause Clone()
        {
            WhereClause clone = new WhereClause(_Relationship);
            clone._Terms.AddRange(_Terms);
            foreach (WhereClause subClause in _SubClauses)
            {
                clone._SubClauses.Add(subClause.Clone());
            }
            return clone;
        }
    }

    [Serializable]
    public class WhereClauseCollection : List<WhereClause>
    {
    }
}
