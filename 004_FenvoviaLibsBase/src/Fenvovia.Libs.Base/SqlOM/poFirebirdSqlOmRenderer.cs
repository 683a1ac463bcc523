using System;
using System.Globalization;
using System.Text;
using Reeb.SqlOM;
using Reeb.SqlOM.Render;

namespace Fenvovia.Libs.Base.SqlOM
{
    /// <summary>
    /// Firebird: select first N [distinct], "NAME" identifiers in upper case, timestamp '...' dates,
    /// plain '...' texts, no table hints.
    /// </summary>
    public class poFirebirdSqlOmRenderer : SqlOmRenderer
    {
        public poFirebirdSqlOmRenderer()
        {
            this.DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        }

        protected override string TopRecordPrompt
        {
            get { return "first"; }
        }

        protected override string ReadUncommittedHint
        {
            get { return string.Empty; }
        }

        protected override void SelectHead(StringBuilder sql, SelectQuery query)
        {
            Select(sql, false);
            if (query.Top > -1)
            {
                sql.AppendFormat("{0} {1} ", TopRecordPrompt, query.Top);
            }
            if (query.Distinct)
            {
                sql.Append("distinct ");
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
            sql.Append('"').Append(name.ToUpperInvariant().Replace("\"", "\"\"")).Append('"');
        }
    }
}
