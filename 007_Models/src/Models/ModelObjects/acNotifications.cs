/*
 * Describes one notification row in the EvriVex acNotifications table as a plain data object. Each
 * private field backs one property, and the attribute on that property maps it to a physical
 * column with a type and a default. The class-level attributes declare the table, one four-column
 * index and two foreign keys. The nested SchemaDescr class repeats the table and column names as
 * strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	/// <summary>
	/// The index lists its columns in one semicolon-separated string. The foreign keys tie acUserID
	/// to acAUsers.acID and acTypeID to acNotificationTypes.acID.
	/// </summary>
	[poSchemaDbTable("EvriVex", "acNotifications", "Notf")]
	[poSchemaDbTableIndex(0, "acDate;acDeleted;acSticky;acUserID", false)]
	[poSchemaDbTableFKey(0, "acUserID", "acAUsers", "acID")]
	[poSchemaDbTableFKey(1, "acTypeID", "acNotificationTypes", "acID")]
	public class acNotifications : BaseModelObject
	{
		/// <summary>
		/// The flag fields are nullable Int16 rather than bool, so an unset flag stays null until
		/// the mapped default or caller fills it.
		/// </summary>
		private String _acID;
		private String _acTypeID;
		private String _acParams;
		private DateTime? _acDate;
		private Int16? _acRead;
		private Int16? _acSticky;
		private Int16? _acDeleted;
		private Int16? _acDisplayed;
		private String _acUserID;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acTypeID", true)]
		public String acTypeID { get { return _acTypeID; } set { _acTypeID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acParams", false, 500)]
		public String acParams { get { return _acParams; } set { _acParams = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Physical, "acDate", true)]
		public DateTime? acDate { get { return _acDate; } set { _acDate = value; } }
		
		/// <summary>
		/// acRead and acSticky default to 1, while acDeleted and acDisplayed default to 0.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acRead", true, DefaultValue=(short)1)]
		public Int16? acRead { get { return _acRead; } set { _acRead = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acSticky", true, DefaultValue=(short)1)]
		public Int16? acSticky { get { return _acSticky; } set { _acSticky = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acDeleted", true, DefaultValue=(short)0)]
		public Int16? acDeleted { get { return _acDeleted; } set { _acDeleted = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acDisplayed", true, DefaultValue=(short)0)]
		public Int16? acDisplayed { get { return _acDisplayed; } set { _acDisplayed = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acUserID", true)]
		public String acUserID { get { return _acUserID; } set { _acUserID = value; } }
		
		/// <summary>
		/// These strings must match the column names given in the field attributes above, or
		/// lookups by name will miss.
		/// </summary>
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acNotifications";
			public static string TableShortName = "Notf";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acTypeID = "acTypeID";
			public static string acParams = "acParams";
			public static string acDate = "acDate";
			public static string acRead = "acRead";
			public static string acSticky = "acSticky";
			public static string acDeleted = "acDeleted";
			public static string acUserID = "acUserID";
		}
	}
}
