/*
 * Maps a row of the EvriVex acProfiles table, short name Prof, holding a user link, a description
 * of width 150 and an active flag. A foreign key ties acUserID to acID in the table named
 * acAUsers.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acProfiles", "Prof")]
	[poSchemaDbTableFKey(0, "acUserID", "acAUsers", "acID")]
	public class acProfiles : BaseModelObject
	{
		private String _acID;
		private String _acUserID;
		private String _acDescription;
		private Int16? _acActive;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true)]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acUserID", true)]
		public String acUserID { get { return _acUserID; } set { _acUserID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acDescription", true, 150)]
		public String acDescription { get { return _acDescription; } set { _acDescription = value; } }
		
		/// <summary>
		/// acActive defaults to 1 and declares MinValue 0 and MaxValue 1, so 0 and 1 are the only
		/// values in its declared range.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acActive", true, DefaultValue=(short)1, MinValue = 0, MaxValue = 1)]
		public Int16? acActive { get { return _acActive; } set { _acActive = value; } }
		
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acProfiles";
			public static string TableShortName = "Prof";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acUserID = "acUserID";
			public static string acDescription = "acDescription";
			public static string acActive = "acActive";
		}
	}
}
