using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using Reeb.SqlOM.Render;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// The project's queries rendered in each database dialect: row limits and paging, MERGE, EXCEPT/INTERSECT and
    /// the dummy (table-less) select through poSqlOmRendererExtension
    /// </summary>
    public class SqlOmRenderTests
    {
        private static poSelectQuery ItemsQuery()
        {
            var q = new poSelectQuery("ITEMS", "t");
            q.AddColumns("ID", "NAME;ItemName");
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("KIND", q.BaseTable), SqlExpression.Parameter("@kind"), CompareOperator.Equal));
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("CREATED", q.BaseTable), SqlExpression.Constant(SqlDataType.Date, new DateTime(2024, 1, 31, 10, 20, 30)), CompareOperator.GreaterOrEqual));
            q.OrderByTerms.Add(new OrderByTerm("NAME", q.BaseTable, OrderByDirection.Ascending));
            q.ReadUncommitted = true;
            return q;
        }

        [Theory]
        [InlineData(typeof(poMssqlSqlCommandBuilder), "select top 10 [t].[ID], [t].[NAME] as [ItemName] from [ITEMS] [t] with (nolock) where [t].[KIND] = @kind and [t].[CREATED] >= '20240131 10:20:30.000' order by [t].[NAME] asc")]
        [InlineData(typeof(poOracleSqlOmRenderer), "select * from (select \"T\".\"ID\", \"T\".\"NAME\" as \"ITEMNAME\" from \"ITEMS\" \"T\" where \"T\".\"KIND\" = :kind and \"T\".\"CREATED\" >= to_date('2024-01-31 10:20:30', 'yyyy-mm-dd hh24:mi:ss') order by \"T\".\"NAME\" asc) where rownum <= 10")]
        [InlineData(typeof(poFirebirdSqlOmRenderer), "select first 10 \"T\".\"ID\", \"T\".\"NAME\" as \"ITEMNAME\" from \"ITEMS\" \"T\" where \"T\".\"KIND\" = @kind and \"T\".\"CREATED\" >= timestamp '2024-01-31 10:20:30.000' order by \"T\".\"NAME\" asc")]
        [InlineData(typeof(poPostgreSQLOmRenderer), "select \"t\".\"id\", \"t\".\"name\" as \"itemname\" from \"items\" \"t\" where \"t\".\"kind\" = @kind and \"t\".\"created\" >= timestamp '2024-01-31 10:20:30.000' order by \"t\".\"name\" asc limit 10")]
        [InlineData(typeof(poMySQLSqlOmRenderer), "select `t`.`ID`, `t`.`NAME` as `ItemName` from `ITEMS` `t` where `t`.`KIND` = @kind and `t`.`CREATED` >= '2024-01-31 10:20:30.000' order by `t`.`NAME` asc limit 10")]
        public void SelectWithRowLimitInEachDialect(Type rendererType, string expected)
        {
            var q = ItemsQuery();
            q.Top = 10;

            Assert.Equal(expected, ((ISqlOmRenderer)Activator.CreateInstance(rendererType)).RenderSelect(q));
        }

        [Fact]
        public void RowsPagingFirebirdAndOthers()
        {
            var q = ItemsQuery();
            q.Columns.RemoveAt(1);
            q.WherePhrase.Terms.RemoveAt(1);

            Assert.Equal("select \"T\".\"ID\" from \"ITEMS\" \"T\" where \"T\".\"KIND\" = @kind order by \"T\".\"NAME\" asc rows 21 to  30",
                new poFirebirdSqlOmRenderer().RenderRowsPaging(q, 10, 2));
            Assert.Equal("select \"t\".\"id\" from \"items\" \"t\" where \"t\".\"kind\" = @kind order by \"t\".\"name\" asc OFFSET 20 ROWS FETCH NEXT 10 ROWS ONLY",
                new poPostgreSQLOmRenderer().RenderRowsPaging(q, 10, 2));

            q.OrderByTerms.Clear();
            Assert.Throws<Exception>(() => new poPostgreSQLOmRenderer().RenderRowsPaging(q, 10, 2));
        }

        private static poMergeQuery ItemsMerge()
        {
            var m = new poMergeQuery("ITEMS", poMergeQuery.poMergeCondition.Both, poMergeQuery.poMatchOperation.Update, poMergeQuery.poMatchOperation.Insert);
            m.SelectQuery = new poSelectQuery("NEW_ITEMS");
            m.SelectQuery.AddColumns("ID", "NAME");
            m.OnTerm.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ID", m.Target), SqlExpression.Field("ID", m.Source), CompareOperator.Equal));
            m.MatchedQuery.AddField("NAME");
            m.NotMatchedQuery.AddField("ID");
            m.NotMatchedQuery.AddField("NAME");
            return m;
        }

        [Fact]
        public void MergeInPostgreSQLAndOracle()
        {
            Assert.Equal("merge into \"items\" target using (select \"new_items\".\"id\", \"new_items\".\"name\" from \"new_items\") source on (\"target\".\"id\" = \"source\".\"id\") "
                + "when matched then update set \"name\" = \"source\".\"name\" when not matched then insert (\"id\", \"name\") values (\"source\".\"id\", \"source\".\"name\");",
                new poPostgreSQLOmRenderer().RenderMerge(ItemsMerge()));

            // Oracle: the first rows of an ordered source are taken around it by rownum
            var m = ItemsMerge();
            m.SelectQuery.Top = 5;
            m.SelectQuery.OrderByTerms.Add(new OrderByTerm("ID", m.SelectQuery.BaseTable, OrderByDirection.Ascending));
            Assert.Equal("merge into \"ITEMS\" target using (select * from (select \"NEW_ITEMS\".\"ID\", \"NEW_ITEMS\".\"NAME\" from \"NEW_ITEMS\" order by \"NEW_ITEMS\".\"ID\" asc) \"T\" where rownum <= 5) source "
                + "on (\"TARGET\".\"ID\" = \"SOURCE\".\"ID\") when matched then update set \"NAME\" = \"SOURCE\".\"NAME\" when not matched then insert (\"ID\", \"NAME\") values (\"SOURCE\".\"ID\", \"SOURCE\".\"NAME\")",
                new poOracleSqlOmRenderer().RenderMerge(m));
        }

        [Fact]
        public void MergeRules()
        {
            var m = new poMergeQuery("ITEMS", poMergeQuery.poMergeCondition.NeedMerge, poMergeQuery.poMatchOperation.Delete, poMergeQuery.poMatchOperation.None);
            m.SelectQuery = new poSelectQuery("OLD_ITEMS");
            m.SelectQuery.AddColumns("ID");
            Assert.Throws<InvalidQueryException>(() => new poOracleSqlOmRenderer().RenderMerge(m));

            // Oracle deletes matched rows after updating them
            m.OnTerm.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ID", m.Target), SqlExpression.Field("ID", m.Source), CompareOperator.Equal));
            var delete = (poMergeMatchedQuery<poDeleteQuery>)m.MatchedQuery;
            delete.UpdateTerms.Add(new UpdateTerm("DELETED", SqlExpression.Number(1)));
            delete.Query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("DELETED", m.Target), SqlExpression.Number(1), CompareOperator.Equal));
            Assert.Equal("merge into \"ITEMS\" target using (select \"OLD_ITEMS\".\"ID\" from \"OLD_ITEMS\") source on (\"TARGET\".\"ID\" = \"SOURCE\".\"ID\") "
                + "when matched then update set \"DELETED\" = 1 delete  where \"TARGET\".\"DELETED\" = 1 ",
                new poOracleSqlOmRenderer().RenderMerge(m));
            // a builder for SQL Server allows no condition on such a delete
            Assert.Throws<InvalidQueryException>(() => m.Validate(typeof(poMssqlSqlCommandBuilder)));
        }

        [Fact]
        public void MergeArgsTakesTheParametersOfTheActionsInUse()
        {
            // only the matched action is used; its delete condition carries a parameter
            var m = new poMergeQuery("ITEMS", poMergeQuery.poMergeCondition.Match, poMergeQuery.poMatchOperation.Delete, poMergeQuery.poMatchOperation.Insert);
            var delete = (poMergeMatchedQuery<poDeleteQuery>)m.MatchedQuery;
            delete.Query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("KIND", m.Target), delete.ParameterValue("old"), CompareOperator.Equal));

            m.MergeArgs();

            Assert.Equal("old", Assert.Single(m.Args).Value);
        }

        private static poQueryOperatorParams ItemsAgainstOldItems(bool useJoin)
        {
            return new poQueryOperatorParams
            {
                FromTerm1 = FromTerm.Table("ITEMS"),
                FromTerm2 = FromTerm.Table("OLD_ITEMS"),
                FieldNames = new List<string> { "ID", "NAME" },
                UseJoin = useJoin,
            };
        }

        [Fact]
        public void ExceptAndIntersect()
        {
            string items = "select \"ITEMS\".\"ID\", \"ITEMS\".\"NAME\" from \"ITEMS\"";
            string oldItems = "select \"OLD_ITEMS\".\"ID\", \"OLD_ITEMS\".\"NAME\" from \"OLD_ITEMS\"";
            Assert.Equal(items + " minus " + oldItems, new poOracleSqlOmRenderer().RenderExcept(new poExceptQuery(ItemsAgainstOldItems(false))));
            Assert.Equal(items + " intersect " + oldItems, new poOracleSqlOmRenderer().RenderIntersect(new poIntersectQuery(ItemsAgainstOldItems(false))));
            Assert.Equal(items.ToLowerInvariant() + " except " + oldItems.ToLowerInvariant(),
                new poPostgreSQLOmRenderer().RenderExcept(new poExceptQuery(ItemsAgainstOldItems(false))));

            // Firebird has neither operator: the rows of the second query are joined; equal when both are null too
            string join = " (select \"OLD_ITEMS\".\"ID\", \"OLD_ITEMS\".\"NAME\" from \"OLD_ITEMS\") \"OPERSUB\" on "
                + "(\"ITEMS\".\"ID\" = \"OPERSUB\".\"ID\" or (\"ITEMS\".\"ID\" is null and \"OPERSUB\".\"ID\" is null)) and "
                + "(\"ITEMS\".\"NAME\" = \"OPERSUB\".\"NAME\" or (\"ITEMS\".\"NAME\" is null and \"OPERSUB\".\"NAME\" is null))";
            Assert.Equal(items + " left join" + join + " where \"OPERSUB\".\"ID\" is null",
                new poFirebirdSqlOmRenderer().RenderExcept(new poExceptQuery(ItemsAgainstOldItems(true))));
            Assert.Equal(items + " inner join" + join,
                new poFirebirdSqlOmRenderer().RenderIntersect(new poIntersectQuery(ItemsAgainstOldItems(true))));
        }

        [Fact]
        public void DummySelectInEachDialect()
        {
            var q = new poDummyQuery();
            q.Columns.Add(new SelectColumn(SqlExpression.Raw("1"), "ONE"));
            Assert.Equal("select 1 as \"one\"", new poPostgreSQLOmRenderer().RenderDummy(q));
            Assert.Equal("select 1 as \"ONE\" from \"RDB$DATABASE\"", new poFirebirdSqlOmRenderer().RenderDummy(q));

            q = new poDummyQuery();
            q.Columns.Add(new SelectColumn(SqlExpression.Raw("1"), "ONE"));
            q.Top = 1;
            Assert.Equal("select 1 as \"ONE\" from \"DUAL\" where rownum <= 1", new poOracleSqlOmRenderer().RenderDummy(q));
        }

        [Fact]
        public void FieldTablesOfASelect()
        {
            var q = new poSelectQuery("ITEMS", "i");
            var kinds = FromTerm.Table("KINDS", "k");
            q.FromClause.Join(JoinType.Left, q.BaseTable, kinds, "KINDID", "ID");
            q.AddColumns("ID", "KINDID;KIND");
            q.AddColumn("CODE", FromTerm.Table("ITEMS", "i"));
            q.AddColumn("NAME", kinds, "KINDNAME");
            q.Columns.Add(new SelectColumn(SqlExpression.Case(new CaseClause(), e => { e.SignTable = kinds; e.SignFieldName = "STATUS"; }), "STATUSTEXT"));

            Assert.True(q.FieldIsFromBaseTable("KIND"));
            Assert.True(q.FieldIsFromBaseTable("CODE"));
            Assert.False(q.FieldIsFromBaseTable("KINDNAME"));
            Assert.Same(kinds, q.GetFieldTable("STATUSTEXT"));
            Assert.Null(q.GetFieldTable("PRICE"));
            Assert.Equal("KINDID", q.GetFieldActualName("KIND"));
            Assert.Equal("STATUS", q.GetFieldActualName("STATUSTEXT"));
        }
    }
}
