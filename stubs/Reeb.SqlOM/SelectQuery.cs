// Stand-in for Reeb.SqlOM (SQL object model library, not served by any package):
// SELECT statement, its columns, ORDER BY/GROUP BY terms and CASE, with the members of the customised version
// (SelectQuery(table, alias), ReadUncommitted, BaseTable; SelectColumn.IsColumn/GetInfo/GetRealField/GetTableAlias/
// GetRawExpression; SelectColumnCollection.FindColumnByAlias; CaseClause(DbType)).
// The callers reach the private fields wherePhrase/fromClause and the static PseudoField by reflection.
using System;
using System.Collections.Generic;
using System.Data;

namespace Reeb.SqlOM
{
    [Serializable]
    public class SelectQuery
    {
        private SelectColumnCollection columns = new SelectColumnCollection();
        private FromClause fromClause = new FromClause();
        private WhereClause wherePhrase = new WhereClause(WhereClauseRelationship.And);
        private WhereClause havingPhrase = new WhereClause(WhereClauseRelationship.And);
        private GroupByTermCollection groupByTerms = new GroupByTermCollection();
        private OrderByTermCollection orderByTerms = new OrderByTermCollection();
        private int top = -1;

        public SelectQuery()
        {
        }

        public SelectQuery(string tableName)
            : this(tableName, null)
        {
        }

        public SelectQuery(string tableName, string alias)
        {
            fromClause.BaseTable = FromTerm.Table(tableName, alias);
        }

        public SelectColumnCollection Columns { get { return columns; } }
        public FromClause FromClause { get { return fromClause; } }
        public WhereClause WherePhrase { get { return wherePhrase; } }
        public WhereClause HavingPhrase { get { return havingPhrase; } }
        public GroupByTermCollection GroupByTerms { get { return groupByTerms; } }
        public OrderByTermCollection OrderByTerms { get { return orderByTerms; } }
        public bool GroupByWithCube { get; set; }
        public bool GroupByWithRollup { get; set; }
        /// <summary>Rows to return at most; -1 for all</summary>
        public int Top
        {
            get { return top; }
            set { top = value; }
        }
        public bool Distinct { get; set; }
        /// <summary>Prefix of the table names (database/schema)</summary>
        public string TableSpace { get; set; }

        /// <summary>Read without taking locks</summary>
        public bool ReadUncommitted
        {
            get { return fromClause.ReadUncommitted; }
            set { fromClause.ReadUncommitted = value; }
        }

        public FromTerm BaseTable
        {
            get { return fromClause.BaseTable; }
            set { fromClause.BaseTable = value; }
        }

        public void Validate()
        {
            if (columns.Count == 0)
            {
                throw new InvalidQueryException("A select query must have at least one column");
            }
            if (fromClause.BaseTable == null)
            {
                throw new InvalidQueryException("A select query must have a base table");
            }
        }

        /// <summary>A column the database provides by itself (e.g. rownum)</summary>
        internal static SqlExpression PseudoField(string name)
        {
            return SqlExpression.Raw(name);
        }
    }

    [Serializable]
    public class SelectColumn
    {
        public SelectColumn(string columnName)
            : this(columnName, null, null, SqlAggregationFunction.None)
        {
        }

        public SelectColumn(SqlExpression expr)
            : this(expr, null)
        {
        }

        public SelectColumn(string columnName, FromTerm table)
            : this(columnName, table, null, SqlAggregationFunction.None)
        {
        }

        public SelectColumn(SqlExpression expr, string columnAlias)
        {
            this.Expression = expr;
            this.ColumnAlias = columnAlias;
        }

        public SelectColumn(string columnName, FromTerm table, string columnAlias)
            : this(columnName, table, columnAlias, SqlAggregationFunction.None)
        {
        }

        public SelectColumn(string columnName, FromTerm table, string columnAlias, SqlAggregationFunction function)
        {
            this.Expression = SqlExpression.Field(columnName, table);
            if (function != SqlAggregationFunction.None)
            {
                this.Expression = SqlExpression.Function(function, this.Expression);
            }
            this.ColumnAlias = columnAlias;
        }

        public SqlExpression Expression { get; private set; }
        public string ColumnAlias { get; private set; }

        /// <summary>The expression when it is a plain field; else null</summary>
        private SqlExpression FieldExpression
        {
            get
            {
                return this.Expression.Type == SqlExpressionType.Field ? this.Expression : null;
            }
        }

