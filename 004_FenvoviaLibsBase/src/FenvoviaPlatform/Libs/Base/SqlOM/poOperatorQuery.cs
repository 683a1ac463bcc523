/*
 * Combines two SELECT queries on matching columns according to a parameter object. The constructor
 * creates both queries and Args, then Init sets their base tables. Init turns each field spec into
 * matching select columns in both queries. When joining is enabled, it also collects AND
 * conditions linking the first query's fields to the second query's columns under the OPERSUB
 * alias. An optional ExtendQuery callback runs after the columns are added and before the extra
 * join terms are appended. MergeArgs gathers both queries' parameters into Args.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Reeb.SqlOM;

using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.SqlOM
{
    /// <summary>
    /// Формирует синтаксис для операворов INTERSECT и EXCEPT
    /// </summary>
    public class poOperatorQuery
    {
        /// <summary>
        /// Normal pairs become a plain equality clause; NonComparable pairs go through the helper
        /// that takes the database type and qualified names as text.
        /// </summary>
        public enum FieldKindsEnum { Normal = 0, NonComparable = 1 }

        /// <summary>
        /// Alias under which the second query's output columns are referenced in join conditions.
        /// </summary>
        protected const string _SubTableName = "OPERSUB";

        protected poQueryOperatorParams _Params;

        /// <summary>
        /// Первый подзапрос, включённый в оператор
        /// </summary>
        public poSelectQuery Query1 { get; private set; }

        /// <summary>
        /// Второй подзапрос, включённый в оператор
        /// </summary>
        public poSelectQuery Query2 { get; private set; }

        /// <summary>
        /// Используется ли оператор JOIN для объединения соурсов
        /// </summary>
        public bool UseJoin
        {
            get
            {
                // With no parameters, the join path is assumed.
                if (_Params == null) return true;
                return _Params.UseJoin;
            }
        }

        /// <summary>
        /// Параметры Sql-запроса
        /// </summary>
        public poDbCommandArgs Args
        {
            get;
            private set;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public poOperatorQuery(poQueryOperatorParams opParams)
        {
            Query1 = new poSelectQuery();
            Query2 = new poSelectQuery();
            Args = new poDbCommandArgs();

            _Params = opParams;

            // Non-comparable fields are only handled on the join path, so their presence forces
            // UseJoin on before Init reads it.
            if (_Params.NonComparableFieldNames != null && _Params.NonComparableFieldNames.Count > 0)
                _Params.UseJoin = true;

            Init();
        }

        /// <summary>
        /// Объединению 2 хранилищ параметров
        /// </summary>
        public void MergeArgs()
        {
            // Query1's parameters are merged first, then Query2's.
            Args.Merge(Query1.Args);
            Args.Merge(Query2.Args);
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        private void Init()
        {
            if (_Params == null) return;

            Query1.FromClause.BaseTable = _Params.FromTerm1;
            Query2.FromClause.BaseTable = _Params.FromTerm2;


            SqlExpression joinExpression = null;
            SqlExpression nonComparableJoinExpression = null;

            WhereClause joinWC = null;

            // joinWC stays null when joining is off; ParseFieldPairs and AddJoinCondition use it
            // only under UseJoin.
            if (UseJoin)
                joinWC = new WhereClause(WhereClauseRelationship.And);

            if (_Params.FieldNames != null && _Params.FieldNames.Count != 0)
                ParseFieldPairs(_Params.FieldNames, ref joinExpression, joinWC);

            if (_Params.NonComparableFieldNames != null && _Params.NonComparableFieldNames.Count != 0)
                ParseFieldPairs(_Params.NonComparableFieldNames, ref nonComparableJoinExpression, joinWC, FieldKindsEnum.NonComparable);

            // The callback gets 1 or 2 to tell which query it is extending, and it already sees
            // the columns added from the field lists.
            if (_Params.ExtendQuery != null)
            {
                _Params.ExtendQuery(Query1, 1);
                _Params.ExtendQuery(Query2, 2);
            }

            // joinExpression holds the OPERSUB reference of the first normal field pair, or null
            // if FieldNames is empty.
            if (UseJoin)
                AddJoinCondition(joinWC, joinExpression);
        }

        /// <summary>
        /// The base version only appends ExtraJoinTerms as one more AND subclause; expression is
        /// passed for overrides.
        /// </summary>
        protected virtual void AddJoinCondition(WhereClause joinWC, SqlExpression expression)
        {
            if (_Params.ExtraJoinTerms != null)
                joinWC.SubClauses.Add(_Params.ExtraJoinTerms);
        }

        /// <summary>
        /// Parses one spec of the form "[table.]name[;alias]" or "{raw}[;alias]". For example,
        /// "T.ID;K" gives Field("ID", table T), fieldName "ID" and alias "K". "ID" keeps the
        /// caller's default term in def. "{A+B}" clears def and yields Raw("A+B").
        /// </summary>
        private SqlExpression GetFieldExpressionAndFromTerm(string field, ref FromTerm def, out string fieldName, out string fieldAlias)
        {
            string field1 = string.Empty;
            fieldAlias = null;
            fieldName = null;

            string[] pair = field.Split(';');

            string[] items = null;
            if (pair[0].Contains('{') && pair[0].Contains('}'))
            {
                field1 = pair[0].Replace("{", "").Replace("}", "");
                def = null;
            }
            else
            {
                items = pair[0].Split('.');
                if (items.Length == 1)
                {
                    field1 = items[0];
                }
                else
                {
                    field1 = items[1];
                    def = FromTerm.Table(items[0]);
                }
            }
            
            if (pair.Length > 1)
            {
                fieldAlias = pair[1];
            }
            fieldName = field1;

            // def is null for brace specs or a null default term, and the text is then emitted as
            // raw SQL.
            return (def != null ? SqlExpression.Field(field1, def) : SqlExpression.Raw(field1));
        }
        private void ParseFieldPairs(List<string> list, ref SqlExpression expression, WhereClause joinWC, FieldKindsEnum fieldKind = FieldKindsEnum.Normal)
        {
            bool isSaveExpr = true;
            foreach (string f in list)
            {
                // Each entry is "spec1:spec2" for the first and second query; without a colon, the
                // same spec serves both. Specs are upper-cased, so names and aliases reach SQL in
                // upper case.
                var fp = f.Split(':');
                FromTerm fromAlias1 = _Params.FromTerm1;
                FromTerm fromAlias2 = _Params.FromTerm2;

                string alias1 = fp[0].ToUpper();
                string alias2 = alias1;
                if (fp.Length > 1)
                    alias2 = fp[1].ToUpper();

                string selectAlias1 = null;
                string selectAlias2 = null;

                string f2 = null, f1 = null;
                SqlExpression sqlEx1 = GetFieldExpressionAndFromTerm(alias1, ref fromAlias1, out f1, out selectAlias1);
                SqlExpression sqlEx2 = GetFieldExpressionAndFromTerm(alias2, ref fromAlias2, out f2, out selectAlias2);

                // Qualified text such as "T.ID" for the non-comparable clause; it falls back to
                // the bare name when the term is null or has no RefName.
                string fromAlias1Name = fromAlias1?.RefName + (!string.IsNullOrEmpty(fromAlias1?.RefName) ? "." : "") + f1;

                Query1.Columns.Add(new SelectColumn(sqlEx1, selectAlias1));
                Query2.Columns.Add(new SelectColumn(sqlEx2, selectAlias2));

                if (UseJoin)
                {
                    // The second side refers to the second query's output column as seen under
                    // OPERSUB: its alias if given, otherwise its field name, e.g. "OPERSUB.K".
                    var fromAlias2SubName = _SubTableName + (!string.IsNullOrEmpty(_SubTableName) ? "." : "") +
                        (!string.IsNullOrEmpty(selectAlias2) ? selectAlias2 : f2);

                    sqlEx2 = SqlExpression.Field((!string.IsNullOrEmpty(selectAlias2) ? selectAlias2 : f2), FromTerm.Table(_SubTableName));
                    
                    joinWC.SubClauses.Add((fieldKind == FieldKindsEnum.Normal) ?
                        poSqlOMHelper.EqualityClause(sqlEx1, sqlEx2) :
                        poSqlOMHelper.NonComparableEqualityClause(_Params.DbType, fromAlias1Name, fromAlias2SubName));

                    // Only the first pair's OPERSUB expression is handed back through expression.
                    if (isSaveExpr)
                    {
                        isSaveExpr = false;
                        expression = sqlEx2;
                    }
                }
            }
        }
    }
}
