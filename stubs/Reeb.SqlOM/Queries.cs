// Stand-in for Reeb.SqlOM (SQL object model library, not served by any package):
// INSERT, UPDATE, DELETE and UNION statements and the exception for invalid queries.
// The callers reach SqlUnion.Items (and its items' fields Query and RepeatingAction) by reflection.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Reeb.SqlOM
{
    /// <summary>
    /// field = value, in UPDATE, or a column and its value in INSERT.
    /// </summary>
    [Serializable]
    public class UpdateTerm
    {
        public UpdateTerm(string fieldName, SqlExpression value)
        {
            this.FieldName = fieldName;
            this.Value = value;
        }

        public string FieldName { get; private set; }
        public SqlExpression Value { get; private set; }
    }

    [Serializable]
    public class UpdateTermCollection : List<UpdateTerm>
    {
    }

    [Serializable]
    public class InsertQuery
    {
        private UpdateTermCollection _Terms = new UpdateTermCollection();

        public InsertQuery()
        {
        }

        public InsertQuery(string tableName)
        {
            this.TableName = tableName;
        }

        public string TableName { get; set; }
        public UpdateTermCollection Terms { get { return _Terms; } }
    }

    [Serializable]
    public class UpdateQuery
    {
        private UpdateTermCollection _Terms = new UpdateTermCollection();
        private WhereClause _WhereClause = new WhereClause(WhereClauseRelationship.And);

        public UpdateQuery()
        {
        }

        public UpdateQuery(string tableName)
        {
            this.TableName = tableName;
        }

        public string TableName { get; set; }
        public UpdateTermCollection Terms { get { return _Terms; } }
        public WhereClause WhereClause { get { return _WhereClause; } }
    }

    [Serializable]
    public class DeleteQuery
    {
        private WhereClause _WhereClause = new WhereClause(WhereClauseRelationship.And);

        public DeleteQuery()
        {
        }

        public DeleteQuery(string tableName)
        {
            this.TableName = tableName;
        }

        public string TableName { get; set; }
        public WhereClause WhereClause { get { return _WhereClause; } }
    }

    /// <summary>
    /// SELECT ... UNION [ALL] SELECT ...
    /// </summary>
    [Serializable]
    public class SqlUnion
    {
        [Serializable]
        internal class SqlUnionItem
        {
            public SelectQuery Query;
            public DistinctModifier RepeatingAction;

            public SqlUnionItem(SelectQuery query, DistinctModifier repeatingAction)
            {
                Query = query;
                RepeatingAction = repeatingAction;
            }
        }

        private ArrayList _Items = new ArrayList();

        internal ArrayList Items { get { return _Items; } }

        public void Add(SelectQuery query)
        {
            Add(query, DistinctModifier.Distinct);
        }

        /// <summary>Adds a query; repeatingAction tells whether rows it repeats are kept (All) or dropped (Distinct)</summary>
        public void Add(SelectQuery query, DistinctModifier repeatingAction)
        {
            _Items.Add(new SqlUnionItem(query, repeatingAction));
        }
    }

    [Serializable]
    public class InvalidQueryException : Exception
    {
        public InvalidQueryException(string message)
            : base(message)
        {
        }
    }
}
