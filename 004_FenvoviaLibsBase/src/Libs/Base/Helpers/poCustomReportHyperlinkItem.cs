/*
 * Holds a report hyperlink's form action and key column and validates them through IDataErrorInfo.
 * CheckIsValid finds every public read-write instance property by reflection, asks the indexer
 * about each one, and joins the messages it gets back. A property is only checked if the indexer
 * has a case for its name.
 */
using dds2eYY6XeLotWE327;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace Fenvovia.Libs.Base.Helpers {
	#pragma warning disable 1591

	[Serializable]
    public class poCustomReportHyperlinkItem : IDataErrorInfo
    {

        #region Public properties
        public string FormAction { get {
			return _formAction;} 
		set { _formAction = value; } }

		private string _formAction;
        public string KeyColumn { get {
			return _keyColumn;} 
		set { _keyColumn = value; } }

		private string _keyColumn;
        #endregion

        #region IDataErrorInfo Members

#pragma warning disable 1591
        /// <summary>
        /// No object-level error is ever reported; all checks run per property through the indexer.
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

				// Any other name falls through and returns the empty string, so it counts as
				// valid.
				switch (columnName)
				{
					case "KeyColumn":
						if (string.IsNullOrEmpty(this.KeyColumn))
						{
							// A null or empty KeyColumn gives the shared rFYNeNNy4CmJctMO3o
							// template formatted with a value specific to this property;
							// FormAction uses the same template with another argument.
							msgResult = string.Format(rFYNeNNy4CmJctMO3o.Sfr0r7ljW5(), rFYNeNNy4CmJctMO3o.OAiyGM02Iu());
						}
						break;
					case "FormAction":
						if (string.IsNullOrEmpty(this.FormAction))
						{
							msgResult = string.Format(rFYNeNNy4CmJctMO3o.Sfr0r7ljW5(), rFYNeNNy4CmJctMO3o.O8ty7T7bs6());
						}
						break;
				}


				return msgResult;
			}
        }
#pragma warning restore 1591

        #endregion

        #region Public methods

		
		[MethodImplAttribute(MethodImplOptions.NoInlining)]public string CheckIsValid()
        {

            // Starting at null means a fully valid item returns null rather than an empty string,
            // so callers should test with string.IsNullOrEmpty.
            string msgResult = null;

            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo p in properties)
            {

                if (p.CanWrite && p.CanRead)
                {

                    string errorMsgRow = ((IDataErrorInfo)this)[p.Name];

                    if (!string.IsNullOrEmpty(errorMsgRow))
                    {
                        // Each message ends with a newline, so two failures give two lines
                        // followed by a trailing newline.
                        msgResult += errorMsgRow + Environment.NewLine;
                    }
                }
            }

            return msgResult;

        }
		[MethodImplAttribute(MethodImplOptions.NoInlining)]public poCustomReportHyperlinkItem() {
		}
        #endregion
    }
}
