/*
 * Attributes that tie record classes and their properties to database names: a table name, a
 * primary-key field, a revision-number pairing and per-property field names, plus an enum-level
 * resource type for localized descriptions. Each allows at most one instance per target and is
 * inherited by subclasses.
 */
using System;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.DataInfos
{
	/// <summary>
	/// Hidden from editor IntelliSense by the EditorBrowsable setting, though still usable in code.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	[ EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class poDataInfoTableAttribute : Attribute
	{
		public string TableName														{ get; set; }

		public poDataInfoTableAttribute(string tableName)
		{
			TableName																= tableName;
		}
	}


	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public sealed class poDataInfoPkeyAttribute : Attribute
	{
		public string Field															{ get; set; }

		public poDataInfoPkeyAttribute(string field)
		{			
			Field																	= field;
		}
	}


	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public sealed class poDataInfoRevNumAttribute : Attribute
	{
		/// <summary>
		/// Pairs the record's property that holds the revision number with the database column that
		/// stores it.
		/// </summary>
		public string InfoProperty													{ get; set; }
		public string DbField														{ get; set; }

		public poDataInfoRevNumAttribute(string infoProperty, string dbField)
		{			
			InfoProperty															= infoProperty;
			DbField																	= dbField;
		}
	}


	[AttributeUsage(AttributeTargets.Enum, Inherited = true, AllowMultiple = false)]
	public sealed class poLocalizedDescriptionAttribute : Attribute
	{
		public Type ResourceType													{ get; set; }

		public poLocalizedDescriptionAttribute(Type resType)
		{			
			ResourceType															= resType;
		}
	}


	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public sealed class poDataInfoFieldAttribute : Attribute
	{
		public string FieldName														{ get; set; }
		/// <summary>
		/// When true the field is marked as read-only on the record side; it defaults to false.
		/// </summary>
		public bool OnlyGet															{ get; set; }

		/// <summary>
		/// Same as calling the two-argument constructor with onlyGet false.
		/// </summary>
		public poDataInfoFieldAttribute(string fieldName)
		{			
			FieldName																= fieldName;
			OnlyGet																	= false;
		}

		public poDataInfoFieldAttribute(string fieldName, bool onlyGet)
		{			
			FieldName																= fieldName;
			OnlyGet																	= onlyGet;
		}
	}


	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public sealed class poDataInfoListFieldAttribute : Attribute
	{
		public string FieldName														{ get; set; }
		public string ChildTableName												{ get; set; }
		public string ChildFieldName												{ get; set; }

		/// <summary>
		/// All three names are uppercased on entry, so "order_id" is stored as "ORDER_ID"; a null
		/// argument throws NullReferenceException from ToUpper.
		/// </summary>
		public poDataInfoListFieldAttribute(string fieldName, string childTableName, string childFieldName)
		{			
			FieldName																= fieldName.ToUpper();
			ChildTableName															= childTableName.ToUpper();
			ChildFieldName															= childFieldName.ToUpper();
		}
	}
}
