/*
 * Serializable data holders that describe a list view: its columns and filters, where each column
 * can nest a drop-down description that again has its own columns or, when IsEnum is set, a
 * short-keyed value list; there is no logic beyond constructor defaults.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.DataInfos
{
	[Serializable]
	public class poDropDownListViewInfo
	{
		public string ProviderName													{ get; set; }
		public string KeyField														{ get; set; }
		public string DisplayField													{ get; set; }
		public List<poListViewInfoColumn> Columns									{ get; set; }
		public bool IsEnum															{ get; set; }
		public Dictionary<short, string> EnumList									{ get; set; }
		public poDropDownEditType EditKind											{ get; set; }

		/// <summary>
		/// Columns and EnumList are left null here, so callers must create them before adding
		/// entries.
		/// </summary>
		public poDropDownListViewInfo()
		{
			IsEnum																	= false;
			EditKind																= poDropDownEditType.None;
		}
	}


	[Serializable]
	public class poListViewInfo
	{
		public string HelpID														{ get; set; }
		public List<poListViewInfoColumn> Columns									{ get; set; }
		public List<poFilterItemInfo> Filters										{ get; set; }

		public poListViewInfo()
		{
			// Columns starts empty so entries can be added directly, while Filters stays null.
			Columns																	= new List<poListViewInfoColumn>();
		}
	}


	[Serializable]
	public class poListViewInfoColumn
	{
		public short Order															{ get; set; }
		public string Field															{ get; set; }		
		public string Caption														{ get; set; }
		public poListViewFieldType Type												{ get; set; }
		public short? Decimals														{ get; set; }
		public short? Width															{ get; set; }
		/// <summary>
		/// Through this, columns and drop-downs can nest to any depth.
		/// </summary>
		public poDropDownListViewInfo DropDownListViewInfo							{ get; set; }
		public bool? Hidden															{ get; set; }
	}
}
