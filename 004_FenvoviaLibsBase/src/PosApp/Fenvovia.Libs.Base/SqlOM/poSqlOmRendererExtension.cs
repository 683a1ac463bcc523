/*
 * Builds SQL text for merge, intersect, except, union, dummy-select and paging queries on top of
 * Reeb.SqlOM renderers, reaching the renderers' non-public rendering methods through reflection.
 * Public entry points fetch the renderer's non-public instance methods once and pass that array
 * down to private helpers. Those helpers append fragments to a StringBuilder, mostly by calling
 * renderer methods by name through InvokeMethodA. The dialect is picked by comparing the
 * renderer's exact runtime type with the PostgreSQL, Oracle and Firebird renderer classes, which
 * use RenderSelectQuery, RenderSelectQuery2 and RenderSelectQuery3 respectively for their select
 * part.
 */
using System.Reflection;

namespace Fenvovia.Libs.Base.SqlOM
{
    using Reeb.SqlOM.Render;
    using Reeb.SqlOM;
    using System;
    using System.Linq;
    using System.Text;

    public static class poSqlOmRendererExtension
    {
        /// <summary>
        /// Calls a renderer method chosen by name and argument shape, so overloads sharing one name
        /// are told apart by the runtime types of args.
        /// </summary>
        private static void InvokeMethodA(ISqlOmRenderer poA, MethodInfo[] poMethods, string psMethodName, params object[] args)
        {
            // A candidate matches when its parameter count equals args.Length and each argument is
            // either null or an instance of the parameter's type. A boxed bool such as Distinct
            // matches a bool parameter. The first match in poMethods wins.
            MethodInfo selQueryColumnsMethod = poMethods.FirstOrDefault(x => x.Name == psMethodName && x.GetParameters().Length == args.Length && x.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(b => b));
            // If no method matched, selQueryColumnsMethod is null and this call throws
            // NullReferenceException.
            selQueryColumnsMethod.Invoke(poA, args);
        }

        private static object GetPropertyValue(ISqlOmRenderer path, string prop)
        {
            // Only non-public instance properties are looked up. A missing property yields null,
            // which AppendFormat writes as an empty string.
            var prop_ = path.GetType().GetProperty(prop, BindingFlags.Instance | BindingFlags.NonPublic);
            if (prop_ != null)
            {
                return prop_.GetValue(path);
            }
            return null;
        }

        /// <summary>
        /// Builds the PostgreSQL form of a select. Here the validate flag only decides whether the
        /// order by part is written.
        /// </summary>
        private static string RenderSelectQuery(ISqlOmRenderer renderer, MethodInfo[] methodA, SelectQuery vo, bool validate = true)
        {
            // A query with no from clause skips Validate and is cut short after its column list
            // below.
            if (!vo.FromClause.IsEmpty) // is dummy
            {
                vo.Validate();
            }
            StringBuilder sql = new StringBuilder();
            InvokeMethodA(renderer, methodA, "Select", sql, vo.Distinct);
            // Top is written as the renderer's TopRecordPrompt followed by the number, for example
            // Top 5 gives the prompt then "5 ", placed before the columns.
            if (vo.Top > -1)
            {
                sql.AppendFormat("{0} {1} ", GetPropertyValue(renderer, "TopRecordPrompt"), vo.Top);
            }
            InvokeMethodA(renderer, methodA, "SelectColumns", sql, vo.Columns);
            // Without a from clause only "select [distinct] columns" is returned.
            if (vo.FromClause.IsEmpty)
            {
                return sql.ToString();
            }
            InvokeMethodA(renderer, methodA, "FromClause", sql, vo.FromClause, vo.TableSpace);
            // The renderer's Where method is invoked first, then the rendered condition text for
            // the same phrase is appended.
            InvokeMethodA(renderer, methodA, "Where", sql, vo.WherePhrase);
            sql.Append(renderer.RenderWhereClause(vo.WherePhrase));
            InvokeMethodA(renderer, methodA, "GroupBy", sql, vo.GroupByTerms);
            InvokeMethodA(renderer, methodA, "GroupByTerms", sql, vo.GroupByTerms);
            // Cube takes precedence when both cube and rollup are set; each is written after the
            // group by terms.
            if (vo.GroupByWithCube)
            {
                sql.Append(" with cube");
            }
            else if (vo.GroupByWithRollup)
            {
                sql.Append(" with rollup");
            }

            InvokeMethodA(renderer, methodA, "Having", sql, vo.HavingPhrase);
            // The having phrase is rendered through the same WhereClause method used for where
            // conditions.
            InvokeMethodA(renderer, methodA, "WhereClause", sql, vo.HavingPhrase);
            if (validate)
            {
                InvokeMethodA(renderer, methodA, "OrderBy", sql, vo.OrderByTerms);
                InvokeMethodA(renderer, methodA, "OrderByTerms", sql, vo.OrderByTerms);
            }

            return sql.ToString();
        }

