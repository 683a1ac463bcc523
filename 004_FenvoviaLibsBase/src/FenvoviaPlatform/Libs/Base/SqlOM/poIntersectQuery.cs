/*
 * Emulates INTERSECT by inner-joining Query2, as a subquery named by _SubTableName, onto Query1's
 * base table, so only rows that meet the join condition remain.
 */
using System.Linq;

using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.SqlOM
{
    /// <summary>
    /// Формирует синтаксис для операвора INTERSECT
    /// </summary>
    public class poIntersectQuery : poOperatorQuery
    {

        /// <summary>
        /// Конструктор
        /// </summary>
        public poIntersectQuery(poQueryOperatorParams opParams)
            : base(opParams)
        {
            
        }

        protected override void AddJoinCondition(WhereClause joinWC, SqlExpression expression)
        {
            base.AddJoinCondition(joinWC, expression);
            // The join is added only when the base call put terms or subclauses into the join
            // clause, so an empty condition leaves Query1 unchanged.
            if (joinWC.SubClauses.Count > 0 || joinWC.Terms.Count > 0)
            {
                Query1.FromClause.Join(Reeb.SqlOM.JoinType.Inner, Query1.BaseTable, FromTerm.SubQuery(Query2, _SubTableName), joinWC);
            }
        }
    }
}
