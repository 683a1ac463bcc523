using System.Collections.Generic;
using System.Data;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Script;
using Fenvovia.Libs.Base.Script.Engine;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    /// <summary>
    /// DataRow script wrapper
    /// </summary>
    public class scDataRow : scScriptObject
    {
        #region Public Methods

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="variableKey">Variable key containing the value of the object</param>
        public scDataRow(string variableKey) : base(variableKey)
        { }

        /// <summary>
        /// Basic initialization
        /// </summary>
        /// <param name="appContext">Application context</param>
        /// <param name="variableName">Variable key</param>
        /// <param name="namedArgs">Named arguments</param>
        protected internal override void Init(IpoAppContext appContext, string variableName,
            Dictionary<string, object> namedArgs)
        {
            base.Init(appContext, variableName, namedArgs);

            if (!string.IsNullOrEmpty(VariableKey))
            { Row = namedArgs[VariableKey] as DataRow; }

        }

        #endregion

        #region Public Attributes

        /// <summary>
        /// Get field value
        /// </summary>
        public object this[string fieldName]
        {
            get { return Row[fieldName]; }
            set { Row[fieldName] = value; }
        }

        #endregion
        #region Protected Attributes

        /// <summary>
        /// Data row
        /// </summary>
        protected DataRow Row { get; set; }
        #endregion
    }
}
