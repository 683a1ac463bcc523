/*
 * Maps a notification type row of the EvriVex acNotificationTypes table, short name NoTy. Each row
 * has a Guid key, a key string of width 50 and a title of width 100.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acNotificationTypes", "NoTy")]
	public class acNotificationTypes : BaseModelObject
	{
		private String _acID;
		private String _acKey;
		private String _acTitle;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		/// <summary>
		/// acKey and acTitle are both flagged true, but this class declares no index on acKey,
		/// unlike acMethodName in acExposedMethods.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acKey", true, 50)]
		public String acKey { get { return _acKey; } set { _acKey = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acTitle", true, 100)]
		public String acTitle { get { return _acTitle; } set { _acTitle = value; } }
		
		/// <summary>
		/// SchemaDescr mirrors the table and column names as strings.
		/// </summary>
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acNotificationTypes";
			public static string TableShortName = "NoTy";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acKey = "acKey";
			public static string acTitle = "acTitle";
		}
	}
}
