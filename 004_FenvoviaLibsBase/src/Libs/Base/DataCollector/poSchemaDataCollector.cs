/*
 * Builds a report data collector entirely from a stored custom report definition
 * (poCustomReportInfo), taken either by ID through the IpoCustomReport service or as an object.
 * Init copies the title and description, builds the table tree in SortNumber order and links each
 * detail table to its parent through hidden key columns and a named relation. It also turns each
 * FilterInfo entry into a filter model item and, for export reports, fills the export options.
 * After data loads, non-export reports get an extra one-row "Filters" table that records the
 * filter values used, and ApplyFilterDefaultValues pushes the report's stored default values into
 * the filter storage. AppContext must be set before Init, because each table's Init receives it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Reports;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.DataCollector
{
    /// <summary>
    /// A data collector whose tables, filters and export options all come from one custom report
    /// definition instead of a fixed schema.
    /// </summary>
    [poSchemaDataCollector("Fenvovia", "Custom")]
    public class poCustomDataCollector : poDataCollector
    {
        /// <summary>
        /// Report passed to Init; GetConnectionSettings, getReportFilterDataTable and
        /// ApplyFilterDefaultValues read it later, and the last two dereference it without a null
        /// check.
        /// </summary>
        private poCustomReportInfo _CustomReport;
        /// <summary>
        /// Set only when the report supplies both a DB type and a connection string; otherwise both
        /// stay null.
        /// </summary>
        private string dbType, connectionString;

        public string CustomReportID { get; set; }
        
        public poCustomDataCollector()
        {
        }
		
        /// <summary>
        /// Returns null when the ID is null or empty, or when the report service finds no report
        /// for it; otherwise delegates to the object overload.
        /// </summary>
        public static poCustomDataCollector CreateFromCustomReport(IpoAppContext appContext, string reportID)
        {
            if (string.IsNullOrEmpty(reportID))
            {
                return null;
            }

			var customReport = appContext.GetService<IpoCustomReport>().Get(reportID);
			if (customReport!=null)
			{
				return CreateFromCustomReport(appContext, customReport);
			}

			return null;
        }

        /// <summary>
        /// AppContext is assigned before Init because Init passes it to every table. After Init,
        /// ReportTemplate is replaced by a clone of the report's template, so the title Init set is
        /// lost and has to be assigned again below.
        /// </summary>
        public static poCustomDataCollector CreateFromCustomReport(IpoAppContext appContext, poCustomReportInfo report)
        {
            if (report == null)
            {
                return null;
            }

            var cDC = new poCustomDataCollector();
			cDC.AppContext = appContext;
            cDC.Init(report);
            cDC.ReportTemplate = poSys.CloneObject(report.Data.ReportTemplate);

            cDC.ReportTemplate.Title = Convert.ToString(report.Description);
            // The fallback here differs from Init: when the description is empty the title comes
            // from the first top-level table's Description, not from the report Name.
            if (string.IsNullOrEmpty(cDC.ReportTemplate.Title))
            {
                if (cDC.Tables.Count > 0)
                {
                    cDC.ReportTemplate.Title = cDC.Tables[0].Description;
                }
            }

            return cDC;   
        }

        public void Init(poCustomReportInfo Report)
        {
            // Base state is initialised before any table or filter is added to Tables and
            // FilterModel below.
            base.Init();
            CustomReportID = Report.ID;

			_CustomReport = Report;

            // Description wins over Name; for example, Description "Sales" and Name "R1" give the
            // title "Sales".
            if (!string.IsNullOrEmpty(Convert.ToString(Report.Description)))
            {
                Description = Convert.ToString(Report.Description);
                ReportTemplate.Title = Convert.ToString(Report.Description); 
            }
            else
            {
                Description = Convert.ToString(Report.Name);
                ReportTemplate.Title = Convert.ToString(Report.Name); 
            }

            if (!string.IsNullOrEmpty(Report.Data.DBType) && !string.IsNullOrEmpty(Report.Data.ConnectionString))
            {
                dbType = Report.Data.DBType;
                connectionString = Report.Data.ConnectionString;
            }

            // SortNumber order matters: FindCustomTableInGroup only searches tables already added,
            // so a parent must sort before its detail tables. A detail table whose parent is not
            // found gets no relation and is not added to any group.
            foreach (var reportTable in Report.Data.Tables.OrderBy(p => p.SortNumber).ToList())
            {

                
                poCustomDataCollectorTable parentDetail = null;
                if (!string.IsNullOrEmpty(reportTable.ParentTableID))
                {
                    parentDetail = FindCustomTableInGroup(reportTable.ParentTableID, Tables);
                    if (parentDetail != null)
                    {
                        // The parent gets the join field as a hidden column so the key is loaded
                        // even when the report does not display it.
                        parentDetail.AddHiddenColumn(reportTable.ParentField);
                    }
                }

                var rTable = new poCustomDataCollectorTable( Report, reportTable);
                rTable.Init(this, parentDetail, AppContext);

                if (!string.IsNullOrEmpty(reportTable.ParentTableID))
                {
                    // The detail side mirrors the parent: it registers its link and carries its
                    // own join field as a hidden column.
                    rTable.RegisterDetailTable(reportTable); 
                    rTable.AddHiddenColumn(reportTable.DetailField);

                    if (parentDetail != null)
                    {
                        // For example, parent "Orders" and detail "Lines" give the relation name
                        // "REL_ORDERS_LINES".
                        rTable.RelationName = "REL_" + parentDetail.TableName.ToUpper() + "_" + rTable.TableName.ToUpper();
                    }

                    if (parentDetail != null)
                    {
                        parentDetail.Tables.Add(rTable);
                    }
                }
                else
                {
                    Tables.Add(rTable);
                }

            }


            // Filters are built in their configured Order, which is also the order they are added
            // to FilterModel.
            foreach (var fi in Report.Data.FilterInfo.OrderBy(p => p.Order))
            {

                poDataCollectorFilterModelItem flt = new poDataCollectorFilterModelItem();

                // User part and user parameter filters are not bound to a report table; their
                // TableID is kept verbatim as the table name, and the field type is derived from
                // the control type alone.
                bool isUserPartFilter = poCustomReportInfo.IsUserPartFilter(fi.TableID);
                bool isUserParameterFilter = poCustomReportInfo.IsUserParameterFilter(fi.TableID); 

                if (isUserPartFilter || isUserParameterFilter)
                {
                    flt.Behavior = poFilterItemBehavior.Custom;
                    flt.TableName = fi.TableID;

                    // ControlType.Value requires the control type to be set for these filters; a
                    // null control type throws InvalidOperationException here.
                    switch (fi.ControlType.Value)
                    {
                        case poDbTableInfoControlType.EditText:
                        case poDbTableInfoControlType.LookUpEdit:
                        case poDbTableInfoControlType.LookUpTreeEdit:
                        case poDbTableInfoControlType.LookUpMaster:
                        case poDbTableInfoControlType.ImageComboBoxEdit:
                            {
                                flt.FieldType = poSchemaDbFieldType.VarChar;
                                if (isUserParameterFilter)
                                {
                                    // Parameter filters accept one value only, so multiple
                                    // selection is switched off.
                                    flt.Flags[poFilterItemFlags.NoMultiCheck] = true;
                                }
                                break;
                            }

                        case poDbTableInfoControlType.CalcEdit:
                            flt.FieldType = poSchemaDbFieldType.Decimal;
                            break;

                        case poDbTableInfoControlType.DateTime:
                            {
                                flt.FieldType = poSchemaDbFieldType.DateTime;
                                // Starts false here; the DateTime branch further down turns it
                                // back on when the report asks for a suggested range.
                                flt.Flags[poFilterItemFlags.SuggestDateRange] = false;
                                break;
                            }
                        case poDbTableInfoControlType.CheckBox:
                        case poDbTableInfoControlType.DefaultYesNo:
                        case poDbTableInfoControlType.UnknownYesNo:
                        case poDbTableInfoControlType.SpinEdit:
                            flt.FieldType = poSchemaDbFieldType.Int32;
                            break;

                        case poDbTableInfoControlType.PictureEdit:
                            flt.FieldType = poSchemaDbFieldType.Blob;
                            break;
                    }
                }
                else
                {
                    flt.TableName = Report.GetTableName(fi.TableID);
                    // Table-bound filters keep the declared field type and fall back to Guid when
                    // none is declared.
                    flt.FieldType = fi.FieldType ?? poSchemaDbFieldType.Guid;
                }

                // For example, ColumnName "Amount" gives the filter name "fltAmount".
                flt.Name = "flt" + fi.ColumnName;
                flt.FieldName = fi.ColumnName;

                // Without a control type, the item keeps its default control type and provider.
                if (fi.ControlType.HasValue)
                {
                    flt.ControlType = fi.ControlType.Value;
                    flt.ProviderName = fi.ControlProvider;
                }

                if (flt.ControlType == poDbTableInfoControlType.LookUpEdit || flt.ControlType == poDbTableInfoControlType.LookUpMaster || flt.ControlType == poDbTableInfoControlType.LookUpTreeEdit)
                {
                    // A report-defined lookup is attached only when the application provider is
                    // not used (UseApplProvider 0) and a definition exists.
                    if (fi.UseApplProvider == 0 && fi.LookupFilterDefinition != null)
                    {
                        flt.Flags[poFilterItemFlags.IsUserLookUp] = fi.LookupFilterDefinition;
                    }
                    if (isUserPartFilter)
                    {
                        // Equal and NotEqual compare against a single value, so multi-selection is
                        // disabled for these lookups.
                        if (fi.UserFilterOperator == poCustomReportFilterOperEnum.Equal || fi.UserFilterOperator == poCustomReportFilterOperEnum.NotEqual)
                        {
                            flt.Flags[poFilterItemFlags.NoMultiCheck] = true; 
                        }
                    }
                }
                else if (flt.ControlType == poDbTableInfoControlType.DateTime)
                {
                    if (fi.SuggestDateRange == 1)
                    {
                        flt.Flags[poFilterItemFlags.SuggestDateRange] = true;
                    }
                }
                else if (flt.ControlType == poDbTableInfoControlType.EditText)
                {
                    if (isUserPartFilter)
                    {
                        if (fi.UserFilterOperator == poCustomReportFilterOperEnum.Equal || fi.UserFilterOperator == poCustomReportFilterOperEnum.NotEqual)
                        {
                            // Equal and NotEqual on text mark the filter for exact string
                            // comparison.
                            flt.Flags[poFilterItemFlags.StringEquals] = true;
                        }
                    }
                }


                if (fi.Required.HasValue)
                {
                    flt.Required = fi.Required.Value; 
                }
                flt.Caption = fi.Caption;

                if ((isUserPartFilter) || (isUserParameterFilter))
                {

                    // Custom filters are filed under the runtime type name of the first report
                    // table, not its Name; at least one report table must exist or indexing
                    // throws.
                    string defaultTableName = Report.Data.Tables[0].GetType().Name;

                    FilterModel.AddItem(defaultTableName, flt);
                }
                else
                {

                    // A filter whose TableID matches no report table is dropped without being
                    // added to the model.
                    var reportTable = Report.Data.Tables.Find(p => p.ID == fi.TableID);
                    if (reportTable != null)
                    {
                        FilterModel.AddItem(reportTable.Name, flt);
                    }

                }

            }

            // Export settings load only when the report is flagged for export (IsExport 1) and
            // names an export type.
            if (Report.IsExport == 1)
            {
                if (Report.Data.ExportType != null)
                {
                    loadExportSettings(Report);
                }
            }
        }


        /// <summary>
        /// Reads straight from the stored report rather than the dbType and connectionString
        /// fields, so it returns the values even when only one of them is set; it returns two nulls
        /// before Init.
        /// </summary>
        public void GetConnectionSettings(out string dbType, out string connectionString)
        {
            dbType = null;
            connectionString = null;
            if ((_CustomReport != null) && (_CustomReport.Data != null))
            {
                dbType = _CustomReport.Data.DBType;
                connectionString = _CustomReport.Data.ConnectionString;
            }
        }

        private void loadExportSettings(poCustomReportInfo a)
        {
            // Repeats the caller's checks, so the method also returns early when called directly
            // on a non-export report.
            if ((a.IsExport == 0) || (a.Data.ExportType == null))
            {
                return;
            }


            // Once _AppExpOptions is non-null, AfterLoadData skips adding the "Filters" table.
            _AppExpOptions = new Fenvovia.Libs.Base.AppExports.poAppExportOptions();
            if (a.Data.ExportType != null)
            {
                _AppExpOptions.ExportType = a.Data.ExportType.Value;
            }

            if (a.Data.ExportColCaptions != null)
            {
                // Stored as an integer flag: 1 means true and any other value means false.
                _AppExpOptions.ExportColCaptions = (a.Data.ExportColCaptions ?? 0) == 1;
            }
            if (a.Data.ExportShowSaveAsDialog != null)
            {
                _AppExpOptions.ShowSaveAsDialog = (a.Data.ExportShowSaveAsDialog ?? 0) == 1;
            }
            if (a.Data.ExportMasterDetailLayout != null)
            {
                _AppExpOptions.MasterDetailLayout = a.Data.ExportMasterDetailLayout.Value;
            }
            _AppExpOptions.Delimiter = a.Data.ExportDelimiter;

            _AppExpOptions.TextEncoding = a.Data.ReportTemplate.FileTextEncoding;
            _AppExpOptions.ExportFilename = a.Data.ReportTemplate.FileNameTemplate;

			// Only columns with their own export options produce column settings; with none,
			// ColumnsOptions is left as it is.
			var reportCols = a.Data.Columns.Where(p => p.ExportOptions != null).ToList();
			{
				if (reportCols.Count == 0 )
				{
					return;
				}
				if (_AppExpOptions.ColumnsOptions == null)
				{
					_AppExpOptions.ColumnsOptions = new List<Fenvovia.Libs.Base.AppExports.poAppExpColumnOptions>();
				}

				// Columns are grouped by TableID so that each column can be tagged with the name
				// of its table.
				var reportColsGrouped = reportCols.GroupBy(p => p.TableID);

				foreach (var item in reportColsGrouped)
				{
					foreach (var columnDefinition in item.ToList())
					{
						// Every such column's TableID must match a report table, since
						// reportTable.Name is read without a null check.
						var reportTable = a.Data.Tables.FirstOrDefault(p => p.ID == item.Key);
						_AppExpOptions.ColumnsOptions.Add
						(
							new Fenvovia.Libs.Base.AppExports.poAppExpColumnOptions
							{
								TableName = reportTable.Name,
								ColumnName = columnDefinition.Name,
								MaxLength = columnDefinition.ExportOptions.MaxLength,
								Padding = columnDefinition.ExportOptions.Padding,
								PaddingChar = columnDefinition.ExportOptions.PaddingChar,
								DateFormat = columnDefinition.ExportOptions.DateFormat,
								DecimalFormat = columnDefinition.ExportOptions.DecimalFormat,
								DecimalPlaces = columnDefinition.ExportOptions.DecimalPlaces,
								IntegerPlaces = columnDefinition.ExportOptions.IntegerPlaces,
								CopyFrom = columnDefinition.ExportOptions.CopyFrom,
								CopyLength = columnDefinition.ExportOptions.CopyLength,
								Trim = columnDefinition.ExportOptions.Trim
							}
						);
					}
				}
			}

        }

		/// <summary>
		/// Depth-first search for the table built from a given report table ID. It checks the whole
		/// group first, then recurses into each table's detail Tables, and the first match wins.
		/// Every table in the group must be a poCustomDataCollectorTable, or the lookup and the
		/// foreach cast throw. An empty ID returns null.
		/// </summary>
		private poCustomDataCollectorTable FindCustomTableInGroup(string parentTableID, List<poDataCollectorTable> tableGroup)
		{
			if (string.IsNullOrEmpty(parentTableID))
			{
				return null;
			}

			var result = tableGroup.Find(p => ((p as poCustomDataCollectorTable).GetReportTableID() == parentTableID)) as poCustomDataCollectorTable;


			if (result != null)
			{
				return result;
			}

			foreach (poCustomDataCollectorTable t in tableGroup)
			{
				result = FindCustomTableInGroup(parentTableID, t.Tables);
				if (result != null)
				{
					break;
				}
			}

			return result;
		}

        protected override void AfterLoadData(poDataCollectorStorage storage, DataSet ds)
        {
            base.AfterLoadData(storage, ds);
            // Only non-export reports get the "Filters" summary merged into the loaded DataSet.
            if (_AppExpOptions == null)
            {
                var dataTable = getReportFilterDataTable(storage);
                ds.Merge(dataTable);
            }

        }

        /// <summary>
        /// Builds the "Filters" table: one string column per filter named by suffix, where _1 is
        /// the "=" value, _2 the "&gt;=" bound and _3 the "&lt;=" bound, plus a single row of
        /// display values when storage is given. With no FilterInfo the table has no columns and no
        /// rows.
        /// </summary>
        private DataTable getReportFilterDataTable(poDataCollectorStorage a)
        {
            DataTable t = new System.Data.DataTable("Filters");


            if (_CustomReport.Data.FilterInfo.Count > 0)
            {


                foreach (var fi in _CustomReport.Data.FilterInfo.OrderBy(p => p.Order))
                {
                    string colname = string.Empty;

                    bool isUserPartFilter = poCustomReportInfo.IsUserPartFilter(fi.TableID);
                    bool isUserParameterFilter = poCustomReportInfo.IsUserParameterFilter(fi.TableID);


                    if (isUserPartFilter)
                    {
                        // Substring(2, Length - 3) drops the first two and the last character of
                        // both the table ID and the column name; for example, a 10-character ID
                        // keeps characters 2 to 8, seven in all.
                        colname = fi.TableID.Substring(2, fi.TableID.Length - 3) + fi.ColumnName.Substring(2, fi.ColumnName.Length - 3);
                    }
                    else if (isUserParameterFilter)
                    {
                        colname = poCustomReportInfo.GetUserParameterName(fi.ColumnName);
                    }
                    else
                    {
                        var reportTable = _CustomReport.Data.Tables.FirstOrDefault(p => p.ID == fi.TableID);
                        if (reportTable == null)
                        {
                            // Filters that point at an unknown table get no column.
                            continue;
                        }
                        string table = reportTable.Name;
                        // For example, table "Orders" and column "Date" give "Orders_Date"; with a
                        // DateTime control this yields Orders_Date_1, Orders_Date_2 and
                        // Orders_Date_3.
                        colname = table + "_" + fi.ColumnName;
                    }


                    DataColumn c = new DataColumn(colname + "_1", typeof(string));
                    c.Caption = fi.Caption + " =";
                    t.Columns.Add(c);

                    // Range columns exist only for table-bound filters with text, number, date or
                    // spin controls; custom filters get the "=" column alone.
                    if (!isUserPartFilter && !isUserParameterFilter)
                    {
                        if (((fi.ControlType == poDbTableInfoControlType.EditText) ||
                            (fi.ControlType == poDbTableInfoControlType.CalcEdit) ||
                            (fi.ControlType == poDbTableInfoControlType.DateTime) ||
                            (fi.ControlType == poDbTableInfoControlType.SpinEdit)))
                        {
                            DataColumn c2 = new DataColumn(colname + "_2", typeof(string));
                            c2.Caption = fi.Caption + " >=";

                            DataColumn c3 = new DataColumn(colname + "_3", typeof(string));
                            c3.Caption = fi.Caption + " <=";

                            t.Columns.Add(c2);
                            t.Columns.Add(c3);
                        }

                    }

                }



                // Without storage the table carries only column definitions and no row.
                if (a != null)
                {
                    var row = t.NewRow();

                    foreach (poDataCollectorStorageFilterItem sFilter in a.FilterItems)
                    {
                        string colValue = sFilter.DisplayValue;
                        string colname = string.Empty;
                        bool isUserPartFilter = poCustomReportInfo.IsUserPartFilter(sFilter.TableName);
                        bool isUserParameterFilter = poCustomReportInfo.IsUserParameterFilter(sFilter.TableName);

                        if (isUserPartFilter)
                        {
                            // Uses the same trimming as the column definitions above, so a storage
                            // item and its column resolve to the same name.
                            colname = sFilter.TableName.Substring(2, sFilter.TableName.Length - 3) +  sFilter.FieldName.Substring(2, sFilter.FieldName.Length - 3);
                        }
                        else if (isUserParameterFilter)
                        {
                            colname = poCustomReportInfo.GetUserParameterName(sFilter.FieldName);
                        }
                        else
                        {
                            // Table-bound names come from the FilterModel item built in Init, and
                            // the value is written only if a column of that name exists.
                            var fm = FilterModel.Items.FirstOrDefault(p => p.TableName == sFilter.TableName && p.FieldName == sFilter.FieldName);
                            if (fm == null)
                            {
                                continue;
                            }
                            colname = fm.TableName + "_" + fm.FieldName;
                        }


                        // Greater fills the ">=" column, Less the "<=" column, and any other kind
                        // the "=" column. The IndexOf checks skip values that have no column, and
                        // a later item for the same column overwrites an earlier one.
                        if (sFilter.WhereKind == poFilterItemWhereKindEnum.Greater)
                        {
                            if (t.Columns.IndexOf(colname + "_2") >= 0)
                            {
                                row[colname + "_2"] = colValue;
                            }
                        }
                        else if (sFilter.WhereKind == poFilterItemWhereKindEnum.Less)
                        {
                            if (t.Columns.IndexOf(colname + "_3") >= 0)
                            {
                                row[colname + "_3"] = colValue;
                            }
                        }
                        else
                        {
                            if (t.Columns.IndexOf(colname + "_1") >= 0)
                            {
                                row[colname + "_1"] = colValue;
                            }
                        }
                    }

                    t.Rows.Add(row);
                }
            }
            // Marks the row as unchanged so the merged table does not appear as pending changes in
            // the DataSet.
            t.AcceptChanges();
                
            return t;
          
        }

        /// <summary>
        /// Runs the base defaults first, then applies each report-defined default value to storage;
        /// table-bound filters are addressed by the resolved table name, and custom filters by
        /// their raw TableID.
        /// </summary>
        public override void ApplyFilterDefaultValues(poDataCollectorStorage storage)
        {
            base.ApplyFilterDefaultValues(storage);

            var fis = (_CustomReport.Data.FilterInfo.Where(p => p.DefaultValues != null && p.DefaultValues.Count > 0)).ToList();
            if (fis != null)
            {
                foreach (var fi in fis)
                {
                    var isUserPartFilter = poCustomReportInfo.IsUserPartFilter(fi.TableID);
                    var isUserParameterFilter = poCustomReportInfo.IsUserParameterFilter(fi.TableID); 
                    foreach (poCustomReportFilterDefaultValue fdValue in fi.DefaultValues)
                    {
                        string tableName = fi.TableID;
                        if (!isUserPartFilter && !isUserParameterFilter)
                        {
                            tableName = _CustomReport.GetTableName(fi.TableID);
                        }

                        object val = fdValue.Value;

                        // A ProposeDate flag replaces the stored value with a computed date, but
                        // only when GetProposedDateValue returns one; otherwise the stored value
                        // is kept.
                        if (fdValue.Flags != null && fdValue.Flags.ContainsKey(poFilterItemFlags.ProposeDate))
                        {
                            if (!poSys.IsNull(fdValue.Flags[poFilterItemFlags.ProposeDate]))
                            {
                                var propDate = this.GetProposedDateValue(Convert.ToInt32(fdValue.Flags[poFilterItemFlags.ProposeDate]));
                                if (propDate != null)
                                {
                                    val = propDate.Value;
                                }
                            }
                        }

                        SetFilterValue(storage, tableName, fi.ColumnName, fdValue.ValueKind, val);

                        if (fdValue.Flags != null)
                        {
                            
                            // When the default carries a text-matching flag, the flags are copied
                            // onto the Equal entry that SetFilterValue just created, so the match
                            // mode goes with the value. The Equal entry gets a clone rather than
                            // the report's own dictionary. GetFilterByFieldName must return a
                            // filter here, since its result is used without a null check.
                            if (fdValue.Flags.ContainsKey(poFilterItemFlags.LikeOnlyRight) || fdValue.Flags.ContainsKey(poFilterItemFlags.LikeOnlyLeft) || fdValue.Flags.ContainsKey(poFilterItemFlags.StringEquals))
                            {
                                var sFilter = storage.GetFilterByFieldName(tableName, fi.ColumnName);

                                if (sFilter.ContainsKey(poFilterItemCtrlEnum.Equal))
                                {
                                    if (sFilter[poFilterItemCtrlEnum.Equal] != null)
                                    {
                                        sFilter[poFilterItemCtrlEnum.Equal].Flags = poSys.CloneObject(fdValue.Flags);
                                    }
                                }
                            }
                            
                            
                        }
                    }
                }
            }
        }
    }
}
