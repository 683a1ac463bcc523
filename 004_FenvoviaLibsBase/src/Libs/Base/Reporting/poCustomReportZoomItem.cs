/*
 * Describes a zoom target of a custom report: the name, caption, SQL and columns, the report
 * columns used as filter and key, and an HTML fragment. Validation goes through IDataErrorInfo.
 * The indexer requires Name, Caption, ReportColumnFilter and ReportColumnKey, and Name may contain
 * only letters, digits and underscores. TableID, SQL, Columns and Html are never checked.
 * ResolveHtml hands back Html as stored.
 */
using dds2eYY6XeLotWE327;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Fenvovia.Libs.Base.Helpers {
	#pragma warning disable 1591

	[Serializable]
    public class poCustomReportZoomItem : IDataErrorInfo
    {

		[MethodImplAttribute(MethodImplOptions.NoInlining)]public poCustomReportZoomItem() {
		}
		public string TableID { get {
			return _tableID;} 
		set { _tableID = value; } }

		private string _tableID;
        public string Name { get {
			return _name;} 
		set { _name = value; } }

		private string _name;
        public string Caption { get {
			return _caption;} 
		set { _caption = value; } }

		private string _caption;
        public string SQL { get {
			return _sql;} 
		set { _sql = value; } }

		private string _sql;
        public string ReportColumnFilter { get {
			return _reportColumnFilter;} 
		set { _reportColumnFilter = value; } }

		private string _reportColumnFilter;
        public string ReportColumnKey { get {
			return _reportColumnKey;} 
		set { _reportColumnKey = value; } }

		private string _reportColumnKey;
        /// <summary>
        /// The constructor does not create this list, so it stays null until it is assigned.
        /// </summary>
        public List<poCustomReportColumn> Columns { get {
			return _columns;} 
		set { _columns = value; } }

		private List<poCustomReportColumn> _columns;
        public string Html { get {
			return _html;} 
		set { _html = value; } }

		private string _html;



#pragma warning disable 1591
        /// <summary>
        /// No object-level error is ever reported; validation is per property only.
        /// </summary>
        string IDataErrorInfo.Error
        {


            
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get { return null; }
        } 
#pragma warning restore 1591

#pragma warning disable 1591		
        string IDataErrorInfo.this[string columnName]
        {


            
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{

				string msgResult = string.Empty;

				// Property names without a case, such as SQL or Html, return the empty string and
				// count as valid.
				switch (columnName)
				{
					case "Name":
						if (string.IsNullOrEmpty(this.Name))
						{
							msgResult = string.Format(rFYNeNNy4CmJctMO3o.Sfr0r7ljW5(), rFYNeNNy4CmJctMO3o.ukUy23kh9D());
						}
						else
						{

							// Name is valid when its letters, digits and underscores account for
							// every character. For example, "Order_1" counts 5 letters, 1 digit
							// and 1 underscore, which equals its length of 7, so it passes.
							// "Order-1" counts 6, which is less than 7, so it gets the message.
							// Char.IsLetter and Char.IsNumber also accept non-ASCII letters and
							// numerals.
							int numericCharCount = this.Name.Count(ch => Char.IsNumber(ch));
							int alphaCharCount = this.Name.Count(ch => Char.IsLetter(ch));
							int underscoreCharCount = this.Name.Count(ch => ch.Equals('_'));

							if ((numericCharCount + alphaCharCount + underscoreCharCount) < this.Name.Length)
							{
								msgResult = rFYNeNNy4CmJctMO3o.JgKydWIm4h();
							}
						}
						break;

					case "Caption":
						if (string.IsNullOrEmpty(this.Caption))
						{
							msgResult = string.Format(rFYNeNNy4CmJctMO3o.Sfr0r7ljW5(), rFYNeNNy4CmJctMO3o.bH6yMhItmA());
						}
						break;

					case "ReportColumnFilter":
						if (string.IsNullOrEmpty(this.ReportColumnFilter))
						{
							msgResult = rFYNeNNy4CmJctMO3o.Te8yVwee4O();
						}
						break;

					case "ReportColumnKey":
						if (string.IsNullOrEmpty(this.ReportColumnKey))
						{
							msgResult = rFYNeNNy4CmJctMO3o.dA0yqRLso5();
						}
						break;
				}


				return msgResult;
			}
        }
#pragma warning restore 1591

        #region Public methods

		/// <summary>
		/// Returns Html unchanged; nothing in it is substituted or filled in.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]public string ResolveHtml()
        {

            return this.Html;

        }

        #endregion
    }
}
