using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.DataObjects
{
    /// <summary>
    /// This class is used internally by the poDataObject for generating the object tree query statement for the Database layer.
    /// </summary>
    [Serializable]
    public class poDataObjectsGetPath
    {
        /// <summary>
        /// Generates a new poDataObectsGetPath object.
        /// </summary>
        /// <param name="tableName">The table name associated with the path definition (usually, first level).</param>
        /// <param name="callbackDetails">A method delegate for defining further sublevels of the path tree.</param>
        public poDataObjectsGetPath(string tableName, Action<poDataObjectsGetPath> callbackDetails = null)
        {
            TableName = tableName;
            Details = new List<poDataObjectsGetPath>();
            Filters = new List<poDataObjectsGetPathFilter>();
            Flags = new Dictionary<Enum, object>();

            if (callbackDetails != null)
                callbackDetails(this);
        }

        /// <summary>
        /// Creates a new PoDataObjectsGetPath object for querying a table an their related tables.
        /// </summary>
        /// <param name="tableName">The object tablename name.</param>
        /// <param name="fieldName">The parent object's field name.</param>
        /// <param name="parentFieldName">The related table (child's) parent field name (will be used on the join).</param>
        /// <param name="callbackDetails">Optional. A method delegate for querying sub levels of detailed objects.</param>
        public poDataObjectsGetPath(string tableName, string fieldName, string parentFieldName, Action<poDataObjectsGetPath> callbackDetails)
            : this(tableName, callbackDetails)
        {
            FieldName = fieldName;
            ParentFieldName = parentFieldName;
        }

        /// <summary>
        /// Gets the <see cref="poDataObjectsGetPath"/> parent table.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets the <see cref="poDataObjectsGetPath"/> related's parent tables.
        /// </summary>
        public string ParentFieldName { get; set; }

        /// <summary>
        /// Gets the <see cref="poDataObjectsGetPath"/> parent table name field.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets the list of detail levels for the current <see cref="poDataObjectsGetPath"/>.
        /// </summary>
        public List<poDataObjectsGetPath> Details { get; set; }

        /// <summary>
        /// Gets the list of filters that will be used for filtering objects in a path query.
        /// </summary>
        public List<poDataObjectsGetPathFilter> Filters { get; set; }

        /// <summary>
        /// Gets or sets additional flags to be passed to the object's path builder handler.
        /// </summary>
        /// <remarks>
        /// The flags will only be included in the data retrieval process so they 
        /// will not be included as part of the object save or delete processes.
        /// </remarks>
        public Dictionary<Enum, object> Flags { get; set; }
    }
}
