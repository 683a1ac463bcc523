/*
 * Serializable data holders for a log of data changes. A log holds a list of items. Each item
 * carries a short Action code, a TableName and a list of entries, and each entry pairs a Name with
 * a Value and a PrevValue. New logs and items start with empty lists, so callers can add at once.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Logic
{
    /// <summary>
    /// One named entry holding Value and PrevValue as untyped objects; nothing here compares them
    /// or requires them to differ.
    /// </summary>
    [Serializable]
    public class poDataChangesLogItemValues
    {
        private string _Name;
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        private Object _Value;
        public Object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }

        private Object _PrevValue;
        public Object PrevValue
        {
            get
            {
                return _PrevValue;
            }
            set
            {
                _PrevValue = value;
            }
        }
    }

    [Serializable]
    public class poDataChangesLogItem
    {
        public poDataChangesLogItem()
        {
            // Created empty so Values.Add works on a new item, but the public setter can still
            // replace it with another list or null.
            Values = new List<poDataChangesLogItemValues>();
        }

        /// <summary>
        /// A bare short; no codes are defined or validated in this class.
        /// </summary>
        private short _Action;
        public short Action
        {
            get
            {
                return _Action;
            }
            set
            {
                _Action = value;
            }
        }

        private string _TableName;
        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }

        private List<poDataChangesLogItemValues> _Values;
        public List<poDataChangesLogItemValues> Values
        {
            get
            {
                return _Values;
            }
            set
            {
                _Values = value;
            }
        }
    }

    [Serializable]
    public class poDataChangesLog
    {
        public poDataChangesLog()
        {
            // Same pattern as Values: empty on construction, replaceable (even with null) through
            // the setter.
            Items = new List<poDataChangesLogItem>();
        }

        private List<poDataChangesLogItem> _Items;
        public List<poDataChangesLogItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
            }
        }
    }
}
