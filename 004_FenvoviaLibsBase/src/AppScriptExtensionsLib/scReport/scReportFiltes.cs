/*
 * Gives scripts read access to a list of data collector storage filter items, looked up by filter
 * name. Init takes the list from the named arguments under the object's variable key. GetValue
 * then searches that list, so Init must run first or every lookup returns null.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Script;
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Script.Engine;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    /// <summary>
    /// Holds no state beyond the Filters list; with no variable key, Filters stays null.
    /// </summary>
    public class scReportFiltes : scScriptObject
    {
        #region Public Methods

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="variableKey">Variable key containing the value of the object</param>
        public scReportFiltes(string variableKey) : base(variableKey)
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
            {
                // A missing key throws KeyNotFoundException, while a value of any other type
                // becomes null through the as cast, and GetValue then returns null.
                Filters = namedArgs[VariableKey] as List<poDataCollectorStorageFilterItem>;
            }
        }

        #endregion

        #region protected Methods

        /// <summary>
        /// Filters
        /// </summary>
        protected List<poDataCollectorStorageFilterItem> Filters { get; set; }
        /// <summary>
        /// Get value
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        public object GetValue(string filterName)
        {
            object result = null;
            if(Filters != null && ! string.IsNullOrEmpty(filterName))
            {
                // Names match with case-sensitive ordinal equality, and the first duplicate wins:
                // with a filter named "Region" valued "North", GetValue("Region") gives "North"
                // but GetValue("region") gives null.
                var filter = Filters.FirstOrDefault(p => p.Name == filterName);
                if(filter != null)
                {
                    result = filter.Value;
                }
            }
            return result;
        }

        #endregion
    }
}
