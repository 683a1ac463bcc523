/*
 * Builds a report data collector from a saved report-generator design, which is either loaded by
 * ID and deserialized or passed in directly. Init mirrors the design's master/detail tree as
 * collector tables, turns each design filter into a filter model item, decides whether application
 * languages are needed, and sets up export options. The static factories run Init(report) and then
 * copy the application arguments and info onto the report template; the storage overload then also
 * runs the base Init with that storage. Views and their select queries are cached in a tuple list
 * keyed by logical name, which Init builds and PopulateSelectedFields extends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Reeb.SqlOM;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.ReportGenerator;
using Fenvovia.Libs.Base.Reports;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.AppExports;


namespace Fenvovia.Libs.Base.DataCollector
{
    [poSchemaDataCollector("Fenvovia", "ReportGenerator")]
    public class poReportGeneratorDataCollector : poDataCollector
    {
        /// <summary>
        /// Set by PopulateSelectedFields while Init runs; when true, Init loads the application
        /// languages into Languages.
        /// </summary>
        internal bool hasMultilingualFields = false;

        public poReportGeneratorDataCollector()
        {
        }

        /// <summary>
        /// Reads the serialized design from the poData column of the first row of the first
        /// returned table, so the call must return at least one row; with no row the Rows[0]
        /// indexer throws.
        /// </summary>
        public static poReportGeneratorDataCollector CreateFromReportGeneratorReport(IpoAppContext appContext, string reportID)
        {
            DataSet ds = appContext.CallObjectMethod<DataSet>("Fenvovia", "ReportGenerator", "GetReport",
                new object[] { reportID });

            poReportGeneratorDesign report = poSys.Deserialize<poReportGeneratorDesign>((byte[])ds.Tables[0].Rows[0]["poData"], true);

            return CreateFromReportGeneratorReport(appContext, report);
        }

        public static poReportGeneratorDataCollector CreateFromReportGeneratorReport(IpoAppContext appContext, poReportGeneratorDesign report)
        {
            // A null design produces a null collector instead of an exception.
            if(report == null)
            {
                return null;
            }

            poReportGeneratorDataCollector dc = new poReportGeneratorDataCollector() { AppContext = appContext };

            // Init runs before the template is filled in. The application arguments are cleared
            // and then re-added, so the template ends up holding exactly the design's arguments
            // with no leftovers.
            dc.Init(report);
            dc.ReportTemplate.ApplicationArgs.Clear();
            dc.ReportTemplate.ApplicationArgs.AddRange(report.ApplicationArgs);
            dc.ReportTemplate.Info = report.Info;

            return dc;
        }

        public static poReportGeneratorDataCollector CreateFromReportGeneratorReport(IpoAppContext appContext, string reportID, poDataCollectorStorage storage)
        {
            poReportGeneratorDataCollector dc = CreateFromReportGeneratorReport(appContext, reportID);

            // This is the base Init overload taking storage, applied after the design-based Init
            // has already built the tables and filters.
            dc.Init(appContext, storage);

            return dc;
        }

        public void Init(poReportGeneratorDesign report)
        {
            base.Init();

            this.Description = report.Description;

            // The table tree must exist before the filter loop below, because each filter is
            // attached through FindTable over Tables.
            this.AddTables(report, null, null);

            // Cache of (logical name, view, select query) tuples; it is later handed to
            // PopulateSelectedFields so views resolved here are not looked up again.
            List<Tuple<string, poReportGeneratorView, poSelectQuery>> viewAndQueryList = new List<Tuple<string, poReportGeneratorView, poSelectQuery>>();

            // Filters are processed in OrderID order, so their items are added to FilterModel in
            // that order.
            foreach (var fi in report.Filters.OrderBy(x => x.OrderID))
            {
                // On the first filter for a logical name, the first view with that logical name is
                // fetched and a select query over all its field names is built. If no view
                // matches, nothing is cached and every filter for that name is skipped.
                if (viewAndQueryList.FirstOrDefault(p => p.Item1 == fi.TableLogicalName) == null)
                {
                    List<poReportGeneratorView> views = poSchemaManager.Instance.GetItems<poSchemaReportGeneratorViewAttribute, poReportGeneratorView>(this.AppContext).Where(p => p.LogicalName == fi.TableLogicalName).ToList();

                    if (views != null && views.Count > 0)
                    {
                        poReportGeneratorView view = views[0];
                        poSelectQuery q = view.SelectQuery(view.GetViewFieldNames());

                        viewAndQueryList.Add(new Tuple<string, poReportGeneratorView, poSelectQuery>(fi.TableLogicalName, view, q));
                    }
                }

                poDataCollectorFilterModelItem fil = null;
                poSelectQuery q1 = viewAndQueryList.FirstOrDefault(p => p.Item1 == fi.TableLogicalName)?.Item3;
                poReportGeneratorView v = viewAndQueryList.FirstOrDefault(p => p.Item1 == fi.TableLogicalName)?.Item2;

                if(q1 != null && v != null)
                {
                    // Resolution goes through four cases in order: the column maps to a real
                    // field, it is a raw expression, the view field names an enum table and field,
                    // or the actual name is taken from the query.
                    SelectColumn sc = q1.Columns.FindColumnByAlias(fi.FieldName);

                    if(sc != null)
                    {
                        poReportGeneratorViewField viewField = v.Fields.FirstOrDefault(p => p.Name == fi.FieldName);

                        if (viewField != null)
                        {
                            if (!string.IsNullOrEmpty(sc.GetRealField()))
                            {
                                FromTerm ft = q1.GetFieldTable(fi.FieldName);

                                // When the column's from-term expression equals the type name of
                                // poConstantsGui.FilterClasses, the filter is filled in entirely
                                // from the view field's metadata, with no database schema lookup.
                                if (ft.Expr == typeof(poConstantsGui.FilterClasses).ToString())
                                {
                                    fil = new poDataCollectorFilterModelItem();
                                    fil.TableName = ft.RefName;
                                    fil.Name = "flt" + fi.FieldName;
                                    fil.FieldName = sc.GetRealField();

                                    fil.ControlType = viewField.ControlType;
                                    fil.ProviderName = viewField.ProviderName;

                                    fil.FieldType = viewField.FieldType;
                                    fil.FieldKind = poFilterFieldKindEnum.Field;
                                    fil.Width = viewField.Width;
                                    fil.BrowserName = viewField.BrowserName;
                                    fil.BrowserRetField = viewField.BrowserRetField;
                                }
                                else
                                {
                                    string dbField = sc.GetRealField();
                                    poSchemaDbTable dbTbl = this.AppContext.GetService<IpoDbSchemaFactory>().GetDbTableFromCache(ft.Expr);

                                    // The filter is keyed as "domain;table;field"; for example
                                    // domain "S", table "ORDERS" and field "DATE" give
                                    // "S;ORDERS;DATE".
                                    fil = new poDataCollectorFilterModelItem(AppContext, dbTbl.Domain + ";" + ft.Expr + ";" + dbField);

                                    // LookUpTreeEdit copies the provider, DateTime suggests a date
                                    // range and time, and any other control type gets the view
                                    // field's browser settings instead.
                                    if (viewField.ControlType == poDbTableInfoControlType.LookUpTreeEdit)
                                    {
                                        fil.ControlType = poDbTableInfoControlType.LookUpTreeEdit;
                                        fil.ProviderName = viewField.ProviderName;
                                    }
                                    else if (viewField.ControlType == poDbTableInfoControlType.DateTime)
                                    {
                                        fil.Flags[poFilterItemFlags.SuggestDateRange] = true;
                                        fil.Flags[poFilterItemFlags.SuggestTime] = true;
                                    }
                                    else
                                    {
                                        fil.BrowserName = viewField.BrowserName;
                                        fil.BrowserRetField = viewField.BrowserRetField;
                                    }

                                    fil.TableName = ft.RefName;
                                    fil.Name = "flt" + fi.FieldName;
                                    fil.FieldName = dbField;
                                }

                                // Applies to both sub-branches of the real-field case.
                                fil.Caption = fi.Caption;
                            }
                            else if (!string.IsNullOrEmpty(sc.GetRawExpression()))
                            {
                                fil = new poDataCollectorFilterModelItem();
                                // An expression column has no database field, so the filter uses
                                // the column alias as its field name under the query's base table.
                                // Width, type, control and provider all come from the view field.
                                fil.FieldKind = poFilterFieldKindEnum.Expression;
                                fil.TableName = q1.BaseTable.RefName;
                                fil.Name = "flt" + fi.FieldName;
                                fil.FieldName = fi.FieldName;
                                fil.Caption = fi.Caption;
                                fil.Width = 100;
                                fil.FieldType = poSchemaDbFieldType.VarChar;
                                fil.ControlType = poDbTableInfoControlType.EditText;

                                fil.Width = viewField.Width;
                                fil.FieldType = viewField.FieldType;
                                fil.ControlType = viewField.ControlType;
                                fil.ProviderName = viewField.ProviderName;

                                fil.BrowserName = viewField.BrowserName;
                                fil.BrowserRetField = viewField.BrowserRetField;
                            }
                            else if (!string.IsNullOrEmpty(viewField.EnumTableAlias) && !string.IsNullOrEmpty(viewField.EnumFieldName))
                            {
                                // The filter is built on the table behind the enum alias and named
                                // after the enum field, not after the design filter's field.
                                FromTerm enumFt = q1.FromClause.GetFromTerm(viewField.EnumTableAlias);
                                poSchemaDbTable dbEnumTbl = this.AppContext.GetService<IpoDbSchemaFactory>().GetDbTableFromCache(enumFt.Expr);

                                fil = new poDataCollectorFilterModelItem(AppContext, dbEnumTbl.Domain + ";" + enumFt.Expr + ";" + viewField.EnumFieldName);
                                fil.TableName = enumFt.RefName;
                                fil.Name = "flt" + viewField.EnumFieldName;
                                fil.FieldName = viewField.EnumFieldName;
                                fil.Caption = fi.Caption;

                                fil.BrowserName = viewField.BrowserName;
                                fil.BrowserRetField = viewField.BrowserRetField;

                            }
                            else
                            {
                                FromTerm ft = q1.GetFieldTable(fi.FieldName);
                                // If the query gives no actual name, fil stays null and this
                                // filter is dropped.
                                string dbField = q1.GetFieldActualName(viewField.Name);

                                if(!string.IsNullOrEmpty(dbField))
                                {
                                    poSchemaDbTable dbTbl = this.AppContext.GetService<IpoDbSchemaFactory>().GetDbTableFromCache(ft.Expr);

                                    fil = new poDataCollectorFilterModelItem(AppContext, dbTbl.Domain + ";" + ft.Expr + ";" + dbField);
                                    fil.TableName = ft.RefName;
                                    fil.Name = "flt" + fi.FieldName;
                                    fil.Caption = fi.Caption;
                                    fil.BrowserName = viewField.BrowserName;
                                    fil.BrowserRetField = viewField.BrowserRetField;
                                }
                            }

                            if (fil != null)
                            {
                                // The owning table is found by matching its Name against the
                                // filter's logical table name. If no table matches, the filter is
                                // silently dropped.
                                poDataCollectorTable t = FindTable(Tables, fi.TableLogicalName);

                                if(t != null)
                                {
                                    this.FilterModel.AddItem(t.TableName, fil);
                                }
                            }
                        }
                    }
                }
            }

            // Runs after the filter loop so that it reuses the views the loop already cached.
            PopulateSelectedFields(Tables, viewAndQueryList);

            if (hasMultilingualFields)
            {
                this.Languages = this.AppContext.SchemaApplication.GetApplicationLanguages(this.AppContext);
            }


            this.ReportTemplate.FileTextEncoding = report.TextEncoding;
            this.ReportTemplate.FileNameTemplate = report.ExportFilename;

            // Export options are set only when IsExport is 1 and an export type is present;
            // InitExportOptions checks both conditions again itself.
            if (report.IsExport == 1)
            {
                if (report.ExportType.HasValue)
                {
                    InitExportOptions(report);
                }
            }
        }

        /// <summary>
        /// Walks the table tree depth-first and sets hasMultilingualFields when any column, sort or
        /// group field of a table is marked Multilingual in that table's view. It recurses into
        /// child tables only while the flag is false and stops at the first true; a true result
        /// makes every enclosing loop break too, so it stays true. Child tables of a table with no
        /// matching view are never visited.
        /// </summary>
        private void PopulateSelectedFields(List<poDataCollectorTable> tables, List<Tuple<string, poReportGeneratorView, poSelectQuery>> viewAndQueryList)
        {
            foreach (var tbl in tables)
            {
                // The cast holds because AddTables only creates
                // poReportGeneratorDataCollectorTable instances.
                poReportGeneratorDataCollectorTable dcTbl = (poReportGeneratorDataCollectorTable)tbl;

                if (viewAndQueryList.FirstOrDefault(p => p.Item1 == dcTbl.GetRealTableName()) == null)
                {
                    List<poReportGeneratorView> views = poSchemaManager.Instance.GetItems<poSchemaReportGeneratorViewAttribute, poReportGeneratorView>(this.AppContext).Where(p => p.LogicalName == dcTbl.GetRealTableName()).ToList();

                    if (views != null && views.Count > 0)
                    {
                        poReportGeneratorView view = views[0];
                        poSelectQuery q = view.SelectQuery(view.GetViewFieldNames());

                        viewAndQueryList.Add(new Tuple<string, poReportGeneratorView, poSelectQuery>(dcTbl.GetRealTableName(), view, q));
                    }
                }

                poReportGeneratorView v = viewAndQueryList.FirstOrDefault(p => p.Item1 == dcTbl.GetRealTableName())?.Item2;

                if (v != null)
                {
                    List<string> mlFields = v.Fields.Where(p => p.Multilingual == 1).Select(p => p.Name).ToList();

                    // Assigned, not OR-ed, for each table that has a view. This is correct only
                    // because the loop breaks as soon as the flag is true.
                    hasMultilingualFields = mlFields.Count > 0 && (dcTbl.Columns.FirstOrDefault(p => mlFields.Contains(p.FieldName)) != null ||
                        dcTbl.Sorting.FirstOrDefault(p => mlFields.Contains(p.FieldName)) != null || dcTbl.Grouping.FirstOrDefault(p => mlFields.Contains(p.FieldName)) != null);


                    if (hasMultilingualFields == false)
                    {
                        PopulateSelectedFields(tbl.Tables, viewAndQueryList);
                    }

                    if (hasMultilingualFields)
                    {
                        break;
                    }
                }
            }
        }

        private void InitExportOptions(poReportGeneratorDesign report)
        {
            // Guard that makes the method a no-op for non-export designs even when it is called
            // directly.
            if (report.IsExport == 0 || report.ExportType == null)
            {
                return;
            }

            _AppExpOptions = new poAppExportOptions();
            // Nullable settings are copied only when they are present, so otherwise the defaults
            // of poAppExportOptions stay. For the flags, only 1 means true; any other value sets
            // false.
            if (report.ExportType != null) _AppExpOptions.ExportType = report.ExportType.Value;
            if (report.ExportColCaptions != null)
                _AppExpOptions.ExportColCaptions = report.ExportColCaptions == 1 ? true : false;
            if (report.ShowSaveAsDialog != null)
                _AppExpOptions.ShowSaveAsDialog = report.ShowSaveAsDialog == 1 ? true : false;
            if (report.MasterDetailLayout != null)
                _AppExpOptions.MasterDetailLayout = report.MasterDetailLayout.Value;
            // Delimiter, encoding and file name are copied as they are, null values included.
            _AppExpOptions.Delimiter = report.Delimiter;
            _AppExpOptions.TextEncoding = report.TextEncoding;
            _AppExpOptions.ExportFilename = report.ExportFilename;

            InitExportOptionsForReportFields(report);
        }

        /// <summary>
        /// Adds column export options for every field that has ExportOptions, then recurses through
        /// the detail designs. Options from all levels accumulate in the single ColumnsOptions
        /// list, which is created only when it is still null.
        /// </summary>
        private void InitExportOptionsForReportFields(poReportGeneratorDesign report)
        {
            if (report.Fields != null && report.Fields.Count > 0)
            {
                if (report.Fields.Exists(f => f.ExportOptions != null))
                {
                    if (_AppExpOptions.ColumnsOptions == null)
                    {
                        _AppExpOptions.ColumnsOptions = new List<poAppExpColumnOptions>();
                    }

                    string tableName = report.LogicalObjectName;

                    // Drops everything up to the first ';' of the logical object name; for example
                    // "S;ORDERS" becomes "ORDERS". A name without ';' is used unchanged.
                    int ix = tableName.IndexOf(';');
                    if (ix > -1)
                    {
                        tableName = tableName.Substring(ix + 1);
                    }

                    foreach (var fi in report.Fields.FindAll(f => f.ExportOptions != null))
                    {
                        _AppExpOptions.ColumnsOptions.Add(new poAppExpColumnOptions()
                        {
                            TableName = tableName,
                            ColumnName = fi.FieldName,
                            MaxLength = fi.ExportOptions.MaxLength,
                            Padding = fi.ExportOptions.Padding,
                            PaddingChar = fi.ExportOptions.PaddingChar,
                            DateFormat = fi.ExportOptions.DateFormat,
                            DecimalFormat = fi.ExportOptions.DecimalFormat,
                            DecimalPlaces = fi.ExportOptions.DecimalPlaces,
                            IntegerPlaces = fi.ExportOptions.IntegerPlaces,
                            CopyFrom = fi.ExportOptions.CopyFrom,
                            CopyLength = fi.ExportOptions.CopyLength,
                            Trim = fi.ExportOptions.Trim
                        });
                    }
                }

            }

            // Details are visited even when this level has no fields.
            if (report.Details != null)
            {

                foreach (var det in report.Details)
                {
                    InitExportOptionsForReportFields(det.Detail);
                }
            }
        }

        /// <summary>
        /// Checks every table at the current level first and only then descends into each child
        /// list in turn. It returns the first match, or null when the name is found nowhere.
        /// </summary>
        private poDataCollectorTable FindTable(List<poDataCollectorTable> tables, string tableName)
        {
            poDataCollectorTable result = null;

            result = tables.Find(p => p.Name == tableName);

            if(result == null)
            {
                foreach(var t in tables)
                {
                    if(t.Tables != null)
                    {
                        result = FindTable(t.Tables, tableName);

                        if(result != null)
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Creates the collector table for a design and hangs it under the collector root (when
        /// parentTable is null) or under the parent's Tables, then recurses for each detail design.
        /// </summary>
        private void AddTables(poReportGeneratorDesign report, poDataCollectorTable parentTable, poReportGeneratorView parentView)
        {
            poReportGeneratorDataCollectorTable dt = new poReportGeneratorDataCollectorTable(report);

            dt.Init(this, parentTable, this.AppContext);

            if (parentTable == null)
            {
                this.Tables.Add(dt);
            }
            else
            {
                parentTable.Tables.Add(dt);

                // Registers the detail of the parent view whose DetailType equals this design's
                // logical object name. The relation name is the parent and child table names in
                // upper case; for example "Orders" and "Lines" give "REL_ORDERS_LINES".
                if (parentView != null)
                {
                    var dtlView = parentView.Details.Find(p => p.DetailType == report.LogicalObjectName);

                    dt.RegisterDetailTable(dtlView);
                    dt.RelationName = "REL_" + parentTable.TableName.ToUpper() + "_" + dt.TableName.ToUpper();
                }
            }

            if (report.Details != null)
            {
                foreach (var mr in report.Details)
                {
                    // The view is looked up by this design's own logical name, so each child
                    // receives its parent's view. If no view matches, parentView keeps the value
                    // passed in.
                    List<poReportGeneratorView> views = poSchemaManager.Instance.GetItems<poSchemaReportGeneratorViewAttribute, poReportGeneratorView>(this.AppContext).Where(p => p.LogicalName == report.LogicalObjectName).ToList();

                    if (views != null && views.Count > 0)
                    {
                        parentView = views[0];
                    }

                    this.AddTables(mr.Detail, dt, parentView);
                }
            }
        }

        /// <summary>
        /// After the base load, every storage table with PrintIfDetailEmpty equal to 0 has its
        /// master rows with empty details removed.
        /// </summary>
        protected override void AfterLoadData(poDataCollectorStorage storage, DataSet ds)
        {
            base.AfterLoadData(storage, ds);

            foreach (poDataCollectorStorageTable tbl in storage.Tables)
            {
                if(tbl.PrintIfDetailEmpty == 0)
                {
                    string tableName = tbl.Name;
                    // Storage names may carry a prefix before ';' that is stripped; for example
                    // "S;LINES" becomes "LINES".
                    int i = tbl.Name.IndexOf(';');

                    if(i > -1)
                    {
                        tableName = tbl.Name.Substring(i + 1);
                    }

                    this.RemoveMasterRowsIfEmptyDetails(tableName);
                }
            }
        }
    }


 }
