using Fenvovia.Libs.Base;
using System;
using System.Linq;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Attribute to denote a custom report form parameter
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
    public sealed class poCustomReportFormParameter : Attribute
    {
        /// <summary>
        /// Gets or sets the name of the parameter
        /// </summary>
        public string ParamName { get; set; }
        /// <summary>
        /// Creates the attribute
        /// </summary>
        /// <param name="paramName">The name of the parameter</param>
        public poCustomReportFormParameter(string paramName)
        {
            //Sets the ParamName
            ParamName = paramName;
        }
    }
}
