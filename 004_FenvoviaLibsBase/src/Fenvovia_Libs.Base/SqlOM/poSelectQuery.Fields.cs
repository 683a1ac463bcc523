using Reeb.SqlOM;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.SqlOM
{
    public partial class poSelectQuery
    {
        public string RenderExpression(IpoAppContext appContext, SqlExpression expression)
        {
            return poSqlOMHelper.GetRenderedExpression(appContext, expression);
        }

        /// <summary>
        /// The table (FROM term of this query) that the column named <paramref name="fieldName"/> reads;
        /// for a computed column, the table it stands for. Null if there is none.
        /// </summary>
        public FromTerm GetFieldTable(string fieldName)
        {
            SelectColumn column = this.Columns.FindColumnByAlias(fieldName);
            if (column == null)
            {
                return null;
            }
            string tableAlias = column.GetTableAlias();
            if (string.IsNullOrEmpty(tableAlias))
            {
                return column.GetRealField() != null ? this.BaseTable : null;
            }
            return this.FromClause.GetFromTerm(tableAlias);
        }

        /// <summary>
        /// The database field that the column named <paramref name="fieldName"/> reads; for a computed column,
        /// the field it stands for. Null if there is none.
        /// </summary>
        public string GetFieldActualName(string fieldName)
        {
            SelectColumn column = this.Columns.FindColumnByAlias(fieldName);
            if (column == null)
            {
                return null;
            }
            return column.GetRealField() ?? column.Expression.SignFieldName;
        }

        public bool FieldIsFromBaseTable(string fieldName)
        {
            FromTerm table = GetFieldTable(fieldName);
            return table != null && table == this.BaseTable;
        }
    }
}
