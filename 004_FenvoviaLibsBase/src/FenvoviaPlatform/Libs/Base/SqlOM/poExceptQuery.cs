/*
 * Emulates EXCEPT by left-joining Query2, as a subquery named by _SubTableName, onto Query1's base
 * table, then keeping only the rows where the passed expression is null, so rows with a match are
 * dropped.
 */
using System.Linq;

using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.SqlOM
{
    /// <summary>
    /// Формирует синтаксис для операвора EXCEPT
    /// </summary>
    public class poExceptQuery : poOperatorQuery
    {
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public poExceptQuery(poQueryOperatorParams opParams)
            : base(opParams)
        {
  
        }

        protected override void AddJoinCondition(WhereClause joinWC, SqlExpression expression)
        {
            base.AddJoinCondition(joinWC, expression);
            // If the base call left the join clause empty, no join is added and Query1 stays
            // unchanged.
            if (joinWC.SubClauses.Count > 0 || joinWC.Terms.Count > 0)
            {
                Query1.FromClause.Join(Reeb.SqlOM.JoinType.Left, Query1.BaseTable, FromTerm.SubQuery(Query2, _SubTableName), joinWC);
                if (expression != null)
                {
                    // A left join gives nulls for unmatched rows, so filtering on IS NULL keeps
                    // only rows absent from Query2.
                    Query1.WherePhrase.Terms.Add(WhereTerm.CreateIsNull(expression));
                }
            }
        }
    }
}
