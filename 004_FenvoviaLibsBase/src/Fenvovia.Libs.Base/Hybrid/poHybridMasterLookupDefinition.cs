/*
 * Describes a lookup as plain settable data: key, display and sort fields, selected and search
 * values, column and caption lists, soundex and quick-search field lists, sort entries, filters,
 * and both a raw query string and a poSelectQuery object. The constructor creates the lists, the
 * Add methods and CreateFitler append to them, and ConvertDefinition copies most of the state into
 * a new poHybridDesktopMasterLookupDefinition. poHybridMasterLookupSort pairs a column name with a
 * short direction value for the SortColumns list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.Hybrid
{

    /// <summary>
    /// One entry of SortColumns; its members stay null and 0 until set.
    /// </summary>
    public class poHybridMasterLookupSort
    {


        string _Column;
        public string Column
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Column; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Column = value; }
        }

        short _Direction;
        public short Direction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Direction; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Direction = value; }
        }
    }

    public class poHybridMasterLookupDefinition
    {


        string _Title;
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Title; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Title = value; }
        }


        string _KeyField;
        public string KeyField
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _KeyField; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _KeyField = value; }
        }


        string _DisplayField;
        public string DisplayField
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DisplayField; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _DisplayField = value; }
        }


        string _SortField;
        public string SortField
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SortField; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _SortField = value; }
        }


        string _SelectedVal;
        public string SelectedVal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SelectedVal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _SelectedVal = value; }
        }


        string _SearchVal;
        public string SearchVal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SearchVal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _SearchVal = value; }
        }


        /// <summary>
        /// Columns and Captions are separate lists, and nothing here ties their counts together;
        /// AddColumn and AddCaption each append to one list only.
        /// </summary>
        List<string> _Columns;
        public List<string> Columns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Columns; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Columns = value; }
        }


        List<string> _Captions;
        public List<string> Captions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Captions; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Captions = value; }
        }


        List<string> _SoundexFields;
        public List<string> SoundexFields
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SoundexFields; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _SoundexFields = value; }
        }


        List<string> _QuickSearchFields;
        public List<string> QuickSearchFields
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _QuickSearchFields; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _QuickSearchFields = value; }
        }


        List<poHybridMasterLookupSort> _SortColumns;
        public List<poHybridMasterLookupSort> SortColumns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SortColumns; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _SortColumns = value; }
        }


        /// <summary>
        /// Filled through CreateFitler or by direct list access; ConvertDefinition turns each
        /// element into a desktop filter.
        /// </summary>
        List<poHybridMasterFilterDefinition> _Filters;
        public List<poHybridMasterFilterDefinition> Filters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Filters; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Filters = value; }
        }


        string _SqlQuery;
        public string SqlQuery
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SqlQuery; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _SqlQuery = value; }
        }

        /// <summary>
        /// Sql sits alongside the SqlQuery string; nothing here keeps the two consistent, and
        /// ConvertDefinition passes on only SqlQuery.
        /// </summary>
        poSelectQuery _Sql;
        public poSelectQuery Sql
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Sql; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Sql = value; }
        }

        /// <summary>
        /// Creates all six lists so the Add methods, CreateFitler and ConvertDefinition can append
        /// or enumerate at once; the string fields and Sql stay null. A setter that later assigns
        /// null to one of these lists makes the matching Add call throw NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poHybridMasterLookupDefinition()
        {
            Columns = new List<string>();
            SortColumns = new List<poHybridMasterLookupSort>();
            Captions = new List<string>();
            SoundexFields = new List<string>();
            QuickSearchFields = new List<string>();
            Filters = new List<poHybridMasterFilterDefinition>();
        }

        /// <summary>
        /// Appends without checking for null or duplicates, so adding the same field twice leaves
        /// two entries; the three Add methods below behave the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSoundexField(String SoundexField)
        {
            SoundexFields.Add(SoundexField);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddQuickSearchField(String QuickSearchField)
        {
            QuickSearchFields.Add(QuickSearchField);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddColumn(String column)
        {
            Columns.Add(column);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCaption(String caption)
        {
            Captions.Add(caption);
        }


        /// <summary>
        /// Builds a filter from the five arguments and appends it to Filters; FilterValue is not
        /// set here, so it keeps whatever default poHybridMasterFilterDefinition gives it until it
        /// is assigned elsewhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateFitler(String columnName, String provider, String caption, poHybridMasterFilterType type, Reeb.SqlOM.CompareOperator operant)
        {
            poHybridMasterFilterDefinition filter = new poHybridMasterFilterDefinition() { ColumnName = columnName, Caption = caption, Provider = provider, Type = type, Operant = operant };
            this.Filters.Add(filter);
        }

        /// <summary>
        /// Copies the key, display, sort, selected and search values and SqlQuery by assignment,
        /// and the four string lists by AddRange into the new object's own lists. Title,
        /// SortColumns and Sql are not carried over. Each call builds a new object from the state
        /// at that moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poHybridDesktopMasterLookupDefinition ConvertDefinition()
        {
            poHybridDesktopMasterLookupDefinition lookup_def = new poHybridDesktopMasterLookupDefinition();
            lookup_def.KeyField = this.KeyField;
            lookup_def.DisplayField = this.DisplayField;
            lookup_def.SortField = this.SortField;
            lookup_def.SelectedVal = this.SelectedVal;
            lookup_def.SearchVal = this.SearchVal;
            lookup_def.Columns.AddRange(this.Columns);
            lookup_def.Captions.AddRange(this.Captions);
            lookup_def.SoundexFields.AddRange(this.SoundexFields);
            lookup_def.QuickSearchFields.AddRange(this.QuickSearchFields);
            lookup_def.SqlQuery = this.SqlQuery;

            // Each filter is rebuilt as a new desktop filter field by field, FilterValue included,
            // so the result holds no reference to this definition's filter objects and keeps their
            // order.
            foreach (poHybridMasterFilterDefinition filter in this.Filters)
            {
                poHybridDesktopMasterFilterDefinition desktop_filter = new poHybridDesktopMasterFilterDefinition();
                desktop_filter.ColumnName = filter.ColumnName;
                desktop_filter.Caption = filter.Caption;
                desktop_filter.FilterValue = filter.FilterValue;
                desktop_filter.Provider = filter.Provider;
                desktop_filter.Type = filter.Type;
                desktop_filter.Operant = filter.Operant;
                lookup_def.Filters.Add(desktop_filter);
            }

            return lookup_def;
        }
    }
}
