using System;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// Constants shared with the user interface
    /// </summary>
    public static class poConstantsGui
    {
        /// <summary>
        /// Marks the pseudo table of a report generator view whose fields are plain filters, not fields of a database table
        /// (the view names the table with typeof(FilterClasses).ToString())
        /// </summary>
        public sealed class FilterClasses
        {
        }
    }
}
