using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Schema;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Helpers
{
  /// <summary>
  /// A column of a custom report table
  /// </summary>
  [Serializable]
  public class poCustomReportColumn : IDataErrorInfo
  {
    public string TableID { get; set; }
    public Int32 Order { get; set; }
    public string Name { get; set; }
    public string Caption { get; set; }
    public Int32 Width { get; set; }
    public poSchemaDbFieldType FieldType { get; set; }
    public Int32? Decimals { get; set; }
    public Int16? Visible { get; set; }
    public string DateFormat { get; set; }
    public poPivotAreaTypeEnum PivotArea { get; set; }
    public Int32? PivotAreaIndex { get; set; }
    public Int16? PivotAreaExpanded { get; set; }
    public poRunningTotalEnum RunningTotal { get; set; }
    public poSummaryTypeEnum SummaryType { get; set; }
    public poCalculatedColumn CalcInfo { get; set; }
    public poCustomReportHyperlinkItem HyperLink { get; set; }
    public poReportColumnExportOptions ExportOptions { get; set; }

    public poCustomReportColumn()
    {
      Width = 100;
      Visible = 1;
    }

    string IDataErrorInfo.Error
    {
      get { return null; }
    }

    string IDataErrorInfo.this[string columnName]
    {
      get
      {
        var result = string.Empty;
        switch (columnName)
        {
          case "TableID":
            if (string.IsNullOrEmpty(TableID))
              result = string.Format(LibResources.FilterItem_IsRequiredFormat, LibResources.Caption_FilterItem_TableId);
            break;
          case "Name":
            if (string.IsNullOrEmpty(Name))
              result = string.Format(ReportTableMessages.FieldRequiredFormat(), ReportTableMessages.NameCaption());
            else if (Name.Count(ch => char.IsLetterOrDigit(ch) || ch == '_') < Name.Length)
              result = ReportTableMessages.InvalidNameCharacters();
            break;
        }
        return result;
      }
    }

    public string CheckIsValid()
    {
      return poCustomReportItems.CheckIsValid(this);
    }
  }

  /// <summary>
  /// A sorting item of a custom report table
  /// </summary>
  [Serializable]
  public class poCustomReportSortItem : IDataErrorInfo
  {
    public string TableID { get; set; }
    public Int32 Order { get; set; }
    public string ColumnName { get; set; }
    public poSortingItemDirection Direction { get; set; }

    string IDataErrorInfo.Error
    {
      get { return null; }
    }

    string IDataErrorInfo.this[string columnName]
    {
      get { return poCustomReportItems.CheckTableAndColumn(columnName, TableID, ColumnName); }
    }

    public string CheckIsValid()
    {
      return poCustomReportItems.CheckIsValid(this);
    }
  }

  /// <summary>
  /// A grouping item of a custom report table
  /// </summary>
  [Serializable]
  public class poCustomReportGroupItem : IDataErrorInfo
  {
    public string TableID { get; set; }
    public Int32 Order { get; set; }
    public string ColumnName { get; set; }
    public Int16? StartNewPage { get; set; }
    public Int16? GroupsGrandTotal { get; set; }

    string IDataErrorInfo.Error
    {
      get { return null; }
    }

    string IDataErrorInfo.this[string columnName]
    {
      get { return poCustomReportItems.CheckTableAndColumn(columnName, TableID, ColumnName); }
    }

    public string CheckIsValid()
    {
      return poCustomReportItems.CheckIsValid(this);
    }
  }

  static class poCustomReportItems
  {
    internal static string CheckTableAndColumn(string propertyName, string tableID, string columnName)
    {
      if (propertyName == "TableID" && string.IsNullOrEmpty(tableID))
        return string.Format(LibResources.FilterItem_IsRequiredFormat, LibResources.Caption_FilterItem_TableId);
      if (propertyName == "ColumnName" && string.IsNullOrEmpty(columnName))
        return string.Format(LibResources.FilterItem_IsRequiredFormat, LibResources.Caption_FilterItem_ColumnName);
      return string.Empty;
    }

    internal static string CheckIsValid(IDataErrorInfo item)
    {
      String error = null;
      foreach (var p in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
        if (p.CanWrite && p.CanRead)
        {
          String propertyError = item[p.Name];
          if (!String.IsNullOrEmpty(propertyError))
            error += propertyError + Environment.NewLine;
        }
      }
      return error;
    }
  }
}
