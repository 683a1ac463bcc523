/*
 * Builds the inner insert or update query for the merge branch classes. The constructor creates a
 * T and sets its table name to "_TABLE". AddField appends update terms to that query, either from
 * the same-named SOURCE column or from a given expression. ParameterValue forwards to the inner
 * query's own ParameterValue.
 */
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.SqlOM
{
    public abstract class poMergeMatchedQueryBase
    {

        public abstract SqlExpression ParameterValue(object value);
        public abstract void AddField(string fieldName);
        public abstract void AddField(string fieldName, SqlExpression expression);

    }

    public class poMergeMatchConditionQuery<T> : poMergeMatchedQueryBase where T : new()
    {
        T _query;

        public T Query { get => _query; }

        public poMergeMatchConditionQuery()
        {
            _query = new T();
            // Uses reflection, so T must expose a public settable TableName property. Otherwise
            // GetProperty returns null and this line throws.
            _query.GetType().GetProperty("TableName").SetValue(_query, "_TABLE");
            

        }

        public override void AddField(string fieldName)
        {

            var source = FromTerm.Table("SOURCE");

            // A T that is neither poInsertQuery nor poUpdateQuery gets no term, and the field is
            // silently dropped.
            if (_query is poInsertQuery)
            {
               (_query as poInsertQuery).Terms.Add(new UpdateTerm(fieldName, SqlExpression.Field(fieldName, source)));
                
            }

            if (_query is poUpdateQuery)
            {
                (_query as poUpdateQuery).Terms.Add(new UpdateTerm(fieldName, SqlExpression.Field(fieldName, source)));
            }
        }

        public override void AddField(string fieldName, SqlExpression expression)
        {
            var source = FromTerm.Table("SOURCE");

            if (_query is poInsertQuery)
            {
                (_query as poInsertQuery).Terms.Add(new UpdateTerm(fieldName, expression));

            }

            if (_query is poUpdateQuery)
            {
                (_query as poUpdateQuery).Terms.Add(new UpdateTerm(fieldName, expression));
            }
        }

        public override SqlExpression ParameterValue(object value)
        {
            // T must have a public ParameterValue method taking one object; a result that is not a
            // SqlExpression comes back as null.
            return _query.GetType().GetMethod("ParameterValue").Invoke(_query, new object[] { value }) as SqlExpression;
        }

    }

    public class poMergeMatchedQuery<T> : poMergeMatchConditionQuery<T> where T : new()
    {
        /// <summary>
        /// This collection is separate from the terms of Query, and AddField never writes to it.
        /// </summary>
        UpdateTermCollection _updateTerms;

        public UpdateTermCollection UpdateTerms { get => _updateTerms; private set => _updateTerms = value; }

        public poMergeMatchedQuery()
        {
            UpdateTerms = new UpdateTermCollection();
        }
       
    }

    public class poMergeNotMatchedQuery<T> : poMergeMatchConditionQuery<T> where T : new()
    {

    }
}
