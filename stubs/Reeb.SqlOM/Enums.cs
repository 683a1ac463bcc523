// Stand-in for Reeb.SqlOM (SQL object model library, not served by any package):
// the enumerations its callers use, including the members of the customised version (AND, OR, InnerJoin, Text, Equals).
namespace Reeb.SqlOM
{
    public enum CompareOperator
    {
        Equal,
        NotEqual,
        Greater,
        Less,
        GreaterOrEqual,
        LessOrEqual,
        Like,
        CaseInsensitiveLike,
        CaseInsensitiveNotLike,
        Equals = Equal,
    }

    public enum WhereClauseRelationship
    {
        And,
        Or,
        AND = And,
        OR = Or,
    }

    public enum JoinType
    {
        Inner,
        Left,
        Right,
        Full,
        Cross,
        InnerJoin = Inner,
    }

    public enum SqlDataType
    {
        String,
        Text,
        Number,
        Date,
    }

    public enum SqlAggregationFunction
    {
        None,
        Count,
        Sum,
        Max,
    }

    public enum OrderByDirection
    {
        Ascending,
        Descending,
    }

    public enum DistinctModifier
    {
        Distinct,
        All,
    }

    public enum FunctionFieldType
    {
        Increment,
    }

    public enum SqlExpressionType
    {
        Field,
        Raw,
        Parameter,
        Null,
        Constant,
        Function,
        Case,
        FunctionField,
    }

    public enum WhereTermType
    {
        Compare,
        In,
        NotIn,
        InSubQuery,
        IsNull,
        IsNotNull,
        Exists,
        NotExists,
        Raw,
    }

    public enum FromTermType
    {
        Table,
        SubQuery,
        SubQueryObj,
    }
}
