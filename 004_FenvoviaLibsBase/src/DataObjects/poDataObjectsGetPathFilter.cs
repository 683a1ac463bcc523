using System;

namespace Fenvovia.Libs.Base.DataObjects
{
    /// <summary>
    /// Represents the filter to be used when querying an object tree throught the <see cref="poDataObject"/>.GetPath method.
    /// </summary>
    [Serializable]
    public class poDataObjectsGetPathFilter
    {
        /// <summary>
        /// Initializes a new empty PoDataObjectsGetPathFilter object.
        /// </summary>
        public poDataObjectsGetPathFilter()
        {

        }

        /// <summary>
        /// Initilize a new PoDataObjectsGetPathPath object.
        /// </summary>
        /// <param name="kind">The <see cref="poDataObjectsGetPathFilterKind"/> kind used to filter path items.</param>
        /// <param name="fieldName">The path field name to be used to filter the record.</param>
        /// <param name="value">The value to be compared with the fieldName on the database.</param>
        public poDataObjectsGetPathFilter(poDataObjectsGetPathFilterKind kind, string fieldName, object value)
        {
            Kind = kind;
            FieldName = fieldName;
            Value = value;
        }

        /// <summary>
        /// Gets or sets the filter kind.
        /// </summary>
        public poDataObjectsGetPathFilterKind Kind { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="poDataObjectsGetPathFilter"/> field name.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="poDataObjectsGetPathFilter"/> value.
        /// </summary>
        public object Value { get; set; }
    }
}
