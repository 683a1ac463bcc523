/*
 * Builds SQL-OM select queries that list the IDs of extension objects the current user may use:
 * custom reports, report generator entries, app scripts, analysis cubes and dashboards. Each
 * public method picks the object table and the POEXTENSIONRIGHTSUSER column that points to it,
 * then calls one shared builder. The builder renders its subqueries to SQL text and nests them as
 * EXISTS conditions under the returned query, which carries the @UserID argument.
 */
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poExtensionAccessRights
    {
        public static poSelectQuery GetCustomReportAccessRightsQuery(IpoAppContext appContext)
        {
            return InternalGetExtensionAccessRightsQuery(appContext, "POCUSTOMREPORTS", "poCrptID");
        }

        public static poSelectQuery GetReportGeneratorAccessRightsQuery(IpoAppContext appContext)
        {
            return InternalGetExtensionAccessRightsQuery(appContext, "POREPORTGENERATOR", "poRpgnID");
        }

        public static poSelectQuery GetAppScriptAccessRightsQuery(IpoAppContext appContext)
        {
            return InternalGetExtensionAccessRightsQuery(appContext, "POAPPSCRIPTS", "poAppsID");
        }

        /// <summary>
        /// Uses the same table as the app script access query but matches through poExecAppsID, so
        /// execute rights are kept apart from access rights.
        /// </summary>
        public static poSelectQuery GetAppScriptExecRightsQuery(IpoAppContext appContext)
        {
            return InternalGetExtensionAccessRightsQuery(appContext, "POAPPSCRIPTS", "poExecAppsID");
        }

        public static poSelectQuery GetAnalServCubeAccessRightsQuery(IpoAppContext appContext)
        {
            return InternalGetExtensionAccessRightsQuery(appContext, "POANSERVICESCUBES", "poAscbID");
        }

        public static poSelectQuery GetDashboardAccessRightsQuery(IpoAppContext appContext)
        {
            return InternalGetExtensionAccessRightsQuery(appContext, "PODASHBOARDS", "poDsbdID");
        }

        /// <summary>
        /// sExtensionTable names a column of POEXTENSIONRIGHTSUSER, not a table. An object is
        /// returned if no rights row points to it, or if a row points to it whose poUsrsID is the
        /// user or whose group includes the user. For example, a dashboard with no rows is open to
        /// everyone.
        /// </summary>
        private static poSelectQuery InternalGetExtensionAccessRightsQuery(IpoAppContext appContext, 
            string sObjectTable, string sExtensionTable)
        {
            // Only the table name is upper-cased; the column name is used exactly as passed.
            var query = new poSelectQuery(sObjectTable.ToUpper());
            query.Distinct = true;
            query.Columns.Add(new SelectColumn("poID", query.BaseTable));

            // Finds every rights row for the object, with no user filter, to test whether any
            // restriction exists.
            var qryUGBase = new poSelectQuery("POEXTENSIONRIGHTSUSER");
            qryUGBase.Columns.Add(new SelectColumn("poID", qryUGBase.BaseTable));
            qryUGBase.WherePhrase.Terms.Add(WhereTerm.CreateCompare(
                SqlExpression.Field(sExtensionTable, qryUGBase.BaseTable),
                SqlExpression.Field("poID", query.BaseTable), CompareOperator.Equal));

            // This copy of the same lookup is narrowed below to the rows that grant access to this
            // user.
            var qryUG = new poSelectQuery("POEXTENSIONRIGHTSUSER");
            qryUG.Columns.Add(new SelectColumn("poID", qryUG.BaseTable));
            qryUG.WherePhrase.Terms.Add(WhereTerm.CreateCompare(
                SqlExpression.Field(sExtensionTable, qryUG.BaseTable),
                SqlExpression.Field("poID", query.BaseTable), CompareOperator.Equal));

            var qryUGWhere = new WhereClause(WhereClauseRelationship.Or);
            qryUGWhere.Terms.Add(WhereTerm.CreateCompare(
                    SqlExpression.Field("poUsrsID", qryUG.BaseTable),
                    SqlExpression.Parameter("@UserID"), CompareOperator.Equal));

            var qryUGGroup = new poSelectQuery("POUSERGROUPS");
            qryUGGroup.Columns.Add(new SelectColumn("poID", qryUGGroup.BaseTable));
            qryUGGroup.WherePhrase.Terms.Add(WhereTerm.CreateCompare(
                    SqlExpression.Field("poUsgrID", qryUGGroup.BaseTable),
                    SqlExpression.Field("poUsgrID", qryUGBase.BaseTable), CompareOperator.Equal));
            qryUGGroup.WherePhrase.Terms.Add(WhereTerm.CreateCompare(
                    SqlExpression.Field("poUsrsID", qryUGGroup.BaseTable),
                    SqlExpression.Parameter("@UserID"), CompareOperator.Equal));

            // The subquery is rendered to SQL text here, so the @UserID inside it is bound by the
            // outer query's argument.
            qryUGWhere.Terms.Add(WhereTerm.CreateExists(appContext.Db.SqlOmRender.RenderSelect(qryUGGroup)));

            qryUG.WherePhrase.SubClauses.Add(qryUGWhere);

            var innerWhere = new WhereClause(WhereClauseRelationship.Or);
            innerWhere.Terms.Add(WhereTerm.CreateNotExists(appContext.Db.SqlOmRender.RenderSelect(qryUGBase)));
            innerWhere.Terms.Add(WhereTerm.CreateExists(appContext.Db.SqlOmRender.RenderSelect(qryUG)));

            query.WherePhrase.SubClauses.Add(innerWhere);
            
            // This one argument serves every @UserID reference, since each subquery was embedded
            // as text.
            query.Args.Add("@UserID", appContext.Info.UserID);

            return query;
        }
    }
}
