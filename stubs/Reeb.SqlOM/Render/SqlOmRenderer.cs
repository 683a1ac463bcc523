// Stand-in for Reeb.SqlOM.Render (renderers of the Reeb.SqlOM object model, not served by any package):
// the base renderer. It writes the SQL Server dialect; dialect renderers derive from it and override its
// protected members. Callers invoke the protected members by name through reflection (Select, SelectColumns,
// FromClause, Where, WhereClause for a clause and for a term, GroupBy, GroupByTerms, Having, OrderBy, OrderByTerms,
// Expression, Identifier, InsertColumns, InsertValues, UpdateTerms, property TopRecordPrompt): keep those names,
// keep WhereClause(StringBuilder, WhereClause) declared before WhereClause(StringBuilder, WhereTerm), and give
// Expression and OrderByTerms no overloads.
using System;
using System.Globalization;
using System.Text;

namespace Reeb.SqlOM.Render
{
    public class SqlOmRenderer : ISqlOmRenderer
    {
        public SqlOmRenderer()
        {
            this.DateFormat = "yyyyMMdd HH:mm:ss.fff";
        }

        public string DateFormat { get; set; }

        /// <summary>Keyword before the row limit of a SELECT</summary>
        protected virtual string TopRecordPrompt
        {
            get { return "top"; }
        }

        /// <summary>Table hint written after each table when a query reads without locks</summary>
        protected virtual string ReadUncommittedHint
        {
            get { return " with (nolock)"; }
        }

        public virtual string RenderSelect(SelectQuery query)
        {
            StringBuilder sql = new StringBuilder();
            if (!query.FromClause.IsEmpty)
            {
                query.Validate();
            }
            SelectHead(sql, query);
            SelectColumns(sql, query.Columns);
            if (!query.FromClause.IsEmpty)
            {
                FromClause(sql, query.FromClause, query.TableSpace);
            }
            Where(sql, query.WherePhrase);
            WhereClause(sql, query.WherePhrase);
            GroupBy(sql, query.GroupByTerms);
            GroupByTerms(sql, query.GroupByTerms);
            if (query.GroupByTerms.Count > 0)
            {
                if (query.GroupByWithCube)
                {
                    sql.Append(" with cube");
                }
                else if (query.GroupByWithRollup)
                {
                    sql.Append(" with rollup");
                }
            }
            Having(sql, query.HavingPhrase);
            WhereClause(sql, query.HavingPhrase);
            OrderBy(sql, query.OrderByTerms);
            OrderByTerms(sql, query.OrderByTerms);
            SelectTail(sql, query);
            return sql.ToString();
        }

        public virtual string RenderInsert(InsertQuery query)
        {
            if (query.Terms.Count == 0)
            {
                throw new InvalidQueryException("An insert query must have at least one term");
            }
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into ");
            Identifier(sql, query.TableName);
            sql.Append(" (");
            InsertColumns(sql, query.Terms);
            sql.Append(") values (");
            InsertValues(sql, query.Terms);
            sql.Append(")");
            return sql.ToString();
        }

        public virtual string RenderUpdate(UpdateQuery query)
        {
            if (query.Terms.Count == 0)
            {
                throw new InvalidQueryException("An update query must have at least one term");
            }
            StringBuilder sql = new StringBuilder();
            sql.Append("update ");
            Identifier(sql, query.TableName);
            sql.Append(" set ");
            UpdateTerms(sql, query.Terms);
            Where(sql, query.WhereClause);
            WhereClause(sql, query.WhereClause);
            return sql.ToString();
        }

        public virtual string RenderDelete(DeleteQuery query)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("delete from ");
            Identifier(sql, query.TableName);
            Where(sql, query.WhereClause);
            WhereClause(sql, query.WhereClause);
            return sql.ToString();
        }

        public virtual string RenderUnion(SqlUnion union)
        {
            StringBuilder sql = new StringBuilder();
            for (int i = 0; i < union.Items.Count; i++)
            {
                SqlUnion.SqlUnionItem item = (SqlUnion.SqlUnionItem)union.Items[i];
                if (i > 0)
                {
                    sql.Append(item.RepeatingAction == DistinctModifier.All ? " union all " : " union ");
                }
                sql.Append(RenderSelect(item.Query));
            }
            return sql.ToString();
        }

