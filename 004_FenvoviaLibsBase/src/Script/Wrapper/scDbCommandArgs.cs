using System;
using System.ComponentModel;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    /// <summary>
    /// Db command arguments
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scDbCommandArgs : poDbCommandArgs
    {
        /// <summary>
        /// Parse query system variables
        /// </summary>
        /// <param name="appContext">Application context</param>
        /// <param name="sql">SQL raw text</param>
        /// <returns>SQL text</returns>
        public string ParseQuerySystemVariables(IpoAppContext appContext, string sql)
        {
            var result = sql;
            if (!string.IsNullOrEmpty(result))
            {
                result = appContext.GetService<IpoDbParser>().ParseSQL(result, this, null);
            }
            return result;
        }

    }

}
