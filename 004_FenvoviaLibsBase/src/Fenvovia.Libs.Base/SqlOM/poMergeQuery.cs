/*
 * Describes a merge against one target table: a source select, ON conditions, and up to two
 * branches, one for rows that match and one for rows that do not, each carrying an insert, update
 * or delete query. The constructor fixes which branches exist and which operation each uses, then
 * InitQueries builds the branch query objects from those choices. Callers fill the select, the ON
 * clause and the branch queries. Validate checks the combination against a renderer type, and
 * MergeArgs pulls the parameters of the select and the active branch queries into this object's
 * Args.
 */
using Fenvovia.Libs.Base.Interfaces;
using Reeb.SqlOM;
using System;

namespace Fenvovia.Libs.Base.SqlOM
{
    public class poMergeQuery
    {
        /// <summary>
        /// Operation a branch runs; with None, InitQueries creates no query object for that branch.
        /// </summary>
        public enum poMatchOperation
        {
            None,
            Insert,
            Update,
            Delete,
        }

        /// <summary>
        /// Chooses which branches are active: the matched branch only, the not-matched branch only,
        /// or both.
        /// </summary>
        public enum poMergeCondition
        {
            Match,
            NotMatched,
            Both,
            /// <summary>
            /// NeedMerge has the same value as Match, so every check against Match also accepts
            /// NeedMerge.
            /// </summary>
            NeedMerge = Match
        }

        poMergeCondition _mergeCondition;
        poMatchOperation _matchedOperation;

        poSelectQuery _select;
        poMatchOperation _notMatchedOperation;

        /// <summary>
        /// Branch query objects; each stays null unless its branch is active and its operation is
        /// Insert, Update or Delete.
        /// </summary>
        poMergeMatchedQueryBase _matched;
        poMergeMatchedQueryBase _notMatched;
        /// <summary>
        /// Combined parameter list; ParameterValue adds to it directly, and MergeArgs merges the
        /// sub-query parameters into it.
        /// </summary>
        poDbCommandArgs _args;

        WhereClause _onTerm;

        public poMergeCondition MergeCondtion { get => _mergeCondition; private set => _mergeCondition = value; }
        public poMatchOperation MatchedOperation { get => _matchedOperation; private set => _matchedOperation = value; }
        public poSelectQuery SelectQuery { get => _select; set => _select = value; }
        public poMatchOperation NotMatchedOperation { get => _notMatchedOperation; private set => _notMatchedOperation = value; }
        public poMergeMatchedQueryBase MatchedQuery { get => _matched; private set => _matched = value; }
        public poMergeMatchedQueryBase NotMatchedQuery { get => _notMatched; private set => _notMatched = value; }
        public poDbCommandArgs Args { get => _args; private set => _args = value; }

        /// <summary>
        /// Each get returns a new FromTerm with the fixed name "target" or "source", so ON and
        /// branch terms can refer to both sides by those names.
        /// </summary>
        public FromTerm Target { get => FromTerm.Table("target"); }
        public FromTerm Source { get => FromTerm.Table("source"); }
        public WhereClause OnTerm { get => _onTerm; private set => _onTerm = value; }

        string _targetTableName;

        public string TargetTableName { get => _targetTableName; set => _targetTableName = value; }

        public poMergeQuery(string targetTableName, poMergeCondition mergeCondition, poMatchOperation matchOperation, poMatchOperation notMatchOperation)
        {
            this.TargetTableName = targetTableName;
            this.Args = new poDbCommandArgs();
            this.SelectQuery = new poSelectQuery();
            // ON terms are joined with AND; Validate rejects the query while this clause has no
            // terms and no sub-clauses.
            this.OnTerm = new WhereClause(WhereClauseRelationship.And);

            MergeCondtion = mergeCondition;
            MatchedOperation = matchOperation;
            NotMatchedOperation = notMatchOperation;

            // Must follow the three assignments above, because InitQueries reads them to decide
            // which branch queries to create.
            InitQueries();

        }

        

        /// <summary>
        /// Merges the select's parameters first, then the matched branch, then the not-matched
        /// branch; an inactive branch is skipped. Example: Both, with Update for matched rows and
        /// Insert for unmatched rows, merges the select, update and insert arguments in that order.
        /// </summary>
        public void MergeArgs()
        {
            Args.Merge(SelectQuery.Args);
            if (MergeCondtion == poMergeCondition.Match || MergeCondtion == poMergeCondition.Both)
                MergeMatchedQuery(MatchedQuery, MatchedOperation);
            if (MergeCondtion == poMergeCondition.NotMatched || MergeCondtion == poMergeCondition.Both)
                MergeMatchedQuery(NotMatchedQuery, NotMatchedOperation);
        }

        /// <summary>
        /// Adds the value to this merge's own Args rather than to any sub-query.
        /// </summary>
        public SqlExpression ParameterValue(object value)
        {
            // add parameter
            return SqlExpression.Parameter(this.Args.AddValue(value));
        }

