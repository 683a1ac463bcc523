using System.Collections.Generic;

namespace Fenvovia.Libs.GlobalResources
{
    /// <summary>
    /// Texts of the custom report filter items
    /// </summary>
    public static class LibResources
    {
        public static string FilterItem_IsRequiredFormat { get { return "{0} is required."; } }
        public static string Caption_FilterItem_TableId { get { return "Table"; } }
        public static string Caption_FilterItem_ColumnName { get { return "Column"; } }
        public static string Caption_FilterItem_ControlType { get { return "Control type"; } }
        public static string Caption_FilterItem_UserFilterOperator { get { return "User filter operator"; } }
        public static string Caption_FilterItem_UserFilter { get { return "User filter"; } }
    }

    /// <summary>
    /// Texts of the report tables
    /// </summary>
    public static class ReportTableMessages
    {
        public static string FieldRequiredFormat() { return "{0} is required."; }
        public static string NameCaption() { return "Name"; }
        public static string SqlCaption() { return "SQL"; }
        public static string InvalidNameCharacters() { return "The name may contain only letters, digits and underscores."; }
        public static string ParentFieldRequiredFormat() { return "The parent field of table {0} is required."; }
        public static string DetailFieldRequiredFormat() { return "The detail field of table {0} is required."; }
    }

    /// <summary>
    /// Keys of the texts of poRes
    /// </summary>
    public static class RsrcPaths
    {
        public const string Error_FileNotOpen = "Error_FileNotOpen";
    }

    /// <summary>
    /// Texts of the report work area arguments and of the script file providers
    /// </summary>
    public static class poRes
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>()
        {
            { RsrcPaths.Error_FileNotOpen, "The file is not open." },
        };

        public static string GetResource(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }

        public static string ws_PageNo { get { return "Page number"; } }
        public static string ws_RepDate { get { return "Report date"; } }
        public static string ws_RepTimeS { get { return "Report time (short)"; } }
        public static string ws_RepTimeL { get { return "Report time (long)"; } }
        public static string ws_RepDateTime { get { return "Report date and time"; } }
        public static string ws_Filters { get { return "Filters"; } }
    }
}
