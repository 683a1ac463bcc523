/*
 * Describes one table of a data collector's output: its columns, sorting and grouping lists, style
 * IDs, caption and page settings, extra query fields and stored grid styles. The constructor
 * creates empty lists and sets display defaults. OnDeserialization brings stored instances to the
 * same shape by replacing null Sorting and Grouping lists and filling unset values in each
 * grouping item, using the table's Name as the default band for group totals. GetSystemStyleID is
 * the only member that calls into the application, asking it for a report style ID by system name,
 * either directly on the server or through a proxy elsewhere.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.DataCollector
{
	/// <summary>
	/// Because the class is Serializable, every private field is stored. Fields absent from the
	/// stored data come back null or zero, which is what OnDeserialization patches for some of
	/// them.
	/// </summary>
	[Serializable]
	public class poDataCollectorStorageTable : IDeserializationCallback
	{
		private string _name;
		private List<poDataCollectorTableColumn> _columns;
		private List<poDataCollectorTableSortingItem> _sorting;
		private List<poDataCollectorTableGroupingItem> _grouping;
		private string _bandStyleID;
		private string _headerStyleID;
		private string _footerStyleID;
		private string _groupStyleID;
		private poColCaptionsInReportEnum _columnCaptions;
		private string _customCaption;
		private short _visible;
		private short _startNewPage;
		private short _printHeadersOnEveryPage;
		/// <summary>
		/// Unlike the other short flags this one is nullable, so OnDeserialization can tell an
		/// unset value apart and default it to 1, the same value the constructor uses.
		/// </summary>
		private short? _printIfDetailEmpty;
		private List<poCustSelectQueryAddedField> _extraQueryFields;
		/// <summary>
		/// Kept as raw bytes, and nothing in this class reads or interprets them.
		/// </summary>
		private byte[] _gridStyles;

		/// <summary>
		/// ExtraQueryFields and GridStyles are not created here and stay null until assigned, so
		/// code that reads them has to allow for null. Columns, Sorting and Grouping start as empty
		/// lists.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poDataCollectorStorageTable()
		  : base()
		{
			this.Columns = new List<poDataCollectorTableColumn>();
			this.Sorting = new List<poDataCollectorTableSortingItem>();
			this.Grouping = new List<poDataCollectorTableGroupingItem>();
			this.ColumnCaptions = poColCaptionsInReportEnum.InHeader;
			this.Visible = (short) 1;
			this.StartNewPage = (short) 0;
			this.PrintHeadersOnEveryPage = (short) 0;
			this.PrintIfDetailEmpty = new short?((short) 1);
		}

		public string Name
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._name;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._name = value;
			}
		}

		public List<poDataCollectorTableColumn> Columns
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._columns;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._columns = value;
			}
		}

		public List<poDataCollectorTableSortingItem> Sorting
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._sorting;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._sorting = value;
			}
		}

		public List<poDataCollectorTableGroupingItem> Grouping
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._grouping;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._grouping = value;
			}
		}

		/// <summary>
		/// Runs after the whole object graph has been deserialized, so Name is already filled in
		/// when it is copied into grouping items below. Columns and ExtraQueryFields are not
		/// checked here and can still be null afterwards.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (this.Sorting == null)
				this.Sorting = new List<poDataCollectorTableSortingItem>();
			// When Grouping was null it becomes an empty list and the per-item loop is skipped,
			// since there are no items to fill in.
			if (this.Grouping == null)
				this.Grouping = new List<poDataCollectorTableGroupingItem>();
			else
			{
				// Each check leaves a value that is already present untouched and only supplies a
				// default for an unset one. For example, an item with no HeaderFormat gets
				// CaptionAndValue, while its stored TotalsFormat is kept.
				foreach (poDataCollectorTableGroupingItem collectorTableGroupingItem in this.Grouping)
				{
					if (poSys.IsNull((object) collectorTableGroupingItem.StartNewPage))
						collectorTableGroupingItem.StartNewPage = (short) 0;
					if (poSys.IsNull((object) collectorTableGroupingItem.GroupsGrandTotal))
						collectorTableGroupingItem.GroupsGrandTotal = (short) 0;
					// An empty string counts as unset too, so a grouping item with TotalsOfBand ""
					// in a table named Orders ends up with TotalsOfBand set to Orders.
					if (string.IsNullOrEmpty(collectorTableGroupingItem.TotalsOfBand))
						collectorTableGroupingItem.TotalsOfBand = this.Name;
					if (poSys.IsNull((object) collectorTableGroupingItem.HeaderHorizAlign))
						collectorTableGroupingItem.HeaderHorizAlign = new poColHorzAlignEnum?(poColHorzAlignEnum.System);
					if (poSys.IsNull((object) collectorTableGroupingItem.HeaderFormat))
						collectorTableGroupingItem.HeaderFormat = new poGroupHeaderFormatEnum?(poGroupHeaderFormatEnum.CaptionAndValue);
					if (poSys.IsNull((object) collectorTableGroupingItem.TotalsFormat))
						collectorTableGroupingItem.TotalsFormat = new poGroupTotalsFormatEnum?(poGroupTotalsFormatEnum.CaptionAndTotal);
				}
			}
			// This check sits last because its early return ends the method, so any default added
			// after it would be skipped whenever PrintIfDetailEmpty already has a value.
			if (this.PrintIfDetailEmpty.HasValue)
				return;
			this.PrintIfDetailEmpty = new short?((short) 1);
		}

		public string BandStyleID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._bandStyleID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._bandStyleID = value;
			}
		}

		public string HeaderStyleID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._headerStyleID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._headerStyleID = value;
			}
		}

		public string FooterStyleID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._footerStyleID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._footerStyleID = value;
			}
		}

		public string GroupStyleID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._groupStyleID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._groupStyleID = value;
			}
		}

		public poColCaptionsInReportEnum ColumnCaptions
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._columnCaptions;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._columnCaptions = value;
			}
		}

		public string CustomCaption
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._customCaption;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._customCaption = value;
			}
		}

		public short Visible
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._visible;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._visible = value;
			}
		}

		public short StartNewPage
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._startNewPage;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._startNewPage = value;
			}
		}

		public short PrintHeadersOnEveryPage
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._printHeadersOnEveryPage;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._printHeadersOnEveryPage = value;
			}
		}

		/// <summary>
		/// Returns null without touching appContext when systemName is null or empty; otherwise
		/// appContext must not be null. In that case the result is whatever the
		/// GetSystemReportStyleID call returns for the name, which may also be null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetSystemStyleID(IpoAppContext appContext, string systemName)
		{
			string result = (string) null;
			// On the server the method is called directly through CallObjectMethod. Elsewhere the
			// same call goes through CallObjectProxyMethod, with the name as its only argument.
			if (!string.IsNullOrEmpty(systemName))
				result = !appContext.IsServer ? appContext.CallObjectProxyMethod<string>("Fenvovia", "Generic", "GetSystemReportStyleID", new object[1]
				{
					(object) systemName
				}) : appContext.CallObjectMethod<string>("Fenvovia", "Generic", "GetSystemReportStyleID", new object[1]
				{
					(object) systemName
				});
			return result;
		}

		public short? PrintIfDetailEmpty
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._printIfDetailEmpty;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._printIfDetailEmpty = value;
			}
		}

		public List<poCustSelectQueryAddedField> ExtraQueryFields
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._extraQueryFields;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._extraQueryFields = value;
			}
		}

		public byte[] GridStyles
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
			{
				return this._gridStyles;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set
			{
				this._gridStyles = value;
			}
		}
	}
}
