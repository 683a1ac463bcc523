using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.DataObjects
{
    /// <summary>
    /// This class is used internally by the poDataObject for generating the object tree query statement on the Database to save the object related records.
    /// </summary>
    [Serializable]
    public class poDataObjectsSavePath
    {
        /// <summary>
        /// Creates a new poDataObjectsSavePath object for querying a table and their related tables.
        /// </summary>
        /// <param name="tableName">The object table name.</param>
        /// <param name="callbackDetails">Optional another structure for querying sub levels of detailed objects.</param>
        public poDataObjectsSavePath(string tableName, Action<poDataObjectsSavePath> callbackDetails = null)
        {
            TableName = tableName;
            Details = new List<poDataObjectsSavePath>();

            if (callbackDetails != null)
                callbackDetails(this);
        }

        /// <summary>
        /// Gets the <see cref="poDataObjectsSavePath"/> parent table.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets the list of detail levels for the current <see cref="poDataObjectsSavePath"/>.
        /// </summary>
        public List<poDataObjectsSavePath> Details { get; set; }
    }
}
