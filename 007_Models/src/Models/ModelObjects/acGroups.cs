/*
 * Maps rows of the EvriVex acGroups table, short name graa, onto properties whose attributes
 * describe each column's type, flag and width.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acGroups", "graa")]
	public class acGroups : BaseModelObject
	{
		private String _acID;
		private String _acKey;
		private String _acDescription;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acKey", true, 25)]
		public String acKey { get { return _acKey; } set { _acKey = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acDescription", false, 255)]
		public String acDescription { get { return _acDescription; } set { _acDescription = value; } }
		
		/// <summary>
		/// SchemaDescr repeats the table attribute's domain, name and short name, plus each column
		/// name, as public static strings. These are separate literals, so they must be kept in
		/// step with the attributes by hand.
		/// </summary>
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acGroups";
			public static string TableShortName = "graa";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acKey = "acKey";
			public static string acDescription = "acDescription";
		}
	}
}
