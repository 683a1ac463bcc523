/*
 * Serializable settings for one edited field: caption, required and read-only flags, default,
 * length and value limits, decimals and an optional drop-down.
 */
using Fenvovia.Libs.Base.DataInfos;
using System;

namespace Fenvovia.Libs.Base.DataInfos
{
  [Serializable]
  public class poEditViewInfoField
  {
    public string PropertyName { get; set; }
    public string Caption { get; set; }
    public bool Required { get; set; }
    public bool ReadOnly { get; set; }
    public object DefaultValue { get; set; }
    /// <summary>
    /// Nullable, like Decimals, so the length and the decimal count can be left unset.
    /// </summary>
    public int? MaxLength { get; set; }
    public object MinValue { get; set; }
    public object MaxValue { get; set; }
    public string HelpID { get; set; }
    public short? Decimals { get; set; }
    public poDropDownListViewInfo DropDownListViewInfo { get; set; }
    public poEditViewInfoField()
    {
      Required = false;
    }
  }
}
