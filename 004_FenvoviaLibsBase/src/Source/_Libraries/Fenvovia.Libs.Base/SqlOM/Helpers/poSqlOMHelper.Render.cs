using System.Collections.Generic;
using System.Linq;

using Reeb.SqlOM;

using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.Helpers
{
    public static partial class poSqlOMHelper
    {
        #region Debug

        public static string DebugRenderMerge(IpoDb db, poMergeQuery query)
        {
            return (ReplaceArgs(db, db.SqlOmRender.RenderMerge(query), query.Args));
        }

        public static string DebugRenderExcept(IpoDb db, poExceptQuery query)
        {
            return (ReplaceArgs(db, db.SqlOmRender.RenderExcept(query), query.Args));
        }

        public static string DebugRenderIntersect(IpoDb db, poIntersectQuery query)
        {
            return (ReplaceArgs(db, db.SqlOmRender.RenderIntersect(query), query.Args));
        }

        public static string DebugRenderDummy(IpoDb db, poDummyQuery query)
        {
            return (ReplaceArgs(db, db.SqlOmRender.RenderDummy(query), query.Args));
        }

        private static string ReplaceArgs(IpoDb db, string result, poDbCommandArgs args)
        {
            foreach (poDbCommandArg arg in args)
            {
                result = result.Replace(arg.Name, GetDbCommandArgValueStr(db, arg.Name, arg.Value));
            }

            return (result);
        }

        #endregion

        #region Render

        /// <summary>
        /// The SQL text of an expression in the dialect of the application's database
        /// </summary>
        public static string GetRenderedExpression(IpoAppContext appContext, SqlExpression expr)
        {
            return (appContext.Db.SqlOmRender.RenderSqlExpression(expr));
        }

        /// <summary>
        /// The expressions joined by the concatenation operator of the application's database
        /// </summary>
        public static string ConcatExpressions(IpoAppContext appContext, List<SqlExpression> parts)
        {
            return (ConcatStrings(appContext, parts.Select(p => GetRenderedExpression(appContext, p)).ToList()));
        }

        #endregion
    }
}
