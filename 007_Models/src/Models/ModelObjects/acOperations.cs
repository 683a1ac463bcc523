/*
 * Maps an operation row of the EvriVex acOperations table, short name oper. Each row has a Guid
 * key that defaults to the @@NewGuid token, a key string and optional comments.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acOperations", "oper")]
	public class acOperations : BaseModelObject
	{
		private String _acID;
		private String _acKey;
		private String _acComments;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		/// <summary>
		/// acKey is flagged true with width 50, while acComments below is flagged false with width
		/// 255.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acKey", true, 50)]
		public String acKey { get { return _acKey; } set { _acKey = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acComments", false, 255)]
		public String acComments { get { return _acComments; } set { _acComments = value; } }
		
		/// <summary>
		/// TableShortName here must stay equal to the oper given in the table attribute, because
		/// the two are separate literals.
		/// </summary>
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acOperations";
			public static string TableShortName = "oper";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acKey = "acKey";
			public static string acComments = "acComments";
		}
	}
}
