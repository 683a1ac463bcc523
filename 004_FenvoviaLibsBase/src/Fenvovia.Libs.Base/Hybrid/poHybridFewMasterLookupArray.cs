/*
 * Carries a lookup result: the provider name, the key, display and sort field names, the column
 * and caption lists, and a DataTable with the rows. All seven properties are marked DataMember, so
 * all of them take part in data-contract serialization. The constructor starts both lists empty
 * and Data as a new DataTable with no columns or rows, so a fresh instance reads as an empty
 * result rather than null.
 */
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Fenvovia.Libs.Base.Hybrid
{
    /// <summary>
    /// Members are opted in one by one; unlike the filter definitions, no property here is left
    /// out.
    /// </summary>
    [DataContract()]
    public class poHybridLookupArray
    {

        private string providerName;

        private string keyField;

        private string displayField;

        private string sortField;

        /// <summary>
        /// Columns and captions are independent lists; nothing here keeps their counts equal or
        /// ties either of them to the columns of Data.
        /// </summary>
        private List<string> columns;

        private List<string> captions;

        /// <summary>
        /// Row data; its own column set is separate from the columns list, so adding a name to
        /// Columns adds no DataColumn to this table.
        /// </summary>
        private System.Data.DataTable data;

        public poHybridLookupArray()
        {
            Captions = new List<string>();
            Columns = new List<string>();
            // An empty table with no name, columns or rows; reading Data.Rows.Count on a new
            // instance gives 0 instead of throwing.
            Data = new DataTable();
        }

        [DataMember()]
        public string ProviderName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return providerName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                providerName = value;
            }
        }

        [DataMember()]
        public string KeyField
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return keyField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                keyField = value;
            }
        }

        [DataMember()]
        public string DisplayField
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return displayField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                displayField = value;
            }
        }

        [DataMember()]
        public string SortField
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return sortField;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                sortField = value;
            }
        }

        [DataMember()]
        public List<string> Columns
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return columns;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                columns = value;
            }
        }

        [DataMember()]
        public List<string> Captions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return captions;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                captions = value;
            }
        }

        /// <summary>
        /// The setter swaps in the caller's table by reference. Assigning null replaces the empty
        /// table set by the constructor, and later reads of Data.Rows then throw.
        /// </summary>
        [DataMember()]
        public DataTable Data
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return data;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                data = value;
            }
        }
    }
}