        /// <summary>Name of the column in the result</summary>
        private string ResultName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.ColumnAlias))
                {
                    return this.ColumnAlias;
                }
                SqlExpression fieldExpr = FieldExpression;
                return fieldExpr != null ? fieldExpr.Value : null;
            }
        }

        /// <summary>True when the column comes out of the query under this name</summary>
        public bool IsColumn(string name)
        {
            return string.Equals(ResultName, name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The field name when the column is a plain field; else null</summary>
        public string GetRealField()
        {
            SqlExpression fieldExpr = FieldExpression;
            return fieldExpr != null ? fieldExpr.Value : null;
        }

        /// <summary>Alias (or name) of the column's table; for a CASE column, of the table it stands for</summary>
        public string GetTableAlias()
        {
            FromTerm table = GetTable();
            return table != null ? table.RefName : null;
        }

        public string GetRawExpression()
        {
            return this.Expression.Type == SqlExpressionType.Raw ? this.Expression.Value : null;
        }

        /// <summary>Table name and field name the column reads (for a CASE column, the ones it stands for),
        /// the table found through the query's FROM clause</summary>
        public void GetInfo(SelectQuery query, ref string tableName, ref string fieldName)
        {
            fieldName = GetRealField() ?? this.Expression.SignFieldName;
            tableName = null;
            FromTerm table = GetTable();
            if (table == null && fieldName != null)
            {
                table = query.FromClause.BaseTable;
            }
            if (table != null)
            {
                FromTerm queryTable = query.FromClause.GetFromTerm(table.RefName);
                if (queryTable != null)
                {
                    table = queryTable;
                }
                if (table.Type == FromTermType.Table)
                {
                    tableName = table.Expr;
                }
            }
        }

        private FromTerm GetTable()
        {
            SqlExpression fieldExpr = FieldExpression;
            if (fieldExpr != null)
            {
                return fieldExpr.Table;
            }
            return this.Expression.SignTable;
        }
    }

    public static class SelectColumnExtensions
    {
        /// <summary>GetInfo for callers that pass out arguments</summary>
        public static void GetInfo(this SelectColumn column, SelectQuery query, out string tableName, out string fieldName)
        {
            tableName = null;
            fieldName = null;
            column.GetInfo(query, ref tableName, ref fieldName);
        }
    }

    [Serializable]
    public class SelectColumnCollection : List<SelectColumn>
    {
        public SelectColumnCollection()
        {
        }

        public SelectColumnCollection(IEnumerable<SelectColumn> columns)
            : base(columns)
        {
        }

        /// <summary>The column that comes out of the query under this name; null if none</summary>
        public SelectColumn FindColumnByAlias(string alias)
        {
            return this.Find(p => p.IsColumn(alias));
        }
    }

    [Serializable]
    public class OrderByTerm
    {
        public OrderByTerm(string field, OrderByDirection direction)
            : this(field, null, direction)
        {
        }

        public OrderByTerm(string field, FromTerm table, OrderByDirection direction)
        {
            this.Field = field;
            this.Table = table;
            this.Direction = direction;
        }

        public string Field { get; private set; }
        public FromTerm Table { get; private set; }
        public OrderByDirection Direction { get; private set; }
    }

    [Serializable]
    public class OrderByTermCollection : List<OrderByTerm>
    {
        public OrderByTermCollection()
        {
        }

        public OrderByTermCollection(IEnumerable<OrderByTerm> terms)
            : base(terms)
        {
        }
    }

    [Serializable]
    public class GroupByTerm
    {
        public GroupByTerm(string field)
            : this(field, null)
        {
        }

        public GroupByTerm(string field, FromTerm table)
        {
            this.Field = field;
            this.Table = table;
        }

        public string Field { get; private set; }
        public FromTerm Table { get; private set; }
    }

    [Serializable]
    public class GroupByTermCollection : List<GroupByTerm>
    {
        public GroupByTermCollection()
        {
        }

        public GroupByTermCollection(IEnumerable<GroupByTerm> terms)
            : base(terms)
        {
        }
    }

    /// <summary>
    /// CASE WHEN condition THEN value ... ELSE value END
    /// </summary>
    [Serializable]
    public class CaseClause
    {
        private CaseTermCollection _Terms = new CaseTermCollection();

        public CaseClause()
        {
        }

        public CaseClause(DbType dbType)
        {
            this.DbType = dbType;
        }

        public DbType? DbType { get; private set; }
        public CaseTermCollection Terms { get { return _Terms; } }
        public SqlExpression ElseValue { get; set; }
    }

    [Serializable]
    public class CaseTerm
    {
        public CaseTerm(WhereClause condition, SqlExpression value)
        {
            this.Condition = condition;
            this.Value = value;
        }

        public WhereClause Condition { get; private set; }
        public SqlExpression Value { get; private set; }
    }

    [Serializable]
    public class CaseTermCollection : List<CaseTerm>
    {
    }
}
