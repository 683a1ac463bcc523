namespace Fenvovia.Libs.GlobalResources
{
    /// <summary>
    /// Texts of the application imports
    /// </summary>
    public static class AppStrings
    {
        public static class ImportTexts
        {
            public static string MainFieldsGroup() { return "Main fields"; }
            public static string FreeFieldsGroup() { return "Free fields"; }
            public static string FreeTextFieldFormat() { return "Free text field {0}"; }
            public static string FreeDateFieldFormat() { return "Free date field {0}"; }
            public static string FreeDecimalFieldFormat() { return "Free decimal field {0}"; }
            public static string FreeIntegerFieldFormat() { return "Free integer field {0}"; }
            public static string Yes() { return "Yes"; }
            public static string No() { return "No"; }
            public static string Unknown() { return "Unknown"; }
            public static string Default() { return "Default"; }
        }
    }
}
