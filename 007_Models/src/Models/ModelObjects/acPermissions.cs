/*
 * Maps a row of the EvriVex acPermissions table, short name Perm, which links a user account to a
 * role, with optional from and to dates and an unbounded extras text. Foreign keys run from
 * acUserAccountID to acUserAccounts.acID and from acRoleID to acRoles.acID. Index 0 covers both
 * link columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acPermissions", "Perm")]
	[poSchemaDbTableIndex(0, "acUserAccountID;acRoleID", true)]
	[poSchemaDbTableFKey(0, "acUserAccountID", "acUserAccounts", "acID")]
	[poSchemaDbTableFKey(1, "acRoleID", "acRoles", "acID")]
	public class acPermissions : BaseModelObject
	{
		private String _acID;
		private String _acUserAccountID;
		private String _acRoleID;
		private DateTime? _acFromDate;
		private DateTime? _acToDate;
		private String _acExtras;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acUserAccountID", true)]
		public String acUserAccountID { get { return _acUserAccountID; } set { _acUserAccountID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acRoleID", true)]
		public String acRoleID { get { return _acRoleID; } set { _acRoleID = value; } }
		
		/// <summary>
		/// acFromDate and acToDate are both nullable with no default, and nothing here requires
		/// acFromDate to fall before acToDate.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Physical, "acFromDate", false)]
		public DateTime? acFromDate { get { return _acFromDate; } set { _acFromDate = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Physical, "acToDate", false)]
		public DateTime? acToDate { get { return _acToDate; } set { _acToDate = value; } }
		
		/// <summary>
		/// Width 2147483647 is Int32.MaxValue, as on acMenuItems.acDescription, so no real length
		/// cap is given.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acExtras", false, 2147483647)]
		public String acExtras { get { return _acExtras; } set { _acExtras = value; } }
		
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acPermissions";
			public static string TableShortName = "Perm";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acUserAccountID = "acUserAccountID";
			public static string acRoleID = "acRoleID";
			public static string acFromDate = "acFromDate";
			public static string acToDate = "acToDate";
			public static string acExtras = "acExtras";
		}
	}
}
