/*
 * Collects everything needed to describe a master lookup: key, display and sort field names, the
 * selected and search values, the columns and captions to show, the fields used for soundex and
 * quick search, sort columns, filters and an SQL query string. The constructor creates all six
 * lists empty, while the six strings start null. The Add methods and CreateFitler append to those
 * lists one item at a time with no duplicate or null checks, so the order of calls decides the
 * order of items. Every member carries DataMember, so the whole definition, lists included, goes
 * through data-contract serialization.
 */
using System;
using Reeb.SqlOM;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Hybrid;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.Hybrid
{
    /// <summary>
    /// Defines the content of a poHybridDesktopLookup. The instance of this class is serialized to JSON
    /// string and passed to the desktop control as poHybridMasterLookupDefinition
    /// </summary>
    [Serializable]
    [DataContract()]
    public class poHybridDesktopMasterLookupDefinition
    {

        private string keyField;
        private string displayField;
        /// <summary>
        /// A single sort field name, kept apart from the sortColumns list; nothing in this class
        /// keeps the two in agreement.
        /// </summary>
        private string sortField;
        private string selectedVal;
        private string searchVal;
        /// <summary>
        /// Columns and captions are separate lists with no link here. If they are read as pairs by
        /// index, callers must add to both in the same order; two AddColumn calls and one
        /// AddCaption call leave Columns.Count at 2 and Captions.Count at 1.
        /// </summary>
        private List<string> columns;
        private List<string> captions;
        private List<string> soundexFields;
        private List<string> quickSearchFields;
        private List<poHybridMasterLookupSort> sortColumns;
        private List<poHybridDesktopMasterFilterDefinition> filters;
        /// <summary>
        /// Query text carried as a plain string; it is serialized with the rest, and this class
        /// neither checks it nor builds it.
        /// </summary>
        private string sqlQuery;

        [DataMember]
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

        [DataMember]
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

        [DataMember]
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

        [DataMember]
        public string SelectedVal
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return selectedVal;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                selectedVal = value;
            }
        }

        [DataMember]
        public string SearchVal
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return searchVal;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                searchVal = value;
            }
        }

        /// <summary>
        /// The setter keeps the list reference it is given, so the Add methods then write into the
        /// caller's list.
        /// </summary>
        [DataMember]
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

        [DataMember]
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

        [DataMember]
        public List<string> SoundexFields
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return soundexFields;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                soundexFields = value;
            }
        }

        [DataMember]
        public List<string> QuickSearchFields
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return quickSearchFields;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                quickSearchFields = value;
            }
        }

        /// <summary>
        /// Sort columns have no Add method here, so callers add to this list directly.
        /// </summary>
        [DataMember]
        public List<poHybridMasterLookupSort> SortColumns
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return sortColumns;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                sortColumns = value;
            }
        }

        [DataMember]
        public List<poHybridDesktopMasterFilterDefinition> Filters
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return filters;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                filters = value;
            }
        }

        [DataMember]
        public string SqlQuery
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return sqlQuery;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                sqlQuery = value;
            }
        }

        /// <summary>
        /// Creating every list up front lets the Add methods and CreateFitler append without null
        /// checks. If a setter later assigns null, the matching Add call throws a
        /// NullReferenceException.
        /// </summary>
        public poHybridDesktopMasterLookupDefinition()
        {
            Columns = new List<string>();
            SortColumns = new List<poHybridMasterLookupSort>();
            Captions = new List<string>();
            SoundexFields = new List<string>();
            QuickSearchFields = new List<string>();
            Filters = new List<poHybridDesktopMasterFilterDefinition>();
        }

        /// <summary>
        /// Appends without checking for duplicates or null, so adding the same field twice leaves
        /// two entries.
        /// </summary>
        public void AddSoundexField(string SoundexField)
        {
            SoundexFields.Add(SoundexField);
        }

        public void AddQuickSearchField(string QuickSearchField)
        {
            QuickSearchFields.Add(QuickSearchField);
        }

        /// <summary>
        /// Appends to Columns only and leaves Captions untouched.
        /// </summary>
        public void AddColumn(string column)
        {
            Columns.Add(column);
        }

        public void AddCaption(string caption)
        {
            Captions.Add(caption);
        }

        /// <summary>
        /// Builds one filter from the given values and appends it to Filters. FilterValue is not
        /// set, so it is null until filled later, and calling twice for the same column gives two
        /// filters.
        /// </summary>
        public void CreateFitler(string columnName, string provider, string caption,
                poHybridMasterFilterType type, Reeb.SqlOM.CompareOperator operant)
        {
            // Type and Operant are set here, but the filter class gives them no DataMember. They
            // are lost when this definition goes through data-contract serialization, while the
            // other four filter fields survive.
            poHybridDesktopMasterFilterDefinition filter = new poHybridDesktopMasterFilterDefinition()
            {
                ColumnName = columnName,
                Caption = caption,
                Provider = provider,
                Type = type,
                Operant = operant
            };

            Filters.Add(filter);
        }
    }
}
