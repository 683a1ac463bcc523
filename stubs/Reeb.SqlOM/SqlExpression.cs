// Stand-in for Reeb.SqlOM (SQL object model library, not served by any package):
// SqlExpression, SqlConstant and SqlConstantCollection, with the members of the customised version
// (SignTable/SignFieldName, Case with a navigation action, FunctionField, SqlConstantCollection.Add).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Reeb.SqlOM
{
    /// <summary>
    /// A value, column, parameter, function or CASE in a statement.
    /// </summary>
    [Serializable]
    public class SqlExpression
    {
        private SqlExpressionType _Type;
        private string _Value;
        private FromTerm _Table;
        private SqlConstant _Constant;
        private SqlAggregationFunction _AggFunction;
        private SqlExpression _SubExpr;
        private CaseClause _CaseClause;
        private FunctionFieldType _FunctionFieldType;

        internal SqlExpression(SqlExpressionType type, string value)
        {
            _Type = type;
            _Value = value;
        }

        public SqlExpressionType Type { get { return _Type; } }
        /// <summary>Field name, raw text or parameter name</summary>
        public string Value { get { return _Value; } }
        public FromTerm Table { get { return _Table; } }
        public SqlConstant ConstantValue { get { return _Constant; } }
        public SqlAggregationFunction AggFunction { get { return _AggFunction; } }
        public SqlExpression SubExpr { get { return _SubExpr; } }
        public CaseClause CaseClause { get { return _CaseClause; } }
        public FunctionFieldType FunctionFieldType { get { return _FunctionFieldType; } }

        /// <summary>Table a computed (CASE) column stands for</summary>
        public FromTerm SignTable { get; set; }
        /// <summary>Field a computed (CASE) column stands for</summary>
        public string SignFieldName { get; set; }

        public static SqlExpression Field(string fieldName)
        {
            return Field(fieldName, null);
        }

        public static SqlExpression Field(string fieldName, FromTerm table)
        {
            SqlExpression expr = new SqlExpression(SqlExpressionType.Field, fieldName);
            expr._Table = table;
            return expr;
        }

        public static SqlExpression Raw(string sqlText)
        {
            return new SqlExpression(SqlExpressionType.Raw, sqlText);
        }

        public static SqlExpression Parameter(string paramName)
        {
            return new SqlExpression(SqlExpressionType.Parameter, paramName);
        }

        public static SqlExpression Null()
        {
            return new SqlExpression(SqlExpressionType.Null, null);
        }

        public static SqlExpression Number(long value)
        {
            return Constant(SqlDataType.Number, value);
        }

        public static SqlExpression Number(double value)
        {
            return Constant(SqlDataType.Number, value);
        }

        public static SqlExpression Constant(SqlDataType type, object value)
        {
            SqlExpression expr = new SqlExpression(SqlExpressionType.Constant, null);
            expr._Constant = new SqlConstant(type, value);
            return expr;
        }

        public static SqlExpression Function(SqlAggregationFunction func, SqlExpression param)
        {
            SqlExpression expr = new SqlExpression(SqlExpressionType.Function, null);
            expr._AggFunction = func;
            expr._SubExpr = param;
            return expr;
        }

        public static SqlExpression Case(CaseClause caseClause)
        {
            SqlExpression expr = new SqlExpression(SqlExpressionType.Case, null);
            expr._CaseClause = caseClause;
            return expr;
        }

        public static SqlExpression Case(CaseClause caseClause, Action<SqlExpression> init)
        {
            SqlExpression expr = Case(caseClause);
            if (init != null)
            {
                init(expr);
            }
            return expr;
        }

        /// <summary>A field changed in place, e.g. Increment: field + 1</summary>
        public static SqlExpression FunctionField(string fieldName, FunctionFieldType type)
        {
            SqlExpression expr = new SqlExpression(SqlExpressionType.FunctionField, fieldName);
            expr._FunctionFieldType = type;
            return expr;
        }
    }

    /// <summary>
    /// A literal value; a string constant marked raw is written as it is (e.g. a parameter name).
    /// </summary>
    [Serializable]
    public class SqlConstant
    {
        public SqlConstant(SqlDataType type, object value)
        {
            this.Type = type;
            this.Value = value;
        }

        internal SqlConstant(string rawText)
        {
            this.Type = SqlDataType.String;
            this.Value = rawText;
            this.IsRaw = true;
        }

        public SqlDataType Type { get; private set; }
        public object Value { get; private set; }
        public bool IsRaw { get; private set; }

        internal static SqlConstant FromValue(object value)
        {
            SqlConstant constant = value as SqlConstant;
            if (constant != null)
            {
                return constant;
            }
            if (value is DateTime)
            {
                return new SqlConstant(SqlDataType.Date, value);
            }
            if (value is string || value is Guid || value is char)
            {
                return new SqlConstant(SqlDataType.String, value);
            }
            return new SqlConstant(SqlDataType.Number, value);
        }
    }

    [Serializable]
    public class SqlConstantCollection : List<SqlConstant>
    {
        public SqlConstantCollection()
        {
        }

        /// <summary>
        /// Adds a value; a string starting with '^' is written without quotes (the rest of it, e.g. a parameter name).
        /// </summary>
        public void Add(object value)
        {
            string text = value as string;
            if (text != null && text.StartsWith("^"))
            {
                base.Add(new SqlConstant(text.Substring(1)));
            }
            else
            {
                base.Add(SqlConstant.FromValue(value));
            }
        }

        public static SqlConstantCollection FromList(IList values)
        {
            SqlConstantCollection result = new SqlConstantCollection();
            foreach (object value in values)
            {
                result.Add(SqlConstant.FromValue(value));
            }
            return result;
        }
    }
}
