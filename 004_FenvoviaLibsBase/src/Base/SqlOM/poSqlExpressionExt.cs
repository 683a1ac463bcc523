/*
 * Builds raw SQL window-function expressions by rendering SqlOM expressions and order terms to
 * text through the context's database renderer, then joining them with OVER, PARTITION BY and
 * ORDER BY text. The OverFunction overloads that take arrays convert their inputs and delegate to
 * the overloads that take a single partition expression or an OrderByTermCollection, which do the
 * final concatenation. RowNumber, Rank and DenseRank give bare function calls to pass in as the
 * expression. LeadFunction and LagFunction build their whole clause in one step, and DbDate picks
 * a current-date expression by database type.
 */
using System.Data;
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Linq;

namespace Fenvovia.Libs.Base.SqlOM
{
    public class poSqlExpressionExt
    {
        /// <summary>
        /// Renders both expressions and returns fn OVER(PARTITION BY p) as raw text, so the result
        /// is fixed to this context's renderer.
        /// </summary>
        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext, 
            Reeb.SqlOM.SqlExpression expression, 
            Reeb.SqlOM.SqlExpression partitionByExpression)
        {
            var exFn = appContext.Db.SqlOmRender.RenderSqlExpression(expression);
            var exByExpressions = appContext.Db.SqlOmRender.RenderSqlExpression(partitionByExpression);
            return Reeb.SqlOM.SqlExpression.Raw(exFn + " OVER(PARTITION BY " + exByExpressions + ")");
        }

        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression expression,
            Reeb.SqlOM.SqlExpression partitionByExpression,
            Reeb.SqlOM.OrderByTerm[] orderTerms)
        {
            // Wrapping the array in a collection lets the collection overload do the rendering.
            Reeb.SqlOM.OrderByTermCollection orderTermsList = new Reeb.SqlOM.OrderByTermCollection(orderTerms);
            return OverFunction(appContext, expression, partitionByExpression, orderTermsList);
        }

        /// <summary>
        /// Produces fn OVER(PARTITION BY p ORDER BY o); e.g. RowNumber() with partition Dept and
        /// order term Salary gives roughly ROW_NUMBER() OVER(PARTITION BY Dept ORDER BY Salary),
        /// with identifier quoting left to the renderer.
        /// </summary>
        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression expression,
            Reeb.SqlOM.SqlExpression partitionByExpression,
            Reeb.SqlOM.OrderByTermCollection orderTerms)
        {
            var exFn = appContext.Db.SqlOmRender.RenderSqlExpression(expression);
            var exByExpressions = appContext.Db.SqlOmRender.RenderSqlExpression(partitionByExpression);
            var orderSql = appContext.Db.SqlOmRender.RenderSqlExpression(orderTerms);
            return Reeb.SqlOM.SqlExpression.Raw(exFn + " OVER(PARTITION BY " + exByExpressions + " ORDER BY " + orderSql + ")");
        }

        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
           Reeb.SqlOM.SqlExpression expression,
           Reeb.SqlOM.OrderByTerm[] orderTerms)
        {
            Reeb.SqlOM.OrderByTermCollection orderTermsList = new Reeb.SqlOM.OrderByTermCollection(orderTerms);
            return OverFunction(appContext, expression, orderTermsList);
        }

        /// <summary>
        /// Order-only variant that emits fn OVER(ORDER BY o) with no PARTITION BY.
        /// </summary>
        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression expression,
            Reeb.SqlOM.OrderByTermCollection orderTerms)
        {
            var exFn = appContext.Db.SqlOmRender.RenderSqlExpression(expression);
            var orderSql = appContext.Db.SqlOmRender.RenderSqlExpression(orderTerms);
            return Reeb.SqlOM.SqlExpression.Raw(exFn + " OVER(ORDER BY " + orderSql + ")");
        }

        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression expression,
            Reeb.SqlOM.SqlExpression[] partitionByExpressions)
        {
            // Each partition expression is rendered on its own and joined with a comma and space,
            // then passed back in as one raw expression, so the two-argument overload renders it
            // unchanged.
            var exByExpressions = string.Join(", ", partitionByExpressions.Select(x => appContext.Db.SqlOmRender.RenderSqlExpression(x)).ToArray());
            return OverFunction(appContext, expression, Reeb.SqlOM.SqlExpression.Raw(exByExpressions));
        }

        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression expression,
            Reeb.SqlOM.SqlExpression[] partitionByExpressions,
            Reeb.SqlOM.OrderByTerm[] orderTerms)
        {
            var exByExpressions = string.Join(", ", partitionByExpressions.Select(x => appContext.Db.SqlOmRender.RenderSqlExpression(x)).ToArray());
            return OverFunction(appContext, expression, Reeb.SqlOM.SqlExpression.Raw(exByExpressions), orderTerms);
        }

        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression expression,
            Reeb.SqlOM.SqlExpression[] partitionByExpressions,
            Reeb.SqlOM.OrderByTermCollection orderTerms)
        {
            var exByExpressions = string.Join(", ", partitionByExpressions.Select(x => appContext.Db.SqlOmRender.RenderSqlExpression(x)).ToArray());
            return OverFunction(appContext, expression, Reeb.SqlOM.SqlExpression.Raw(exByExpressions), orderTerms);
        }

        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression[] partitionByExpressions,
            Reeb.SqlOM.OrderByTerm[] orderTerms)
        {
            var exByExpressions = string.Join(", ", partitionByExpressions.Select(x => appContext.Db.SqlOmRender.RenderSqlExpression(x)).ToArray());
            // The empty raw expression takes the place of the function, so the output is
            // essentially just the OVER clause.
            return OverFunction(appContext, Reeb.SqlOM.SqlExpression.Raw(""), Reeb.SqlOM.SqlExpression.Raw(exByExpressions), orderTerms);
        }

        public static Reeb.SqlOM.SqlExpression OverFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression[] partitionByExpressions,
            Reeb.SqlOM.OrderByTermCollection orderTerms)
        {
            var exByExpressions = string.Join(", ", partitionByExpressions.Select(x => appContext.Db.SqlOmRender.RenderSqlExpression(x)).ToArray());
            return OverFunction(appContext, Reeb.SqlOM.SqlExpression.Raw(""), Reeb.SqlOM.SqlExpression.Raw(exByExpressions), orderTerms);
        }
       
        /// <summary>
        /// These return bare function calls with no OVER clause; they need one of the OverFunction
        /// overloads to form a window expression.
        /// </summary>
        public static Reeb.SqlOM.SqlExpression RowNumber()
        {
            return Reeb.SqlOM.SqlExpression.Raw("ROW_NUMBER()");
        }

        public static Reeb.SqlOM.SqlExpression Rank()
        {
            return Reeb.SqlOM.SqlExpression.Raw("Rank()");
        }

        public static Reeb.SqlOM.SqlExpression DenseRank()
        {
            return Reeb.SqlOM.SqlExpression.Raw("Dense_Rank()");
        }

        public static Reeb.SqlOM.SqlExpression LeadFunction(IpoAppContext appContext ,
            Reeb.SqlOM.SqlExpression expression,
            Reeb.SqlOM.SqlExpression[] partitionByExpressions,
            Reeb.SqlOM.OrderByTermCollection orderTerms,
            Reeb.SqlOM.SqlExpression defaultValue,
            int offset = 1)
        {
            // A null order collection or null partition array drops that clause from inside OVER (
            // ... ). The offset defaults to 1, the adjacent row.
            var orderBySQL = (orderTerms == null)? "" : "ORDER BY " + appContext.Db.SqlOmRender.RenderSqlExpression(orderTerms);
            var exSql = appContext.Db.SqlOmRender.RenderSqlExpression(expression);
            var defaultSql = appContext.Db.SqlOmRender.RenderSqlExpression(defaultValue);
            var partitionSql = (partitionByExpressions == null)? "" : "PARTITION BY " + string.Join(", ", partitionByExpressions.Select(x => appContext.Db.SqlOmRender.RenderSqlExpression(x)).ToArray());
            // E.g. expression Price, offset 2, default 0, partition Dept and order Day give
            // LEAD(Price, 2, 0) OVER (PARTITION BY Dept ORDER BY Day), before the renderer's
            // quoting.
            return Reeb.SqlOM.SqlExpression.Raw(string.Format("LEAD({0}, {1}, {2}) OVER ({3} {4})", exSql, offset, defaultSql, partitionSql, orderBySQL));
        }

        public static Reeb.SqlOM.SqlExpression LagFunction(IpoAppContext appContext,
            Reeb.SqlOM.SqlExpression expression,
            Reeb.SqlOM.SqlExpression[] partitionByExpressions,
            Reeb.SqlOM.OrderByTermCollection orderTerms,
            Reeb.SqlOM.SqlExpression defaultValue,
            int offset = 1)
        {
            // Mirrors LeadFunction with LAG, reading the row offset positions before the current
            // one; the clause texts are built the same way.
            var orderBySQL = (orderTerms == null) ? "" : "ORDER BY " + appContext.Db.SqlOmRender.RenderSqlExpression(orderTerms);
            var exSql = appContext.Db.SqlOmRender.RenderSqlExpression(expression);
            var defaultSql = appContext.Db.SqlOmRender.RenderSqlExpression(defaultValue);
            var partitionSql = (partitionByExpressions == null) ? "" : "PARTITION BY " + string.Join(", ", partitionByExpressions.Select(x => appContext.Db.SqlOmRender.RenderSqlExpression(x)).ToArray());
            return Reeb.SqlOM.SqlExpression.Raw(string.Format("LAG({0}, {1}, {2}) OVER ({3} {4} )", exSql, offset, defaultSql, partitionSql, orderBySQL));
        }

        public static Reeb.SqlOM.SqlExpression DbDate(IpoAppContext appContext)
        {
            // MsSQL and Firebird share current_timestamp and Oracle uses sysdate; any other
            // database type falls out of the switch to NotSupportedException.
            switch (appContext.Db.DbType)
            {
                case poDbType.MsSQL:
                case poDbType.Firebird:
                    return Reeb.SqlOM.SqlExpression.Raw("current_timestamp");
                case poDbType.Oracle:
                    return Reeb.SqlOM.SqlExpression.Raw("sysdate");
            }
            throw new NotSupportedException("Database Date Function");
        }
    }
}