        /// <summary>
        /// Oracle select. Top is turned into a rownum filter. When Top is combined with an order
        /// by, the ordered query is wrapped so the limit applies after sorting.
        /// </summary>
        private static string RenderSelectQuery2(ISqlOmRenderer renderer, MethodInfo[] methodA, SelectQuery vp)
        {
            if (vp.Top > -1 && vp.OrderByTerms.Count > 0)
            {
                // Example: Top 5 with an order by renders the inner query with no limit (-1). It
                // then returns "select * from (inner) t" filtered by rownum <= 5.
                var subquery = RenderSelectQuery2I(renderer, methodA, vp, -1);
                var vq = new SelectQuery();
                var sc = new SelectColumn("*");
                vq.Columns.Add(sc);
                vq.FromClause.BaseTable = FromTerm.SubQuery(subquery, "t");
                return RenderSelectQuery2I(renderer, methodA, vq, vp.Top);
            }
            return RenderSelectQuery2I(renderer, methodA, vp, vp.Top);
        }

        /// <summary>
        /// rowLimitNumber of -1 means no row limit. Any value from 0 up adds a rownum &lt;=
        /// rowLimitNumber term.
        /// </summary>
        private static string RenderSelectQuery2I(ISqlOmRenderer renderer, MethodInfo[] methodA, SelectQuery vp, int rowLimitNumber)
        {
            if (!vp.FromClause.IsEmpty) // is dummy
            {
                vp.Validate();
            }              
            StringBuilder sql = new StringBuilder();
            InvokeMethodA(renderer, methodA, "Select", sql, vp.Distinct);
            InvokeMethodA(renderer, methodA, "SelectColumns", sql, vp.Columns);
            if (vp.FromClause.IsEmpty)
            {
                return sql.ToString();
            }
            InvokeMethodA(renderer, methodA, "FromClause", sql, vp.FromClause, vp.TableSpace);

            // The original where phrase becomes a sub-clause of a new And clause, so the rownum
            // term can be added beside it without altering vp.WherePhrase.
            WhereClause whc = new WhereClause(WhereClauseRelationship.And);
            whc.SubClauses.Add(vp.WherePhrase);
            if (rowLimitNumber > -1)                    {
                // PseudoField is a non-public static method of SelectQuery. If it is not found, no
                // limit term is added and the query renders unlimited.
                MethodInfo method = typeof(SelectQuery).GetMethod("PseudoField", BindingFlags.Static | BindingFlags.NonPublic);
                if(method != null)
                {
                    whc.Terms.Add(WhereTerm.CreateCompare((SqlExpression)method.Invoke(null,new object[] { "rownum" }), SqlExpression.Number(rowLimitNumber), CompareOperator.LessOrEqual));
                }
            }
                
            InvokeMethodA(renderer, methodA, "Where", sql, whc);
            sql.Append(renderer.RenderWhereClause(whc));
            InvokeMethodA(renderer, methodA, "GroupBy", sql, vp.GroupByTerms);
            // Here cube and rollup are written before the group by terms and wrapped in
            // parentheses, for example "cube ( terms )". The closing parenthesis is added only
            // when one of them was opened.
            if (vp.GroupByWithCube)
            {
                sql.Append(" cube (");
            }
            else if (vp.GroupByWithRollup)
            {
                sql.Append(" rollup (");
            }

            InvokeMethodA(renderer, methodA, "GroupByTerms", sql, vp.GroupByTerms);
            if (vp.GroupByWithCube || vp.GroupByWithRollup)
            {
                sql.Append(" )");
            }

            InvokeMethodA(renderer, methodA, "Having", sql, vp.HavingPhrase);
            InvokeMethodA(renderer, methodA, "WhereClause", sql, vp.HavingPhrase);
            // Unlike the other two select builders, order by is always written here.
            InvokeMethodA(renderer, methodA, "OrderBy", sql, vp.OrderByTerms);
            InvokeMethodA(renderer, methodA, "OrderByTerms", sql, vp.OrderByTerms);
            return sql.ToString();
        }

