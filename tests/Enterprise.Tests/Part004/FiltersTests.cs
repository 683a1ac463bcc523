using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Filters;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM.Render;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// poFilters: filter values set on the registered filters turned into the WHERE clause of a query
    /// </summary>
    public class FiltersTests
    {
        private static poDataCollectorFilterModelItem Filter(poFilters filters, string field, poDbTableInfoControlType controlType, bool multiCheck = true)
        {
            var item = new poDataCollectorFilterModelItem() { TableName = "CUST", FieldName = field, ControlType = controlType };
            if (!multiCheck)
            {
                item.Flags[poFilterItemFlags.NoMultiCheck] = true;
            }
            filters.RegisterFilter("Sales", "CUST", item);
            return item;
        }

        /// <summary>
        /// The terms joined by AND in the WHERE part of the rendered query (sorted, for the filters come in no fixed order),
        /// with the parameter names replaced by their values
        /// </summary>
        private static string[] WhereTerms(poSelectQuery query)
        {
            string sql = new SqlOmRenderer().RenderSelect(query);
            foreach (poDbCommandArg arg in query.Args.OrderByDescending(p => p.Name.Length))
            {
                sql = sql.Replace(arg.Name, "'" + Convert.ToString(arg.Value, CultureInfo.InvariantCulture) + "'");
            }
            string where = sql.Substring(sql.IndexOf(" where (", StringComparison.Ordinal) + 8);
            where = where.Substring(0, where.Length - 1);
            var terms = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < where.Length; i++)
            {
                depth += where[i] == '(' ? 1 : where[i] == ')' ? -1 : 0;
                if (depth == 0 && string.CompareOrdinal(where, i, " and ", 0, 5) == 0)
                {
                    terms.Add(where.Substring(start, i - start));
                    start = i + 5;
                }
            }
            terms.Add(where.Substring(start));
            return terms.OrderBy(p => p, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void FilterValuesBecomeTheWhereClauseOfTheQuery()
        {
            var filters = new poFilters();
            var name = Filter(filters, "NAME", poDbTableInfoControlType.EditText);
            var created = Filter(filters, "CREATED", poDbTableInfoControlType.DateTime);
            Filter(filters, "CITY", poDbTableInfoControlType.EditText);
            filters.SetFilterValue(name, poFilterKind.In, "Smith; Jones");
            filters.SetFilterValue(created, poFilterKind.GreaterEqual, new DateTime(2024, 1, 1));
            var query = new poSelectQuery("CUST");
            query.AddColumn("NAME", query.FromClause.BaseTable);

            filters.ApplyQueryFilters(null, query);

            Assert.Equal(new[] { "([CUST].[NAME] = 'Smith' or [CUST].[NAME] = 'Jones')", "[CUST].[CREATED] >= '01/01/2024 00:00:00'" }, WhereTerms(query));
        }

        [Fact]
        public void ClauseSettingsAndCustomFiltersDecideWhatIsFiltered()
        {
            var filters = new poFilters();
            var city = Filter(filters, "CITY", poDbTableInfoControlType.EditText);
            var code = Filter(filters, "CODE", poDbTableInfoControlType.EditText, false);
            filters.RegisterCustomFilter("OPENONLY", poSchemaDbFieldType.Int16, poDbTableInfoControlType.CheckBox, "Open only", 50, null);
            filters.SetFilterValue("OPENONLY_EQ", 1);
            // a value typed in a single-value text filter is searched as a part of the field
            filters.SetFilterValue(code, poFilterKind.Equal, "AB");
            // an IsNull clause filters without a value
            city.Flags[poFilterItemCtrlEnum.Equal] = new poFilterClause() { Current = poClauseType.IsNull };
            var query = new poSelectQuery("CUST");
            query.AddColumn("CODE", query.FromClause.BaseTable);

            filters.ApplyQueryFilters(null, query);

            Assert.Equal(3, filters.GetFilterData(true).Count);
            Assert.Equal(new[] { "CITY", "CODE" }, filters.GetFilterData().Keys.Select(p => p.FieldName).OrderBy(p => p));
            Assert.Equal(1, filters.GetFilterValue("OPENONLY_EQ"));
            Assert.Equal(new[] { "[CUST].[CITY] is null", "upper([CUST].[CODE]) like upper('%AB%')" }, WhereTerms(query));
        }
    }
}