        /// <summary>
        /// Throws InvalidQueryException at the first broken rule and returns normally when all of
        /// them hold.
        /// </summary>
        public void Validate(Type rendererType)
        {
            if (OnTerm.Terms.Count == 0 && OnTerm.SubClauses.Count == 0)
            {
                throw new InvalidQueryException("No 'On' terms have been defined");
            }

            // With Both, this check and the not-matched check below both run.
            if (MergeCondtion == poMergeCondition.Match || MergeCondtion == poMergeCondition.Both)
            {
                if (!ValidateQuery(MatchedQuery, MatchedOperation))
                    throw new InvalidQueryException("No terms have been defined in 'Matched Condition'");

            }

            if (MergeCondtion == poMergeCondition.NotMatched || MergeCondtion == poMergeCondition.Both)
            {
                if (!ValidateQuery(NotMatchedQuery, NotMatchedOperation))
                    throw new InvalidQueryException("No terms have been defined in 'Not Matched Condition'");
            }

            // A matched delete has renderer-specific rules: poSqlCommandBuilder requires where
            // terms and update terms, poMssqlSqlCommandBuilder forbids both, and any other
            // renderer type gets no extra check here.
            if(MatchedQuery is poMergeMatchedQuery<poDeleteQuery>)
            {
                var poMergeMatchedQuery = MatchedQuery as poMergeMatchedQuery<poDeleteQuery>;
                if (rendererType == typeof(poSqlCommandBuilder))
                {
                    if (poMergeMatchedQuery.Query.WhereClause.Terms.Count == 0 && poMergeMatchedQuery.Query.WhereClause.SubClauses.Count == 0)
                        throw new InvalidQueryException("No Where terms have been defined to delete query of match operation.");

                    if (poMergeMatchedQuery.UpdateTerms.Count == 0)
                        throw new InvalidQueryException("No Update terms have been defined to match operation.");

                }
                if (rendererType == typeof(poMssqlSqlCommandBuilder))
                {
                    if (poMergeMatchedQuery.Query.WhereClause.Terms.Count > 0 || poMergeMatchedQuery.Query.WhereClause.SubClauses.Count > 0)
                        throw new InvalidQueryException("No Where terms can be defined for delete queries of match operation for Mssql Providers.");

                    if (poMergeMatchedQuery.UpdateTerms.Count > 0)
                        throw new InvalidQueryException("No Update terms can be defined for match operation for Mssql Providers.");
                }
            }
        }


        /// <summary>
        /// Returns true when an Insert or Update query has at least one term; Delete, None and any
        /// other operation pass without a check.
        /// </summary>
        private bool ValidateQuery(poMergeMatchedQueryBase query, poMergeQuery.poMatchOperation operation)
        {
            switch (operation)
            {
                case poMergeQuery.poMatchOperation.Insert:

                    return (query as poMergeMatchConditionQuery<poInsertQuery>).Query.Terms.Count > 0;
                    
                case poMergeQuery.poMatchOperation.Update:

                    return (query as poMergeMatchConditionQuery<poUpdateQuery>).Query.Terms.Count > 0;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Picks whose Args to merge by operation; None adds nothing, so a branch query left null
        /// is never read.
        /// </summary>
        private void MergeMatchedQuery(poMergeMatchedQueryBase query, poMergeQuery.poMatchOperation operation)
        {
            switch (operation)
            {
                case poMergeQuery.poMatchOperation.None:
                    break;
                case poMergeQuery.poMatchOperation.Insert:
                    Args.Merge((query as poMergeMatchConditionQuery<poInsertQuery>).Query.Args);
                    break;
                case poMergeQuery.poMatchOperation.Update:
                    Args.Merge((query as poMergeMatchConditionQuery<poUpdateQuery>).Query.Args);
                    break;
                case poMergeQuery.poMatchOperation.Delete:
                    Args.Merge((query as poMergeMatchConditionQuery<poDeleteQuery>).Query.Args);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Builds the matched branch as poMergeMatchedQuery&lt;T&gt; and the not-matched branch as
        /// poMergeNotMatchedQuery&lt;T&gt;, with T the insert, update or delete query type for the
        /// chosen operation. None leaves the branch null.
        /// </summary>
        private void InitQueries()
        {

            // With Both, this block and the not-matched block below both run.
            if (MergeCondtion == poMergeCondition.Match || MergeCondtion == poMergeCondition.Both)
            {
                if (MatchedOperation == poMatchOperation.Insert)
                {
                    MatchedQuery = new poMergeMatchedQuery<poInsertQuery>();
                }
                else if (MatchedOperation == poMatchOperation.Update)
                {
                    MatchedQuery = new poMergeMatchedQuery<poUpdateQuery>();
                }
                else if (MatchedOperation == poMatchOperation.Delete)
                {
                    MatchedQuery = new poMergeMatchedQuery<poDeleteQuery>();
                }
            }

            if (MergeCondtion == poMergeCondition.NotMatched || MergeCondtion == poMergeCondition.Both)
            {
                if (NotMatchedOperation == poMatchOperation.Insert)
                {
                    NotMatchedQuery = new poMergeNotMatchedQuery<poInsertQuery>();
                }
                else if (NotMatchedOperation == poMatchOperation.Update)
                {
                    NotMatchedQuery = new poMergeNotMatchedQuery<poUpdateQuery>();
                }
                else if (NotMatchedOperation == poMatchOperation.Delete)
                {
                    NotMatchedQuery = new poMergeNotMatchedQuery<poDeleteQuery>();
                }
            }

        }
    }
}