        /// <summary>
        /// Firebird select. Distinct is not passed to Select; it is appended after the top prompt,
        /// so the text reads select, then the top prompt and count, then distinct.
        /// </summary>
        private static string RenderSelectQuery3(ISqlOmRenderer renderer, MethodInfo[] methodA, SelectQuery vq, bool validate = true)
        {
            if (!vq.FromClause.IsEmpty) // is dummy
            {
                vq.Validate();
            }                  
            StringBuilder sql = new StringBuilder();
            InvokeMethodA(renderer, methodA, "Select", sql, false);
            if (vq.Top > -1)
            {
                sql.AppendFormat("{0} {1} ", GetPropertyValue(renderer, "TopRecordPrompt"), vq.Top);
            }

            if (vq.Distinct)
            {
                sql.Append(" distinct ");
            }
            
            InvokeMethodA(renderer, methodA, "SelectColumns", sql, vq.Columns);
            if (vq.FromClause.IsEmpty)
            {
                return sql.ToString();
            }
            InvokeMethodA(renderer, methodA, "FromClause", sql, vq.FromClause, vq.TableSpace);
            InvokeMethodA(renderer, methodA, "Where", sql, vq.WherePhrase);
            sql.Append(renderer.RenderWhereClause(vq.WherePhrase));
            InvokeMethodA(renderer, methodA, "GroupBy", sql, vq.GroupByTerms);
            InvokeMethodA(renderer, methodA, "GroupByTerms", sql, vq.GroupByTerms);
            if (vq.GroupByWithCube)
            {
                sql.Append(" with cube");
            }
            else if (vq.GroupByWithRollup)
            {
                sql.Append(" with rollup");
            }

            InvokeMethodA(renderer, methodA, "Having", sql, vq.HavingPhrase);
            InvokeMethodA(renderer, methodA, "WhereClause", sql, vq.HavingPhrase);
            if (validate)
            {
                InvokeMethodA(renderer, methodA, "OrderBy", sql, vq.OrderByTerms);
                InvokeMethodA(renderer, methodA, "OrderByTerms", sql, vq.OrderByTerms);
            }
            
            return sql.ToString();
        }

        /// <summary>
        /// Writes "insert (columns) values (values)" with no table name. It is used as a merge
        /// branch, where the target comes from the merge into clause.
        /// </summary>
        private static string RenderInsertQuery(ISqlOmRenderer renderer, MethodInfo[] methodA, InsertQuery vr)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("insert ");
            sql.Append("(");
            InvokeMethodA(renderer, methodA, "InsertColumns", sql, vr.Terms);
            sql.Append(") values (");
            InvokeMethodA(renderer, methodA, "InsertValues", sql, vr.Terms);
            sql.Append(")");
            return sql.ToString();
        }

