using System;
using System.Globalization;
using System.Text;
using Reeb.SqlOM;
using Reeb.SqlOM.Render;

namespace Fenvovia.Libs.Base.SqlOM
{
    /// <summary>
    /// Oracle: rows limited by rownum around the whole query, "NAME" identifiers in upper case,
    /// :name parameters, to_date(...) dates, no table hints.
    /// </summary>
    public class poOracleSqlOmRenderer : SqlOmRenderer
    {
        public poOracleSqlOmRenderer()
        {
            this.DateFormat = "yyyy-MM-dd HH:mm:ss";
        }

        protected override string ReadUncommittedHint
        {
            get { return string.Empty; }
        }

        public override string RenderSelect(SelectQuery query)
        {
            string sql = base.RenderSelect(query);
            if (query.Top > -1)
            {
                sql = string.Format("select * from ({0}) where rownum <= {1}", sql, query.Top);
            }
            return sql;
        }

        protected override void SelectHead(StringBuilder sql, SelectQuery query)
        {
            Select(sql, query.Distinct);
        }

        protected override void Expression(StringBuilder sql, SqlExpression expr)
        {
            if (expr.Type == SqlExpressionType.Parameter)
            {
                sql.Append(expr.Value.Replace('@', ':'));
                return;
            }
            base.Expression(sql, expr);
        }

        protected override void Constant(StringBuilder sql, SqlConstant constant)
        {
            if (constant.Value is DateTime)
            {
                sql.AppendFormat("to_date('{0}', 'yyyy-mm-dd hh24:mi:ss')", ((DateTime)constant.Value).ToString(this.DateFormat, CultureInfo.InvariantCulture));
            }
            else if (constant.IsRaw)
            {
                sql.Append(Convert.ToString(constant.Value).Replace('@', ':'));
            }
            else
            {
                base.Constant(sql, constant);
            }
        }

        protected override void Identifier(StringBuilder sql, string name)
        {
            sql.Append('"').Append(name.ToUpperInvariant().Replace("\"", "\"\"")).Append('"');
        }
    }
}
