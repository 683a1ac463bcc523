/*
 * Keeps a serializable snapshot of a data collector's report setup: filter values, user filters, a
 * flat list of tables with their columns, options, extensions, a report template and a render
 * type. CreateFromDataCollector fills the snapshot by walking the collector's table tree and
 * cloning its template. The other methods then change filter items and column visibility or
 * ordering in place, finding tables and columns by name without regard to case. Filter items are
 * matched by name with case counting. After deserialization, the callback puts empty defaults back
 * into members that may arrive null.
 */
using Fenvovia.Libs.Base.Reports;
using static Fenvovia.Libs.Base.Reports.poReportEngines;
using Fenvovia.Libs.Base.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.DataCollector
{
    [Serializable]
    public class poDataCollectorStorage : IDeserializationCallback
    {
        public List<poDataCollectorStorageFilterItem> FilterItems { get; private set; }

        public List<poDataCollectorStorageUserFilter> UserFilters { get; set; }

        public List<poDataCollectorStorageTable> Tables { get; private set; }

        public poDataCollectorStorageOptions Options { get; private set; }

        public Dictionary<string, object> Extensions { get; set; }

        public poReportTemplate ReportTemplate { get; set; }

        public ReportRenderTypeEnum RenderType { get; set; }

        /// <summary>
        /// Returns the first filter item whose name matches exactly, case included, or null.
        /// UpdateFilterItem uses the null result to decide whether to add a new item.
        /// </summary>
        public poDataCollectorStorageFilterItem this[string name]
        {
            get
            {
                return FilterItems.Find((p) => string.Compare(p.Name, name) == 0);
            }
        }

        /// <summary>
        /// Every collection starts empty and not null, and RenderType starts as Dynamic, so callers
        /// can add to the collections without checking.
        /// </summary>
        public poDataCollectorStorage()
        {
            FilterItems = new List<poDataCollectorStorageFilterItem>();
            UserFilters = new List<poDataCollectorStorageUserFilter>();
            Tables = new List<poDataCollectorStorageTable>();
            Options = new poDataCollectorStorageOptions();

            Extensions = new Dictionary<string, object>();
            ReportTemplate = new poReportTemplate();

            RenderType = ReportRenderTypeEnum.Dynamic;
        }

        /// <summary>
        /// Only Tables and ReportTemplate are filled; filter items, user filters, options and
        /// extensions keep their defaults. Tables are appended, so existing entries stay.
        /// </summary>
        private void FillTables(poDataCollector dataCollector)
        {
            RecursivFillTables(dataCollector.Tables);
            ReportTemplate = poSys.CloneObject(dataCollector.ReportTemplate);
        }

        /// <summary>
        /// Depth-first pre-order: each table is added before its child tables. A parent with
        /// children A and B, where A has child A1, gives parent, A, A1, B. The nesting is lost, and
        /// Tables is one flat list.
        /// </summary>
        private void RecursivFillTables(List<poDataCollectorTable> tables)
        {
            foreach (var tbl in tables)
            {
                var storageTbl = new poDataCollectorStorageTable()
                {
                    Name = tbl.Name,
                    ColumnCaptions = tbl.ColumnCaptions,
                    CustomCaption = tbl.CustomCaption,
                    Visible = tbl.Visible,
                    StartNewPage = tbl.StartNewPage,
                    PrintHeadersOnEveryPage = tbl.PrintHeadersOnEveryPage,
                    BandStyleID = tbl.BandStyleID,
                    FooterStyleID = tbl.FooterStyleID,
                    GroupStyleID = tbl.GroupStyleID,
                    HeaderStyleID = tbl.HeaderStyleID,
                    PrintIfDetailEmpty = tbl.PrintIfDetailEmpty,
                    GridStyles = tbl.GridStyles
                };

                foreach (var col in tbl.Columns)
                {
                    // Each column goes through a serialize and deserialize round trip instead of
                    // being added directly, so the storage holds its own column objects. Later
                    // changes to Visible or OrderID then work on those objects.
                    storageTbl.Columns.Add(poSys.Deserialize<poDataCollectorTableColumn>(poSys.Serialize(col, false), false));
                }

                foreach (var col in tbl.Sorting)
                {
                    storageTbl.Sorting.Add(col);
                }

                foreach (var col in tbl.Grouping)
                {
                    storageTbl.Grouping.Add(col);
                }

                Tables.Add(storageTbl);

                RecursivFillTables(tbl.Tables);
            }
        }


        /// <summary>
        /// Options, filters and extensions stay as the constructor set them.
        /// </summary>
        public static poDataCollectorStorage CreateFromDataCollector(poDataCollector dataCollector)
        {
            var storage = new poDataCollectorStorage();
            storage.FillTables(dataCollector);
            return storage;
        }

        public void ClearFilterItems()
        {
            FilterItems.Clear();
        }

        /// <summary>
        /// Does nothing when the name is null or empty or filterDef is null. An existing item with
        /// the same exact name is updated in place rather than duplicated.
        /// </summary>
        public void UpdateFilterItem(string name, poDataCollectorFilterModelItem filterDef, object value, poFilterItemWhereKindEnum whereKind, Dictionary<Enum, object> flags, string displayValue)
        {
            if (string.IsNullOrEmpty(name) || filterDef == null)
                return;

            var filterItem = this[name];
            var isNew = false;

            if (filterItem == null)
            {
                filterItem = new poDataCollectorStorageFilterItem();
                filterItem.Name = name;
                isNew = true;
            }

            filterItem.Behavior = filterDef.Behavior;
            filterItem.CollectorTable = filterDef.CollectorTable;
            filterItem.FieldKind = filterDef.FieldKind;
            filterItem.TableName = filterDef.TableName;
            filterItem.FieldName = filterDef.FieldName;
            // WhereKind, Value and DisplayValue are always overwritten, even with null.
            filterItem.WhereKind = whereKind;
            filterItem.Value = value;

            // Flags are merged, not replaced. Given keys overwrite earlier values, keys not passed
            // keep their earlier values, and null flags leave the existing ones untouched.
            if (flags != null)
            {
                foreach (var item in flags)
                {
                    filterItem.Flags[item.Key] = item.Value;
                }
            }

            filterItem.DisplayValue = displayValue;

            // A new item is added only after all its fields are set.
            if (isNew)
                FilterItems.Add(filterItem);
        }


        /// <summary>
        /// Deserialization through a formatter does not run the constructor, so members missing
        /// from older data could stay null. Only Options, Extensions, ReportTemplate and
        /// UserFilters get defaults here; FilterItems and Tables do not.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (poSys.IsNull(Options))
                Options = new poDataCollectorStorageOptions();

            if (poSys.IsNull(Extensions))
                Extensions = new Dictionary<string, object>();

            if (poSys.IsNull(ReportTemplate))
                ReportTemplate = new poReportTemplate();

            if (poSys.IsNull(UserFilters))
                UserFilters = new List<poDataCollectorStorageUserFilter>();
        }

        /// <summary>
        /// Gives back an empty dictionary only when both names are empty. If one of them is empty,
        /// the search still runs with both values. The name suffix picks the key: "_1" gives Equal,
        /// "_2" Greater and "_3" Less, and other items are skipped. For example, Price_1 and
        /// Price_3 give {Equal: Price_1, Less: Price_3}. Two matching items with the same suffix
        /// make Dictionary.Add throw.
        /// </summary>
        public Dictionary<poFilterItemCtrlEnum, poDataCollectorStorageFilterItem> GetFilterByFieldName(string tableName, string fieldName)
        {
            var ret = new Dictionary<poFilterItemCtrlEnum, poDataCollectorStorageFilterItem>();

            if (string.IsNullOrEmpty(tableName) && string.IsNullOrEmpty(fieldName))
                return ret;

            foreach (var fi in this.FilterItems.FindAll(p => poSys.IsEquals(p.TableName, tableName) && poSys.IsEquals(p.FieldName, fieldName)))
            {
                if (fi.Name.EndsWith("_1"))
                {
                    ret.Add(poFilterItemCtrlEnum.Equal, fi);
                }
                else if (fi.Name.EndsWith("_2"))
                {
                    ret.Add(poFilterItemCtrlEnum.Greater, fi);
                }
                else if (fi.Name.EndsWith("_3"))
                {
                    ret.Add(poFilterItemCtrlEnum.Less, fi);
                }
            }

            return ret;
        }

        /// <summary>
        /// Covers every table in the flat list, nested ones included.
        /// </summary>
        public void MakeAllFieldsInvisible()
        {
            foreach (var tbl in Tables)
            {
                foreach (var fld in tbl.Columns)
                {
                    fld.Visible = 0;
                }
            }
        }

        /// <summary>
        /// Only the first table whose name matches, case ignored, is changed. An unknown name
        /// changes nothing.
        /// </summary>
        public void MakeAllFieldsInvisible(string tableName)
        {
            var dataTable = Tables.FirstOrDefault(t => string.Compare(t.Name, tableName, true) == 0);
            if (dataTable != null)
            {
                dataTable.Columns.ForEach(c => c.Visible = 0);
            }
        }

        /// <summary>
        /// The callback is not called when no table matches. It receives null when the table exists
        /// but has no matching column, so it must handle null.
        /// </summary>
        public void SetField(string tableName, string fieldName, Action<poDataCollectorTableColumn> callback)
        {
            for (int tblIndex = 0; tblIndex < Tables.Count; tblIndex++)
            {
                if (string.Compare(Tables[tblIndex].Name, tableName, true) == 0)
                {
                    callback(Tables[tblIndex].Columns.FirstOrDefault(p => string.Compare(p.FieldName, fieldName, true) == 0));
                    return;
                }
            }
        }


        /// <summary>
        /// Renumbers OrderID by sorting on OrderID and, among equal IDs, putting higher Visible
        /// first. Without fromNum, all columns become 1..n. For example, A(5), B(2, Visible 0) and
        /// C(2, Visible 1) become C=1, B=2, A=3. An unknown table is left as it is.
        /// </summary>
        public void FixColumnOrdering(string tableName, int? fromNum)
        {
            for (int tblIndex = 0; tblIndex < Tables.Count; tblIndex++)
            {
                if (string.Compare(Tables[tblIndex].Name, tableName, true) == 0)
                {
                    List<poDataCollectorTableColumn> orderedCols = null;
                    if (!fromNum.HasValue)
                    {
                        orderedCols = Tables[tblIndex].Columns.OrderBy(c => c.OrderID).ThenByDescending(p => p.Visible).ToList();
                    }
                    else
                    {
                        // Only columns with OrderID at or above fromNum are renumbered, starting
                        // at fromNum. For example, fromNum 3 with IDs 1, 4, 4 and 9 leaves 1 alone
                        // and turns the rest into 3, 4 and 5.
                        orderedCols = Tables[tblIndex].Columns.Where(p => p.OrderID >= fromNum.GetValueOrDefault() && fromNum.HasValue).OrderBy(c => c.OrderID).ThenByDescending(p => p.Visible).ToList();
                    }

                    for (int colIndex = 0; colIndex < orderedCols.Count; colIndex++)
                    {
                        if (!fromNum.HasValue)
                        {
                            orderedCols[colIndex].OrderID = colIndex + 1;
                        }
                        else
                        {
                            orderedCols[colIndex].OrderID = fromNum.Value + colIndex;
                        }
                    }

                    return;
                }
            }
        }


        /// <summary>
        /// The new filter is not added to UserFilters, so the caller must add it. Two filters
        /// created without adding them in between get the same Order.
        /// </summary>
        public poDataCollectorStorageUserFilter CreateUserFilter(string collectorTable, string tableName, poDataCollectorTableColumn col)
        {
            var uf = new poDataCollectorStorageUserFilter();

            uf.Behavior = poFilterItemBehavior.User;
            uf.FieldKind = poFilterFieldKindEnum.Field;

            // Convert.ToInt16 throws OverflowException once the count plus one passes 32767.
            uf.Order = Convert.ToInt16(UserFilters.Count + 1);

            uf.CollectorTable = collectorTable;
            uf.TableName = tableName;

            // With a null column, only behavior, kind, order and the table names are set.
            // FieldName, FieldType, Caption and ControlType keep their defaults.
            if (col != null)
            {
                uf.FieldName = col.FieldName;
                uf.FieldType = col.CustomFieldDataType;
                uf.Caption = col.Description;

                // Picks the editor from the field type: Int64 and Int32 get a spin editor, Int16 a
                // yes/no control, Decimal a calculator, DateTime a date editor, Guid a lookup, and
                // any other type plain text.
                switch (col.CustomFieldDataType)
                {
                    case poSchemaDbFieldType.Int64:
                    case poSchemaDbFieldType.Int32:
                        uf.ControlType = poDbTableInfoControlType.SpinEdit;
                        break;
                    case poSchemaDbFieldType.Int16:
                        uf.ControlType = poDbTableInfoControlType.DefaultYesNo;
                        break;
                    case poSchemaDbFieldType.Decimal:
                        uf.ControlType = poDbTableInfoControlType.CalcEdit;
                        break;
                    case poSchemaDbFieldType.DateTime:
                        uf.ControlType = poDbTableInfoControlType.DateTime;
                        break;
                    case poSchemaDbFieldType.Guid:
                        uf.ControlType = poDbTableInfoControlType.LookUpEdit;
                        break;
                    default:
                        uf.ControlType = poDbTableInfoControlType.EditText;
                        break;
                }
            }

            return uf;
        }
    }
}
