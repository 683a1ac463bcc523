/*
 * Holds one filter condition of a data collector as a serializable set of settings: the collector
 * table it belongs to, the table and field it targets, how the match is made, the value and its
 * display text, plus extra flags and a behavior setting. The constructor supplies the defaults,
 * and every property only reads or writes its backing field with no checks, so any combination of
 * values can be stored.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.DataCollector
{
	/// <summary>
	/// Because the class is marked Serializable, every private field below is part of the
	/// serialized form, and renaming or retyping a field changes that form.
	/// </summary>
	[Serializable]
	public class poDataCollectorStorageFilterItem
	{
		private string _collectorTable;
		private string _name;
		private poFilterFieldKindEnum _fieldKind;
		private string _tableName;
		private string _fieldName;
		private poFilterItemWhereKindEnum _whereKind;
		private object _value;
		/// <summary>
		/// Keys are typed as Enum, so members of different enum types can share this dictionary.
		/// Boxed enums compare by type and value, so two members with the same number but different
		/// enum types stay separate keys.
		/// </summary>
		private Dictionary<Enum, object> _flags;
		private poFilterItemBehavior _behavior;
		private string _displayValue;

		/// <summary>
		/// CollectorTable, TableName, FieldName, Value and DisplayValue are left null here and stay
		/// null until a caller assigns them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poDataCollectorStorageFilterItem()
		{
			// Each new item gets a distinct Name from a fresh GUID string, 36 characters in the
			// default 8-4-4-4-12 hex form, unless a caller overwrites it.
			this.Name = Guid.NewGuid().ToString();
			this.FieldKind = poFilterFieldKindEnum.Field;
			this.WhereKind = poFilterItemWhereKindEnum.Equal;
			// Each item gets its own empty dictionary, so flags set on one item never appear on
			// another item made by this constructor.
			this.Flags = new Dictionary<Enum, object>();
			this.Behavior = poFilterItemBehavior.Default;
		}

		public string CollectorTable
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._collectorTable;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._collectorTable = value;
			}
		}

		public string Name
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._name;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._name = value;
			}
		}

		public poFilterFieldKindEnum FieldKind
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._fieldKind;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._fieldKind = value;
			}
		}

		public string TableName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._tableName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._tableName = value;
			}
		}

		public string FieldName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._fieldName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._fieldName = value;
			}
		}

		public poFilterItemWhereKindEnum WhereKind
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._whereKind;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._whereKind = value;
			}
		}

		/// <summary>
		/// Typed as object so that a value of any kind can be stored. DisplayValue is a separate
		/// string and is not derived from this value here.
		/// </summary>
		public object Value
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._value = value;
			}
		}

		/// <summary>
		/// The getter returns the stored dictionary itself, so callers that add or remove entries
		/// change this item's flags directly. The setter replaces the whole dictionary and also
		/// accepts null.
		/// </summary>
		public Dictionary<Enum, object> Flags
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._flags;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._flags = value;
			}
		}

		public poFilterItemBehavior Behavior
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._behavior;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._behavior = value;
			}
		}

		public string DisplayValue
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._displayValue;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._displayValue = value;
			}
		}
	}
}
