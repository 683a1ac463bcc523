/*
 * Turns a report generator design into a data collector table. The constructor copies the design's
 * name, description, ordered fields, grouping and sorting into columns and settings. Grouped or
 * sorted fields that are not already columns become hidden columns. Init attaches the app context,
 * collector and optional parent table, then builds the query once through CheckIfDataExists before
 * calling the parameterless Init. CreateQuery and CustomProcessQuery both look up report generator
 * views by the design's full logical object name and hand the matching view the field names it
 * should work with.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.DataCollector
{
    public class poReportGeneratorDataCollectorTable : poDataCollectorTable
    {
        /// <summary>
        /// Keeps the full logical object name, including any part before a semicolon.
        /// GetRealTableName returns it, and both view lookups compare against it.
        /// </summary>
        internal String _logicalObjectName;
        public override string GetRealTableName()
        {
            return _logicalObjectName;
        }

        public poReportGeneratorDataCollectorTable(Fenvovia.Libs.Base.ReportGenerator.poReportGeneratorDesign report)
        {
            this.Name = report.LogicalObjectName;

            // If the name contains a semicolon, TableName keeps only the text after the first one.
            // For example, "Sales;Orders" gives TableName "Orders" while Name stays
            // "Sales;Orders".
            var index = report.LogicalObjectName.IndexOf(';');
            if (index > -1)
            {
                this.TableName = report.LogicalObjectName.Substring(index + 1);
            }
            else
            {
                this.TableName = report.LogicalObjectName;
            }
            this.Description = report.Description;
            this._logicalObjectName = report.LogicalObjectName;
            // Fields are added in OrderID order, so column order follows the design.
            foreach (var col in report.Fields.OrderBy(p => p.OrderID).ToList())
            {
                var column = this.AddColumn(col.FieldName, col.Caption, col.Width);
                column.CustomFieldDataType = col.FieldType;
                // Decimals and FieldSize are cast only when they are set. A null RunningTotal or
                // SummaryType becomes the Empty member instead.
                if (col.Decimals != null)
                {
                    column.Decimals = (Int16)col.Decimals;
                }
                column.DateFormat = col.DateFormat;
                column.RunningTotal = col.RunningTotal == null ? Fenvovia.Libs.Base.DataCollector.poRunningTotalEnum.Empty : (Fenvovia.Libs.Base.DataCollector.poRunningTotalEnum)col.RunningTotal;
                column.SummaryType = col.SummaryType == null ? Fenvovia.Libs.Base.DataCollector.poSummaryTypeEnum.Empty : (Fenvovia.Libs.Base.DataCollector.poSummaryTypeEnum)col.SummaryType;
                column.PivotArea = col.PivotArea;
                if (!poSys.IsNull(col.HyperLink))
                {
                    this.Hyperlinks.AddItem(col.FieldName, col.HyperLink.KeyColumn, col.HyperLink.FormAction);
                }
                // A field with CalcInfo or a Script is marked user-defined. When both are present,
                // both values are stored.
                if (col.CalcInfo != null)
                {
                    column.UserDefined = true;
                    column.CalcInfo = col.CalcInfo;
                }
                if (col.FieldSize != null)
                {
                    column.CustomFieldSize = (Int32)col.FieldSize;
                }
                if (col.Script != null)
                {
                    column.UserDefined = true;
                    column.Script = col.Script;
                }
            }

            // Groups are registered in OrderID order, with OrderID cast to Int16. A grouped field
            // that is not already a column is added as a hidden column under its group caption.
            foreach (var groupItem in report.Grouping.OrderBy(p => p.OrderID).ToList())
            {
                this.Grouping.AddItem(groupItem.ColumnName, (Int16)groupItem.OrderID, null, this.Name);
                var gColumn = Columns.FirstOrDefault(p => p.FieldName == groupItem.ColumnName);
                if (gColumn == null)
                {
                    this.AddHiddenColumn(groupItem.ColumnName, groupItem.Caption);
                }
            }

            // A sorted field missing from the columns is added as a hidden column named after
            // itself.
            foreach (var sortItem in report.Sorting.OrderBy(p => p.OrderID).ToList())
            {
                poSortingItemDirection itemDirection = sortItem.Direction;
                this.Sorting.AddItem(sortItem.ColumnName, itemDirection);
                var lColumn = Columns.FirstOrDefault(p => p.FieldName == sortItem.ColumnName);
                if (lColumn == null)
                {
                    this.AddHiddenColumn(sortItem.ColumnName);
                }
            }
            this.PrintIfDetailEmpty = report.PrintIfDetailEmpty;
        }

        /// <summary>
        /// Adds the column with a fixed width of 100 and false as the last argument. A null or
        /// empty name adds nothing.
        /// </summary>
        public void AddHiddenColumn(String fieldName)
        {
            if (!String.IsNullOrEmpty(fieldName))
            {
                this.AddColumn(fieldName, fieldName, 100, false);
            }
        }

        public void AddHiddenColumn(String fieldName, String description)
        {
            if (!String.IsNullOrEmpty(fieldName))
            {
                this.AddColumn(fieldName, description, 100, false);
            }
        }

        public void Init(poReportGeneratorDataCollector dataCollector, poDataCollectorTable parentDataTable, Interfaces.IpoAppContext appContext)
        {
            this.AppContext = appContext;
            this.DataCollector = dataCollector;
            // A null parent leaves ParentDataTable as it was.
            if (parentDataTable != null)
            {
                this.ParentDataTable = parentDataTable;
            }
            this.CheckIfDataExists();
            this.Init();
        }

        /// <summary>
        /// Copies the key and detail field lists from a detail view for the parent-child relation.
        /// A null detail view leaves both unchanged.
        /// </summary>
        public void RegisterDetailTable(Fenvovia.Libs.Base.ReportGenerator.poReportGeneratorViewDetail detailTbl)
        {
            if (detailTbl == null)
            {
                return;
            }
            this.RelationParentFieldNames = detailTbl.KeyFields;
            this.RelationFieldNames = detailTbl.DetailFields;
        }

        public override poSelectQuery CreateQuery()
        {
            // Only the first view whose LogicalName equals the full logical object name is used.
            // When none matches, the method returns null.
            var views = poSchemaManager.Instance.GetItems<Fenvovia.Libs.Base.ReportGenerator.poSchemaReportGeneratorViewAttribute, Fenvovia.Libs.Base.ReportGenerator.poReportGeneratorView>(this.AppContext).Where(p => p.LogicalName == this._logicalObjectName).ToList(); 
            if (views != null && views.Count > 0)
            {
                var view = views[0];
                // The list can hold the same name more than once, since one field may be shown,
                // sorted and grouped.
                var lst = new System.Collections.Generic.List<String>();
                if (this.Columns.Count > 0)
                {
                    lst.AddRange(this.Columns.Select(p => p.FieldName).ToList());
                }
                if (this.Sorting.Count > 0)
                {
                    lst.AddRange(this.Sorting.Select(p => p.FieldName).ToList());

                }
                if (this.Grouping.Count > 0)
                {
                    lst.AddRange(this.Grouping.Select(p => p.FieldName).ToList());
                }
                // Filter items are matched on TableName, the part after any semicolon. Each one
                // contributes its Name without the first three characters.
                var filter = this.DataCollector.FilterModel.Items.Where(p => p.CollectorTable == this.TableName).ToList();
                if (filter != null && filter.Count > 0)
                {
                    lst.AddRange(filter.Select(p => p.Name.Substring(3)).ToList());
                }
                return view.SelectQuery(lst);
            }
            return null;
        }

        /// <summary>
        /// Builds the query and discards the result.
        /// </summary>
        internal override void CheckIfDataExists()
        {
            this.CreateQuery();
        }

        /// <summary>
        /// The base processing runs first. The view then receives the visible column names, but
        /// only when a matching view exists and there is at least one column.
        /// </summary>
        protected override void CustomProcessQuery(poSelectQuery qry, poDataCollectorStorage storage)
        {
            base.CustomProcessQuery(qry, storage);
            var views = poSchemaManager.Instance.GetItems<Fenvovia.Libs.Base.ReportGenerator.poSchemaReportGeneratorViewAttribute, Fenvovia.Libs.Base.ReportGenerator.poReportGeneratorView>(this.AppContext).Where(p => p.LogicalName == this._logicalObjectName).ToList();
            if (views != null && views.Count > 0)
            {
                if (this.Columns.Count > 0)
                {
                    var view = views[0];
                    var lst = new System.Collections.Generic.List<String>();
                    lst.AddRange(this.Columns.Select(p => p.FieldName).ToList());
                    view.CustomProcessQuery(qry, storage, lst);
                }
            }
        }
    }
}