        protected virtual void Select(StringBuilder sql, bool distinct)
        {
            sql.Append(distinct ? "select distinct " : "select ");
        }

        /// <summary>Writes the start of a SELECT up to its columns: select [distinct] and the row limit written there</summary>
        protected virtual void SelectHead(StringBuilder sql, SelectQuery query)
        {
            Select(sql, query.Distinct);
            if (query.Top > -1)
            {
                sql.AppendFormat("{0} {1} ", TopRecordPrompt, query.Top);
            }
        }

        /// <summary>Writes what a dialect puts after ORDER BY (a row limit); nothing here</summary>
        protected virtual void SelectTail(StringBuilder sql, SelectQuery query)
        {
        }

        protected virtual void SelectColumns(StringBuilder sql, SelectColumnCollection columns)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(", ");
                }
                Expression(sql, columns[i].Expression);
                if (!string.IsNullOrEmpty(columns[i].ColumnAlias))
                {
                    sql.Append(" as ");
                    Identifier(sql, columns[i].ColumnAlias);
                }
            }
        }

        protected virtual void FromClause(StringBuilder sql, FromClause fromClause, string tableSpace)
        {
            sql.Append(" from ");
            RenderFromTerm(sql, fromClause.BaseTable, tableSpace, fromClause.ReadUncommitted);
            foreach (JoinTerm join in fromClause.Joins)
            {
                switch (join.Type)
                {
                    case JoinType.Left:
                        sql.Append(" left join ");
                        break;
                    case JoinType.Right:
                        sql.Append(" right join ");
                        break;
                    case JoinType.Full:
                        sql.Append(" full join ");
                        break;
                    case JoinType.Cross:
                        sql.Append(" cross join ");
                        break;
                    default:
                        sql.Append(" inner join ");
                        break;
                }
                RenderFromTerm(sql, join.RightTable, tableSpace, fromClause.ReadUncommitted);
                if (join.Type != JoinType.Cross)
                {
                    sql.Append(" on ");
                    if (join.Conditions.IsEmpty)
                    {
                        throw new InvalidQueryException("A join must have at least one condition");
                    }
                    WhereClause(sql, join.Conditions);
                }
            }
        }

        private void RenderFromTerm(StringBuilder sql, FromTerm table, string tableSpace, bool readUncommitted)
        {
            switch (table.Type)
            {
                case FromTermType.Table:
                    if (!string.IsNullOrEmpty(tableSpace))
                    {
                        sql.Append(tableSpace).Append('.');
                    }
                    Identifier(sql, table.Expr);
                    break;
                case FromTermType.SubQuery:
                    sql.Append('(').Append(table.Expr).Append(')');
                    break;
                default:
                    sql.Append('(').Append(RenderSelect(table.Query)).Append(')');
                    break;
            }
            if (!string.IsNullOrEmpty(table.Alias))
            {
                sql.Append(' ');
                Identifier(sql, table.Alias);
            }
            if (readUncommitted && table.Type == FromTermType.Table)
            {
                sql.Append(ReadUncommittedHint);
            }
        }

        protected virtual void Where(StringBuilder sql, WhereClause group)
        {
            if (!group.IsEmpty)
            {
                sql.Append(" where ");
            }
        }

        protected virtual void WhereClause(StringBuilder sql, WhereClause group)
        {
            string relationship = group.Relationship == WhereClauseRelationship.Or ? " or " : " and ";
            bool first = true;
            foreach (WhereTerm term in group.Terms)
            {
                if (!first)
                {
                    sql.Append(relationship);
                }
                WhereClause(sql, term);
                first = false;
            }
            foreach (WhereClause subClause in group.SubClauses)
            {
                if (subClause.IsEmpty)
                {
                    continue;
                }
                if (!first)
                {
                    sql.Append(relationship);
                }
                sql.Append('(');
                WhereClause(sql, subClause);
                sql.Append(')');
                first = false;
            }
        }

        protected virtual void WhereClause(StringBuilder sql, WhereTerm term)
        {
            switch (term.Type)
            {
                case WhereTermType.Compare:
                    RenderCompare(sql, term.Expr1, term.Expr2, term.Op);
                    break;
                case WhereTermType.In:
                case WhereTermType.NotIn:
                    if (term.Values.Count == 0)
                    {
                        // nothing is in an empty list
                        sql.Append(term.Type == WhereTermType.In ? "1 = 0" : "1 = 1");
                        break;
                    }
                    Expression(sql, term.Expr1);
                    sql.Append(term.Type == WhereTermType.In ? " in (" : " not in (");
                    for (int i = 0; i < term.Values.Count; i++)
                    {
                        if (i > 0)
                        {
                            sql.Append(", ");
                        }
                        Constant(sql, term.Values[i]);
                    }
                    sql.Append(')');
                    break;
                case WhereTermType.InSubQuery:
                    Expression(sql, term.Expr1);
                    sql.Append(" in (").Append(term.Sql).Append(')');
                    break;
                case WhereTermType.IsNull:
                    Expression(sql, term.Expr1);
                    sql.Append(" is null");
                    break;
                case WhereTermType.IsNotNull:
                    Expression(sql, term.Expr1);
                    sql.Append(" is not null");
                    break;
                case WhereTermType.Exists:
                    sql.Append("exists (").Append(term.Sql).Append(')');
                    break;
                case WhereTermType.NotExists:
                    sql.Append("not exists (").Append(term.Sql).Append(')');
                    break;
                default:
                    sql.Append('(').Append(term.Sql).Append(')');
                    break;
            }
        }

        private void RenderCompare(StringBuilder sql, SqlExpression expr1, SqlExpression expr2, CompareOperator op)
        {
            if (op == CompareOperator.CaseInsensitiveLike || op == CompareOperator.CaseInsensitiveNotLike)
            {
                sql.Append("upper(");
                Expression(sql, expr1);
                sql.Append(op == CompareOperator.CaseInsensitiveLike ? ") like upper(" : ") not like upper(");
                Expression(sql, expr2);
                sql.Append(')');
                return;
            }
            Expression(sql, expr1);
            switch (op)
            {
                case CompareOperator.NotEqual:
                    sql.Append(" <> ");
                    break;
                case CompareOperator.Greater:
                    sql.Append(" > ");
                    break;
                case CompareOperator.Less:
                    sql.Append(" < ");
                    break;
                case CompareOperator.GreaterOrEqual:
                    sql.Append(" >= ");
                    break;
                case CompareOperator.LessOrEqual:
                    sql.Append(" <= ");
                    break;
                case CompareOperator.Like:
                    sql.Append(" like ");
                    break;
                default:
                    sql.Append(" = ");
                    break;
            }
            Expression(sql, expr2);
        }

        protected virtual void GroupBy(StringBuilder sql, GroupByTermCollection groupByTerms)
        {
            if (groupByTerms.Count > 0)
            {
                sql.Append(" group by ");
            }
        }

        protected virtual void GroupByTerms(StringBuilder sql, GroupByTermCollection groupByTerms)
        {
            for (int i = 0; i < groupByTerms.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(", ");
                }
                RenderField(sql, groupByTerms[i].Field, groupByTerms[i].Table);
            }
        }

        protected virtual void Having(StringBuilder sql, WhereClause group)
        {
            if (!group.IsEmpty)
            {
                sql.Append(" having ");
            }
        }

        protected virtual void OrderBy(StringBuilder sql, OrderByTermCollection orderByTerms)
        {
            if (orderByTerms.Count > 0)
            {
                sql.Append(" order by ");
            }
        }

        protected virtual void OrderByTerms(StringBuilder sql, OrderByTermCollection orderByTerms)
        {
            for (int i = 0; i < orderByTerms.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(", ");
                }
                RenderField(sql, orderByTerms[i].Field, orderByTerms[i].Table);
                sql.Append(orderByTerms[i].Direction == OrderByDirection.Descending ? " desc" : " asc");
            }
        }

        protected virtual void Expression(StringBuilder sql, SqlExpression expr)
        {
            switch (expr.Type)
            {
                case SqlExpressionType.Field:
                    RenderField(sql, expr.Value, expr.Table);
                    break;
                case SqlExpressionType.Raw:
                case SqlExpressionType.Parameter:
                    sql.Append(expr.Value);
                    break;
                case SqlExpressionType.Null:
                    sql.Append("null");
                    break;
                case SqlExpressionType.Constant:
                    Constant(sql, expr.ConstantValue);
                    break;
                case SqlExpressionType.Function:
                    if (expr.AggFunction == SqlAggregationFunction.None)
                    {
                        Expression(sql, expr.SubExpr);
                        break;
                    }
                    sql.Append(expr.AggFunction.ToString().ToLowerInvariant()).Append('(');
                    Expression(sql, expr.SubExpr);
                    sql.Append(')');
                    break;
                case SqlExpressionType.Case:
                    sql.Append("case");
                    foreach (CaseTerm term in expr.CaseClause.Terms)
                    {
                        sql.Append(" when ");
                        WhereClause(sql, term.Condition);
                        sql.Append(" then ");
                        Expression(sql, term.Value);
                    }
                    if (expr.CaseClause.ElseValue != null)
                    {
                        sql.Append(" else ");
                        Expression(sql, expr.CaseClause.ElseValue);
                    }
                    sql.Append(" end");
                    break;
                default:
                    // FunctionFieldType.Increment
                    RenderField(sql, expr.Value, null);
                    sql.Append(" + 1");
                    break;
            }
        }

        /// <summary>Writes a literal: quoted text, formatted date, invariant number or null</summary>
        protected virtual void Constant(StringBuilder sql, SqlConstant constant)
        {
            object value = constant.Value;
            if (value == null || value == DBNull.Value)
            {
                sql.Append("null");
            }
            else if (constant.IsRaw)
            {
                sql.Append(value);
            }
            else if (value is DateTime)
            {
                sql.Append('\'').Append(((DateTime)value).ToString(this.DateFormat, CultureInfo.InvariantCulture)).Append('\'');
            }
            else if (value is bool)
            {
                sql.Append((bool)value ? "1" : "0");
            }
            else if (value is Enum)
            {
                sql.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (value is string || value is Guid || value is char || constant.Type == SqlDataType.String || constant.Type == SqlDataType.Text)
            {
                if (constant.Type == SqlDataType.Text)
                {
                    sql.Append('N');
                }
                sql.Append('\'').Append(Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''")).Append('\'');
            }
            else
            {
                sql.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        private void RenderField(StringBuilder sql, string fieldName, FromTerm table)
        {
            if (table != null && !string.IsNullOrEmpty(table.RefName))
            {
                Identifier(sql, table.RefName);
                sql.Append('.');
            }
            if (fieldName == "*")
            {
                sql.Append(fieldName);
            }
            else
            {
                Identifier(sql, fieldName);
            }
        }

        protected virtual void Identifier(StringBuilder sql, string name)
        {
            sql.Append('[').Append(name.Replace("]", "]]")).Append(']');
        }

        protected virtual void InsertColumns(StringBuilder sql, UpdateTermCollection terms)
        {
            for (int i = 0; i < terms.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(", ");
                }
                Identifier(sql, terms[i].FieldName);
            }
        }

        protected virtual void InsertValues(StringBuilder sql, UpdateTermCollection terms)
        {
            for (int i = 0; i < terms.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(", ");
                }
                Expression(sql, terms[i].Value);
            }
        }

        protected virtual void UpdateTerms(StringBuilder sql, UpdateTermCollection terms)
        {
            for (int i = 0; i < terms.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(", ");
                }
                Identifier(sql, terms[i].FieldName);
                sql.Append(" = ");
                Expression(sql, terms[i].Value);
            }
        }
    }
}
