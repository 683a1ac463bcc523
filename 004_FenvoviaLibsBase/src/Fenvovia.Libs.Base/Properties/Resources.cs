namespace Fenvovia.Libs.Base.Properties
{
    /// <summary>
    /// Validation messages of the data objects
    /// </summary>
    internal static class Resources
    {
        internal static string poDataObject_FieldNullValue { get { return "{0} is required."; } }
        internal static string poDataObject_TooLargeFieldValue { get { return "{0} is too long."; } }
        internal static string poDataObject_FieldMinValue { get { return "{0} must be at least {1}."; } }
        internal static string poDataObject_FieldMaxValue { get { return "{0} must be at most {1}."; } }
    }
}
