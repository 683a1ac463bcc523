/*
 * Extends the SqlOM select query with helpers that append columns and filters: plain columns given
 * as "name" or "name;alias" strings, CASE columns that turn stored codes into text from lookup
 * rows or yes/no settings, and raw SQL fragments for concatenation, casts, COALESCE, length, date
 * parts and rounding. Most dialect-sensitive helpers pick their SQL by the DbType of the IpoDb
 * service (MsSQL, Firebird or Oracle) and throw NotSupportedException for any other type. Values
 * bound through ParameterValue are stored in Args, which travels with the query: Clone merges it
 * and RemoveUnusedParams prunes it against the rendered text. Static helpers build one-table
 * queries with equality filters and run them through appContext.Db.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Reeb.SqlOM;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.SqlOM
{
    public partial class poSelectQuery : SelectQuery
    {
        public poSelectQuery()
            : base()
        {
            // Every constructor creates its own Args, so ParameterValue and the static helpers can
            // add arguments without a null check.
            Args = new poDbCommandArgs();
        }

        public poSelectQuery(string tableName)
            : base(tableName)
        {
            Args = new poDbCommandArgs();

            TableName = tableName;
        }

        public poSelectQuery(string tableName, string alias)
            : base(tableName, alias)
        {
            Args = new poDbCommandArgs();

            // When an alias is given it replaces the table name, so TableName holds the name SQL
            // should use to refer to the table; for ("Orders", "o") it ends up as "o".
            TableName = tableName;
            if (!string.IsNullOrEmpty(alias))
            {
                TableName = alias;
            }
        }

        /// <summary>
        /// Backing field for TableName; it stays null after the parameterless constructor unless a
        /// caller or Clone sets it.
        /// </summary>
        private string _TableName = null;
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public void AddColumns(params string[] columnNames)
        {
            foreach (string icolName in columnNames)
            {
                // Each entry is "column" or "column;alias", and empty pieces are dropped:
                // "Price;UnitPrice" gives two parts, "Price;" gives one. Parts after the second
                // are ignored, and an entry that is empty or only semicolons leaves no parts, so
                // column[0] throws IndexOutOfRangeException.
                string[] column = icolName.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                if (column.Length == 1)
                {
                    // Columns without an explicit table are bound to the FROM clause's base table,
                    // which the table-name constructors set.
                    this.Columns.Add(new SelectColumn(column[0], this.FromClause.BaseTable));
                }
                else
                {
                    this.Columns.Add(new SelectColumn(column[0], this.FromClause.BaseTable, column[1]));
                }
            }
        }
        /// <summary>
        /// Same "column;alias" parsing as the overload above, but every column is bound to the
        /// given FROM term, for columns of joined tables.
        /// </summary>
        public void AddColumns(FromTerm table, params string[] columnNames)
        {
            foreach (string icolName in columnNames)
            {
                string[] column = icolName.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                if (column.Length == 1)
                {
                    this.Columns.Add(new SelectColumn(column[0], table));
                }
                else
                {
                    this.Columns.Add(new SelectColumn(column[0], table, column[1]));
                }
            }
        }
        public void AddColumn(string columnName, FromTerm table, string alias)
        {
            this.Columns.Add(new SelectColumn(columnName, table, alias));
        }
        public void AddColumn(string columnName, FromTerm table)
        {
            this.Columns.Add(new SelectColumn(columnName, table));
        }

        /// <summary>
        /// Arguments whose names ParameterValue places in the SQL; the executors in GetTable and
        /// Select receive them with the query.
        /// </summary>
        private poDbCommandArgs _Args = null;
        public poDbCommandArgs Args
        {
            get { return _Args; }
            set { _Args = value; }
        }

        /// <summary>
        /// Adds the value to Args and wraps the name AddValue returns as a parameter expression, so
        /// the expression is only usable together with this query's Args.
        /// </summary>
        public SqlExpression ParameterValue(object value)
        {
            return SqlExpression.Parameter(Args.AddValue(value));
        }

        #region AddEnumColumn
        public void AddEnumColumn(IpoAppContext appContext, FromTerm table, string enumTableFieldName)
        {
            this.AddEnumColumnInternal(appContext, table, enumTableFieldName, null);
        }
        public void AddEnumColumn(IpoAppContext appContext, FromTerm table, string enumTableFieldName, string alias)
        {
            AddEnumColumnInternal(appContext, table, enumTableFieldName, alias);
        }
        private void AddEnumColumnInternal(IpoAppContext appContext, FromTerm table, string enumTableFieldName, string alias)
        {
            // The text must be "database;table;field"; any other number of parts or any empty part
            // makes the method return without adding a column.
            List<string> details = enumTableFieldName.Split(';').ToList();
            if (details.Count != 3 || details.Find(p => string.IsNullOrEmpty(p)) != null)
            {
                return;
            }
            else
            {
                string dbName = details[0];
                string tableName = details[1];
                string fieldName = details[2];
                // The field's metadata comes from the schema factory's cache; a table or field not
                // found there also ends the method silently.
                poDbTableInfo tableInfo = appContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(dbName, tableName);
                if (tableInfo != null)
                {
                    poDbTableFieldInfo fieldInfo = tableInfo.GetField(fieldName);
                    if (fieldInfo != null)
                    {
                        // The field's ProviderName names the lookup source whose rows give the
                        // code-to-text pairs for the CASE column.
                        this.AddEnumColumn(appContext, table, fieldName, fieldInfo.ProviderName, alias);
                    }
                }
            }
        }

        public void AddEnumColumn(IpoAppContext appContext, FromTerm table, string fieldName, string providerName, string alias)
        {
            // The lookup rows must have "Value" and "Description" columns; each row becomes one
            // WHEN term, in row order.
            DataRowCollection dataRows = poDbTableLookUpArray.GetData(appContext, providerName).Rows;
            CaseClause caseClause = new CaseClause(DbType.String);
            // Codes with no matching lookup row render as NULL.
            caseClause.ElseValue = SqlExpression.Null();
            foreach (DataRow aRow in dataRows)
            {
                WhereClause whereClause = new WhereClause(WhereClauseRelationship.And);
                // Value is converted with Convert.ToInt16, so a value outside -32768..32767 throws
                // OverflowException and DBNull throws InvalidCastException. Example: a row Value
                // 2, Description "Closed" yields WHEN field = 2 THEN 'Closed'.
                whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName, table), SqlExpression.Number(Convert.ToInt16(aRow["Value"])), CompareOperator.Equal));

                caseClause.Terms.Add(new CaseTerm(whereClause, SqlExpression.Constant(SqlDataType.Text, aRow["Description"].ToString())));
            }

            // Marks the CASE expression with the table and field it was derived from through
            // SignTable and SignFieldName.
            Action<SqlExpression> fieldnameNavOp = a =>
            {
                a.SignTable = table;
                a.SignFieldName = fieldName;
            };

            if (string.IsNullOrEmpty(alias))
            {
                // Without an alias the column name is derived from the field name by
                // poSys.SqlCaseColumnName.
                this.Columns.Add(new SelectColumn(SqlExpression.Case(caseClause, fieldnameNavOp), poSys.SqlCaseColumnName(fieldName)));
            }
            else
            {
                this.Columns.Add(new SelectColumn(SqlExpression.Case(caseClause, fieldnameNavOp), alias));
            }
        }

        /// <summary>
        /// Builds the same code-to-description CASE as AddEnumColumn but returns it instead of
        /// adding a column, so callers can use it in other clauses; an elseValue that poSys.IsNull
        /// treats as null becomes SQL NULL.
        /// </summary>
        public CaseClause GetEnumCaseClause(IpoAppContext appContext, FromTerm table, string fieldName, string providerName, SqlExpression elseValue)
        {
            CaseClause caseClause = new CaseClause(DbType.String);
            if (poSys.IsNull(elseValue))
            {
                caseClause.ElseValue = SqlExpression.Null();
            }
            else
            {
                caseClause.ElseValue = elseValue;
            }
            DataRowCollection dataRows = poDbTableLookUpArray.GetData(appContext, providerName).Rows;
            foreach (DataRow aRow in dataRows)
            {
                WhereClause whereClause = new WhereClause(WhereClauseRelationship.And);
                whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName, table), SqlExpression.Number(Convert.ToInt16(aRow["Value"])), CompareOperator.Equal));

                caseClause.Terms.Add(new CaseTerm(whereClause, SqlExpression.Constant(SqlDataType.Text, aRow["Description"].ToString())));
            }
            return caseClause;
        }
        #endregion

        #region Add YesNo Column
        public void AddYesNoColumn(IpoAppContext appContext, FromTerm table, string yesnoTableFieldName)
        {
            AddYesNoColumnInternal(appContext, table, yesnoTableFieldName, null);
        }
        public void AddYesNoColumn(IpoAppContext appContext, FromTerm table, string yesnoTableFieldName, string alias)
        {
            AddYesNoColumnInternal(appContext, table, yesnoTableFieldName, alias);
        }
        private void AddYesNoColumnInternal(IpoAppContext appContext, FromTerm table, string yesnoTableFieldName, string alias)
        {
            // Same "database;table;field" format and silent exits as the enum variant above.
            List<string> details = yesnoTableFieldName.Split(';').ToList();
            if (details.Count != 3 || details.Find(p => string.IsNullOrEmpty(p)) != null)
            {
                return;
            }
            else
            {
                string dbName = details[0];
                string tableName = details[1];
                string fieldName = details[2];
                poDbTableInfo tableInfo = appContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(dbName, tableName);
                if (tableInfo != null)
                {
                    poDbTableFieldInfo fieldInfo = tableInfo.GetField(fieldName);
                    if (fieldInfo != null)
                    {
                        // Only fields whose control type is CheckBox, DefaultYesNo or UnknownYesNo
                        // get a column; other control types add nothing.
                        if (fieldInfo.ControlType == poDbTableInfoControlType.CheckBox
                            || fieldInfo.ControlType == poDbTableInfoControlType.DefaultYesNo
                            || fieldInfo.ControlType == poDbTableInfoControlType.UnknownYesNo)
                        {
                            CaseClause caseClause = new CaseClause(DbType.String);
                            caseClause.ElseValue = SqlExpression.Null();
                            WhereClause whereClause = null;
                            // A CheckBox field has only the codes 0 and 1, while the other two
                            // types also map -1, to the default text or the unknown text.
                            if (fieldInfo.ControlType != poDbTableInfoControlType.CheckBox)
                            {
                                whereClause = new WhereClause(WhereClauseRelationship.And);
                                whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName, table), SqlExpression.Number(Convert.ToInt16(-1)), CompareOperator.Equal));
                                if (fieldInfo.ControlType == poDbTableInfoControlType.DefaultYesNo)
                                {
                                    caseClause.Terms.Add(new CaseTerm(whereClause, SqlExpression.Constant(SqlDataType.Text, poSys.GetDefaultYesNoStr())));
                                }
                                else if (fieldInfo.ControlType == poDbTableInfoControlType.UnknownYesNo)
                                {
                                    caseClause.Terms.Add(new CaseTerm(whereClause, SqlExpression.Constant(SqlDataType.Text, poSys.GetUnknownYesNoStr())));
                                }
                            }
                            // The whereClause variable is reused; each term gets a new clause.
                            // Example for DefaultYesNo: CASE WHEN f = -1 THEN default WHEN f = 0
                            // THEN no WHEN f = 1 THEN yes ELSE NULL, with texts from poSys.
                            whereClause = new WhereClause(WhereClauseRelationship.And);
                            whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName, table), SqlExpression.Number(Convert.ToInt16(0)), CompareOperator.Equal));
                            caseClause.Terms.Add(new CaseTerm(whereClause, SqlExpression.Constant(SqlDataType.Text, poSys.GetNoStr())));

                            whereClause = new WhereClause(WhereClauseRelationship.And);
                            whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName, table), SqlExpression.Number(Convert.ToInt16(1)), CompareOperator.Equal));
                            caseClause.Terms.Add(new CaseTerm(whereClause, SqlExpression.Constant(SqlDataType.Text, poSys.GetYesStr())));

                            Action<SqlExpression> fieldnameNavOp = a =>
                            {
                                a.SignTable = table;
                                a.SignFieldName = fieldName;
                            };

                            // Same naming rule as the enum column: alias if given, otherwise
                            // poSys.SqlCaseColumnName(fieldName).
                            if (string.IsNullOrEmpty(alias))
                            {
                                this.Columns.Add(new SelectColumn(SqlExpression.Case(caseClause, fieldnameNavOp), poSys.SqlCaseColumnName(fieldName)));
                            }
                            else
                            {
                                this.Columns.Add(new SelectColumn(SqlExpression.Case(caseClause, fieldnameNavOp), alias));
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Add Case Column
        /// <summary>
        /// Translates an arbitrary expression (not just a field) through a lookup whose definition
        /// is given as three ';'-separated parts; the CASE column is named fieldName.
        /// </summary>
        public void AddCaseColumn(IpoAppContext appContext, SqlExpression field, string defName, string fieldName)
        {
            CaseClause caseClause = new CaseClause(DbType.String);
            caseClause.ElseValue = SqlExpression.Null();
            // defName must contain at least three ';'-separated parts, otherwise indexing the
            // split throws IndexOutOfRangeException; parts beyond the third are ignored.
            DataRowCollection dataRows = poDbTableLookUpArray.GetData(appContext, defName.Split(';')[0], defName.Split(';')[1], defName.Split(';')[2]).Rows;
            foreach (DataRow aRow in dataRows)
            {
                WhereClause whereClause = new WhereClause(WhereClauseRelationship.And);
                // Same Int16 conversion as the enum columns, so the same overflow and DBNull rules
                // apply.
                whereClause.Terms.Add(WhereTerm.CreateCompare(field, SqlExpression.Number(Convert.ToInt16(aRow["Value"])), CompareOperator.Equal));

                caseClause.Terms.Add(new CaseTerm(whereClause, SqlExpression.Constant(SqlDataType.Text, aRow["Description"].ToString())));
            }

            // Unlike the enum and yes/no columns, no source table or field is recorded on this
            // CASE expression.
            this.Columns.Add(new SelectColumn(SqlExpression.Case(caseClause), fieldName));
        }
        #endregion

        #region Concatenation
        /// <summary>
        /// Gets the Concatenation column
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="parts">List fo fields/varibles to be concatenated</param>
        /// <param name="colAlias">Return column alias</param>
        public void AddConcatenationColumn(IpoAppContext appContext, List<string> parts, string colAlias)
        {
            // A null or empty part list yields null here, and then no column is added.
            string concatenationStr = GetConcatenationValue(appContext, parts);
            if (string.IsNullOrEmpty(concatenationStr))
            {
                return;
            }
            this.Columns.Add(new SelectColumn(SqlExpression.Raw(concatenationStr), colAlias));
        }

        /// <summary>
        /// Gets the concatenation value
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="parts">List fo fields/varibles to be concatenated</param>
        /// <returns></returns>
        public string GetConcatenationValue(IpoAppContext appContext, List<string> parts)
        {
            // Parts are SQL fragments (columns, literals, parameters) and are joined unchanged, so
            // quoting literals is up to the caller.
            if (parts == null || parts.Count == 0)
            {
                return null;
            }
            string concatenationStr = string.Empty;
            switch (appContext.GetService<IpoDb>().DbType)
            {
                case poDbType.MsSQL:
                    // SQL Server concatenates with "+", e.g. ["a.First", "' '", "a.Last"] becomes
                    // "a.First+' '+a.Last"; Firebird and Oracle use "||" for the same list.
                    concatenationStr = string.Join("+", parts);
                    break;
                case poDbType.Firebird:
                case poDbType.Oracle:
                    concatenationStr = string.Join("||", parts);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return concatenationStr;
        }
        #endregion

        #region Decimal Column
        /// <summary>
        /// Gets the multiplication column
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="parts">List fo fields/operators of the expression</param>
        /// <param name="colAlias">Return column alias</param>
        public void AddDecimalOperationColumn(IpoAppContext appContext, List<string> parts, string colAlias)
        {
            // The expression is inserted as raw SQL, so it is not parameterised or checked by the
            // query model.
            string decimalOperationStr = GetDecimalMultiplicationColumn(appContext, parts);
            if (string.IsNullOrEmpty(decimalOperationStr))
            {
                return;
            }
            this.Columns.Add(new SelectColumn(SqlExpression.Raw(decimalOperationStr), colAlias));
        }

        /// <summary>
        /// Gets the sum multiplication column
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="parts">List fo fields/operators of the expression</param>
        /// <param name="colAlias">Return column alias</param>
        public void AddDecimalOperationSumColumn(IpoAppContext appContext, List<string> parts, string colAlias)
        {
            string decimalOperationStr = GetDecimalMultiplicationColumn(appContext, parts);
            if (string.IsNullOrEmpty(decimalOperationStr))
            {
                return;
            }
            // Same expression as AddDecimalOperationColumn, wrapped in the SUM aggregate, so the
            // query normally needs matching GROUP BY terms for its other columns.
            this.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Sum, SqlExpression.Raw(decimalOperationStr)), colAlias));
        }

        /// <summary>
        /// Gets the Multiplication sql column
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="parts">List fo fields/operators of the expression</param>
        /// <returns></returns>
        public string GetDecimalMultiplicationColumn(IpoAppContext appContext, List<string> parts)
        {
            // Each part is an operand or an operator. Operands are cast to double precision; parts
            // starting with one "@" are operators or other text emitted without casting; "@@name"
            // is an operand whose first "@" is dropped, leaving a parameter name such as "@name".
            // Empty parts are skipped.
            if (parts == null || parts.Count == 0)
            {
                return null;
            }
            string decimalOperationStr = string.Empty;
            foreach (string part in parts)
            {
                if (part != string.Empty)
                {
                    if (!part.StartsWith("@") || part.StartsWith("@@"))
                    {
                        if (part.StartsWith("@@"))
                        {
                            // Example: "@@rate" becomes "cast(@rate as double precision)".
                            decimalOperationStr = decimalOperationStr + "cast(" + part.Substring(1) + " as double precision)";
                        }
                        else
                        {
                            decimalOperationStr = decimalOperationStr + "cast(" + part + " as double precision)";
                        }
                    }
                    else
                    {
                        // Operator parts get a leading space. Example: ["qty", "@*", "price"]
                        // builds "cast(qty as double precision) *cast(price as double precision)".
                        decimalOperationStr = decimalOperationStr + " " + part.Substring(1);
                    }
                }
            }
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                case poDbType.MsSQL:
                case poDbType.Oracle:
                    // The double-precision result is cast back to a fixed scale of 7 decimals; on
                    // SQL Server the example becomes "cast(cast(qty ...) *cast(price ...) as
                    // decimal(19,7))".
                    decimalOperationStr = "cast(" + decimalOperationStr + " as decimal(19,7))";
                    break;
                case poDbType.Firebird:
                    // Firebird's NUMERIC allows at most 18 digits of precision, hence 18 here
                    // against 19 for the other two dialects.
                    decimalOperationStr = "cast(" + decimalOperationStr + " as numeric(18,7))";
                    break;
                default:
                    throw new NotSupportedException();
            }
            return decimalOperationStr;
        }

        /// <summary>
        /// Gets the DoublePrecision str
        /// </summary>
        /// <param name="expr">The expression</param>
        /// <returns>Double Precision str</returns>
        public string GetDoublePrecisionStr(string expr)
        {
            // The same text is produced for every database type, so no app context is needed.
            return string.Format("cast({0} as double precision)", expr);
        }

        /// <summary>
        /// Gets the DoublePrecision expression
        /// </summary>
        /// <param name="expr">The expression</param>
        /// <returns>Double Precision expression</returns>
        public SqlExpression GetDoublePrecisionExpression(string expr)
        {
            return SqlExpression.Raw(GetDoublePrecisionStr(expr));
        }

        /// <summary>
        /// Gets the decimal cast str
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="expr">The expression</param>
        /// <returns>decimal cast str</returns>
        public string GetDecimalCastStr(IpoAppContext appContext, string expr)
        {
            // Uses the same dialect choice and scale of 7 as the final cast in
            // GetDecimalMultiplicationColumn, so the two stay consistent.
            IpoDb db = appContext.GetService<IpoDb>();
            string castStr = string.Empty;
            switch (db.DbType)
            {
                case poDbType.MsSQL:
                case poDbType.Oracle:
                    castStr = string.Format("cast({0} as decimal(19,7))", expr);
                    break;
                case poDbType.Firebird:
                    castStr = string.Format("cast({0} as numeric(18,7))", expr);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return castStr;
        }

        /// <summary>
        /// Gets the decimal cast str
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="expr">The expression</param>
        /// <returns>decimal cast expression</returns>
        public SqlExpression GetDecimalCastExpression(IpoAppContext appContext, string expr)
        {
            return SqlExpression.Raw(GetDecimalCastStr(appContext, expr));
        }

        #endregion

        #region Coalesce
        /// <summary>
        /// Gets the COALESCE column
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="expression">Expression to be checked</param>
        /// <param name="defaultValue">Value used when the expression is null</param>
        /// <param name="colAlias">Return column alias</param>
        public void AddCoalesceColumn(IpoAppContext appContext, string expression, string defaultValue, string colAlias)
        {
            // An empty expression or alias adds no column; defaultValue is inserted as given, so a
            // text default must already carry its quotes.
            if (string.IsNullOrEmpty(expression) || string.IsNullOrEmpty(colAlias))
            {
                return;
            }
            string coalesceExpression = "COALESCE({0}, {1})";
            coalesceExpression = string.Format(coalesceExpression, expression, defaultValue);
            this.Columns.Add(new SelectColumn(SqlExpression.Raw(coalesceExpression), colAlias));
        }

        /// <summary>
        /// Overloaded function for Adding COALESCE column
        /// </summary>
        public void AddCoalesceColumn(IpoAppContext appContext, SqlExpression expression, SqlExpression defaultValue, string colAlias)
        {
            // Both expressions are rendered to SQL text first and then go through the string
            // overload, with its empty checks.
            this.AddCoalesceColumn(
                appContext,
                RenderExpression(appContext, expression),
                RenderExpression(appContext, defaultValue),
                colAlias);
        }

        /// <summary>
        /// Gets the COALESCE expression
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="expression">Expression to be checked</param>
        /// <param name="defaultValue">Value used when the expression is null</param>
        public string GetCoalesceExpression(IpoAppContext appContext, SqlExpression expression, SqlExpression defaultValue)
        {
            string expr = string.Empty;
            string mExpr = RenderExpression(appContext, expression);
            string mDefaultValue = RenderExpression(appContext, defaultValue);
            // Unlike the Add variant, this also returns an empty string when the default renders
            // empty.
            if (string.IsNullOrEmpty(mExpr) || string.IsNullOrEmpty(mDefaultValue))
            {
                return expr;
            }
            string coalesceExpression = "COALESCE({0}, {1})";
            expr = string.Format(coalesceExpression, mExpr, mDefaultValue);
            return expr;
        }

        /// <summary>
        /// Static pass-through to poSqlOMHelper.EqualityClause so callers working with this query
        /// can build the clause from here.
        /// </summary>
        public static WhereClause GetEqualityClause(SqlExpression expression1, SqlExpression expression2)
        {
            return poSqlOMHelper.EqualityClause(expression1, expression2);
        }
        #endregion

        #region Sum Coalesce
        /// <summary>
        /// Gets the SUM of column with COALESCE
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="expression">Expression to be summed</param>
        /// <param name="defaultValue">Value used when the sum is null</param>
        /// <param name="colAlias">Return column alias</param>
        public void AddCoalesceSumColumn(IpoAppContext appContext, string expression, string defaultValue, string colAlias)
        {
            if (string.IsNullOrEmpty(expression) || string.IsNullOrEmpty(colAlias))
            {
                return;
            }
            // SUM is inside COALESCE, so the default replaces a NULL sum (no rows, or only NULL
            // values), not individual NULL values.
            string coalesceSumExpression = "COALESCE(SUM({0}), {1})";
            coalesceSumExpression = string.Format(coalesceSumExpression, expression, defaultValue);
            this.Columns.Add(new SelectColumn(SqlExpression.Raw(coalesceSumExpression), colAlias));
        }

        /// <summary>
        /// Overloaded function for Adding COALESCE SUM column
        /// </summary>
        public void AddCoalesceSumColumn(IpoAppContext appContext, SqlExpression expression, SqlExpression defaultValue, string colAlias)
        {
            // Renders both expressions to SQL text and reuses the string overload's checks and
            // format.
            AddCoalesceSumColumn(
                appContext,
                RenderExpression(appContext, expression),
                RenderExpression(appContext, defaultValue),
                colAlias);
        }

        /// <summary>
        /// Returns the COALESCE SUM expression
        /// </summary>
        public string GetCoalesceSumExpression(IpoAppContext appContext, SqlExpression expression, SqlExpression defaultValue)
        {
            string expr = string.Empty;
            string mExpr = RenderExpression(appContext, expression);
            string mDefaultValue = RenderExpression(appContext, defaultValue);
            // Returns an empty string when either rendered part is empty, so callers can test for
            // that before using the fragment.
            if (string.IsNullOrEmpty(mExpr) || string.IsNullOrEmpty(mDefaultValue))
            {
                return expr;
            }
            string coalesceSumExpression = "COALESCE(SUM({0}), {1})";
            expr = string.Format(coalesceSumExpression, mExpr, mDefaultValue);
            return expr;
        }

        #endregion

        #region Other common functions
        /// <summary>
        /// Gets the length of field
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="expression">string expression</param>
        /// <param name="colAlias">Column alias</param>
        public void AddLengthColumn(IpoAppContext appContext, string expression, string colAlias)
        {
            // Empty expression or alias adds no column, before the database type is inspected.
            if (string.IsNullOrEmpty(expression) || string.IsNullOrEmpty(colAlias))
            {
                return;
            }
            string lengthExpression = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                // Character-count function per dialect: CHAR_LENGTH on Firebird, LEN on SQL
                // Server, LENGTH on Oracle.
                case poDbType.Firebird:
                    lengthExpression = "CHAR_LENGTH({0})";
                    break;
                case poDbType.MsSQL:
                    lengthExpression = "LEN({0})";
                    break;
                case poDbType.Oracle:
                    lengthExpression = "LENGTH({0})";
                    break;
                default:
                    throw new NotSupportedException();
            }
            if (!string.IsNullOrEmpty(lengthExpression))
            {
                lengthExpression = string.Format(lengthExpression, expression);
                this.Columns.Add(new SelectColumn(SqlExpression.Raw(lengthExpression), colAlias));
            }
        }

        /// <summary>
        /// To find the DateDiff column name - in Raw format
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="dateCol1">date column1</param>
        /// <param name="dateCol2">date column2</param>
        public string GetDateDiffRaw(IpoAppContext appContext, string dateCol1, string dateCol2)
        {
            string strDateDiffFn = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                case poDbType.Firebird:
                    // Firebird's DATEDIFF needs date-typed operands, so operands containing a
                    // quote (a literal) or "@" (a parameter) are wrapped in a cast to date; plain
                    // column names are left as they are.
                    if (dateCol1.Contains("'") || dateCol1.Contains("@"))
                    {
                        dateCol1 = " cast(" + dateCol1 + " as date) ";
                    }
                    if (dateCol2.Contains("'") || dateCol2.Contains("@"))
                    {
                        dateCol2 = " cast(" + dateCol2 + " as date) ";
                    }
                    strDateDiffFn = string.Format(" DATEDIFF( DAY, {0}, {1} ) ", dateCol1, dateCol2);
                    break;
                case poDbType.MsSQL:
                    // DATEDIFF(DAY, first, second) counts days from dateCol1 to dateCol2, positive
                    // when dateCol2 is later; the Firebird branch has the same order.
                    strDateDiffFn = string.Format(" DATEDIFF( DAY, {0}, {1} ) ", dateCol1, dateCol2);
                    break;
                case poDbType.Oracle:
                    if (dateCol1.Contains("@"))
                    {
                        // Oracle marks bind parameters with ":", so every "@" in the operand is
                        // replaced.
                        dateCol1 = dateCol1.Replace("@", ":");
                    }
                    if (dateCol2.Contains("@"))
                    {
                        dateCol2 = dateCol2.Replace("@", ":");
                    }
                    // Oracle subtracts truncated dates to get whole days, with the second argument
                    // first to keep the sign of the DATEDIFF branches. Example: dateCol1 "@from",
                    // dateCol2 "t.EndDate" gives " TRUNC(t.EndDate) - TRUNC(:from)  ".
                    strDateDiffFn = string.Format(" TRUNC({1}) - TRUNC({0})  ", dateCol1, dateCol2);
                    break;
                default:
                    throw new NotSupportedException();
            }
            return strDateDiffFn;
        }

        /// <summary>
        /// Gets the MONTH string - in raw type
        /// </summary>
        public string GetMonthRaw(IpoAppContext appContext, string dateCol)
        {
            // The returned fragment keeps the spaces around it so it can be pasted directly
            // between other SQL text.
            string dateFun = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                case poDbType.Firebird:
                    dateFun = " EXTRACT(MONTH FROM {0}) ";
                    break;
                case poDbType.MsSQL:
                    dateFun = " MONTH({0}) ";
                    break;
                case poDbType.Oracle:
                    dateFun = " EXTRACT(MONTH FROM {0}) ";
                    break;
                default:
                    throw new NotSupportedException();
            }
            return string.Format(dateFun, dateCol);
        }

        /// <summary>
        /// Gets the YEAR string - in raw type
        /// </summary>
        public string GetYearRaw(IpoAppContext appContext, string dateCol)
        {
            // Firebird and Oracle share the standard EXTRACT form; SQL Server has its own YEAR
            // function.
            string dateFun = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                case poDbType.Firebird:
                    dateFun = "EXTRACT (YEAR FROM {0}) ";
                    break;
                case poDbType.MsSQL:
                    dateFun = "YEAR({0}) ";
                    break;
                case poDbType.Oracle:
                    dateFun = "EXTRACT (YEAR FROM {0}) ";
                    break;
                default:
                    throw new NotSupportedException();
            }
            return string.Format(dateFun, dateCol);
        }

        /// <summary>
        /// To find the DateDiff and add to Select columns
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="dateCol1">date column1</param>
        /// <param name="dateCol2">date column2</param>
        /// <param name="colAlias">alias</param>
        public void AddDateDiffColumn(IpoAppContext appContext, string dateCol1, string dateCol2, string colAlias)
        {
            // Any empty argument adds no column; the fragment comes from GetDateDiffRaw, so the
            // Firebird casts and Oracle parameter renaming apply here too.
            if (string.IsNullOrEmpty(dateCol1) || string.IsNullOrEmpty(dateCol2) || string.IsNullOrEmpty(colAlias))
            {
                return;
            }
            string strDateDiffFn = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            strDateDiffFn = this.GetDateDiffRaw(appContext, dateCol1, dateCol2);
            if (!string.IsNullOrEmpty(strDateDiffFn))
            {
                strDateDiffFn = string.Format(strDateDiffFn, dateCol1, dateCol2);
                this.Columns.Add(new SelectColumn(SqlExpression.Raw(strDateDiffFn), colAlias));
            }
        }

        /// <summary>
        /// To find the MONTH of a date and add to Select columns
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="fldName">date column to be checked for month</param>
        /// <param name="colAlias">alias</param>
        public void AddMonthColumn(IpoAppContext appContext, string fldName, string colAlias)
        {
            // Empty field or alias adds no column; the same month extraction as GetMonthRaw,
            // without the padding spaces.
            if (string.IsNullOrEmpty(fldName) || string.IsNullOrEmpty(colAlias))
            {
                return;
            }
            string dateFun = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                case poDbType.Firebird:
                    dateFun = "EXTRACT (MONTH FROM {0})";
                    break;
                case poDbType.MsSQL:
                    dateFun = "MONTH({0})";
                    break;
                case poDbType.Oracle:
                    dateFun = "EXTRACT (MONTH FROM {0})";
                    break;
                default:
                    throw new NotSupportedException();
            }
            if (!string.IsNullOrEmpty(dateFun))
            {
                dateFun = string.Format(dateFun, fldName);
                this.Columns.Add(new SelectColumn(SqlExpression.Raw(dateFun), colAlias));
            }
        }

        /// <summary>
        /// To find the YEAR of a date and add to Select columns
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="fldName">date column to be checked for year</param>
        /// <param name="colAlias">alias</param>
        public void AddYearColumn(IpoAppContext appContext, string fldName, string colAlias)
        {
            // Empty field or alias adds no column; the same year extraction as GetYearRaw.
            if (string.IsNullOrEmpty(fldName) || string.IsNullOrEmpty(colAlias))
            {
                return;
            }
            string dateFun = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                case poDbType.Firebird:
                    dateFun = "EXTRACT (YEAR FROM {0}) ";
                    break;
                case poDbType.MsSQL:
                    dateFun = "YEAR({0} )";
                    break;
                case poDbType.Oracle:
                    dateFun = "EXTRACT (YEAR FROM {0}) ";
                    break;
                default:
                    throw new NotSupportedException();
            }
            if (!string.IsNullOrEmpty(dateFun))
            {
                dateFun = string.Format(dateFun, fldName);
                this.Columns.Add(new SelectColumn(SqlExpression.Raw(dateFun), colAlias));
            }
        }

        /// <summary>
        /// To find the EndofMonth
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="dateCol">date column to be checked</param>
        public string GetEndOfMonthRaw(IpoAppContext appContext, string dateCol)
        {
            string endOfMnthFn = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                case poDbType.Oracle:
                    endOfMnthFn = "LAST_DAY({0})";
                    break;
                case poDbType.Firebird:
                    // Firebird builds the text "year-month-01", casts it to the first day of that
                    // month, adds one month and subtracts one day. Example: a value in month 2
                    // gives year-2-01, plus one month is the first of month 3, minus one day is
                    // the last day of month 2.
                    endOfMnthFn = "DATEADD(-1 DAY TO DATEADD (1 MONTH TO CAST(EXTRACT(YEAR FROM {0})||'-'||EXTRACT(MONTH FROM {0})||'-01' AS DATE)))";
                    break;
                case poDbType.MsSQL:
                    endOfMnthFn = "EOMONTH({0})";
                    break;
                default:
                    throw new NotSupportedException();
            }
            return string.Format(endOfMnthFn, dateCol);
        }

        /// <summary>
        /// To find the EndofQuarter
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="dateCol">date column to be checked</param>
        public string GetEndOfQuarterRaw(IpoAppContext appContext, string dateCol)
        {
            string endOfQuarterFn = string.Empty;
            IpoDb db = appContext.GetService<IpoDb>();
            switch (db.DbType)
            {
                case poDbType.Oracle:
                    // TRUNC(d, 'Q') is the first day of d's quarter; adding three months and
                    // subtracting one day gives the quarter's last day.
                    endOfQuarterFn = "ADD_MONTHS(TRUNC({0},'Q'), 3) - 1";
                    break;
                case poDbType.Firebird:
                    // ((month - 1) / 3 + 1) * 3 uses integer division to get the quarter's last
                    // month: month 5 gives (4 / 3 = 1) + 1 = 2, times 3 = 6. The first of that
                    // month plus one month minus one day is the end of the quarter.
                    endOfQuarterFn = "DATEADD(-1 DAY TO DATEADD(1 MONTH TO CAST(EXTRACT(YEAR FROM {0})||'-'||((((EXTRACT(MONTH FROM {0}) - 1) / 3) + 1) * 3)||'-01' AS DATE)))";
                    break;
                case poDbType.MsSQL:
                    // DATEDIFF(qq, 0, d) counts whole quarters from day 0; day -1 is the last day
                    // of the quarter before day 0, so adding that count plus one quarter to it
                    // lands on the last day of d's quarter.
                    endOfQuarterFn = "DATEADD(qq, DATEDIFF(qq, 0, {0}) + 1, -1)";
                    break;
                default:
                    throw new NotSupportedException();
            }
            return string.Format(endOfQuarterFn, dateCol);
        }

        /// <summary>
        /// To find the EndofMonth and Add to Select Column
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="dateCol">date column to be checked</param>
        /// <param name="alias">alias</param>
        public void AddEndOfMonthColumn(IpoAppContext appContext, string dateCol, string alias)
        {
            // Only an empty date column is rejected; a null or empty alias is passed on to the
            // SelectColumn.
            if (string.IsNullOrEmpty(dateCol))
            {
                return;
            }
            string endOfMnthFn = this.GetEndOfMonthRaw(appContext, dateCol);
            if (!string.IsNullOrEmpty(endOfMnthFn))
            {
                this.Columns.Add(new SelectColumn(SqlExpression.Raw(endOfMnthFn), alias));
            }
        }

        /// <summary>
        /// To find the EndofQuarter and Add ot Columns
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="dateCol">date column to be checked</param>
        /// <param name="alias">alias</param>
        public void AddEndOfQuarterColumn(IpoAppContext appContext, string dateCol, string alias)
        {
            if (string.IsNullOrEmpty(dateCol))
            {
                return;
            }
            // Same rules as AddEndOfMonthColumn, using the quarter-end fragment.
            string endOfQuarterFn = this.GetEndOfQuarterRaw(appContext, dateCol);
            if (!string.IsNullOrEmpty(endOfQuarterFn))
            {
                this.Columns.Add(new SelectColumn(SqlExpression.Raw(endOfQuarterFn), alias));
            }
        }

        /// <summary>
        /// ROUND has the same form in all three dialects, so no database type is checked; an empty
        /// expression returns an empty string.
        /// </summary>
        public string GetRoundExpression(IpoAppContext appContext, string expression, short decimals)
        {
            if (string.IsNullOrEmpty(expression))
            {
                return String.Empty;
            }
            return string.Format("ROUND({0}, {1})", expression, decimals);
        }

        /// <summary>
        /// Add Column with Round function
        /// </summary>
        /// <param name="appContext">IpoAppContext</param>
        /// <param name="expression">Expression to be rounded</param>
        /// <param name="decimals">Round upto this many number</param>
        public void AddRoundColumn(IpoAppContext appContext, string expression, short decimals, string colAlias)
        {
            // Empty expression or alias adds no column.
            if (string.IsNullOrEmpty(expression) || string.IsNullOrEmpty(colAlias))
            {
                return;
            }
            string roundExpression = GetRoundExpression(appContext, expression, decimals);
            this.Columns.Add(new SelectColumn(SqlExpression.Raw(roundExpression), colAlias));
        }
        #endregion

        /// <summary>
        /// Builds SELECT fields FROM tableName WHERE whereFieldName = parameter and returns the
        /// first DataTable of the result set; field entries may use the "column;alias" form of
        /// AddColumns.
        /// </summary>
        public static DataTable GetTable(IpoAppContext appContext, string tableName, string[] fieldNames, string whereFieldName, object whereValue)
        {
            poSelectQuery selectQuery = new poSelectQuery(tableName);
            foreach (string fieldName in fieldNames)
            {
                selectQuery.AddColumns(fieldName);
            }
            selectQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(whereFieldName), selectQuery.ParameterValue(whereValue), CompareOperator.Equal));
            // The table name is also stored on Args for the executor.
            selectQuery.Args.TableName = tableName;

            return appContext.Db.SqlOmExecuteResultSet(selectQuery).Tables[0];
        }

        public static DataTable GetTable(IpoAppContext appContext, string tableName, string[] fieldNames, string[] whereFieldNames, object[] whereValues)
        {
            poSelectQuery selectQuery = new poSelectQuery(tableName);
            foreach (string fieldName in fieldNames)
            {
                selectQuery.AddColumns(fieldName);
            }
            // Where fields and values are paired by index, all combined with the WHERE phrase's
            // relationship; whereValues shorter than whereFieldNames throws
            // IndexOutOfRangeException, and an empty whereFieldNames list adds no filter.
            for (int i = 0; i < whereFieldNames.Length; i++)
            {
                selectQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(whereFieldNames[i]), selectQuery.ParameterValue(whereValues[i]), CompareOperator.Equal));
            }
            selectQuery.Args.TableName = tableName;

            return appContext.Db.SqlOmExecuteResultSet(selectQuery).Tables[0];
        }
        public static T Select<T> (IpoAppContext appContext, string tableName, string fieldName, string whereFieldName, object whereValue)
        {
            object result = Select(appContext, tableName, fieldName, whereFieldName, whereValue);

            // Only Int16 and string targets are converted; any other T needs the scalar to already
            // be that boxed type, otherwise the cast throws InvalidCastException.
            if (typeof(T) == typeof(Int16))
                result = Convert.ToInt16(result);
            if (typeof(T) == typeof(string))
                result = Convert.ToString(result);

            return (T)result;
        }

        /// <summary>
        /// Returns whatever the scalar execution returns for the single column and equality filter.
        /// </summary>
        public static object Select(IpoAppContext appContext, string tableName, string fieldName, string whereFieldName, object whereValue)
        {
            poSelectQuery selectQuery = new poSelectQuery(tableName);
            selectQuery.AddColumns(fieldName);
            selectQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(whereFieldName), selectQuery.ParameterValue(whereValue), CompareOperator.Equal));

            return appContext.Db.SqlOmExecuteScalar(selectQuery);
        }
        public static object[] Select(IpoAppContext appContext, string tableName, string[] fieldNames, string whereFieldName, object whereValue)
        {
            object[] values = new object[fieldNames.Length];

            poSelectQuery selectQuery = new poSelectQuery(tableName);
            foreach (string fieldName in fieldNames)
            {
                selectQuery.AddColumns(fieldName);
            }
            selectQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(whereFieldName), selectQuery.ParameterValue(whereValue), CompareOperator.Equal));

            DataTable result = appContext.Db.SqlOmExecuteResultSet(selectQuery).Tables[0];
            // Values come back only when exactly one row matches, in fieldNames order, each looked
            // up by the same string used to add the column; zero or several rows return null.
            if (result.Rows.Count == 1)
            {
                for (int i = 0; i < fieldNames.Length; i++)
                {
                    values[i] = result.Rows[0][fieldNames[i]];
                }
                return values;
            }
            else
            {
                return null;
            }
        }

        public string Render(IpoAppContext appContext)
        {
            // Rendering depends on the database's SqlOmRender, so the same query can give
            // different SQL per database type.
            return appContext.Db.SqlOmRender.RenderSelect(this);
        }

        public void AddWhereTermIn(IpoAppContext appContext, string fieldName, FromTerm table, IList inValues)
        {
            // A null or empty list adds no term, so the query is not restricted and no empty IN
            // list is produced.
            if (inValues != null)
            {
                if (inValues.Count > 0)
                {
                    // The values go into a constant collection, not through Args.
                    this.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Field(fieldName, table), SqlConstantCollection.FromList(inValues)));
                }
            }
        }

        public static string GetSysDate(IpoAppContext appContext)
        {
            // Returns SQL text for the current date-time, meant to be embedded in raw SQL;
            // Firebird and SQL Server share CURRENT_TIMESTAMP.
            switch (appContext.GetService<IpoDb>().DbType)
            {
                case poDbType.Firebird:
                    return "CURRENT_TIMESTAMP";
                case poDbType.MsSQL:
                    return "CURRENT_TIMESTAMP";
                case poDbType.Oracle:
                    return "SYSDATE";
                default: throw new NotSupportedException();
            }
        }

        public static string GetSysGuid(IpoAppContext appContext)
        {
            switch (appContext.GetService<IpoDb>().DbType)
            {
                case poDbType.Firebird:
                    return "UUID_TO_CHAR(GEN_UUID())";
                case poDbType.MsSQL:
                    return "NEWID()";
                case poDbType.Oracle:
                    // SYS_GUID returns 32 hex characters without separators; the regular
                    // expression splits them into groups of 8, 4, 4, 4 and 12 joined by hyphens,
                    // matching the hyphenated text form of the other two dialects.
                    return "REGEXP_REPLACE (SYS_GUID(), '(........)(....)(....)(....)(............)', '\\1-\\2-\\3-\\4-\\5')";
                default: throw new NotSupportedException();
            }
        }

        public poSelectQuery Clone()
        {
            // A fresh query with its own empty Args; TableName and arguments are copied at the
            // end.
            poSelectQuery query = new poSelectQuery();
            // The column, order-by and group-by lists are rebuilt from this query's entries, so
            // adding or removing entries on the clone does not change this query's lists.
            query.Columns.AddRange(new SelectColumnCollection(this.Columns));
            query.OrderByTerms.AddRange(new OrderByTermCollection(this.OrderByTerms));
            query.GroupByTerms.AddRange(new GroupByTermCollection(this.GroupByTerms));

            // The base query's non-public fields named "wherePhrase" and "fromClause" are written
            // directly so the clone gets clones of those clauses instead of sharing them; First
            // throws InvalidOperationException if a field of that name is not found.
            var fields = typeof(SelectQuery).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            // set WherePhrase by reflection
            fields.First(f => f.Name == "wherePhrase").SetValue(query, this.WherePhrase.Clone());

            // set fromClause by reflection
            fields.First(f => f.Name == "fromClause").SetValue(query, this.FromClause.Clone());

            query.Top = this.Top;
            query.GroupByWithRollup = this.GroupByWithRollup;
            query.GroupByWithCube = this.GroupByWithCube;
            query.Distinct = this.Distinct;
            query.TableSpace = this.TableSpace;

            // Merging copies this query's parameters into the clone's Args, so parameter
            // expressions in the copied clauses still have values.
            query.Args.Merge(this.Args);
            query.TableName = this.TableName;

            return query;
        }

        public void RemoveUnusedParams(IpoAppContext appContext)
        {
            // Renders once and removes every argument whose name is not found in that text;
            // walking from the end keeps the indexes of unvisited items valid while removing.
            string rendered = this.Render(appContext);
            for (int i = this.Args.Count - 1; i >= 0; i--)
            {
                // On Oracle an argument is kept if either its ":" form or its "@" form appears; on
                // other databases only the "@" name is searched.
                if (appContext.Db.DbType != poDbType.Oracle || rendered.Contains(this.Args[i].Name.Replace('@', ':')) == false)
                {
                    if (rendered.Contains(this.Args[i].Name) == false)
                    {
                        this.Args.Remove(this.Args[i]);
                    }
                }
            }
        }

    }
}
