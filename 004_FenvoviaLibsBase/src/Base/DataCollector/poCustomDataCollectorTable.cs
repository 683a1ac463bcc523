/*
 * Turns one table of a user-built custom report into a data-collector table and builds the SQL
 * that loads it. The constructor copies this table's column, sort and group definitions from the
 * report. Init then assigns the collector, parent table and app context before the base Init runs.
 * Queries start from the table's stored SQL text. Placeholder tokens in it are either stripped
 * (CreateQuery) or expanded into filter clauses (ManualLoadData), and parameter tokens become
 * named arguments whose values come from the collector's active storage. The result is wrapped as
 * a subquery named after the table, and selected columns are projected from it.
 */
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.DataCollector

{
    public class poCustomDataCollectorTable : poDataCollectorTable
    {

        /// <summary>
        /// Report table definition this instance was built from. Its ID, Name and SQL are read by
        /// the later methods, so it is set first in the constructor.
        /// </summary>
        poCustomReportTable customReportTable = null;
        public poCustomDataCollectorTable(poCustomReportInfo report, poCustomReportTable tbl)
        {
            this.customReportTable = tbl;
            this.Name = customReportTable.Name;
            this.TableName = customReportTable.Name;
            this.Description = customReportTable.Caption;
            this.GridStyles = customReportTable.GridStyles;

            // Only columns whose TableID matches this table are taken, in ascending Order. An
            // empty or null caption falls back to the name, so a column with Name "Total" and
            // Caption "" is shown as "Total".
            foreach (var c in report.Data.Columns.FindAll(x=> x.TableID == customReportTable.ID).OrderBy(x => x.Order).ToList())
            {
                var final = AddColumn(c.Name, string.IsNullOrEmpty(c.Caption) ? c.Name : c.Caption, c.Width);
                final.CustomFieldDataType = c.FieldType;
                
                // Decimals are copied, narrowed to short, only when a value is set; otherwise the
                // column keeps what AddColumn gave it.
                if (c.Decimals.HasValue)
                    final.Decimals = (short)c.Decimals.Value;
     

                final.PivotArea = c.PivotArea;
                final.PivotAreaIndex = c.PivotAreaIndex;
                final.PivotAreaExpanded = c.PivotAreaExpanded;
                final.RunningTotal = c.RunningTotal;
                final.SummaryType = c.SummaryType;
                final.DateFormat = c.DateFormat;

                // A column with calculation info is flagged user-defined. CreateQuery and
                // ManualLoadData leave such a column out of the SQL projection unless it is a
                // system column.
                if (c.CalcInfo != null)
                {
                    final.UserDefined = true;
                    final.CalcInfo = c.CalcInfo;
                }

                // A missing Visible value becomes 0.
                final.Visible = c.Visible == null ? (short)0 : c.Visible.Value;

                //Verifica se esta coluna trata visualizacao de hyperlink
                if (!poSys.IsNull(c.HyperLink))
                    Hyperlinks.AddItem(c.Name, c.HyperLink.KeyColumn, c.HyperLink.FormAction);
            }

            // Each sort entry for this table is registered in Order. If the sorted column is not
            // among the report columns, it is added as a hidden column so the query still selects
            // it.
            foreach (var s in report.Data.SortInfo.FindAll(x => x.TableID == customReportTable.ID).OrderBy(x => x.Order).ToList())
            {
                Sorting.AddItem(s.ColumnName, s.Direction);

                if (Columns.FirstOrDefault(p => p.FieldName == s.ColumnName) == null)
                    AddHiddenColumn(s.ColumnName);
            }

            // Grouping works the same way: this table's Name is passed as the group's table,
            // StartNewPage and grand-total settings are copied, and a missing group column is
            // added hidden.
            foreach (var g in report.Data.GroupInfo.FindAll(x => x.TableID == customReportTable.ID).OrderBy(x => x.Order).ToList())
            {
                Grouping.AddItem(g.ColumnName, null, g.StartNewPage, this.Name, null, g.GroupsGrandTotal);

                if (Columns.FirstOrDefault(p => p.FieldName == g.ColumnName) == null)
                    AddHiddenColumn(g.ColumnName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(poDataCollector dataCollector, poDataCollectorTable parentDataTable, Interfaces.IpoAppContext appContext)
        {
            // The three properties are assigned first, then the empty pivot override and the base
            // Init run. CreateQuery and ManualLoadData read DataCollector and AppContext, so Init
            // has to run before them.
            this.AppContext = appContext;
            this.DataCollector = dataCollector;
            this.ParentDataTable = parentDataTable;

            InitPivotAreasFromSetRows();

            Init();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetReportTableID()
        {
            // Same ID that the constructor used to pick this table's columns, sorts and groups.
            return customReportTable.ID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterDetailTable(poCustomReportTable detailTbl)
        {
            // A null detail table is ignored and leaves the relation fields unchanged. Otherwise
            // this table's relation fields come from the detail table's ParentField and
            // DetailField.
            if (detailTbl != null)
            {
                this.RelationParentFieldNames = detailTbl.ParentField;
                this.RelationFieldNames = detailTbl.DetailField;
                
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override SqlOM.poSelectQuery CreateQuery()
        {
            SqlOM.poSelectQuery sqlQuery = new SqlOM.poSelectQuery();
            string sqlCommand = customReportTable.SQL;

            //Removo possiveis argumentos da consulta
            foreach (var item in poCustomReportInfo.GetUserParts())
            {
                if (sqlCommand.Contains(item.Item2))
                    sqlCommand = sqlCommand.Replace(item.Item2, "");
            }

            //Aplico possiveis filtros na consulta armazenada no relatorio
            ApplyParameters(sqlQuery, ref sqlCommand);
            ApplyFormQueryParameters(sqlQuery, ref sqlCommand);

            // The stored SQL becomes a derived table aliased with this table's Name.
            var fromTerm = Reeb.SqlOM.FromTerm.SubQuery(sqlCommand, Name);
            sqlQuery.FromClause.BaseTable = fromTerm;
            sqlQuery.TableName = customReportTable.Name;
            
            foreach (var item in this.Columns)
            {
                // Columns with a Script are never selected. Of the rest, a non-system column that
                // has CalcInfo is left out of the SQL.
                if (poSys.IsNull(item.Script))
                {
                    if (item.IsSystem != YesNoEnum.No || item.CalcInfo == null)
                    {
                        sqlQuery.AddColumn(item.FieldName, sqlQuery.FromClause.BaseTable);  
                    }
                }
            }

            return sqlQuery;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyParameters(SqlOM.poSelectQuery sqlQuery, ref string sqlCommand)
        {
            // Each user-parameter token found in the SQL is replaced by its parameter name and
            // gets exactly one argument. A value is looked up only while data is loading and an
            // active storage exists: it comes from the filter item whose table is the
            // user-parameter table and whose field name is the token itself.
            foreach (var item in poCustomReportInfo.GetUserParameters())
            {
                if (sqlCommand.Contains(item))
                {
                    var paramName = poCustomReportInfo.GetUserParameterName(item);
                    sqlCommand = sqlCommand.Replace(item, paramName);

                    object value = null;
                    if (this.DataCollector.IsLoadingData && this.DataCollector.ActiveStorage != null)
                    {
                        var param = this.DataCollector.ActiveStorage.FilterItems.FirstOrDefault(p => p.TableName == poCustomReportInfo.GetTableUserParameter() && p.FieldName == item);
                        if (param != null)
                        {
                            // Like filters are passed through DbFixStringToLike, and Normal
                            // filters pass their value as is. Any other kind leaves the value
                            // null.
                            if (param.WhereKind == poFilterItemWhereKindEnum.Like)
                                value = poSys.DbFixStringToLike(Convert.ToString(param.Value));
                            else if (param.WhereKind == poFilterItemWhereKindEnum.Normal)
                                value = param.Value;
                        }
                    }

                    // A null or empty value is bound as DBNull, so every replaced parameter name
                    // still has an entry in Args.
                    if (poSys.IsNull(value))
                        sqlQuery.Args.Add(paramName, DBNull.Value);
                    else
                        sqlQuery.Args.Add(paramName, value);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
         private void ApplyFormQueryParameters(SqlOM.poSelectQuery sqlQuery, ref string sqlCommand)
        {
            // When loading with a storage extension under the form-parameter prefix key, that
            // extension is read as a dictionary. Each key K maps to the token "@$K$"; for example,
            // key "Cust" gives "@$Cust$", which is replaced by the name GetUserParameterName
            // returns. Keys whose token is not in the SQL add no argument.
            if (this.DataCollector.IsLoadingData && this.DataCollector.ActiveStorage != null && this.DataCollector.ActiveStorage.Extensions.ContainsKey(poCustomReportInfo.GetFormParamPrefix()))
            {
                var dic = this.DataCollector.ActiveStorage.Extensions[poCustomReportInfo.GetFormParamPrefix()] as Dictionary<string, object>;
                foreach (var param in dic)
                {
                    string formParam = "@$" + param.Key + "$";
                    var paramName = poCustomReportInfo.GetUserParameterName(formParam);
                    if (sqlCommand.Contains(formParam))
                    {
                        sqlCommand = sqlCommand.Replace(formParam, paramName);
                        if (!poSys.IsNull(param.Value))
                            sqlQuery.Args.Add(paramName, param.Value);
                        else
                            sqlQuery.Args.Add(paramName, DBNull.Value);
                    }
                }
            }
            else
            {
                // Outside loading, or when no such extension exists, token handling is delegated
                // to UpdateFormQueryParameters with null values.
                sqlCommand = poCustomReportInfo.UpdateFormQueryParameters(sqlCommand, sqlQuery.Args, null);
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void InitPivotAreasFromSetRows()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddHiddenColumn(string fieldName)
        {
            // Null or empty names are ignored. The column takes its own name as caption, a width
            // of 100, and false as the fourth argument.
            if (!string.IsNullOrEmpty(fieldName))
                AddColumn(fieldName, fieldName, 100, false);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ManualLoadData(poDataCollectorStorage storage)
        {
            //Esta colocando filtro para fields da consulta e da agrupamento
            //Estamos executando todos os metodos necessarios para que possamos saber como usar os metodos de filtro e deixamos
            //os metodos separados como no grid, os metodos devem ter o mesmo nome e apenas tratar o que for diferente de report para task.
            bool hasUserData = false;
            // Without any placeholder token in the stored SQL, the method returns false and runs
            // no query.
            foreach (var item in poCustomReportInfo.GetUserParts())
            {
                if (customReportTable.SQL.Contains(item.Item2))
                {
                    hasUserData = true;
                    break;
                }
            }

            if (!hasUserData)
                return false;


            var db = this.DataCollector.GetDb();
            // The collector is cast to poCustomDataCollector to get the report ID. The fetched
            // report is used for its FilterInfo.
            var customReport = this.AppContext.GetService<Interfaces.IpoCustomReport>().Get((this.DataCollector as poCustomDataCollector).CustomReportID);

            SqlOM.poSelectQuery sqlQuery = new SqlOM.poSelectQuery();
            // Unlike CreateQuery, the placeholder tokens are kept here so they can be replaced by
            // filter clauses below.
            string sqlCommand = customReportTable.SQL;
            ApplyParameters(sqlQuery, ref sqlCommand);
            ApplyFormQueryParameters(sqlQuery, ref sqlCommand);



            foreach (var item in poCustomReportInfo.GetUserParts())
            {
                if (sqlCommand.Contains(item.Item2))
                {
                    // For each token, storage filter items whose TableName equals the token are
                    // paired with report filters whose TableID equals the token, matched by column
                    // name. A report filter with no matching item, or with an empty filter
                    // collection, adds nothing.
                    var filter = storage.FilterItems.Where(p => p.TableName == item.Item2).ToList();
                    var customFilters = customReport.Data.FilterInfo.Where(p => p.TableID == item.Item2).ToList();
                    string filterString = string.Empty;
                    int filterCount = 0;
                    foreach (var customFilter in customFilters)
                    {
                        var filterItem = filter.FirstOrDefault(p => p.FieldName == customFilter.ColumnName);
                        object valueFilter = null;
                        if (filterItem != null)
                        {
                            var filterCollection = storage.GetFilterByFieldName(item.Item2, filterItem.FieldName);
                            if (filterCollection != null && filterCollection.Count > 0)
                            {
                                //Elabora os filtros como faz no uiFilter
                                var likeValues = new List<string>();
                                // Only the entry under the Equal control key is used to build the
                                // value.
                                var noFilter = filterCollection[poFilterItemCtrlEnum.Equal];
                                if (noFilter.WhereKind == poFilterItemWhereKindEnum.In)
                                {
                                    // For an In filter holding strings, each value gets its own
                                    // unique argument, and valueFilter becomes the comma-joined
                                    // argument names; for example, ["A","B"] gives two arguments
                                    // and "name1, name2". A list of shorts is inlined as literal
                                    // numbers, so [1, 3] becomes "1, 3".
                                    if (noFilter.Value is List<string>)
                                    {
                                        valueFilter = string.Empty;
                                        foreach (var itemFilter in noFilter.Value as List<string>)
                                        {
                                            string itemArg = "@" + poSys.UniqueString10();
                                            sqlQuery.Args.Add(itemArg, itemFilter);
                                            if (!string.IsNullOrEmpty(Convert.ToString(valueFilter)))
                                                valueFilter += ", ";
                                            valueFilter += itemArg;
                                        }
                                    }
                                    else if (noFilter.Value is List<short>)
                                        valueFilter = string.Join(", ", (noFilter.Value as List<short>));
                                }
                                else if (noFilter.WhereKind == poFilterItemWhereKindEnum.InLike)
                                {
                                    // For InLike, each string is LIKE-escaped into its own
                                    // argument. A true LikeOnlyRight flag makes the escape call
                                    // use mode 2. The argument names are kept in likeValues and
                                    // also joined into valueFilter.
                                    if (noFilter.Value is List<string>)
                                    {
                                        foreach (var itemFilter in noFilter.Value as List<string>)
                                        {
                                            string likeArg = "@" + poSys.UniqueString10();
                                            if (noFilter.Flags != null && noFilter.Flags.ContainsKey(poFilterItemFlags.LikeOnlyRight) && Convert.ToBoolean(noFilter.Flags[poFilterItemFlags.LikeOnlyRight]))
                                                sqlQuery.Args.Add(likeArg, poSys.DbFixStringToLike(itemFilter, (short)2));
                                            else
                                                sqlQuery.Args.Add(likeArg, poSys.DbFixStringToLike(itemFilter));
                                            likeValues.Add(likeArg);
                                        }
                                        valueFilter = string.Join(", ", likeValues);
                                    }
                                }
                                else if (noFilter.WhereKind == poFilterItemWhereKindEnum.Like)
                                    valueFilter = poSys.DbFixStringToLike(Convert.ToString(noFilter.Value));
                                else
                                    valueFilter = noFilter.Value;

                                // Only a non-null value produces a clause. Clauses after the first
                                // are joined with AND.
                                if (!poSys.IsNull(valueFilter))
                                {
                                    string arg = "@" + poSys.UniqueString10();

                                    if (filterCount > 0)
                                        filterString += " AND ";

                                    // addArg decides whether valueFilter is bound to arg. List
                                    // kinds have already bound their own arguments, and the null
                                    // tests need none.
                                    bool addArg = true;
                                    switch (customFilter.UserFilterOperator)
                                    {
                                        case poCustomReportFilterOperEnum.Equal:
                                            filterString += customFilter.UserFilter + " = " + arg;
                                            break;
                                        case poCustomReportFilterOperEnum.NotEqual:
                                            filterString += customFilter.UserFilter + " <> " + arg;
                                            break;
                                        case poCustomReportFilterOperEnum.Like:
                                            filterString += customFilter.UserFilter + " like " + arg;
                                            break;
                                        case poCustomReportFilterOperEnum.In:
                                            // InLike values under the In operator become a
                                            // parenthesised OR chain; two values give " (Col like
                                            // name1 or Col like name2) ".
                                            if (noFilter.WhereKind == poFilterItemWhereKindEnum.InLike)
                                            {
                                                for (int index = 0; index < likeValues.Count; index++)
                                                {
                                                    if (index == 0)
                                                        filterString += " (" + customFilter.UserFilter + " like " + likeValues[index];
                                                    else
                                                        filterString += " or " + customFilter.UserFilter + " like " + likeValues[index];
                                                }
                                                filterString += ") ";
                                            }
                                            else
                                                filterString += customFilter.UserFilter + " in (" + (noFilter.WhereKind == poFilterItemWhereKindEnum.In ? valueFilter : arg) + ")";
                                            addArg = noFilter.WhereKind != poFilterItemWhereKindEnum.In && noFilter.WhereKind != poFilterItemWhereKindEnum.InLike;
                                            break;
                                        case poCustomReportFilterOperEnum.NotIn:
                                            // NotIn uses the joined list for both In and InLike,
                                            // so InLike values form a not-in list of LIKE-escaped
                                            // arguments.
                                            filterString += customFilter.UserFilter + " not in (" + (noFilter.WhereKind == poFilterItemWhereKindEnum.In || noFilter.WhereKind == poFilterItemWhereKindEnum.InLike ? valueFilter : arg) + ")";
                                            addArg = noFilter.WhereKind != poFilterItemWhereKindEnum.In && noFilter.WhereKind != poFilterItemWhereKindEnum.InLike;
                                            break;
                                        case poCustomReportFilterOperEnum.GreaterOrEqual:
                                            filterString += customFilter.UserFilter + " >= " + arg;
                                            break;
                                        case poCustomReportFilterOperEnum.LessOrEqual:
                                            filterString += customFilter.UserFilter + " <= " + arg;
                                            break;
                                        case poCustomReportFilterOperEnum.IsNull:
                                            filterString += customFilter.UserFilter + " is null";
                                            addArg = false;
                                            break;
                                        case poCustomReportFilterOperEnum.IsNotNull:
                                            filterString += customFilter.UserFilter + " is not null";
                                            addArg = false;
                                            break;
                                    }

                                    filterCount++;
                                    if (addArg)
                                        sqlQuery.Args.Add(arg, valueFilter);
                                }
                            }
                        }
                    }


                    // When no clause was built, the token is simply removed from the SQL.
                    if (string.IsNullOrEmpty(filterString.Trim()))
                    {
                        sqlCommand = sqlCommand.Replace(item.Item2, "");
                        continue;
                    }

                    // Tokens starting with "@$W" get WHERE and all others get AND, so "Col = x"
                    // becomes "WHERE Col = x" or "AND Col = x".
                    if (item.Item2.StartsWith("@$W"))
                        filterString = "WHERE " + filterString;
                    else
                        filterString = "AND " + filterString;

                    sqlCommand = sqlCommand.Replace(item.Item2, filterString);
                }
            }


            var fromTerm = Reeb.SqlOM.FromTerm.SubQuery(sqlCommand, Name);
            sqlQuery.FromClause.BaseTable = fromTerm;
            sqlQuery.TableName = customReportTable.Name;
            // Here only IsSystem and CalcInfo decide inclusion; Script is not checked as it is in
            // CreateQuery.
            foreach (var item in this.Columns)
            {
                if (item.IsSystem != YesNoEnum.No || item.CalcInfo == null)
                    sqlQuery.AddColumn(item.FieldName, sqlQuery.FromClause.BaseTable);
            }


            // The argument collection is tagged with the same table name as the query.
            sqlQuery.Args.TableName = sqlQuery.TableName;

            ApplySortingFromStorage(sqlQuery);                //Aplica os filtros antes de carregar os totais
            ApplyFiltersFromStorage(sqlQuery, storage, true);
            CustomProcessQuery(sqlQuery, storage);
            ApplyParentTalbeExists(storage, sqlQuery);

            if (storage != null)
            {
                // The ExceedLimit option caps the row count at TopLimitRecs.
                if (storage.Options.LimitData == (short)LimitDataEnum.ExceedLimit)
                    sqlQuery.Top = TopLimitRecs;
            }

            // The query is rendered for this database, and only the first table of the result set
            // is used.
            var dt = this.AppContext.GetService<Interfaces.IpoDbParser>().ExecuteResultSet(db,
                          db.SqlOmRender.RenderSelect(sqlQuery),
                          sqlQuery.Args, null).Tables[0];                                                         

            // Client-side calculated columns are added before the merge, so the collector's data
            // includes them.
            AddUserDefinedColumns(dt); //possiveis colunas calculadas client

            // Rows are merged into the collector's shared data, where detail and totals tables
            // also land.
            this.DataCollector.Data.Merge(dt);

            //Carrega os totalizadores da parciais
            DataTable tOtals = null;
            // The partial-totals query is optional. Its result is renamed to
            // PreviousTotalsTableName before merging so it stays separate from the main table.
            var totalizer = PreviousTotalsQuery(storage);
                if (totalizer != null)
                {
                    ApplyParentTalbeExists(storage, totalizer);

                    tOtals = this.AppContext.GetService<Interfaces.IpoDbParser>().ExecuteResultSet(db,
                        db.SqlOmRender.RenderSelect(totalizer),
                        totalizer.Args, null).Tables[0];

                    tOtals.TableName = PreviousTotalsTableName;

                    this.DataCollector.Data.Merge(tOtals);
                }

            // Detail tables load only after this table's rows are in the collector's data, and
            // then the method returns true.
            LoadDetailTables(storage);
            return true;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanCustomizeQuery()
        {
            // Returns false for this table type.
            return false;
        }


    }
}
