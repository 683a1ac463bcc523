/*
 * Holds a serializable definition of a custom report: its tables, columns, sort, group, filter and
 * zoom items, page template, database settings and export settings. The definition's constructor
 * creates the template and every list, so a new object starts with no null collections. After
 * deserialization, OnDeserialization supplies a template and page size when they are missing and
 * sets null group flags to 0. Each report table validates itself through IDataErrorInfo, and
 * CheckIsValid runs that indexer over the table's public read-write properties and joins the
 * messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Fenvovia.Libs.Base.AppExports;
using Fenvovia.Libs.Base.Reports;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable]
    public class poCustomReportDefinition : IDeserializationCallback
    {
        /// <summary>
        /// Set from GetApplClassVersion by the constructor; a deserialized object carries whatever
        /// value was stored.
        /// </summary>
        private int classVersion;
        private List<poCustomReportTable> tables;
        private List<poCustomReportColumn> columns;
        private List<poCustomReportSortItem> sortInfo;
        private List<poCustomReportGroupItem> groupInfo;
        private List<poCustomReportFilterItem> filterInfo;
        private List<poCustomReportZoomItem> zoomInfo;
        private poReportTemplate reportTemplate;
        private string dbType, connectionString;
        /// <summary>
        /// These export settings are nullable and the constructor leaves them null; nothing here
        /// gives them defaults.
        /// </summary>
        private poExportType? exportType;
        private short? exportColCaptions, exportShowSaveAsDialog;
        private poMasterDetailLayout? exportMasterDetailLayout;
        private string exportDelimiter;

        public int ClassVersion { get { return classVersion; } set { classVersion = value; } }

        public List<poCustomReportTable> Tables { get { return tables; } set { tables = value; } }

        public List<poCustomReportColumn> Columns { get { return columns; } set { columns = value; } }

        public List<poCustomReportSortItem> SortInfo { get { return sortInfo; } set { sortInfo = value; } }

        public List<poCustomReportGroupItem> GroupInfo { get { return groupInfo; } set { groupInfo = value; } }

        public List<poCustomReportFilterItem> FilterInfo { get { return filterInfo; } set { filterInfo = value; } }

        public List<poCustomReportZoomItem> ZoomInfo { get { return zoomInfo; } set { zoomInfo = value; } }

        public poReportTemplate ReportTemplate { get { return reportTemplate; } set { reportTemplate = value; } }

        public string DBType { get { return dbType; } set { dbType = value; } }

        public string ConnectionString { get { return connectionString; } set { connectionString = value; } }

        public poExportType? ExportType { get { return exportType; } set { exportType = value; } }

        public short? ExportColCaptions { get { return exportColCaptions; } set { exportColCaptions = value; } }

        public short? ExportShowSaveAsDialog { get { return exportShowSaveAsDialog; } set { exportShowSaveAsDialog = value; } }

        public poMasterDetailLayout? ExportMasterDetailLayout { get { return exportMasterDetailLayout; } set { exportMasterDetailLayout = value; } }

        public string ExportDelimiter { get { return exportDelimiter; } set { exportDelimiter = value; } }

        public poCustomReportDefinition()
        {
            ClassVersion = GetApplClassVersion();
            ReportTemplate = new poReportTemplate();
            Tables = new List<poCustomReportTable>();
            Columns = new List<poCustomReportColumn>();
            SortInfo = new List<poCustomReportSortItem>();
            GroupInfo = new List<poCustomReportGroupItem>();
            FilterInfo = new List<poCustomReportFilterItem>();
            ZoomInfo = new List<poCustomReportZoomItem>();
        }

        /// <summary>
        /// Returns the constant 1, which the constructor stamps into ClassVersion.
        /// </summary>
        public static int GetApplClassVersion()
        {
            return 1;
        }

        /// <summary>
        /// The IDeserializationCallback method, which runs once the object graph has been
        /// deserialized, so the template and group items are available here.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            if (ReportTemplate == null)
            {
                ReportTemplate = new poReportTemplate();
            }
            // A width or height of 0 counts as unset and is replaced by the system size for the
            // template's PageKind; a nonzero stored size is kept.
            if (ReportTemplate.Width == 0)
            {
                ReportTemplate.Width = poReportTemplate.GetSystemPageWidth(ReportTemplate.PageKind);
            }
            if (ReportTemplate.Height == 0)
            {
                ReportTemplate.Height = poReportTemplate.GetSystemPageHeight(ReportTemplate.PageKind);
            }
            // The loop expects GroupInfo to have been deserialized as a list.
            foreach (poCustomReportGroupItem groupItem in GroupInfo)
            {
                // StartNewPage and GroupsGrandTotal are set to 0 when they test null, so later
                // readers always get a number for them.
                if (poSys.IsNull(groupItem.StartNewPage))
                {
                    groupItem.StartNewPage = 0;
                }
                if (poSys.IsNull(groupItem.GroupsGrandTotal))
                {
                    groupItem.GroupsGrandTotal = 0;
                }
            }
        }
    }

    [Serializable]
    public class poCustomReportTable : IDataErrorInfo
    {
        private string id, name, caption, sql;
        private int sortNumber;
        private string parentTableID, parentField, detailField;
        /// <summary>
        /// Kept as opaque bytes; nothing in this class reads them.
        /// </summary>
        private byte[] gridStyles;

        public string ID { get { return id; } set { id = value; } }

        public string Name { get { return name; } set { name = value; } }

        public string Caption { get { return caption; } set { caption = value; } }

        public string SQL { get { return sql; } set { sql = value; } }

        public int SortNumber { get { return sortNumber; } set { sortNumber = value; } }

        public string ParentTableID { get { return parentTableID; } set { parentTableID = value; } }

        public string ParentField { get { return parentField; } set { parentField = value; } }

        public string DetailField { get { return detailField; } set { detailField = value; } }

        public byte[] GridStyles { get { return gridStyles; } set { gridStyles = value; } }

        public poCustomReportTable()
        {
            // Each table built through this constructor gets a fresh GUID string as its ID.
            ID = Guid.NewGuid().ToString();
        }

        string IDataErrorInfo.Error
        {
            // Whole-object errors are never reported; validation is only per property.
            get { return null; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // An empty string means the property is valid, and any property name without a
                // case below returns it.
                string error = string.Empty;
                switch (columnName)
                {
                    case "Name":
                        if (string.IsNullOrEmpty(Name))
                        {
                            error = string.Format(ReportTableMessages.FieldRequiredFormat(), ReportTableMessages.NameCaption());
                        }
                        else
                        {
                            // Name is valid only when every character is a number, a letter or an
                            // underscore. For example, "Order_2" has 5 letters, 1 digit and 1
                            // underscore, totalling its length of 7, so it passes. "Order 2"
                            // counts only 6, and 6 < 7 gives the error. Unicode letters and
                            // numbers also count.
                            int digits = Name.Count(ch => char.IsNumber(ch));
                            int letters = Name.Count(ch => char.IsLetter(ch));
                            int underscores = Name.Count(ch => ch.Equals('_'));
                            if (digits + letters + underscores < Name.Length)
                                error = ReportTableMessages.InvalidNameCharacters();
                        }
                        break;
                    case "SQL":
                        if (string.IsNullOrEmpty(SQL))
                            error = string.Format(ReportTableMessages.FieldRequiredFormat(), ReportTableMessages.SqlCaption());
                        break;
                    case "ParentField":
                        // ParentField and DetailField are only required when ParentTableID is set,
                        // which marks the table as a detail of another table.
                        if (!string.IsNullOrEmpty(ParentTableID) && string.IsNullOrEmpty(ParentField))
                            error = string.Format(ReportTableMessages.ParentFieldRequiredFormat(), Name);
                        break;
                    case "DetailField":
                        if (!string.IsNullOrEmpty(ParentTableID) && string.IsNullOrEmpty(DetailField))
                            error = string.Format(ReportTableMessages.DetailFieldRequiredFormat(), Name);
                        break;
                }
                return error;
            }
        }

        /// <summary>
        /// Returns null when no property has an error. Otherwise it returns each message followed
        /// by a newline. Only Name, SQL, ParentField and DetailField can produce messages.
        /// </summary>
        public string CheckIsValid()
        {
            string errors = null;
            foreach (PropertyInfo prop in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Properties without both a getter and a setter are skipped.
                if (!(prop.CanWrite && prop.CanRead))
                    continue;
                // The cast is needed because the indexer is implemented explicitly and cannot be
                // reached through this directly.
                string str = ((IDataErrorInfo)this)[prop.Name];
                if (!string.IsNullOrEmpty(str))
                    errors += str + Environment.NewLine;
            }
            return errors;
        }
    }
}
