using System;
using System.Text;
using Reeb.SqlOM;
using Reeb.SqlOM.Render;

namespace Fenvovia.Libs.Base.SqlOM
{
    /// <summary>
    /// MySQL: limit N after the query, `name` identifiers, 'yyyy-MM-dd HH:mm:ss.fff' dates,
    /// plain '...' texts with the backslash escaped, no table hints.
    /// </summary>
    public class poMySQLSqlOmRenderer : SqlOmRenderer
    {
        public poMySQLSqlOmRenderer()
        {
            this.DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        }

        protected override string ReadUncommittedHint
        {
            get { return string.Empty; }
        }

        protected override void SelectHead(StringBuilder sql, SelectQuery query)
        {
            Select(sql, query.Distinct);
        }

        protected override void SelectTail(StringBuilder sql, SelectQuery query)
        {
            if (query.Top > -1)
            {
                sql.Append(" limit ").Append(query.Top);
            }
        }

        protected override void Constant(StringBuilder sql, SqlConstant constant)
        {
            if ((constant.Value is string || constant.Type == SqlDataType.Text) && !constant.IsRaw && constant.Value != null)
            {
                base.Constant(sql, new SqlConstant(SqlDataType.String, Convert.ToString(constant.Value).Replace("\\", "\\\\")));
            }
            else
            {
                base.Constant(sql, constant);
            }
        }

        protected override void Identifier(StringBuilder sql, string name)
        {
            sql.Append('`').Append(name.Replace("`", "``")).Append('`');
        }
    }
}
