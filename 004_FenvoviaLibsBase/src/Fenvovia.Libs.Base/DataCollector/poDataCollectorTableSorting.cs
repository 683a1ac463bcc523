/*
 * Holds an ordered set of sort fields, each with a name, direction and position. Callers see a
 * read-only collection, yet AddItem and InternalClear change it through the protected Items list.
 * Items is the list given to the constructor, so those changes also appear in that list. AddItem
 * skips empty names and names already present in any letter case, and defaults to ascending and to
 * the next position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.DataCollector
{
    [Serializable]
    public class poDataCollectorTableSortingItem
    {
        private Int16 _order;
        private String _fieldName;
        private poSortingItemDirection _direction;

        public Int16 Order
        {
            get { return _order; }
            set { _order = value; }
        }
        public String FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }
        public poSortingItemDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }
    }

    [Serializable]
    public class poDataCollectorTableSorting : System.Collections.ObjectModel.ReadOnlyCollection<poDataCollectorTableSortingItem>
    {
        public poDataCollectorTableSorting(System.Collections.Generic.IList<poDataCollectorTableSortingItem> list)
            : base(list)
        {
        }

        public poDataCollectorTableSortingItem this[string fieldName]
        {
            get
            {
                // Unlike ItemExists, this match is case-sensitive, so "Name" does not find "NAME".
                // It returns null when nothing matches.
                return this.FirstOrDefault(p => p.FieldName == fieldName);
            }
        }

        public bool ItemExists(String fieldName)
        {
            Boolean itemExists = false;
            if (!String.IsNullOrEmpty(fieldName))
            {
                itemExists = this.FirstOrDefault(p => p.FieldName.ToUpperInvariant().CompareTo(fieldName.ToUpperInvariant()) == 0) != null;
            }
            return itemExists;
        }

        private Int16 GetNextFieldOrder()
        {
            if (this.Items.Count == 0)
            {
                return 1;
            }
            // Positions need not be consecutive: with orders 1 and 3 present, the next is 4.
            return (Int16)(this.Items.Max(p => p.Order) + 1);
        }

        public void AddItem(String fieldName)
        {
            this.AddItem(fieldName, null, null);
        }

        public void AddItem(String fieldName, poSortingItemDirection ordering)
        {
            this.AddItem(fieldName, ordering, null);
        }

        public void AddItem(String fieldName, poSortingItemDirection? ordering, Int16? order)
        {
            if (String.IsNullOrEmpty(fieldName) || this.ItemExists(fieldName))
            {
                return;
            }

            var attr = new poDataCollectorTableSortingItem();
            attr.FieldName = fieldName;
            attr.Direction = ordering == null ? poSortingItemDirection.Ascending : (poSortingItemDirection)ordering;
            // An explicit order is used as given, even if another item already holds it.
            attr.Order = order == null ? GetNextFieldOrder() : (Int16)order;
            this.Items.Add(attr);
        }

        internal void InternalClear()
        {
            // Empties the wrapped list itself, so the next GetNextFieldOrder returns 1 again.
            this.Items.Clear();
        }
    }
}
