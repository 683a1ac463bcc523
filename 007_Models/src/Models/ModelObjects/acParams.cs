/*
 * Maps a keyed parameter row of the EvriVex acParams table, short name prms, which can hold a
 * string, an integer and a date-time value side by side. Only acID and acKey are flagged true. The
 * three value columns are nullable and flagged false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acParams", "prms")]
	public class acParams : BaseModelObject
	{
		private String _acID;
		private String _acKey;
		private String _acString;
		private Int32? _acInteger;
		private DateTime? _acDatetime;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		/// <summary>
		/// acKey has width 100, and this class declares no index on it.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acKey", true, 100)]
		public String acKey { get { return _acKey; } set { _acKey = value; } }
		
		/// <summary>
		/// Each value column has its own type: VarChar 255, Int32 and DateTime. Nothing in the
		/// attributes forces exactly one of them, or any of them, to be set.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acString", false, 255)]
		public String acString { get { return _acString; } set { _acString = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Physical, "acInteger", false)]
		public Int32? acInteger { get { return _acInteger; } set { _acInteger = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Physical, "acDatetime", false)]
		public DateTime? acDatetime { get { return _acDatetime; } set { _acDatetime = value; } }
		
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acParams";
			public static string TableShortName = "prms";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acKey = "acKey";
			public static string acString = "acString";
			public static string acInteger = "acInteger";
			public static string acDatetime = "acDatetime";
		}
	}
}
