using System;
using Fenvovia.Libs.Base.DataObjects;

namespace Fenvovia.Libs.Base.Schema
{
    /// <summary>
    /// A data object whose class describes a table: its schema table is built from the object's poSchemaDbTable attributes.
    /// </summary>
    [Serializable]
    public abstract class poSchemaDbTableView : poDataObject
    {
    }
}
