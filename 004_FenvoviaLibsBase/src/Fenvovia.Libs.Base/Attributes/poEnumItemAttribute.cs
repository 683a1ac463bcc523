using System;

namespace Fenvovia.Libs.Base.Attributes
{
    /// <summary>
    /// Caption and sort order of an enum item
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class poEnumItemAttribute : Attribute
    {
        public poEnumItemAttribute(int languageID, string apControl = null)
        {
            LanguageID = languageID;
            ApControl = apControl;
        }

        public int LanguageID { get; private set; }
        public string ApControl { get; private set; }
        public string caption;
        public int sortOrder;
    }
}
