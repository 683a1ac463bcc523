/*
 * Maps one row of the EvriVex acExposedMethods table, short name expm, onto a BaseModelObject
 * subclass whose property attributes describe each column's type, flag and width. Index 0 is
 * declared on acMethodName with the true flag. The nested SchemaDescr repeats the table and column
 * names as strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acExposedMethods", "expm")]
	[poSchemaDbTableIndex(0, "acMethodName", true)]
	public class acExposedMethods : BaseModelObject
	{
		private String _acID;
		private String _acMethodName;
		private String _acDescription;
		private Int16? _acCanChange;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acMethodName", true, 255)]
		public String acMethodName { get { return _acMethodName; } set { _acMethodName = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acDescription", false, 500)]
		public String acDescription { get { return _acDescription; } set { _acDescription = value; } }
		
		/// <summary>
		/// acCanChange is a nullable Int16 whose default of 1 is cast to short, matching the Int16
		/// column type.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acCanChange", false, DefaultValue=(short)1)]
		public Int16? acCanChange { get { return _acCanChange; } set { _acCanChange = value; } }
		
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acExposedMethods";
			public static string TableShortName = "expm";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acMethodName = "acMethodName";
			public static string acDescription = "acDescription";
			public static string acCanChange = "acCanChange";
		}
	}
}
