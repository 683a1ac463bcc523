/*
 * Serializable design model for a report generator: one top-level design holds display flags,
 * export settings and lists of fields, details, filters, sortings, groupings and application
 * arguments. Filter, sorting and grouping rows check themselves through IDataErrorInfo, so a bound
 * editor can flag missing values per property. The constructor seeds every list, while
 * OnDeserialization repairs only the argument list and the print-if-empty flag after a stream is
 * read.
 */
namespace Fenvovia.Libs.Base.ReportGenerator
{
    #region Basics

    #region Basics

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using Fenvovia.Libs.Base.AppExports;
    using Fenvovia.Libs.Base.DataCollector;
    using Fenvovia.Libs.Base.Reports;

    #endregion

    #endregion

    /// <summary>
    /// Root object of a design; its child lists are created here and filled by callers.
    /// </summary>
    [Serializable]
    public class poReportGeneratorDesign : IDeserializationCallback
    {
        public poReportGeneratorDesign()
        {
            // --- ctlr
            this.Fields = new List<poReportGeneratorDesignField>();
            this.Details = new List<poReportGeneratorDesignDetail>();
            this.Filters = new List<poReportGeneratorDesignFilter>();
            this.Sorting = new List<poReportGeneratorDesignSorting>();
            this.Grouping = new List<poReportGeneratorDesignGrouping>();
            this.ApplicationArgs = new List<poReportApplArgument>();
            // A new design always starts with one argument keyed "[PageNo]", with all other
            // argument properties at their defaults.
            this.ApplicationArgs.Add(new poReportApplArgument() { ArgumentKey = "[PageNo]" });
        }


        public string        LogicalObjectName    { get; set; }
        public string        Description          { get; set; }
        public short         IsGrid               { get; set; }
        public short         IsKPI                { get; set; }
        public short         IsPivot              { get; set; }
        public short         IsReport             { get; set; }
        public short         IsExport             { get; set; }
        public poExportType? ExportType           { get; set; }
        public string        Delimiter            { get; set; }
        public short?        ExportColCaptions    { get; set; }
        public short?        ShowSaveAsDialog     { get; set; }
        public poMasterDetailLayout? MasterDetailLayout   { get; set; }
        public string        ExportFilename       { get; set; }
        public short?        PrintIfDetailEmpty   { get; set; }
        public string        TextEncoding         { get; set; }
        public string        Info                 { get; set; }

        /// <summary>
        /// Only Fields has a private setter, so callers add to this list but cannot replace it; the
        /// other lists can be swapped or set to null.
        /// </summary>
        public List<poReportGeneratorDesignField>   Fields               { get; private set; }
        public List<poReportGeneratorDesignDetail>  Details              { get; set; }
        public List<poReportGeneratorDesignFilter>  Filters              { get; set; }
        public List<poReportGeneratorDesignSorting> Sorting              { get; set; }
        public List<poReportGeneratorDesignGrouping>Grouping             { get; set; }
        public List<poReportApplArgument>           ApplicationArgs      { get; set; }


        /// <summary>
        /// Runs after the formatter has rebuilt the whole object graph, and formatters skip the
        /// constructor, so any list absent from the stream is null here. Only ApplicationArgs is
        /// rebuilt, and as an empty list without the "[PageNo]" seed; Fields, Details, Filters,
        /// Sorting and Grouping stay null if the stream lacked them.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (this.ApplicationArgs == null)
                this.ApplicationArgs = new List<poReportApplArgument>();
            // Null becomes 1, but an explicit 0 read from the stream is kept.
            if (PrintIfDetailEmpty == null)
                PrintIfDetailEmpty = 1;
        }
    }

    [Serializable]
    public class poReportGeneratorDesignFilter : IDataErrorInfo
    {
        public int    OrderID           { get; set; }
        public string TableLogicalName  { get; set; }
        public string FieldName         { get; set; }
        public string Caption           { get; set; }


        /// <summary>
        /// Bound views call this with a property name; an empty string means valid. Whitespace-only
        /// text passes because only null or empty counts as missing, and OrderID or any unknown
        /// name is never flagged.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                string lsResult = string.Empty;
                switch (columnName)
                {
                    case "TableLogicalName":
                        if (string.IsNullOrEmpty(TableLogicalName)) lsResult = "Value needed";
                        break;
                    case "FieldName":
                        if (string.IsNullOrEmpty(FieldName)) lsResult = "Value needed";
                        break;
                    case "Caption":
                        if (string.IsNullOrEmpty(Caption)) lsResult = "Value needed";
                        break;
                    default:
                        break;
                }
                return lsResult;
            }
        }

        /// <summary>
        /// Returning null reports no error for the object as a whole, so only the per-property
        /// checks above apply.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                // --- not implemented
                return null;
            }
        }
    }

    [Serializable]
    public class poReportGeneratorDesignSorting : IDataErrorInfo
    {
        public int    OrderID    { get; set; }
        public string ColumnName { get; set; }
        public poSortingItemDirection Direction { get; set; }


        /// <summary>
        /// Only ColumnName is required; Direction and OrderID are never flagged.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                string lsResult = string.Empty;
                switch (columnName)
                {
                    case "ColumnName":
                        if (string.IsNullOrEmpty(ColumnName)) lsResult = "Value needed";
                        break;
                    default:
                        break;
                }
                return lsResult;
            }
        }

        /// <summary>
        /// Null here means no object-level error, so a sorting row is judged only by its ColumnName
        /// check.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                // --- not implemented
                return null;
            }
        }
    }

    [Serializable]
    public class poReportGeneratorDesignGrouping : IDataErrorInfo
    {
        public int    OrderID    { get; set; }
        public string ColumnName { get; set; }
        public string Caption    { get; set; }


        /// <summary>
        /// Both ColumnName and Caption are required; for example, a row with ColumnName "Region"
        /// and a null Caption returns "Value needed" only for "Caption".
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                string lsResult = string.Empty;
                switch (columnName)
                {
                    case "ColumnName":
                        if (string.IsNullOrEmpty(ColumnName)) lsResult = "Value needed";
                        break;
                    case "Caption":
                        if (string.IsNullOrEmpty(Caption)) lsResult = "Value needed";
                        break;
                    default:
                        break;
                }
                return lsResult;
            }
        }

        /// <summary>
        /// Null means no object-level error; grouping rows are judged only by the per-property
        /// checks above.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get
            {
                // --- not implemented
                return null;
            }
        }
    }
}
