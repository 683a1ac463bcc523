using System;
using System.Globalization;
using System.Text;
using Reeb.SqlOM;
using Reeb.SqlOM.Render;

namespace Fenvovia.Libs.Base.SqlOM
{
    /// <summary>
    /// PostgreSQL: limit N after the query, "name" identifiers in lower case, timestamp '...' dates,
    /// plain '...' texts, no table hints.
    /// </summary>
    public class poPostgreSQLOmRenderer : SqlOmRenderer
    {
        public poPostgreSQLOmRenderer()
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
            if (constant.Value is DateTime)
            {
                sql.AppendFormat("timestamp '{0}'", ((DateTime)constant.Value).ToString(this.DateFormat, CultureInfo.InvariantCulture));
            }
            else if (constant.Type == SqlDataType.Text && !constant.IsRaw)
            {
                base.Constant(sql, new SqlConstant(SqlDataType.String, constant.Value));
            }
            else
            {
                base.Constant(sql, constant);
            }
        }

        protected override void Identifier(StringBuilder sql, string name)
        {
            sql.Append('"').Append(name.ToLowerInvariant().Replace("\"", "\"\"")).Append('"');
        }
    }
}
