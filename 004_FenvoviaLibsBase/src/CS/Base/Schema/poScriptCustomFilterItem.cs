/*
 * Holds one column of a user-editable filter: the table and column it targets, how its value is
 * edited and typed, and the user's operator and value. Instances are serializable, and after
 * deserialization a missing FieldType and UseApplProvider are derived from ControlType. Copy
 * produces an independent duplicate that includes a copied lookup definition. CheckIsValid gathers
 * per-property messages when the runtime type provides IDataErrorInfo.
 */
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.GlobalResources;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Schema {
  [Serializable()]
  public class poScriptCustomFilterItem :
    IDeserializationCallback
  {
    /// <summary>
    /// New instances default to a plain text editor; Copy overwrites this with the source's value,
    /// even when that value is null.
    /// </summary>
    public poScriptCustomFilterItem() {
      ControlType = poDbTableInfoControlType.EditText;
    }

    #region IDataErrorInfo
    /// <summary>
    /// Asks IDataErrorInfo about every public read-write property and joins the non-empty messages,
    /// each followed by a newline. It returns null when there are none, or when the runtime type
    /// lacks IDataErrorInfo, which this class itself does not implement.
    /// </summary>
    public string CheckIsValid() {
      var returnVar = (string)null;
      
      //projdi pres všechny properties
      var poAllClassPub = (System.Reflection.PropertyInfo[])this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
      foreach (var item in poAllClassPub) {
        //vybírej jen ty, co maji get a set
        if (item.CanWrite && item.CanRead) {
          var resultErrorInfo = this is IDataErrorInfo ? ((IDataErrorInfo)this)[item.Name] : null;
          // Appending to a null string starts the text, so the first message needs no special
          // case.
          if (!string.IsNullOrEmpty(resultErrorInfo)) { returnVar += resultErrorInfo + Environment.NewLine; }
        }
      }
      return returnVar;
    }
    #endregion
    #region === PROPERTIES ===
    public string TableID { get; set; }
    public int Order { get; set; }
    public string ColumnName { get; set; }
    public string Caption { get; set; }
    /// <summary>
    /// Nullable so that a deserialized item can lack a value; OnDeserialization treats null as not
    /// set.
    /// </summary>
    public poDbTableInfoControlType? ControlType { get; set; }
    public poSchemaDbFieldType? FieldType { get; set; }
    public string ControlProvider { get; set; }
    public int? MaxLength { get; set; }
    public poScriptCustomLookupFilterDefinition LookupFilterDefinition { get; set; }
    public poScriptCustomFilterOperEnum? UserFilterOperator { get; set; }
    public string UserFilter {get;set;}
    public short? UseApplProvider { get; set; }
    public short? SuggestDateRange { get; set; }
    public poFilterItemRequiredKind? Required { get; set; }
    #endregion


    #region === COPY ===
    void IDeserializationCallback.OnDeserialization(object sender) {
      // FieldType is filled only when absent and only if ControlType is known; with both null,
      // FieldType stays null.
      if (FieldType == null) {
        if (ControlType != null) {
          switch (ControlType.Value) {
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
              FieldType = poSchemaDbFieldType.Int16;
              break;
            case poDbTableInfoControlType.PictureEdit:
              FieldType = poSchemaDbFieldType.Blob;
              break;
            case poDbTableInfoControlType.Unknown:
            case poDbTableInfoControlType.LookUpEdit:
            case poDbTableInfoControlType.LookUpTreeEdit:
            case poDbTableInfoControlType.LookUpMaster:
            case poDbTableInfoControlType.SpinEdit:
            case poDbTableInfoControlType.ImageComboBoxEdit:
            // Lookup, spin and image-combo controls, and any value not listed, fall back to Guid.
            default:
              FieldType = poSchemaDbFieldType.Guid;
              break;
          }

        }
      }
      //uprav podle toho, jestli řádek je v in memory databzi nebo přímo v hostitelském prostředí
      if (UseApplProvider == null) {
        // Lookup-style controls get 1 and all others get 0; a null ControlType compares unequal to
        // every value, so it also gives 0.
        if (ControlType == poDbTableInfoControlType.LookUpEdit ||
        ControlType == poDbTableInfoControlType.LookUpMaster ||
        ControlType == poDbTableInfoControlType.LookUpTreeEdit) {
          UseApplProvider = 1;
        } else {
          UseApplProvider = 0;
        }
      }
    }

    /// <summary>
    /// Copies each property in turn. LookupFilterDefinition is duplicated through its own Copy, so
    /// edits to the copy don't reach the original, and null stays null. OnDeserialization is not
    /// run, so nulls in the source remain null.
    /// </summary>
    public poScriptCustomFilterItem Copy() {
      var returnValue = new poScriptCustomFilterItem();
      returnValue.TableID = this.TableID;
      returnValue.Order = this.Order;
      returnValue.ColumnName = this.ColumnName;
      returnValue.Caption = this.Caption;
      returnValue.ControlType = this.ControlType;
      returnValue.FieldType = this.FieldType;
      returnValue.Required = this.Required;
      returnValue.ControlProvider = this.ControlProvider;
      returnValue.MaxLength = this.MaxLength;
      if (this.LookupFilterDefinition != null) {
        returnValue.LookupFilterDefinition = this.LookupFilterDefinition.Copy();
      }
      returnValue.UserFilterOperator = this.UserFilterOperator;
      returnValue.UserFilter = this.UserFilter;
      returnValue.UseApplProvider = this.UseApplProvider;
      returnValue.SuggestDateRange = this.SuggestDateRange;
      return returnValue;
    }

    #endregion
  }
}
