/*
 * Holds one filter field of a custom report, checks it for missing values, fills in gaps after
 * deserialization and copies it, alongside a default-value holder and a plain filter-parameter
 * class. CheckIsValid walks the item's public read/write properties by reflection and sends each
 * name through the IDataErrorInfo indexer, so only the five names that indexer handles can add a
 * message. After deserialization, OnDeserialization derives FieldType from ControlType and
 * UseApplProvider from the lookup control types, but only where those values are absent. Copy
 * builds a new item, duplicating the lookup definition and each default value through their own
 * Copy methods.
 */
using Fenvovia.Libs.Base.Schema;
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.DataCollector;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Helpers
{
  [Serializable]
  public class poCustomReportFilterItem : IDataErrorInfo, IDeserializationCallback
  {
    public string TableID { get; set; }
    public Int32 Order { get; set; }
    public string ColumnName { get; set; }
    public string Caption { get; set; }
    public poDbTableInfoControlType? ControlType { get; set; }
    public poSchemaDbFieldType? FieldType { get; set; }
    public string ControlProvider { get; set; }
    public Int32? MaxLength { get; set; }
    public poCustomReportLookupFilterDefinition LookupFilterDefinition { get; set; }
    public poCustomReportFilterOperEnum? UserFilterOperator { get; set; }
    public string UserFilter { get; set; }
    public Int16? UseApplProvider { get; set; }
    public Int16? SuggestDateRange { get; set; }
    public poFilterItemRequiredKind? Required { get; set; }
    public List<poCustomReportFilterDefaultValue> DefaultValues { get; set; }

    /// <summary>
    /// A new item starts with ControlType set, so the ControlType check in the indexer passes until
    /// it is cleared to null.
    /// </summary>
    public poCustomReportFilterItem()
    {
      ControlType = poDbTableInfoControlType.EditText;
    }

    #region IDataErrorInfo members
    string IDataErrorInfo.Error
    {
      // Always null: no object-level message is given, so errors come only through the per-column
      // indexer.
      get { return null; }
    }
    string IDataErrorInfo.this[string columnName]
    {
      get
      {
        // An empty string means no error, and any column name not handled below also returns it.
        var result = string.Empty;

        switch (columnName)
        {
          case "TableID":
            if (string.IsNullOrEmpty(TableID))
              result = string.Format(LibResources.FilterItem_IsRequiredFormat, LibResources.Caption_FilterItem_TableId);
            break;
          case "ColumnName":
            if (string.IsNullOrEmpty(ColumnName))
              result = string.Format(LibResources.FilterItem_IsRequiredFormat, LibResources.Caption_FilterItem_ColumnName);
            break;
          case "ControlType":
            if (!ControlType.HasValue)
              result = string.Format(LibResources.FilterItem_IsRequiredFormat, LibResources.Caption_FilterItem_ControlType);
            break;
          case "UserFilterOperator":
            // The operator is required only for a non-empty TableID that
            // poCustomReportInfo.IsUserPartFilter accepts. Checking for empty first keeps that
            // call from receiving a null or empty id.
            if (!string.IsNullOrEmpty(TableID) && poCustomReportInfo.IsUserPartFilter(TableID) && !UserFilterOperator.HasValue)
              result = string.Format(LibResources.FilterItem_IsRequiredFormat, LibResources.Caption_FilterItem_UserFilterOperator);
            break;
          case "UserFilter":
            // Uses the same condition as the operator check, so a user-part filter needs both an
            // operator and a filter text.
            if (!string.IsNullOrEmpty(TableID) && poCustomReportInfo.IsUserPartFilter(TableID) && string.IsNullOrEmpty(UserFilter))
              result = string.Format(LibResources.FilterItem_IsRequiredFormat, LibResources.Caption_FilterItem_UserFilter);
            break;
        }
        return result;
      }
    }
    public string CheckIsValid()
    {
      // Stays null when nothing fails, so a valid item yields null rather than an empty string.
      // With both TableID and ColumnName empty, the result is two messages, each ending in
      // Environment.NewLine.
      String error = null;
      foreach (var item in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
        // Read-only or write-only properties are never passed to the indexer.
        if (item.CanWrite && item.CanRead)
        {
          String propertyError = ((IDataErrorInfo)this)[item.Name];
          if (!String.IsNullOrEmpty(propertyError))
            error += propertyError + Environment.NewLine;
        }
      }
      return error;
    }
    #endregion //IDataErrorInfo members

    #region IDeserializationCallback Members
    void IDeserializationCallback.OnDeserialization(object sender)
    {
      // A FieldType that was already stored is kept. With FieldType null and ControlType MemoEdit,
      // it becomes VarChar, and with CalcEdit it becomes Decimal.
      if (!FieldType.HasValue && ControlType.HasValue)
      {
        switch (ControlType.Value)
        {
          case poDbTableInfoControlType.EditText:
          case poDbTableInfoControlType.MemoEdit:
            FieldType = poSchemaDbFieldType.VarChar;
            break;
          case poDbTableInfoControlType.CalcEdit:
            FieldType = poSchemaDbFieldType.Decimal;
            break;
          case poDbTableInfoControlType.DateTime:
            FieldType = poSchemaDbFieldType.DateTime;
            break;
          case poDbTableInfoControlType.CheckBox:
          case poDbTableInfoControlType.DefaultYesNo:
          case poDbTableInfoControlType.UnknownYesNo:
            // Mapuje se to on na spoustu nartu, tak to vubec neresime
            FieldType = poSchemaDbFieldType.Int16;
            break;
          case poDbTableInfoControlType.PictureEdit:
            FieldType = poSchemaDbFieldType.Blob;
            break;
          case poDbTableInfoControlType.Guid:
          // Every control type not listed above, including the lookup types, maps to Guid.
          default:
            FieldType = poSchemaDbFieldType.Guid;
            break;
        }
      }

      // An explicitly stored value is kept. Otherwise LookUpEdit, LookUpMaster and LookUpTreeEdit
      // give 1, and every other type gives 0, including a null ControlType, because a null
      // nullable never equals an enum value.
      if (!UseApplProvider.HasValue)
      {
        if ((ControlType == poDbTableInfoControlType.LookUpEdit) ||
          (ControlType == poDbTableInfoControlType.LookUpMaster)||
          (ControlType == poDbTableInfoControlType.LookUpTreeEdit))
        {
          UseApplProvider = 1;
        }
        else
        {
          UseApplProvider = 0;
        }
      }

    }
    /// <summary>
    /// Value and string properties are assigned directly. LookupFilterDefinition and the default
    /// values go through their own Copy methods, so the new item does not hold the same instances.
    /// </summary>
    public poCustomReportFilterItem Copy()
    {
      var rslt = new poCustomReportFilterItem();
      rslt.Order = Order;
      rslt.TableID = TableID;
      rslt.ColumnName = ColumnName;
      rslt.ControlType = ControlType;
      rslt.Caption = Caption;
      rslt.FieldType = FieldType;
      rslt.ControlProvider = ControlProvider;
      rslt.MaxLength = MaxLength;
      // A null definition stays null in the copy.
      if (LookupFilterDefinition != null)
        rslt.LookupFilterDefinition = LookupFilterDefinition.Copy();
      rslt.UserFilterOperator = UserFilterOperator;
      rslt.UserFilter = UserFilter;
      rslt.UseApplProvider = UseApplProvider;
      rslt.SuggestDateRange = SuggestDateRange;
      rslt.Required = Required;

      // An empty DefaultValues list is not carried over: the copy gets null instead, because the
      // list is only created when there is at least one value.
      if (DefaultValues != null && DefaultValues.Count > 0)
      {
        rslt.DefaultValues = new List<poCustomReportFilterDefaultValue>();
        foreach (var defValue in DefaultValues)
          rslt.DefaultValues.Add(defValue.Copy());
      }

      return rslt;
    }

    #endregion //IDeserializationCallback Members
  }

  [Serializable]
  public class poCustomReportFilterDefaultValue
  {
    public poFilterItemWhereKindEnum ValueKind { get; set; }
    public object Value { get; set; }
    /// <summary>
    /// Keys are typed as Enum, so values from different enum types can share one dictionary.
    /// </summary>
    public Dictionary<Enum, object> Flags { get; set; }
    public string DisplayValue { get; set; }
    public poCustomReportFilterDefaultValue() { }
    /// <summary>
    /// The whole object is delegated to poSys.CloneObject, typed to this class.
    /// </summary>
    public poCustomReportFilterDefaultValue Copy() { return poSys.CloneObject<poCustomReportFilterDefaultValue>(this); }
  }

  #region poPdaReportExecFilters
  /// <summary>
  /// Filter definition API
  /// Used in poCustomReportAPIParamItem
  /// </summary>
  public class poPdaReportExecFiltersInfo
  {
    /// <summary>
    /// FilterDefinition can be string list of filters without ${poFilter: and }
    /// or complete filter definition
    /// e.g. "DE,CZ" or "${poFilter: {AdrFlags: {countryIso2: '*' IN (?)?}}}"
    /// </summary>
    public string FilterDefinition { get; set; }

    /// <summary>
    /// one of the IN, BETWEEN, BETWEEN EXCL BEG+END, %%, >, ..<, =, <>, ...
    /// must finish by empty, when not empty will be wrapped around by single quotes
    /// </summary>
    public string Operant { get; set; }

    /// <summary>
    /// can be string, numeric, date, 
    /// mixed arithmetic expression using /sys/calc/:expr are allowed
    /// </summary>
    public object FilterValue { get; set; }

    /// <summary>
    /// Definuje co to je.
    /// </summary>
    public string DisplayValue { get; set; }

    /// <summary>
    /// Vypocteny operator. Plni se vlastnim kodem pozadavku.
    /// </summary>
    public poFilterItemWhereKindEnum OperantEnum { get; set; }

    /// <summary>
    /// Datovy typ.
    /// </summary>
    public poDataType DataType { get; set; }

    /// <summary>
    /// Dictionary of flags which applicate to this value.
    /// They will be inserted into into $$ clause in filter definition.
    /// Key is a bit number
    /// </summary>
    public Dictionary<short, object> Flags { set; get; }

    /// <summary>
    /// Constructor
    /// </summary>
    public poPdaReportExecFiltersInfo()
    {
      // Only DataType gets a default here, so a filter that sets no type is treated as a string.
      // All other properties keep their language defaults.
      DataType = poDataType.String;
    }
  }
  #endregion //poPdaReportExecFiltersInfo
}
