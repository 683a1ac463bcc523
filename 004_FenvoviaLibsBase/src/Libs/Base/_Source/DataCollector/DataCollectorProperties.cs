/*
 * Holds per-table grouping and pivot settings for a data collector as plain serializable objects.
 * Grouping items sit in a collection that is read-only through its public interface but can only
 * grow through its AddItem overloads, which build an item from defaults plus any supplied values.
 * The shorter overloads fill the missing arguments with null and pass them down to the full
 * overload. Empty or already-present field names are dropped without error. Pivot properties
 * separately describe a column's group, tree flag and an optional star-table lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvovia.Libs.Base.DataCollector
{
  #region T A B L E   R E L A T E D   P R O P E R T I E S

  /// <summary>
  /// One grouping level: the field to group on, its position in the group sequence and header and
  /// totals presentation options.
  /// </summary>
  [Serializable]
  public class poDataCollectorTableGroupingItem
  {
    #region P R O P E R T I E S

    private short __pmOrder;
    public short Order
    { get { return __pmOrder; } set { __pmOrder = value; } }

    private string __pmFieldName;
    public string FieldName
    { get { return __pmFieldName; } set { __pmFieldName = value; } }

    private short __pmStartNewPage;
    public short StartNewPage
    { get { return __pmStartNewPage; } set { __pmStartNewPage = value; } }

    private string __pmTotalsOfBand;
    public string TotalsOfBand
    { get { return __pmTotalsOfBand; } set { __pmTotalsOfBand = value; } }

    private string __pmDisplayFieldName;
    public string DisplayFieldName
    { get { return __pmDisplayFieldName; } set { __pmDisplayFieldName = value; } }

    private short __pmGroupsGrandTotal;
    public short GroupsGrandTotal
    { get { return __pmGroupsGrandTotal; } set { __pmGroupsGrandTotal = value; } }

    private poColHorzAlignEnum? __pmHeaderHorizAlign;
    public poColHorzAlignEnum? HeaderHorizAlign
    { get { return __pmHeaderHorizAlign; } set { __pmHeaderHorizAlign = value; } }

    private poGroupHeaderFormatEnum? __pmHeaderFormat;
    public poGroupHeaderFormatEnum? HeaderFormat
    { get { return __pmHeaderFormat; } set { __pmHeaderFormat = value; } }

    private poGroupTotalsFormatEnum? __pmTotalsFormat;
    public poGroupTotalsFormatEnum? TotalsFormat
    { get { return __pmTotalsFormat; } set { __pmTotalsFormat = value; } }
    #endregion

    #region C T O R  /  D T O R

    /// <summary>
    /// The defaults apply whenever AddItem gets a null for the matching argument. The short flags
    /// start at 0, and the alignment and format options start with a value rather than null.
    /// </summary>
    public poDataCollectorTableGroupingItem()
    {
      StartNewPage = 0;
      GroupsGrandTotal = 0;
      HeaderHorizAlign = poColHorzAlignEnum.System;
      HeaderFormat = poGroupHeaderFormatEnum.CaptionAndValue;
      TotalsFormat = poGroupTotalsFormatEnum.CaptionAndTotal;
    }

    #endregion
  }

  /// <summary>
  /// Wraps the caller's list, so items added or cleared here also change that list. The list must
  /// therefore allow adding, or Items.Add fails.
  /// </summary>
  [Serializable]
  public class poDataCollectorTableGrouping : System.Collections.ObjectModel.ReadOnlyCollection<poDataCollectorTableGroupingItem>
  {
    #region C T O R  /  D T O R

    public poDataCollectorTableGrouping(IList<poDataCollectorTableGroupingItem> list) : base(list) { }

    #endregion

    #region P U B L I C   M E T H O D S

    // Indexer on property name needs special treatment ...
    public poDataCollectorTableGroupingItem this[string fieldName]
    {
      get
      {
        // Exact, case-sensitive match that returns null when nothing fits, unlike the
        // case-insensitive check in ItemExists.
        return this.FirstOrDefault(p => p.FieldName == fieldName);
      }
    }

    public bool ItemExists(string fieldName)
    {
      bool Found = false;

      if (!String.IsNullOrEmpty(fieldName))
      {
        // Compares the invariant upper-case forms, so "Region" and "REGION" count as the same
        // field.
        Found = this.FirstOrDefault(p => p.FieldName.ToUpperInvariant().CompareTo(fieldName.ToUpperInvariant()) == 0) != null;
      }

      return Found;
    }

    #endregion

    #region P R I V A T E   M E T H O D S

    private short GetNextItemOrder()
    {
      // An empty collection starts at 1; otherwise the highest existing Order plus one, e.g.
      // orders 1 and 3 give 4. Gaps are not filled.
      return this.Items.Count == 0 ? (short)1 : (short)((short)(this.Items.Max(p => p.Order) + 1));
    }

    #endregion

    #region P U B L I C   M E T H O D S

    public void AddItem(string fieldName)
    {
      // Each overload chain ends in the nine-argument overload, which does the building.
      AddItem(fieldName, null, null, null);
    }
    public void AddItem(string fieldName, short? order)
    {
      AddItem(fieldName, order, null, null);
    }
    public void AddItem(string fieldName, short? order, short? startNewPage, string totalsOfBand)
    {
      AddItem(fieldName, order, startNewPage, totalsOfBand, null);
    }
    public void AddItem(string fieldName, short? order, short? startNewPage, string totalsOfBand, string displayFieldName)
    {
      // The same guard is repeated in each overload from here down, so a blank or duplicate name
      // is ignored at whichever level the call enters.
      if (String.IsNullOrEmpty(fieldName) || this.ItemExists(fieldName))
        return;

      AddItem(fieldName, order, startNewPage, totalsOfBand, displayFieldName, null);
    }
    public void AddItem(string fieldName, short? order, short? startNewPage, string totalsOfBand, string displayFieldName, short? groupsGrandTotal)
    {
      if (String.IsNullOrEmpty(fieldName) || this.ItemExists(fieldName))
        return;

      AddItem(fieldName, order, startNewPage, totalsOfBand, displayFieldName, groupsGrandTotal, null);
    }
    public void AddItem(string fieldName, short? order, short? startNewPage, string totalsOfBand, string displayFieldName, short? groupsGrandTotal, poColHorzAlignEnum? headerAlign)
    {
      if (String.IsNullOrEmpty(fieldName) || this.ItemExists(fieldName))
        return;

      AddItem(fieldName, order, startNewPage, totalsOfBand, displayFieldName, groupsGrandTotal, headerAlign, null, null);
    }
    public void AddItem(string fieldName, short? order, short? startNewPage, string totalsOfBand, 
                        string displayFieldName, short? groupsGrandTotal, poColHorzAlignEnum? headerAlign, 
                        poGroupHeaderFormatEnum? headerFormat, poGroupTotalsFormatEnum? totalsCaptionFormat)
    {
      if (String.IsNullOrEmpty(fieldName) || this.ItemExists(fieldName))
        return;
      
      var groupItem = new poDataCollectorTableGroupingItem();

      // Add item ...
      groupItem.FieldName = fieldName;
      // An explicit order is taken as given, even if another item already uses it; only a missing
      // order is computed.
      groupItem.Order = order == null ? GetNextItemOrder() : order.Value;

      // A missing start-new-page value leaves the constructor default of 0 in place, and the same
      // holds for each optional below.
      if (!poSys.IsNull(startNewPage))
        groupItem.StartNewPage = startNewPage.Value;

      // Assigned unconditionally, so null or empty is stored as passed.
      groupItem.TotalsOfBand = totalsOfBand;

      // Optionals
      if (!String.IsNullOrEmpty(displayFieldName))
        groupItem.DisplayFieldName = displayFieldName;

      if (!poSys.IsNull(groupsGrandTotal))
        groupItem.GroupsGrandTotal = groupsGrandTotal.Value;

      if (!poSys.IsNull(headerAlign))
        groupItem.HeaderHorizAlign = headerAlign.Value;

      if (!poSys.IsNull(headerFormat))
        groupItem.HeaderFormat = headerFormat.Value;

      if (!poSys.IsNull(totalsCaptionFormat))
        groupItem.TotalsFormat = totalsCaptionFormat.Value;
      
      // Writes through the protected Items list, because the ReadOnlyCollection base offers no
      // public add.
      Items.Add(groupItem);
    }
    public void Clear()
    {
      // Empties the wrapped caller list as well.
      this.Items.Clear();
    }

    #endregion
  }

  /// <summary>
  /// Pivot settings for a single column, including an optional star table used as a lookup.
  /// </summary>
  [Serializable]
  public class poDataCollectorTableColumnPivotProperties
  {
    #region P R O P E R T I E S

    private int? __pmGroupID;
    public int? GroupID
    { get { return __pmGroupID; } set { __pmGroupID = value; } }

    private short __pmIsTreeColumn;
    public short IsTreeColumn
    { get { return __pmIsTreeColumn; } set { __pmIsTreeColumn = value; } }

    private string __pmStarTableName;
    public string StarTableName
    { get { return __pmStarTableName; } set { __pmStarTableName = value; } }

    private string __pmStarKeyFieldName;
    public string StarKeyFieldName
    { get { return __pmStarKeyFieldName; } set { __pmStarKeyFieldName = value; } }

    private string __pmStarResultFieldNames;
    public string StarResultFieldNames
    { get { return __pmStarResultFieldNames; } set { __pmStarResultFieldNames = value; } }

    /// <summary>
    /// Returns 1 only when the star table, key field and result fields are all non-empty, and 0
    /// otherwise. Convert.ToInt16 maps true to 1 and false to 0.
    /// </summary>
    public short HasStarTable
    {
      get { return Convert.ToInt16(!String.IsNullOrEmpty(StarTableName) && !String.IsNullOrEmpty(StarKeyFieldName) && !String.IsNullOrEmpty(StarResultFieldNames)); }
    }

    #endregion

    #region C T O R  /  D T O R

    /// <summary>
    /// A new column starts as a non-tree column, with no group and no star table.
    /// </summary>
    public poDataCollectorTableColumnPivotProperties()
    {
      IsTreeColumn = 0;
    }

    #endregion
  }

  #endregion
}
