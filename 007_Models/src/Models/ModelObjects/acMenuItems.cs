/*
 * Describes a menu entry row of the EvriVex acMenuItems table. Each row holds route path,
 * controller, template URL, title, icon and CSS class strings, plus ordering, nesting and
 * visibility numbers. Index 0 is on acMenuKey with the true flag, and index 1 is on acOrder with
 * acVisible with the false flag. SchemaDescr repeats every column name as a string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;


namespace EvriVex.ModelObjects
{
	[poSchemaDbTable("EvriVex", "acMenuItems", "Menu")]
	[poSchemaDbTableIndex(0, "acMenuKey", true)]
	[poSchemaDbTableIndex(1, "acOrder;acVisible", false)]
	public class acMenuItems : BaseModelObject
	{
		private String _acID;
		private String _acMenuKey;
		private String _acPath;
		private String _acController;
		private String _acTemplateUrl;
		private String _acTitle;
		private Int32? _acOrder;
		private String _acParent;
		private String _acIcon;
		private String _acCssClass;
		private String _acDescription;
		private Int32? _acLevel;
		private Int16? _acVisible;
		
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acID", true, DefaultValue="@@NewGuid")]
		public String acID { get { return _acID; } set { _acID = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acMenuKey", true, 100)]
		public String acMenuKey { get { return _acMenuKey; } set { _acMenuKey = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acPath", false, 255)]
		public String acPath { get { return _acPath; } set { _acPath = value; } }
		
		/// <summary>
		/// Unlike acPath and acTemplateUrl, acController and acTitle are flagged true, the same
		/// flag every acID column carries.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acController", true, 255)]
		public String acController { get { return _acController; } set { _acController = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acTemplateUrl", false, 255)]
		public String acTemplateUrl { get { return _acTemplateUrl; } set { _acTemplateUrl = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acTitle", true, 255)]
		public String acTitle { get { return _acTitle; } set { _acTitle = value; } }
		
		/// <summary>
		/// acOrder is flagged true and defaults to 0. This default is a plain int literal, unlike
		/// the short-cast defaults on the Int16 columns.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Physical, "acOrder", true, DefaultValue=0)]
		public Int32? acOrder { get { return _acOrder; } set { _acOrder = value; } }
		
		/// <summary>
		/// acParent is a Guid-typed column held as a String. No foreign key is declared on this
		/// class, so nothing in these attributes ties it to another row.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Physical, "acParent", false)]
		public String acParent { get { return _acParent; } set { _acParent = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acIcon", false, 255)]
		public String acIcon { get { return _acIcon; } set { _acIcon = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acCssClass", false, 50)]
		public String acCssClass { get { return _acCssClass; } set { _acCssClass = value; } }
		
		/// <summary>
		/// A width of 2147483647 is Int32.MaxValue, the largest value the argument can hold, rather
		/// than a real character limit like the 255 on the other text columns.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Physical, "acDescription", false, 2147483647)]
		public String acDescription { get { return _acDescription; } set { _acDescription = value; } }
		
		[poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Physical, "acLevel", false)]
		public Int32? acLevel { get { return _acLevel; } set { _acLevel = value; } }
		
		/// <summary>
		/// acVisible is a nullable Int16 that defaults to 1, and it is the second column of index
		/// 1.
		/// </summary>
		[poSchemaDbTableField(poSchemaDbFieldType.Int16, poSchemaDbFieldKind.Physical, "acVisible", false, DefaultValue=(short)1)]
		public Int16? acVisible { get { return _acVisible; } set { _acVisible = value; } }
		
		/// <summary>
		/// Each SchemaDescr field holds the same text as its property name, for example acMenuKey =
		/// "acMenuKey". Prefix is the ac that starts every column name.
		/// </summary>
		public static class SchemaDescr
		{
			public static string Domain = "EvriVex";
			public static string TableName = "acMenuItems";
			public static string TableShortName = "Menu";
			public static string Prefix = "ac";
			public static string acID = "acID";
			public static string acMenuKey = "acMenuKey";
			public static string acPath = "acPath";
			public static string acController = "acController";
			public static string acTemplateUrl = "acTemplateUrl";
			public static string acTitle = "acTitle";
			public static string acOrder = "acOrder";
			public static string acParent = "acParent";
			public static string acIcon = "acIcon";
			public static string acCssClass = "acCssClass";
			public static string acDescription = "acDescription";
			public static string acLevel = "acLevel";
			public static string acVisible = "acVisible";
		}
	}
}
