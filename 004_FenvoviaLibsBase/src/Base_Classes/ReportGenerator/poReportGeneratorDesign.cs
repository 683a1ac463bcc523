using System;

namespace Fenvovia.Libs.Base.ReportGenerator
{
    /// <summary>
    /// The list of fields to display in a report
    /// </summary>
    [Serializable]
    public class poReportGeneratorDesignField
    {
        private int _orderID;
        private string _fieldName;
        private string _caption;
        private int _width;
        private int? _decimals;
        private DataCollector.poRunningTotalEnum? _runningTotal;
        private DataCollector.poSummaryTypeEnum? _summaryType;
        private Schema.poSchemaDbFieldType _fieldType;
        private DataCollector.poPivotAreaTypeEnum _pivotArea;
        private poReportGeneratorHyperlinkItem _hyperLink;
        private poReportGeneratorExportOptions _exportOptions;
        private poCalculatedColumn _calcInfo;
        private string _dateFormat;
        private int? _fieldSize;
        private byte[] _script;

        public int OrderID
        {
            get { return _orderID; }
            set { _orderID = value; }
        }
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        public int? Decimals
        {
            get { return _decimals; }
            set { _decimals = value; }
        }
        public DataCollector.poRunningTotalEnum? RunningTotal
        {
            get { return _runningTotal; }
            set { _runningTotal = value; }
        }
        public DataCollector.poSummaryTypeEnum? SummaryType
        {
            get { return _summaryType; }
            set { _summaryType = value; }
        }
        public Schema.poSchemaDbFieldType FieldType
        {
            get { return _fieldType; }
            set { _fieldType = value; }
        }
        public DataCollector.poPivotAreaTypeEnum PivotArea
        {
            get { return _pivotArea; }
            set { _pivotArea = value; }
        }
        public poReportGeneratorHyperlinkItem HyperLink
        {
            get { return _hyperLink; }
            set { _hyperLink = value; }
        }
        public poReportGeneratorExportOptions ExportOptions
        {
            get { return _exportOptions; }
            set { _exportOptions = value; }
        }
        public poCalculatedColumn CalcInfo
        {
            get { return _calcInfo; }
            set { _calcInfo = value; }
        }
        public string DateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; }
        }
        public int? FieldSize
        {
            get { return _fieldSize; }
            set { _fieldSize = value; }
        }
        /// <summary>
        /// The script associated with the Calculated Column:
        /// </summary>
        public byte[] Script
        {
            get { return _script; }
            set { _script = value; }
        }
    }
    /// <summary>
    /// handle the options when the Export has been selected
    /// </summary>
    [Serializable]
    public class poReportGeneratorExportOptions
    {
        private int? _maxLength;
        private AppExports.poPaddingType? _padding;
        private char? _paddingChar;
        private AppExports.poDecimalFormatType? _decimalFormat;
        private int? _integerPlaces;
        private int? _decimalPlaces;
        private string _dateFormat;
        private int? _copyFrom;
        private int? _copyLength;
        private AppExports.poTrimType? _trim;

        /// <summary>
        /// When num is used to specify the maximum length – alphanumeric.
        /// </summary>
        public int? MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }
        /// <summary>
        /// When Padding is used to specify how num should be left padded – alphanumeric
        /// </summary>
        public AppExports.poPaddingType? Padding
        {
            get { return _padding; }
            set { _padding = value; }
        }
        /// <summary>
        /// When Padding has been specified, this tells you which character to pad with.
        /// </summary>
        public char? PaddingChar
        {
            get { return _paddingChar; }
            set { _paddingChar = value; }
        }
        public AppExports.poDecimalFormatType? DecimalFormat
        {
            get { return _decimalFormat; }
            set { _decimalFormat = value; }
        }
        public int? IntegerPlaces
        {
            get { return _integerPlaces; }
            set { _integerPlaces = value; }
        }
        public int? DecimalPlaces
        {
            get { return _decimalPlaces; }
            set { _decimalPlaces = value; }
        }
        /// <summary>
        /// When Date has been specified (so DefaultType = 'Data') allows you to specify the date format.
        /// </summary>
        public string DateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; }
        }
        /// <summary>
        /// Not currently used.
        /// </summary>
        public int? CopyFrom
        {
            get { return _copyFrom; }
            set { _copyFrom = value; }
        }
        /// <summary>
        /// Not currently used.
        /// </summary>
        public int? CopyLength
        {
            get { return _copyLength; }
            set { _copyLength = value; }
        }
        /// <summary>
        /// Specify whether the value should be trimmed (Left,Right,Both,or None)
        /// </summary>
        public AppExports.poTrimType? Trim
        {
            get { return _trim; }
            set { _trim = value; }
        }
    }
}
