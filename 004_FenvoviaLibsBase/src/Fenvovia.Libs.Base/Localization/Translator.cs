using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace Fenvovia.Libs.Base.Localization
{
    /// <summary>
    /// Validation messages of the custom reports
    /// </summary>
    public static class Translator
    {
        public static string Name { get { return "Name"; } }
        public static string SysData { get { return "Data"; } }
        public static string CustomReportsNoneValue { get { return "{0} has no value."; } }
        public static string CustomReportsTablesEmpty { get { return "The report has no tables."; } }
        public static string CustomReportsParentTables { get { return "Only one table of the report may be without a parent table."; } }
        public static string CustomReportsAliasTableUnique { get { return "The table alias {0} is used more than once."; } }
        public static string CustomReportsColumsEmptyForTables { get { return "These tables have no columns: {0}."; } }
        public static string CustomReportsReportNotSet { get { return "Choose at least one of grid, pivot, report, KPI or export."; } }
        public static string CustomReportsClassContent { get { return " (table {0})"; } }
        public static string CustomReportsColumnContent { get { return " (column {0})"; } }
        public static string CustomReportsColumnHyperlink { get { return " (hyperlink of column {0})"; } }
        public static string CustomReportsSortContent { get { return " (sort item {0})"; } }
        public static string CustomReportsGroupContent { get { return " (group item {0})"; } }
        public static string CustomReportsFilterContent { get { return " (filter item {0})"; } }
    }

    /// <summary>
    /// Texts of the script UI wrapper
    /// </summary>
    public static class poLocalization
    {
        public static class Localization
        {
            public static string LOC_REPORT_EXECUTEFROMSCRIPTERROR { get { return "{0} can be called only on the client."; } }
            public static string LOC_SCRIPT_SCUI_REPORTS_ADDREPORTFILTERDESCR { get { return "Adds a filter value to the arguments of a report form."; } }
            public static string LOC_SCRIPT_SCUI_REPORTS_SETTEXTWHERETYPEREPORT { get { return "Sets how a text filter of a report form is compared."; } }
        }
    }

    /// <summary>
    /// Texts of the external storage
    /// </summary>
    public static class Loc
    {
        public static class Hashes
        {
            public static string Localization_ErrorInvalidFtpMode { get { return "The FTP mode of the external storage is not valid."; } }
        }
    }

    /// <summary>
    /// Resource manager of the library texts looked up by name
    /// </summary>
    public static class poResourceMgr
    {
        private static readonly poLibraryResourceManager manager = new poLibraryResourceManager();

        public static ResourceManager appLibraryResourceMgr()
        {
            return manager;
        }

        private class poLibraryResourceManager : ResourceManager
        {
            private readonly Dictionary<string, string> texts = new Dictionary<string, string>()
            {
                { "String90", "The columns of the lookup could not be read." },
            };

            public override string GetString(string name, CultureInfo culture)
            {
                string text;
                return texts.TryGetValue(name, out text) ? text : null;
            }
        }
    }
}
