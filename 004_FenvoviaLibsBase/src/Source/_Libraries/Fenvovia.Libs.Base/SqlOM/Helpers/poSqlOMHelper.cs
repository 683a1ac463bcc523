/*
 * Builds SQL text that differs between MsSQL, Oracle and Firebird, and wraps it as Reeb.SqlOM
 * expressions and clauses. Most helpers come as a family of overloads: a core method formats a
 * string from raw SQL text, a second first turns a SqlExpression into text through
 * GetRenderedExpression, and Expression variants wrap that string with SqlExpression.Raw, so the
 * dialect switch sits in the core method. The database type comes from the app context, through
 * appContext.Db or GetService<IpoDb>(). For an engine a method does not handle, most methods throw
 * NotSupportedException, while the length, substring and padding helpers return null. A debug
 * group renders a finished query and replaces each argument placeholder with a literal, so the SQL
 * can be read or run by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using Reeb.SqlOM;

using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.Helpers
{
    public static partial class poSqlOMHelper
    {
        /// <summary>
        /// Units accepted by DateAdd. dateTimeUnitToStr maps each one to the keyword that DATEADD
        /// expects, and DateAdd turns each one into Oracle date arithmetic.
        /// </summary>
        public enum DateTimeUnit
        {
            Year,
            Month,
            Day,
            Hour,
            Minute,
            Second
        }

        #region Debug

        /// <summary>
        /// Turns a bound argument value into SQL literal text for the debug renderers. The switch
        /// matches the runtime type's full name exactly, so types such as Byte, Single, Boolean or
        /// Guid match no case. Enums also miss every case, because their type name is the enum's
        /// own name, and are caught by the check below the switch. Anything else becomes an empty
        /// string, which leaves an empty gap where the placeholder was.
        /// </summary>
        private static string GetDbCommandArgValueStr(IpoDb db, string name, object value)
        {
            // A null value prints as the SQL keyword null, without quotes.
            if (poSys.IsNull(value))
                return ("null");

            switch (value.GetType().ToString())
            {
                case "System.String":
                    // Strings are wrapped in single quotes as they are. A quote inside the value
                    // is not doubled.
                    return (string.Format("'{0}'", value));

                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                    return (Convert.ToString(value));

                case "System.DateTime":
                    // Dates use the renderer's DateFormat, so the literal matches what the
                    // rendered SQL expects for this database.
                    return (string.Format("'{0}'", Convert.ToDateTime(value).ToString(db.SqlOmRender.DateFormat)));

                case "System.Decimal":
                    // Convert.ToString uses the current culture. The comma is replaced so that,
                    // for example, 3.5 printed as "3,5" under a comma-decimal culture becomes
                    // "3.5" in the SQL.
                    return (Convert.ToString(Convert.ToDecimal(value)).Replace(",", "."));

                case "System.Double":
                    return (Convert.ToString(Convert.ToDouble(value)).Replace(",", "."));

            }

            // Enums are written as their integer value. For example, a member declared with value
            // 2 renders as 2.
            if (value is System.Enum)
                return (Convert.ToInt32(value).ToString());

            return (String.Empty);
        }

        public static string DebugRenderSelect(IpoAppContext appContext, poSelectQuery query)
        {
            return (DebugRenderSelect(appContext.Db, query));
        }

        /// <summary>
        /// Renders the select through the database's SqlOmRender, then replaces each argument name
        /// in the text with its literal, in the order of query.Args. String.Replace changes every
        /// occurrence of a name, so a placeholder used twice is filled in both places.
        /// </summary>
        public static string DebugRenderSelect(IpoDb db, poSelectQuery query)
        {
            string result = db.SqlOmRender.RenderSelect(query);
            foreach (poDbCommandArg arg in query.Args)
            {
                result = result.Replace(arg.Name, GetDbCommandArgValueStr(db, arg.Name, arg.Value));
            }

            return (result);
        }

        public static string DebugRenderDelete(IpoAppContext appContext, poDeleteQuery query)
        {
            return (DebugRenderDelete(appContext.Db, query));
        }

        /// <summary>
        /// Does the same as DebugRenderSelect, but uses the renderer's delete form.
        /// </summary>
        public static string DebugRenderDelete(IpoDb db, poDeleteQuery query)
        {
            string result = db.SqlOmRender.RenderDelete(query);
            foreach (poDbCommandArg arg in query.Args)
            {
                result = result.Replace(arg.Name, GetDbCommandArgValueStr(db, arg.Name, arg.Value));
            }

            return (result);
        }

        public static string DebugRenderUpdate(IpoAppContext appContext, poUpdateQuery query)
        {
            return (DebugRenderUpdate(appContext.Db, query));
        }

        /// <summary>
        /// Does the same as DebugRenderSelect, but uses the renderer's update form.
        /// </summary>
        public static string DebugRenderUpdate(IpoDb db, poUpdateQuery query)
        {
            string result = db.SqlOmRender.RenderUpdate(query);
            foreach (poDbCommandArg arg in query.Args)
            {
                result = result.Replace(arg.Name, GetDbCommandArgValueStr(db, arg.Name, arg.Value));
            }

            return (result);
        }

        /// <summary>
        /// This and the next three wrappers each take the database from the app context and pass it
        /// to the IpoDb overload of the same name, like the select, delete and update wrappers
        /// above.
        /// </summary>
        public static string DebugRenderMerge(IpoAppContext appContext, poMergeQuery query)
        {
            return (DebugRenderMerge(appContext.Db, query));
        }

        public static string DebugRenderExcept(IpoAppContext appContext, poExceptQuery query)
        {
            return (DebugRenderExcept(appContext.Db, query));
        }

        public static string DebugRenderIntersect(IpoAppContext appContext, poIntersectQuery query)
        {
            return (DebugRenderIntersect(appContext.Db, query));
        }

        public static string DebugRenderDummy(IpoAppContext appContext, poDummyQuery query)
        {
            return (DebugRenderDummy(appContext.Db, query));
        }

        #endregion

        #region Case

        /// <summary>
        /// Builds a CASE from parallel arrays: terms[i] is the condition for thenExpressions[i],
        /// and the branches keep the array order. thenExpressions must have at least terms.Length
        /// entries, or indexing throws IndexOutOfRangeException. For example, terms {a, b}, thens
        /// {x, y} and else z give two CaseTerms, a→x then b→y, with z as the else value.
        /// </summary>
        public static CaseClause CaseWhen(WhereTerm[] terms, SqlExpression[] thenExpressions, SqlExpression elseExpression)
        {
            var result = new CaseClause();
            for (int i = 0; i < terms.Length; i++)
            {
                // CaseTerm takes a WhereClause, not a single term, so each term is wrapped in its
                // own clause. With only one term in it, the clause's And relationship has no
                // effect.
                var whereClause = new WhereClause(WhereClauseRelationship.And);
                whereClause.Terms.Add(terms[i]);
                result.Terms.Add(new CaseTerm(whereClause, thenExpressions[i]));
            }
            result.ElseValue = elseExpression;

            return (result);
        }

        /// <summary>
        /// Same as the term-array overload, but each condition is already a full WhereClause and
        /// can hold several terms or subclauses.
        /// </summary>
        public static CaseClause CaseWhen(WhereClause[] whenClauses, SqlExpression[] thenExpressions, SqlExpression elseExpression)
        {
            var result = new CaseClause();
            for (int i = 0; i < whenClauses.Length; i++)
            {
                result.Terms.Add(new CaseTerm(whenClauses[i], thenExpressions[i]));
            }
            result.ElseValue = elseExpression;

            return (result);
        }

        /// <summary>
        /// A single WHEN/THEN/ELSE, built by wrapping both arguments in one-element arrays.
        /// </summary>
        public static CaseClause CaseWhen(WhereClause whenClause, SqlExpression thenExpression, SqlExpression elseExpression)
        {
            return(CaseWhen(new WhereClause[] { whenClause }, new SqlExpression[] { thenExpression }, elseExpression));
        }

        #endregion

        #region WhereClause

        /// <summary>
        /// Collects the terms, in order, under a single OR clause. An empty array gives a clause
        /// with no terms, and a null array throws at the foreach.
        /// </summary>
        public static WhereClause WhereClauseOR(WhereTerm[] terms)
        {
            var result = new WhereClause(WhereClauseRelationship.Or);
            foreach (var term in terms)
            {
                result.Terms.Add(term);
            }

            return (result);
        }

        /// <summary>
        /// Same as WhereClauseOR, but the terms are joined with AND.
        /// </summary>
        public static WhereClause WhereClauseAND(WhereTerm[] terms)
        {
            var result = new WhereClause(WhereClauseRelationship.And);
            foreach (var term in terms)
            {
                result.Terms.Add(term);
            }

            return (result);
        }

        #endregion

        #region EquaLity

        /// <summary>
        /// Null-aware equality: builds (expr1 IS NULL AND expr2 IS NULL) OR expr1 = expr2. A plain
        /// = is never true when either side is NULL, so two NULLs would otherwise count as
        /// different. When only one side is NULL, neither branch is true.
        /// </summary>
        public static WhereClause EqualityClause(SqlExpression expression1, SqlExpression expression2)
        {
            WhereClause res = new WhereClause(Reeb.SqlOM.WhereClauseRelationship.And);
            res.Terms.Add(WhereTerm.CreateIsNull(expression1));
            res.Terms.Add(WhereTerm.CreateIsNull(expression2));
            var result = new WhereClause(Reeb.SqlOM.WhereClauseRelationship.Or);
            // The IS NULL pair goes in as a subclause so that its AND binds tighter than the outer
            // OR.
            result.SubClauses.Add(res);
            result.Terms.Add(WhereTerm.CreateCompare(expression1, expression2, CompareOperator.Equal));            

            return (result);
        }

        /// <summary>
        /// Compares two expressions whose type does not support =, such as large text or binary
        /// values. Both are given as raw SQL text, and the result is an AND clause holding one
        /// dialect-specific term.
        /// </summary>
        public static WhereClause NonComparableEqualityClause(poDbType dbType, string exprStr1, string exprStr2)
        {
            var result = new WhereClause(WhereClauseRelationship.And);
            switch (dbType)
            {
                case poDbType.MsSQL:
                    // On MsSQL both sides are cast to VARBINARY(MAX) and compared as bytes.
                    string hashStr1 = "CAST(" + exprStr1 + " AS VARBINARY(MAX))";
                    string hashStr2 = "CAST(" + exprStr2 + " AS VARBINARY(MAX))";
                    result.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Raw(hashStr1), SqlExpression.Raw(hashStr2), CompareOperator.Equal));
                    break;

                case poDbType.Oracle:
                    // On Oracle, dbms_lob.compare returns 0 when the two LOBs are equal.
                    result.Terms.Add(WhereTerm.Raw("dbms_lob.compare(" + exprStr1 + "," + exprStr2 + ") = 0"));
                    break;

                case poDbType.Firebird:
                    // On Firebird the HASH values of both sides are compared, not the values
                    // themselves.
                    string fHashStr1 = "HASH(" + exprStr1 + ")";
                    string fHashStr2 = "HASH(" + exprStr2 + ")";
                    result.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Raw(fHashStr1), SqlExpression.Raw(fHashStr2), CompareOperator.Equal));
                    break;     
            
                case poDbType.MySQL:
                    break;
            }

            return (result);
        }


        #endregion

        #region Coalesce

        /// <summary>
        /// Writes defaultValue into the text with string.Format, so it must already be valid SQL. A
        /// string default needs its own quotes, for example "'n/a'", while 0 prints as 0.
        /// </summary>
        public static string GetCoalesceStr(string exprStr, object defaultValue)
        {
            return (string.Format("COALESCE({0}, {1})", exprStr, defaultValue));
        }

        public static string GetCoalesceStr(string[] exprStrs, object defaultValue = null)
        {
            // The expressions are joined with "," and the default is added only when it is not
            // null. For example, {"a","b"} with 0 gives "COALESCE(a,b, 0)", and with no default it
            // gives "COALESCE(a,b)".
            return ("COALESCE(" + string.Join(",", exprStrs) + (!poSys.IsNull(defaultValue) ? ", " + Convert.ToString(defaultValue) : "") + ")");
        }

        /// <summary>
        /// Renders both expressions to SQL text, then formats them through the string overload.
        /// </summary>
        public static string GetCoalesceStr(IpoAppContext appContext, SqlExpression expr, SqlExpression defaultValue)
        {
            return (GetCoalesceStr(GetRenderedExpression(appContext, expr), GetRenderedExpression(appContext, defaultValue)));
        }

        /// <summary>
        /// Renders each expression in order. A null default is passed on as null, so the
        /// string-array overload leaves the default out.
        /// </summary>
        public static string GetCoalesceStr(IpoAppContext appContext, SqlExpression[] expressions, SqlExpression defaultValue = null)
        {
            List<string> exprList = new List<string>();
            foreach (var expr in expressions)
                exprList.Add(GetRenderedExpression(appContext, expr));

            return (GetCoalesceStr(exprList.ToArray(), defaultValue != null ? GetRenderedExpression(appContext, defaultValue) : null));
        }

        /// <summary>
        /// Wraps the COALESCE text as a raw SqlExpression, with no further checking of the text.
        /// </summary>
        public static SqlExpression GetCoalesceExpression(string exprStr, object defaultValue)
        {
            return (SqlExpression.Raw(GetCoalesceStr(exprStr, defaultValue)));
        }

        public static SqlExpression GetCoalesceExpression(string[] exprStrs, object defaultValue = null)
        {
            return (SqlExpression.Raw(GetCoalesceStr(exprStrs, defaultValue)));
        }

        public static SqlExpression GetCoalesceExpression(IpoAppContext appContext, SqlExpression expr, SqlExpression defaultValue)
        {
            return (GetCoalesceExpression(GetRenderedExpression(appContext, expr), GetRenderedExpression(appContext, defaultValue)));
        }

        /// <summary>
        /// Renders each expression to text first. When no default is given, an empty string is
        /// passed on in its place.
        /// </summary>
        public static SqlExpression GetCoalesceExpression(IpoAppContext appContext, SqlExpression[] expressions, SqlExpression defaultValue = null)
        {
            List<string> exprList = new List<string>();
            foreach (var expr in expressions)
                exprList.Add(GetRenderedExpression(appContext, expr));

            return(GetCoalesceExpression(exprList.ToArray(), defaultValue != null ? GetRenderedExpression(appContext, defaultValue) : ""));
        }

        #endregion

        #region Coalesce sum

        /// <summary>
        /// SUM over no rows, or over only NULLs, gives NULL, and COALESCE turns that into
        /// defaultValue. For example, ("amount", 0) gives "COALESCE(SUM(amount), 0)".
        /// </summary>
        public static string GetCoalesceSumStr(string exprStr, object defaultValue)
        {
            return (string.Format("COALESCE(SUM({0}), {1})", exprStr, defaultValue));
        }

        public static string GetCoalesceSumStr(IpoAppContext appContext, SqlExpression expr, SqlExpression defaultValue)
        {
            return (GetCoalesceSumStr(GetRenderedExpression(appContext, expr), GetRenderedExpression(appContext, defaultValue)));
        }

        public static SqlExpression GetCoalesceSumExpression(string exprStr, object defaultValue)
        {
            return (SqlExpression.Raw(GetCoalesceSumStr(exprStr, defaultValue)));
        }

        public static SqlExpression GetCoalesceSumExpression(IpoAppContext appContext, SqlExpression expr, SqlExpression defaultValue)
        {
            return (GetCoalesceSumExpression(GetRenderedExpression(appContext, expr), GetRenderedExpression(appContext, defaultValue)));
        }

        #endregion

        #region Double Precision

        /// <summary>
        /// Emits the same cast on every database, with no dialect switch.
        /// </summary>
        public static string GetDoublePrecisionStr(string exprStr)
        {
            return (string.Format("cast({0} as double precision)", exprStr));
        }

        public static string GetDoublePrecisionStr(IpoAppContext appContext, SqlExpression expr)
        {
            return (GetDoublePrecisionStr(GetRenderedExpression(appContext, expr)));
        }

        public static SqlExpression GetDoublePrecisionExpression(string exprStr)
        {
            return (SqlExpression.Raw(GetDoublePrecisionStr(exprStr)));
        }

        public static SqlExpression GetDoublePrecisionExpression(IpoAppContext appContext, SqlExpression expr)
        {
            return (SqlExpression.Raw(GetDoublePrecisionStr(appContext, expr)));
        }

        #endregion

        #region Decimal Cast

        /// <summary>
        /// Casts to a fixed decimal type with 7 decimal places. MsSQL and Oracle get decimal(19,7)
        /// and Firebird gets numeric(18,7). Any other database type throws NotSupportedException.
        /// </summary>
        public static string GetDecimalCastStr(IpoAppContext appContext, string exprStr)
        {
            var db = appContext.GetService<IpoDb>();
            string result = string.Empty;
            switch (db.DbType)
            {
                case poDbType.MsSQL:
                    result = string.Format("cast({0} as decimal(19,7))", exprStr);
                    break;

                case poDbType.Oracle:
                    result = string.Format("cast({0} as decimal(19,7))", exprStr);
                    break;

                case poDbType.Firebird:
                    result = string.Format("cast({0} as numeric(18,7))", exprStr);
                    break;

                default:
                    throw new NotSupportedException();
            }

            return (result);
        }

        public static string GetDecimalCastStr(IpoAppContext appContext, SqlExpression expr)
        {
            return (GetDecimalCastStr(appContext, GetRenderedExpression(appContext, expr)));
        }

        public static SqlExpression GetDecimalCastExpression(IpoAppContext appContext, string expr)
        {
            return(SqlExpression.Raw(GetDecimalCastStr(appContext, expr)));
        }

        /// <summary>
        /// Renders the expression, then casts it through the string core.
        /// </summary>
        public static SqlExpression GetDecimalCastExpression(IpoAppContext appContext, SqlExpression expr)
        {
            return (SqlExpression.Raw(GetDecimalCastStr(appContext, GetRenderedExpression(appContext, expr))));
        }

        #endregion

        #region Concat

        /// <summary>
        /// Joins SQL fragments with the dialect's concatenation operator: || on Firebird and
        /// Oracle, + on MsSQL. Each part must already be SQL text, with literals quoted. For
        /// example, {"first", "' '", "last"} gives "first||' '||last" on Firebird. An empty list
        /// gives an empty string, and other databases throw NotSupportedException.
        /// </summary>
        public static string ConcatStrings(IpoAppContext appContext, List<string> parts)
        {
            string result = String.Empty;
            string culture = appContext.Info.UICulture;
            switch (appContext.Db.DbType)
            {
                case poDbType.Firebird:
                    result = String.Join("||", parts);
                    break;

                case poDbType.MsSQL:
                    result = String.Join("+", parts);
                    break;

                case poDbType.Oracle:
                    result = String.Join("||", parts);
                    break;

                default:
                    throw new NotSupportedException();
            }

            return (result);
        }

        /// <summary>
        /// Turns the expressions into one concatenated SQL string through ConcatExpressions and
        /// wraps the result as a raw expression.
        /// </summary>
        public static SqlExpression GetConcatExpression(IpoAppContext appContext, List<SqlExpression> parts)
        {
            return(SqlExpression.Raw(ConcatExpressions(appContext, parts)));
        }

        #endregion

        #region Date functions
        /// <summary>
        /// Adds amount units of timeUnit to date, with both given as SqlExpressions. MsSQL and
        /// Firebird both accept DATEADD(unit, amount, date).
        /// </summary>
        public static string DateAdd(IpoAppContext appContext, DateTimeUnit timeUnit, SqlExpression amount, SqlExpression date)
        {
            string result = String.Empty;

            switch (appContext.Db.DbType)
            {
                case poDbType.MsSQL:
                case poDbType.Firebird:
                    result = "DATEADD(" + dateTimeUnitToStr(timeUnit) + ", " + GetRenderedExpression(appContext, amount) + ", " + GetRenderedExpression(appContext, date) + ")";
                    break;

                // Oracle has no DATEADD. Years and months go through ADD_MONTHS, and smaller units
                // are added as fractions of a day, because adding a number to an Oracle DATE adds
                // that many days.
                case poDbType.Oracle:
                    switch (timeUnit)
                    {
                        case DateTimeUnit.Year:
                            // A year is 12 months, so for example 2 years becomes ADD_MONTHS(date,
                            // 2 * 12), which is 24 months.
                            result = "ADD_MONTHS(" + GetRenderedExpression(appContext, date) + ", " + GetRenderedExpression(appContext, amount) + " * 12)";
                            break;

                        case DateTimeUnit.Month:
                            result = "ADD_MONTHS(" + GetRenderedExpression(appContext, date) + ", " + GetRenderedExpression(appContext, amount) + ")";
                            break;

                        case DateTimeUnit.Day:
                            result = GetRenderedExpression(appContext, date) + " + (" + GetRenderedExpression(appContext, amount) + ")";
                            break;

                        case DateTimeUnit.Hour:
                            // Hours are converted to days. For example, 6 hours becomes date + (6
                            // / 24), which adds 0.25 of a day.
                            result = GetRenderedExpression(appContext, date) + " + (" + GetRenderedExpression(appContext, amount) + " / 24)";
                            break;

                        case DateTimeUnit.Minute:
                            // There are 1440 minutes in a day (24 × 60). For example, 90 minutes
                            // adds 0.0625 of a day.
                            result = GetRenderedExpression(appContext, date) + " + (" + GetRenderedExpression(appContext, amount) + " / 1440)";
                            break;

                        case DateTimeUnit.Second:
                            // There are 86400 seconds in a day (24 × 3600).
                            result = GetRenderedExpression(appContext, date) + " + (" + GetRenderedExpression(appContext, amount) + " / 86400)";
                            break;
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }

            return (result);
        }

        /// <summary>
        /// Maps a unit to the keyword that DATEADD takes. A DateTimeUnit value outside the six
        /// members, such as one cast from an int, reaches the throw below.
        /// </summary>
        private static string dateTimeUnitToStr(DateTimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case DateTimeUnit.Year:
                    return ("YEAR");

                case DateTimeUnit.Month:
                    return ("MONTH");

                case DateTimeUnit.Day:
                    return ("DAY");

                case DateTimeUnit.Hour:
                    return ("HOUR");

                case DateTimeUnit.Minute:
                    return ("MINUTE");

                case DateTimeUnit.Second:
                    return ("SECOND");
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Formats a date column as text. The UI culture "el-GR" gives day/month/year, and every
        /// other culture gives month/day/year. The field must be SQL text for a column or
        /// expression.
        /// </summary>
        public static string DateToString(IpoAppContext appContext, string field)
        {
            string result = String.Empty;
            string culture = appContext.Info.UICulture;

            switch (appContext.Db.DbType)
            {
                // Firebird has no date format function, so each part is padded by hand: adding 100
                // and taking 2 characters from position 2 pads to two digits. For example, day 7
                // becomes 107, which yields "07". The year is left unpadded.
                case poDbType.Firebird:
                    if (culture == "el-GR")
                        result = "substring(100+extract(day from " + field + ") from 2 for 2)||'/'||substring(100+extract(month from " + field + ") from 2 for 2)||'/'||extract(year from " + field + ")";
                    else
                        result = "substring(100+extract(month from " + field + ") from 2 for 2)||'/'||substring(100+extract(day from " + field + ") from 2 for 2)||'/'||extract(year from " + field + ")";
    
                    break;

                // FORMAT on MsSQL takes a .NET format pattern, where MM means month and mm means
                // minutes.
                case poDbType.MsSQL:
                    if (culture == "el-GR")
                        result = string.Format("format( {0} , 'dd/MM/yyyy')", field);
                    else
                        result = string.Format("format( {0} , 'MM/dd/yyyy')", field);

                    break;

                // Oracle's to_char uses its own pattern letters, DD/MM/YYYY.
                case poDbType.Oracle:
                    if (culture == "el-GR")
                        result = "to_char(" + field + ", 'DD/MM/YYYY')";
                    else
                        result = "to_char(" + field + ", 'MM/DD/YYYY')";

                    break;

                default:
                    throw new NotSupportedException();
            }

            return (result);
        }

        /// <summary>
        /// Like DateToString, with the time of day added in 24-hour form. For example, 5 March,
        /// 14:07:09 under "el-GR" becomes 05/03/yyyy 14:07:09.
        /// </summary>
        public static string DateTimeToString(IpoAppContext appContext, string field)
        {
            string result = String.Empty;
            string culture = appContext.Info.UICulture;

            switch (appContext.Db.DbType)
            {
                // The date part uses the 100-plus substring trick, and each time part uses LPAD to
                // two characters with '0', so 7 becomes "07".
                case poDbType.Firebird:
                    if (culture == "el-GR")
                        result = "SUBSTRING(100+EXTRACT(DAY FROM " + field + ") FROM 2 FOR 2)||'/'||SUBSTRING(100+EXTRACT(MONTH FROM " + field + ") FROM 2 FOR 2)||'/'||EXTRACT(YEAR FROM " + field + ")||' '||" +
                            "LPAD( EXTRACT( HOUR FROM " + field + "), 2, '0' ) ||':'|| " +
                            "LPAD( EXTRACT( MINUTE FROM " + field + "), 2, '0' ) ||':'|| " +
                            "LPAD( EXTRACT( SECOND FROM " + field + "), 2, '0' )";
                    else
                        result = "SUBSTRING(100+EXTRACT(MONTH FROM " + field + ") FROM 2 FOR 2)||'/'||SUBSTRING(100+EXTRACT(DAY FROM " + field + ") FROM 2 FOR 2)||'/'||EXTRACT(YEAR FROM " + field + ")||' '||" +
                            "LPAD( EXTRACT( HOUR FROM " + field + "), 2, '0' ) ||':'|| " +
                            "LPAD( EXTRACT( MINUTE FROM " + field + "), 2, '0' ) ||':'|| " +
                            "LPAD( EXTRACT( SECOND FROM " + field + "), 2, '0' )";

                    break;

                case poDbType.MsSQL:
                    if (culture == "el-GR")
                        result = string.Format("format( {0} , 'dd/MM/yyyy HH:mm:ss')", field);
                    else
                        result = string.Format("format( {0} , 'MM/dd/yyyy HH:mm:ss')", field);

                    break;

                // On Oracle, HH24 gives the 24-hour clock and MI gives minutes.
                case poDbType.Oracle:
                    if (culture == "el-GR")
                        result = "to_char(" + field + ", 'DD/MM/YYYY HH24:MI:SS')";
                    else
                        result = "to_char(" + field + ", 'MM/DD/YYYY HH24:MI:SS')";

                    break;

                default:
                    throw new NotSupportedException();
            }

            return (result);
        }
        #endregion

        #region Date Cast

        /// <summary>
        /// Emits the same CAST AS DATE text on all three engines, and throws on any other. What
        /// DATE keeps differs by engine: Oracle's DATE still carries a time of day.
        /// </summary>
        public static string GetDateCastStr(IpoAppContext appContext, string exprStr)
        {
            var db = appContext.GetService<IpoDb>();
            string result = string.Empty;
            switch (db.DbType)
            {
                case poDbType.MsSQL:
                case poDbType.Firebird:
                case poDbType.Oracle:
                    result = "CAST(" + exprStr + " AS DATE)";
                    break;
                    
                default:
                    throw new NotSupportedException();
            }

            return (result);
        }

        public static string GetDateCastStr(IpoAppContext appContext, SqlExpression expr)
        {
            return (GetDateCastStr(appContext, GetRenderedExpression(appContext, expr)));
        }

        public static SqlExpression GetDateCastExpression(IpoAppContext appContext, string expr)
        {
            return(SqlExpression.Raw(GetDateCastStr(appContext, expr)));
        }

        public static SqlExpression GetDateCastExpression(IpoAppContext appContext, SqlExpression expr)
        {
            return (SqlExpression.Raw(GetDateCastStr(appContext, GetRenderedExpression(appContext, expr))));
        }

        #endregion

        #region Round

        /// <summary>
        /// Formats the precision as a number. For example, ("price", 2) gives "ROUND(price, 2)".
        /// </summary>
        public static string GetRoundStr(string exprStr, Int16 decimals)
        {
            return (string.Format("ROUND({0}, {1})", exprStr, decimals));
        }

        public static string GetRoundStr(IpoAppContext appContext, SqlExpression expr, Int16 decimals)
        {
            return (GetRoundStr(GetRenderedExpression(appContext, expr), decimals));
        }

        /// <summary>
        /// Wraps the ROUND text as a raw SqlExpression.
        /// </summary>
        public static SqlExpression GetGetRoundExpression(string exprStr, Int16 decimals)
        {
            return (SqlExpression.Raw(GetRoundStr(exprStr, decimals)));
        }

        public static SqlExpression GetGetRoundExpression(IpoAppContext appContext, SqlExpression expr, Int16 decimals)
        {
            return (SqlExpression.Raw(GetRoundStr(appContext, expr, decimals)));
        }

        /// <summary>
        /// Renders the precision from an expression too, so it can come from a column or a
        /// parameter.
        /// </summary>
        public static SqlExpression GetGetRoundExpression(IpoAppContext appContext, SqlExpression expr, SqlExpression decimalsExpr)
        {
            return (SqlExpression.Raw(string.Format("ROUND({0}, {1})",
                GetRenderedExpression(appContext, expr),
                GetRenderedExpression(appContext, decimalsExpr)
            )));
        }

        #endregion

        #region String functions

        /// <summary>
        /// Returns the dialect's character length function: CHAR_LENGTH on Firebird, LEN on MsSQL,
        /// LENGTH on Oracle. For other databases it returns null instead of throwing.
        /// </summary>
        public static string GetLengthStr(IpoAppContext appContext, string exprStr)
        {
            switch (appContext.GetService<IpoDb>().DbType)
            {
                case poDbType.Firebird:
                    return (String.Format("CHAR_LENGTH({0})", exprStr));

                case poDbType.MsSQL:
                    return (String.Format("LEN({0})", exprStr));

                case poDbType.Oracle:
                    return (String.Format("LENGTH({0})", exprStr));

                default:
                    return (null);
            }
        }

        public static string GetLengthStr(IpoAppContext appContext, SqlExpression expr)
        {
            return (GetLengthStr(appContext, GetRenderedExpression(appContext, expr)));
        }

        public static SqlExpression GetLengthExpression(IpoAppContext appContext, string exprStr)
        {
            return (SqlExpression.Raw(GetLengthStr(appContext, exprStr)));
        }

        public static SqlExpression GetLengthExpression(IpoAppContext appContext, SqlExpression expr)
        {
            return (GetLengthExpression(appContext, GetRenderedExpression(appContext, expr)));
        }

        /// <summary>
        /// Builds a substring that is 1-based in all three dialects. When length is null, the full
        /// length of the expression is used, so the rest of the string is taken. For example,
        /// ("name", 0, null) on MsSQL gives "SUBSTRING(name, 1, LEN(name))", and the expression
        /// text appears twice.
        /// </summary>
        public static string GetSubstringStr(IpoAppContext appContext, string exprStr, int startPos, int? length = null)
        {
            string lengthStr = (length == null ? GetLengthStr(appContext, exprStr) : length.ToString());

            // SQL string positions start at 1, so a 0 start is moved to 1. Negative values are
            // passed through unchanged.
            startPos = (startPos == 0 ? 1 : startPos);

            switch (appContext.GetService<IpoDb>().DbType)
            {
                case poDbType.Oracle:
                    return (String.Format("SUBSTR({0}, {1}, {2})", exprStr, startPos, lengthStr));

                case poDbType.Firebird:
                    return (String.Format("SUBSTRING({0} FROM {1} FOR {2})", exprStr, startPos, lengthStr));

                case poDbType.MsSQL:
                    return (String.Format("SUBSTRING({0}, {1}, {2})", exprStr, startPos, lengthStr));

                default:
                    return (null);
            }
        }

        public static string GetSubstringStr(IpoAppContext appContext, SqlExpression expr, int startPos, int? length = null)
        {
            return (GetSubstringStr(appContext, GetRenderedExpression(appContext, expr), startPos, length));
        }

        public static SqlExpression GetSubstringExpression(IpoAppContext appContext, string exprStr, int startPos, int? length = null)
        {
            return (SqlExpression.Raw(GetSubstringStr(appContext, exprStr, startPos, length)));
        }

        public static SqlExpression GetSubstringExpression(IpoAppContext appContext, SqlExpression expr, int startPos, int? length = null)
        {
            return (GetSubstringExpression(appContext, GetRenderedExpression(appContext, expr), startPos, length));
        }

        /// <summary>
        /// Left-pads to totalLength with fillPattern, which is placed inside single quotes as
        /// given. On MsSQL, the padding repeats the fill (totalLength − length) times in front of
        /// the value. For example, '42' with 5 and '0' gives REPLICATE('0', 5 - 2) + value, which
        /// is '00042'.
        /// </summary>
        public static string GetPadLeftStr(IpoAppContext appContext, string exprStr, int totalLength, string fillPattern)
        {
            switch (appContext.GetService<IpoDb>().DbType)
            {
                case poDbType.MsSQL:
                    return (String.Format("REPLICATE('{0}', {1} - LEN({2})) + {3}", fillPattern, totalLength, exprStr, exprStr));

                case poDbType.Firebird:
                case poDbType.Oracle:
                    // Firebird and Oracle have LPAD, which takes the target length directly and
                    // cuts a longer value down to totalLength.
                    return (String.Format("LPAD({0}, {1}, '{2}')", exprStr, totalLength, fillPattern));

                default:
                    return (null);
            }
        }

        public static string GetPadLeftStr(IpoAppContext appContext, SqlExpression expr, int totalLength, string fillPattern)
        {
            return(GetPadLeftStr(appContext, GetRenderedExpression(appContext, expr), totalLength, fillPattern));
        }

        public static SqlExpression GetPadLeftExpression(IpoAppContext appContext, string exprStr, int totalLength, string fillPattern)
        {
            return (SqlExpression.Raw(GetPadLeftStr(appContext, exprStr, totalLength, fillPattern)));
        }

        public static SqlExpression GetPadLeftExpression(IpoAppContext appContext, SqlExpression expr, int totalLength, string fillPattern)
        {
            return (GetPadLeftExpression(appContext, GetRenderedExpression(appContext, expr), totalLength, fillPattern));
        }

        /// <summary>
        /// Mirror of GetPadLeftStr: on MsSQL the value comes first and the repeated fill follows
        /// it, and on Firebird and Oracle RPAD is used.
        /// </summary>
        public static string GetPadRightStr(IpoAppContext appContext, string exprStr, int totalLength, string fillPattern)
        {
            switch (appContext.GetService<IpoDb>().DbType)
            {
                case poDbType.MsSQL:
                    return (String.Format("{0} + REPLICATE('{1}', {2} - LEN({3}))", exprStr, fillPattern, totalLength, exprStr));

                case poDbType.Firebird:
                case poDbType.Oracle:
                    return (String.Format("RPAD({0}, {1}, '{2}')", exprStr, totalLength, fillPattern));

                default:
                    return (null);
            }
        }

        public static string GetPadRightStr(IpoAppContext appContext, SqlExpression expr, int totalLength, string fillPattern)
        {
            return(GetPadRightStr(appContext, GetRenderedExpression(appContext, expr), totalLength, fillPattern));
        }

        public static SqlExpression GetPadRightExpression(IpoAppContext appContext, string exprStr, int totalLength, string fillPattern)
        {
            return (SqlExpression.Raw(GetPadRightStr(appContext, exprStr, totalLength, fillPattern)));
        }

        public static SqlExpression GetPadRightExpression(IpoAppContext appContext, SqlExpression expr, int totalLength, string fillPattern)
        {
            return (GetPadRightExpression(appContext, GetRenderedExpression(appContext, expr), totalLength, fillPattern));
        }
        #endregion

        #region Sys

        /// <summary>
        /// Returns the SQL for the current date and time on the database server, not on the
        /// application machine. The three functions differ in precision.
        /// </summary>
        public static string GetSysDate(IpoAppContext appContext)
        {
            switch (appContext.GetService<IpoDb>().DbType)
            {
                case  poDbType.Firebird:
                    return ("CURRENT_TIMESTAMP");

                case poDbType.MsSQL:
                    return ("SYSDATETIME()");

                case poDbType.Oracle:
                    return ("SYSDATE");

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns SQL that makes a new GUID on the server. On Firebird and Oracle the result is
        /// text, and on MsSQL NEWID gives a uniqueidentifier.
        /// </summary>
        public static string GetSysGuid(IpoAppContext appContext)
        {
            switch (appContext.GetService<IpoDb>().DbType)
            {
                case poDbType.Firebird:
                    return ("UUID_TO_CHAR(GEN_UUID())");

                case poDbType.MsSQL:
                    return ("NEWID()");

                case poDbType.Oracle:
                    // SYS_GUID gives 32 hex characters with no separators. The regex splits them
                    // into groups of 8-4-4-4-12 and joins the groups with hyphens, giving the
                    // 36-character form that Firebird's UUID_TO_CHAR also produces.
                    return ("REGEXP_REPLACE (SYS_GUID(), '(........)(....)(....)(....)(............)', '\\1-\\2-\\3-\\4-\\5')");

                default:
                    throw new NotSupportedException();
            }
        }

        #endregion

        #region CastToString

        /// <summary>
        /// Casts to a variable-length string of fieldSize characters: NVARCHAR on MsSQL, VARCHAR2
        /// on Oracle, VARCHAR on Firebird. Because fieldSize is an Int16, sizes above 32767 cannot
        /// be passed.
        /// </summary>
        public static string CastToVarChar(IpoAppContext appContext, string field, Int16 fieldSize)
        {
            string result = string.Empty;

            switch (appContext.Db.DbType)
            {
                case poDbType.Firebird:
                    result = "CAST( " + field + " AS VARCHAR(" + fieldSize.ToString() + "))";
                    break;

                case poDbType.MsSQL:
                    result = "CAST( " + field + " AS NVARCHAR(" + fieldSize.ToString() + "))";
                    break;

                case poDbType.Oracle:
                    result = "CAST( " + field + " AS VARCHAR2(" + fieldSize.ToString() + "))";
                    break;

                default:
                    throw new NotSupportedException();
            }

            return (result);
        }

        public static string CastToVarChar(IpoAppContext appContext, SqlExpression expr, Int16 fieldSize)
        {
            return (CastToVarChar(appContext, GetRenderedExpression(appContext, expr), fieldSize));
        }

        public static SqlExpression CastToVarCharExpression(IpoAppContext appContext, string field, Int16 fieldSize)
        {
            return (SqlExpression.Raw(CastToVarChar(appContext, field, fieldSize)));
        }

        /// <summary>
        /// Renders the expression, then goes through the string core, so it follows the same
        /// dialect rules and throws for any other database.
        /// </summary>
        public static SqlExpression CastToVarCharExpression(IpoAppContext appContext, SqlExpression expr, Int16 fieldSize)
        {
            return (SqlExpression.Raw(CastToVarChar(appContext, GetRenderedExpression(appContext, expr), fieldSize)));
        }

        #endregion

    }//class
}//ns
