/*
 * Maps a timestamped text message row of the EvriVex acMessages table, short name msga, with a
 * Guid key that defaults to the @@NewGuid token.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acMessages", "msga")]
	public class acMessages : BaseModelObject
	{
		private String _acID;
		private DateTime? _acmsgTimeStamp;
		private String _acmsgText;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		/// <summary>
		/// The timestamp is flagged true but has no DefaultValue, unlike acID, so the attribute
		/// supplies no value for it.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Physical, "acmsgTimeStamp", true)]
		public DateTime? acmsgTimeStamp { get { return _acmsgTimeStamp; } set { _acmsgTimeStamp = value; } }
		
		/// <summary>
		/// acmsgText is also flagged true and is capped at a width of 255.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acmsgText", true, 255)]
		public String acmsgText { get { return _acmsgText; } set { _acmsgText = value; } }
		
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acMessages";
			public static string TableShortName = "msga";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acmsgTimeStamp = "acmsgTimeStamp";
			public static string acmsgText = "acmsgText";
		}
	}
}
