using Fenvovia.Libs.Base.AppExports;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
namespace Fenvovia.Libs.Base.Helpers {
	#pragma warning disable 1591

    /// <summary>
	/// Class defines the report export options.
	/// </summary>
    [Serializable]
	public class poReportColumnExportOptions
	{

        /// <summary>
        /// Gets or sets the max length.
        /// </summary>
        /// <value>
        /// The max length.
        /// </value>
		public int? MaxLength { get {
			return _maxLength;} 
		set { _maxLength = value; } }

		private int? _maxLength;
        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        /// <value>
        /// The padding.
        /// </value>
		public poPaddingType? Padding { get {
			return _padding;} 
		set { _padding = value; } }

		private poPaddingType? _padding;
        /// <summary>
        /// Gets or sets the padding char.
        /// </summary>
        /// <value>
        /// The padding char.
        /// </value>
		public char? PaddingChar { get {
			return _paddingChar;} 
		set { _paddingChar = value; } }

		private char? _paddingChar;
        /// <summary>
        /// Gets or sets the decimal format.
        /// </summary>
        /// <value>
        /// The decimal format.
        /// </value>
		public poDecimalFormatType? DecimalFormat { get {
			return _decimalFormat;} 
		set { _decimalFormat = value; } }

		private poDecimalFormatType? _decimalFormat;
        /// <summary>
        /// Gets or sets the integer places.
        /// </summary>
        /// <value>
        /// The integer places.
        /// </value>
		public int? IntegerPlaces { get {
			return _integerPlaces;} 
		set { _integerPlaces = value; } }

		private int? _integerPlaces;
        /// <summary>
        /// Gets or sets the decimal places.
        /// </summary>
        /// <value>
        /// The decimal places.
        /// </value>
		public int? DecimalPlaces { get {
			return _decimalPlaces;} 
		set { _decimalPlaces = value; } }

		private int? _decimalPlaces;
        /// <summary>
        /// Gets or sets the date format.
        /// </summary>
        /// <value>
        /// The date format.
        /// </value>
		public string DateFormat { get {
			return _dateFormat;} 
		set { _dateFormat = value; } }

		private string _dateFormat;


        /// <summary>
        /// Gets or sets the copy from.
        /// </summary>
        /// <value>
        /// The copy from.
        /// </value>
		public int? CopyFrom { get {
			return _copyFrom;} 
		set { _copyFrom = value; } }

		private int? _copyFrom;
        /// <summary>
        /// Gets or sets the length of the copy.
        /// </summary>
        /// <value>
        /// The length of the copy.
        /// </value>
		public int? CopyLength { get {
			return _copyLength;} 
		set { _copyLength = value; } }

		private int? _copyLength;
        /// <summary>
        /// Gets or sets the trim.
        /// </summary>
        /// <value>
        /// The trim.
        /// </value>
		public poTrimType? Trim { get {
			return _trim;} 
		set { _trim = value; } }

		private poTrimType? _trim;


		[MethodImplAttribute(MethodImplOptions.NoInlining)]public poReportColumnExportOptions() {
		}
		/// <summary>
        /// Copies the properties from the <paramref name="otherOptions"/> object
        /// </summary>
        /// <param name="otherOptions">The other options.</param>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]public void Copy(poReportColumnExportOptions otherOptions) {
			if (otherOptions == null) return;

            this.MaxLength = otherOptions.MaxLength;
            this.Padding = otherOptions.Padding;
            this.PaddingChar = otherOptions.PaddingChar;
            this.DecimalFormat = otherOptions.DecimalFormat;
            this.IntegerPlaces = otherOptions.IntegerPlaces;
            this.DecimalPlaces = otherOptions.DecimalPlaces;
            this.DateFormat = otherOptions.DateFormat;


            this.CopyFrom = otherOptions.CopyFrom;
            this.CopyLength = otherOptions.CopyLength;
            this.Trim = otherOptions.Trim;

        }
    }
}
