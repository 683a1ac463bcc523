/*
 * Serializable pair of a column's .NET type and its expression text.
 */
using System;

namespace Fenvovia.Libs.Base
{
    [Serializable()]
    public class poCalculatedColumn
    {
        public System.Type ColumnType { get; set; }
        public string Expression { get; set; }
    }
}