        /// <summary>
        /// Writes "update set terms" followed by the where clause, again with no table name.
        /// </summary>
        private static string RenderUpdateQuery(ISqlOmRenderer renderer, MethodInfo[] methodA, UpdateQuery vs)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("update set ");
            InvokeMethodA(renderer, methodA, "UpdateTerms", sql, vs.Terms);
            InvokeMethodA(renderer, methodA, "Where", sql, vs.WhereClause);
            InvokeMethodA(renderer, methodA, "WhereClause", sql, vs.WhereClause);
            return sql.ToString();
        }

        /// <summary>
        /// Oracle delete branch. When query is a poMergeMatchedQuery&lt;poDeleteQuery&gt;, its
        /// UpdateTerms are emitted first as "update set ..." followed by "delete where ...".
        /// </summary>
        private static string DeleteQueryOracle(ISqlOmRenderer renderer, MethodInfo[] methodA, poMergeMatchedQueryBase query, poDeleteQuery vt)
        {
            StringBuilder sql = new StringBuilder();
            if (query is poMergeMatchedQuery<poDeleteQuery>)
            {
                sql.Append("update set ");
                InvokeMethodA(renderer, methodA, "UpdateTerms", sql, ((poMergeMatchedQuery<poDeleteQuery>)query).UpdateTerms);
                sql.Append(" ");
            }

            sql.Append("delete ");
            InvokeMethodA(renderer, methodA, "Where", sql, vt.WhereClause);
            InvokeMethodA(renderer, methodA, "WhereClause", sql, vt.WhereClause);
            return sql.ToString();
        }

        /// <summary>
        /// Emits only "delete " for PostgreSQL; the arguments are not read.
        /// </summary>
        private static string DeleteQueryPostgreSQL(ISqlOmRenderer renderer, MethodInfo[] methodA, poDeleteQuery vu)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("delete ");
            return sql.ToString();
        }

        /// <summary>
        /// Emits only "delete " for Firebird; the arguments are not read.
        /// </summary>
        private static string DeleteQueryFirebird(ISqlOmRenderer renderer, MethodInfo[] methodA, poDeleteQuery vv)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("delete ");
            return sql.ToString();
        }

        /// <summary>
        /// Dispatch compares exact runtime types, so a subclass of one of these renderers falls
        /// through to NotSupportedException.
        /// </summary>
        private static string DeleteQuery(ISqlOmRenderer renderer, MethodInfo[] methodA, poMergeMatchedQueryBase query, poDeleteQuery vd)
        {
            if (renderer.GetType() == typeof(poOracleSqlOmRenderer))
            {
                return DeleteQueryOracle(renderer, methodA, query, vd);
            }
            else if (renderer.GetType() == typeof(poPostgreSQLOmRenderer))
            {
                return DeleteQueryPostgreSQL(renderer, methodA, vd);
            }
            else if (renderer.GetType() == typeof(poFirebirdSqlOmRenderer))
            {
                return DeleteQueryFirebird(renderer, methodA, vd);
            }
            else
            {
                throw new NotSupportedException();
            }
        }


        /// <summary>
        /// Returns an empty string for a null query or for the None operation.
        /// </summary>
        private static string RenderSubClause(ISqlOmRenderer renderer, MethodInfo[] methodA, poMergeMatchedQueryBase query, poMergeQuery.poMatchOperation matchedOp)
        {
            string str = "";
            if (query != null)
            {
                // query is cast to poMergeMatchConditionQuery of the type matching matchedOp. If
                // query holds a different generic type, the cast throws InvalidCastException.
                switch (matchedOp)
                {
                    case poMergeQuery.poMatchOperation.None:
                        break;
                    case poMergeQuery.poMatchOperation.Insert:
                        str = RenderInsertQuery(renderer, methodA, ((poMergeMatchConditionQuery<poInsertQuery>)query).Query);
                        break;
                    case poMergeQuery.poMatchOperation.Update:
                        str = RenderUpdateQuery(renderer, methodA, ((poMergeMatchConditionQuery<poUpdateQuery>)query).Query);
                        break;
                    case poMergeQuery.poMatchOperation.Delete:
                        str = DeleteQuery(renderer, methodA, query, ((poMergeMatchConditionQuery<poDeleteQuery>)query).Query);
                        break;
                    default:
                        break;
                }
            }
            return str;
        }

        public static string RenderWhereClause(this ISqlOmRenderer renderer, WhereClause group)
        {
            StringBuilder sql = new StringBuilder();
            // Selects the first non-public WhereClause method whose second parameter is a
            // WhereClause, then lets it write into sql.
            var method = renderer.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "WhereClause" && x.GetParameters()[1].ParameterType == typeof(WhereClause));
            method.Invoke(renderer, new object[] { sql, group });
            return sql.ToString();
        }

        public static string RenderWhereClause(this ISqlOmRenderer renderer, WhereTerm term)
        {
            StringBuilder sql = new StringBuilder();
            // The count check restricts the search to two-parameter overloads before their second
            // parameter is read.
            var method = renderer.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "WhereClause" && x.GetParameters().Count() == 2 && x.GetParameters()[1].ParameterType == typeof(WhereTerm));
            method.Invoke(renderer, new object[] { sql, term });
            return sql.ToString();
        }

        public static string RenderSqlExpression(this ISqlOmRenderer renderer, SqlExpression expr)
        {
            StringBuilder sql = new StringBuilder();
            // GetMethod by name alone needs exactly one non-public instance method named
            // Expression. Several overloads would make it throw AmbiguousMatchException.
            var method = renderer.GetType().GetMethod("Expression", BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(renderer, new object[] { sql, expr });
            return sql.ToString();
        }

        /// <summary>
        /// Writes only the order by terms through the renderer's OrderByTerms method.
        /// </summary>
        internal static string RenderSqlExpression(this ISqlOmRenderer renderer, OrderByTermCollection vr)
        {
            StringBuilder sql = new StringBuilder();
            var method = renderer.GetType().GetMethod("OrderByTerms", BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(renderer, new object[] { sql, vr });
            return sql.ToString();
        }        

        /// <summary>
        /// Builds "merge into target using (select) source on (condition)" plus the when matched /
        /// when not matched branches chosen by MergeCondtion.
        /// </summary>
        public static string RenderMerge(this ISqlOmRenderer renderer, poMergeQuery query)
        {
            query.Validate(renderer.GetType());
            // Collected once here and handed to every helper below, so reflection over the
            // renderer type is not repeated per fragment.
            MethodInfo[] methodA = renderer.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);

            StringBuilder sql = new StringBuilder();
            sql.Append("merge into ");
            // The first method named Identifier is used, whatever its overloads, to write the
            // target table name.
            methodA.FirstOrDefault(x => x.Name == "Identifier").Invoke(renderer, new object[] { sql, query.TargetTableName });
            string selectStatement = "";
            // Only PostgreSQL output ends with a semicolon, appended last.
            string stateSeparator = renderer.GetType() == typeof(poPostgreSQLOmRenderer) ? ";":string.Empty;
            // A dummy query is checked first so it gets its dialect-specific from table. For any
            // other renderer type selectStatement stays empty.
            if (query.SelectQuery is poDummyQuery)
            {
                selectStatement = renderer.RenderDummy((poDummyQuery)query.SelectQuery);
            }
            else if (renderer.GetType() == typeof(poPostgreSQLOmRenderer))
            {
                selectStatement = RenderSelectQuery(renderer, methodA, query.SelectQuery);
            }
            else if (renderer.GetType() == typeof(poOracleSqlOmRenderer))
            {
                selectStatement = RenderSelectQuery2(renderer, methodA, query.SelectQuery);
            }
            else if (renderer.GetType() == typeof(poFirebirdSqlOmRenderer))
            {
                selectStatement = RenderSelectQuery3(renderer, methodA, query.SelectQuery);
            }
            sql.Append(string.Format(" target using ({0}) source ", selectStatement));
            sql.Append(string.Format("on ({0}) ", renderer.RenderWhereClause(query.OnTerm)));

            // NeedMerge or Both writes the matched branch. NotMatched or Both writes the
            // not-matched branch, so Both yields both in that order.
            if(query.MergeCondtion == poMergeQuery.poMergeCondition.NeedMerge ||
               query.MergeCondtion == poMergeQuery.poMergeCondition.Both)
                 sql.Append(string.Format("when matched then {0} ", RenderSubClause(renderer, methodA, query.MatchedQuery, query.MatchedOperation)));
                           
            if (query.MergeCondtion == poMergeQuery.poMergeCondition.NotMatched ||
                query.MergeCondtion == poMergeQuery.poMergeCondition.Both)
                sql.Append(string.Format("when not matched then {0}", RenderSubClause(renderer, methodA, query.NotMatchedQuery, query.NotMatchedOperation)));

            sql.Append(stateSeparator);
            return sql.ToString();
        }

        /// <summary>
        /// Both queries are validated and rendered. The second is appended after " intersect " only
        /// when the renderer is not Firebird and UseJoin is false; otherwise only the first select
        /// is returned.
        /// </summary>
        public static string RenderIntersect(this ISqlOmRenderer renderer, poIntersectQuery query)
        {
            query.Query1.Validate();
            query.Query2.Validate();
            StringBuilder sql = new StringBuilder();
            string selectStatement1 = renderer.RenderSelect(query.Query1);
            string selectStatement2 = renderer.RenderSelect(query.Query2);
            sql.Append(selectStatement1);
            if (renderer.GetType() != typeof(poFirebirdSqlOmRenderer) && !query.UseJoin)
            {
                sql.Append(" intersect ");
                sql.Append(selectStatement2);
            }
            return sql.ToString();
        }

        /// <summary>
        /// The second select follows " except " for PostgreSQL and " minus " for Oracle when
        /// UseJoin is false. For any other case only the first select is returned.
        /// </summary>
        public static string RenderExcept(this ISqlOmRenderer renderer, poExceptQuery query)
        {
            query.Query1.Validate();
            query.Query2.Validate();
            StringBuilder sql = new StringBuilder();
            string selectStatement1 = renderer.RenderSelect(query.Query1);
            string selectStatement2 = renderer.RenderSelect(query.Query2);
            sql.Append(selectStatement1);
            if ((renderer.GetType() == typeof(poPostgreSQLOmRenderer)) && !query.UseJoin)
            {
                sql.Append(" except ");
                sql.Append(selectStatement2);
            }
            if ((renderer.GetType() == typeof(poOracleSqlOmRenderer)) && !query.UseJoin)
            {
                sql.Append(" minus ");
                sql.Append(selectStatement2);
            }
            return sql.ToString();
        }

        /// <summary>
        /// Renders a select that may lack a real source table. For an unmatched renderer type an
        /// empty string is returned.
        /// </summary>
        public static string RenderDummy(this ISqlOmRenderer renderer, poDummyQuery query)
        {
            MethodInfo[] methodA = renderer.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);
            StringBuilder sql = new StringBuilder();

            if (renderer.GetType() == typeof(poPostgreSQLOmRenderer))
            {
                // The query's from clause is left as given, so with an empty from clause only the
                // select and column list are produced.
                sql.Append(RenderSelectQuery(renderer, methodA, query, true));
            }
            else if (renderer.GetType() == typeof(poOracleSqlOmRenderer))
            {  
                // Sets the base table on the passed query itself, so the change remains on the
                // object after the call. DUAL and RDB$DATABASE are the one-row system tables of
                // Oracle and Firebird.
                query.FromClause.BaseTable = FromTerm.Table("DUAL");
                sql.Append(RenderSelectQuery2(renderer, methodA, query));
            }
            else if (renderer.GetType() == typeof(poFirebirdSqlOmRenderer))
            {
                query.FromClause.BaseTable = FromTerm.Table("RDB$DATABASE");
                sql.Append(RenderSelectQuery3(renderer, methodA, query));
            }
            return sql.ToString();
        }

        /// <summary>
        /// Joins union members read by reflection: the non-public Items list, then each item's
        /// public RepeatingAction and Query fields.
        /// </summary>
        public static string RenderUnionExt(this ISqlOmRenderer renderer, SqlUnion union)
        {
            StringBuilder sql = new StringBuilder();
            var items = union.GetType().GetProperty("Items", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(union) as System.Collections.ArrayList;
            foreach (var item in items)
            {
                // Every item after the first, compared by reference, is prefixed with " union all
                // " when RepeatingAction is All and " union  " otherwise.
                if (item != items[0])
                {
                    var repeatingAction = (DistinctModifier)item.GetType().GetField("RepeatingAction").GetValue(item);
                    sql.AppendFormat(" union {0} ", repeatingAction == DistinctModifier.All ? "all" : "");
                }
                var unionItem = item.GetType().GetField("Query").GetValue(item);
                // Only an exact poDummyQuery goes through RenderDummy. Anything else is cast with
                // as to poSelectQuery and passed to RenderSelect.
                if (unionItem.GetType() == typeof(poDummyQuery))
                {
                    sql.Append(RenderDummy(renderer, unionItem as poDummyQuery));
                }
                else
                {
                    sql.Append(renderer.RenderSelect(unionItem as poSelectQuery));
                }              
            }
            return sql.ToString();
        }

        /// <summary>
        /// pageIndex is zero-based.
        /// </summary>
        public static string RenderRowsPaging(this ISqlOmRenderer renderer, SelectQuery query, int pageSize, int pageIndex)
        {
            string sql = renderer.RenderSelect(query);
            // The select is rendered before the order by check, so the exception comes after
            // rendering.
            if (query.OrderByTerms.Count == 0) { throw new Exception("Paging query must have at least one sorting column!"); }

            // Firebird uses an inclusive, 1-based row range. Example: pageSize 10, pageIndex 2
            // gives "rows 21 to  30".
            if(renderer.GetType() == typeof(poFirebirdSqlOmRenderer))
            {
                sql = string.Format("{0} rows {1} to  {2}", sql, pageSize * pageIndex + 1, pageSize * (pageIndex + 1));
                return sql;
            }

            // Other dialects skip pageSize * pageIndex rows. The same example gives "OFFSET 20
            // ROWS FETCH NEXT 10 ROWS ONLY".
            sql = string.Format("{0} OFFSET {1} ROWS FETCH NEXT {2} ROWS ONLY", sql, pageSize * pageIndex, pageSize);
            return sql;
        }
    }
}
