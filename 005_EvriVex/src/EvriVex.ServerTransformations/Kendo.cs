using Reeb.SqlOM;

namespace EvriVex.ServerTransformations
{
    /// <summary>
    /// Kendo grid filters as SqlOM terms.
    /// </summary>
    public static class Kendo
    {
        /// <summary>
        /// The SqlOM comparison of a Kendo filter operator (Kendo.Mvc.FilterOperator numbering).
        /// </summary>
        public static CompareOperator GetSqlOmCompare(int kendoOperator)
        {
            switch (kendoOperator)
            {
                case 0: return CompareOperator.Less;                    // IsLessThan
                case 1: return CompareOperator.LessOrEqual;             // IsLessThanOrEqualTo
                case 3: return CompareOperator.NotEqual;                // IsNotEqualTo
                case 4: return CompareOperator.GreaterOrEqual;          // IsGreaterThanOrEqualTo
                case 5: return CompareOperator.Greater;                 // IsGreaterThan
                case 6:                                                 // StartsWith
                case 7:                                                 // EndsWith
                case 8: return CompareOperator.CaseInsensitiveLike;     // Contains
                case 10: return CompareOperator.CaseInsensitiveNotLike; // DoesNotContain
                default: return CompareOperator.Equal;                  // IsEqualTo
            }
        }
    }
}
