/*
 * Describes one column taken from a custom report's default schema as a plain mutable object; each
 * property only reads or writes its backing field, with no validation, conversion or defaults, so
 * callers must supply consistent values.
 */
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Az egyedi riport alapértelmezett sémájából kinyert mezőkről készült sémaleíró osztály
    /// </summary>
    public class poCustomReportSchemaColumn
    {
        //mezőnév
        string name;
        /// <summary>
        /// The name is stored as given; null, empty or duplicate names across columns are not
        /// checked here.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        //mezőtípus
        poSchemaDbFieldType fieldType;
        public poSchemaDbFieldType FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }

        //szélesség
        int width;
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        //mezőcímke
        string caption;
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        //vezérlő típusa
        poDbTableInfoControlType controlType;
        public poDbTableInfoControlType ControlType
        {
            get { return controlType; }
            set { controlType = value; }
        }

        //megadási mód
        string provider;
        public string Provider
        {
            get { return provider; }
            set { provider = value; }
        }

        //tizedesjegyek száma
        short decimals;
        /// <summary>
        /// Any short value is accepted, including negatives; nothing here ties it to FieldType.
        /// </summary>
        public short Decimals
        {
            get { return decimals; }
            set { decimals = value; }
        }

        //dátumformátum
        string dateFormat;
        public string DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }

        //max.hossz karaktertípusnál
        int? maxLength;
        /// <summary>
        /// Nullable, so null means no value was set; a value is kept even when FieldType is not a
        /// character type.
        /// </summary>
        public int? MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }
    }
}
