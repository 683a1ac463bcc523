/*
 * Builds codes for data objects from a stored mask, and numbers new objects in a collection. The
 * mask path reads the mask's part rows in order. It pads the object's current field value to the
 * mask's total length and writes each part into its slot: constants, separators, checked runs of
 * characters, a counter taken from the table's maximum, or a table-specific value. The array path
 * takes the table's current maximum code, once per company/domain group or once overall, and adds
 * a configured step for each new object. Every query runs through the app context's database.
 */
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using EvriVex.Libs.Base.DataObjects;
using EvriVex.Libs.Base.Helpers;
using Reeb.SqlOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace EvriVex.Libs.Base.Logic
{
  public class acObjectLogicExtensions
  {
    /// <summary>
    /// The database and service source used by every query in this class.
    /// </summary>
    IpoAppContext _AppContext;

    internal acObjectLogicExtensions(Fenvovia.Libs.Base.poObject owner, IpoAppContext appContext)
    {
      _AppContext = appContext;
    }

    #region קוד רץ למאסטר
    public string GetMasterNextCode(string maskID, string tableName, string fieldName, poDataObject dataObject, Fenvovia.Libs.Base.poActionLogger logger)
    {
      // Passes null named arguments through to the table-specific part helper.
      return GetMasterNextCode(maskID, tableName, fieldName, dataObject, logger, null);
    }

    public string GetMasterNextCode(string maskID, string tableName, string fieldName, poDataObject dataObject, Fenvovia.Libs.Base.poActionLogger logger, Dictionary<string, object> namedArgs)
    {
      poSelectQuery selQuery;

      // Part rows are ordered by acPartIndex, so each part's position is the sum of the lengths of
      // the parts before it.
      selQuery = new poSelectQuery("acCodeSetupParts");
      selQuery.AddColumns(new string[] { "*" });
      selQuery.OrderByTerms.Add(new OrderByTerm("acPartIndex", OrderByDirection.Ascending));
      selQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acCdstID"), selQuery.ParameterValue(maskID), CompareOperator.Equal));
      var rows = _AppContext.Db.SqlOmExecuteResultSet(selQuery).Tables[0].Rows.Cast<DataRow>().ToArray();

      // The current value is read through the property mapped to the database field, and fieldName
      // is upper-cased to match the DbFields keys.
      var code = dataObject.GetValue<string>(dataObject.Owner.Structure.DbFields[fieldName.ToUpper()].RefPropertyName);
      if (code == null) code = string.Empty;
      int autoIncLength = -1;
      int pos = 0;
      int codeLength = 0;

      // The total mask length is the sum of all part lengths; for example, parts of 2, 1 and 4
      // give 7.
      foreach (var variable in rows)

        codeLength += Convert.ToInt32(variable["acPartLength"]);
      // A shorter value is padded with spaces so the Substring checks below stay in range, e.g.
      // "AB" becomes "AB" plus five spaces for length 7. A longer value is left as it is and
      // trimmed after the loop.
      if (code.Length != codeLength)
        code = code.PadRight(codeLength, ' ');

      // The builder starts as the existing value, and each part overwrites only its own slot.
      var strBld = new StringBuilder(code);
      foreach (var row in rows)
      {
        string RetVal = string.Empty;
        switch (row["acPartType"].ToString())
        {
          // The counter cuts the builder off at its position, so later parts are inserted onto the
          // shorter text.
          case "<autoinc>":
            {
              autoIncLength = Convert.ToInt32(row["acPartLength"]);
              GetMasterAutoInc(tableName, fieldName, selQuery, code, autoIncLength, pos, strBld);
              break;
            }
          case "<static>":
            {
              RetVal = Convert.ToString(row["acPartConst"]);
              InsertPart(pos, RetVal, strBld);
              break;
            }
          case "<.>":
            {
              RetVal = ".";
              InsertPart(pos, RetVal, strBld);
              break;
            }
          case "<,>":
            {
              RetVal = ",";
              InsertPart(pos, RetVal, strBld);
              break;
            }
          case "<alphanum>":
            {
              // Alphanumeric and numeric parts keep the characters already there and only check
              // that slot of the original padded value. On failure the error is logged and the
              // code built so far is returned untrimmed.
              if (acSys.Instance.IsAlphaNum((code.Substring(pos, Convert.ToInt32(row["acPartLength"])))))
                break;

              logger.AddError(acResources.sMaskIsInvalid, dataObject.GetSignature());
              return strBld.ToString();
            }
          case "<numeric>":
            {
              if (acSys.Instance.IsNum((code.Substring(pos, Convert.ToInt32(row["acPartLength"])))))
                break;

              logger.AddError(acResources.sMaskIsInvalid, dataObject.GetSignature());
              return strBld.ToString();
            }
          default:
            {
              // Any other part type is resolved by the table's mask helper and then fitted to the
              // slot length. If it cannot be fitted, the method returns early.
              RetVal = GetSpecificPart(row["acPartType"].ToString(), tableName, fieldName, dataObject, namedArgs);
              if (!FixSpecificPart(dataObject, logger, row, ref RetVal))
                return strBld.ToString();

              InsertPart(pos, RetVal, strBld);
              break;
            }
        }
        // The position advances by the declared part length, whatever was inserted.
        pos += Convert.ToInt32(row["acPartLength"]);
      }
      // Cuts away anything past the mask length, such as a longer original value.
      if (strBld.Length > pos)
        strBld.Remove(pos, strBld.Length - pos);
      return strBld.ToString();
    }

    /// <summary>
    /// Truncates the builder at currentPos, so what remains is the prefix. It then takes MAX(field)
    /// over values LIKE prefix + '%', reads the counter characters after the prefix, adds one and
    /// zero-pads the result. For example, prefix "AB", max "AB0041" and length 4 give 41, then 42,
    /// then "0042". With no matching row the result is "0001".
    /// </summary>
    private void GetMasterAutoInc(string tableName, string fieldName, poSelectQuery selQuery, string code, int autoIncLengh, int currentPos, StringBuilder strBld)
    {
      strBld.Remove(currentPos, strBld.Length - currentPos);
      selQuery = new poSelectQuery(tableName);
      selQuery.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Max, SqlExpression.Field(fieldName)), "amax"));
      selQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName), selQuery.ParameterValue(strBld.ToString() + "%"), CompareOperator.Like));
      var value = _AppContext.Db.SqlOmExecuteScalar<string>(selQuery);
      int autoInc = 0;
      if (!Fenvovia.Libs.Base.poSys.IsNull(value))
      {
        // Math.Min keeps Substring in range when the maximum is shorter than prefix plus counter;
        // for example, "AB12" with length 4 yields "12".
        value = value.Substring(strBld.Length, Math.Min(autoIncLengh, value.Length - strBld.Length));
        autoInc = Convert.ToInt32(value);
      }
      autoInc += 1;
      value = autoInc.ToString().PadLeft(autoIncLengh, '0');
      strBld.Insert(currentPos, value);
    }

    /// <summary>
    /// Writes defaults back into the part row: start position 1, padding action 1 and a space fill.
    /// It then pads the value to startPos-1+length, on the left when the action is 0 and on the
    /// right otherwise, and takes length characters from startPos. Example: "XYZ", start 2, length
    /// 3, right padding gives "XYZ " and then "YZ ". A negative start position logs an error and
    /// returns false.
    /// </summary>
    private bool FixSpecificPart(poDataObject dataObject, Fenvovia.Libs.Base.poActionLogger logger, DataRow row, ref string part)
    {
      if (part == null) part = string.Empty;
      if (Fenvovia.Libs.Base.poSys.IsNull(row["acPartFromPos"]) || Convert.ToInt32(row["acPartFromPos"]) == 0)
        row["acPartFromPos"] = 1;
      if (Convert.ToInt32(row["acPartFromPos"]) > 0)
      {
        if (Fenvovia.Libs.Base.poSys.IsNull(row["acPaddingAction"]))
          row["acPaddingAction"] = 1;
        if (Fenvovia.Libs.Base.poSys.IsNull(row["acFillChar"]))
          row["acFillChar"] = ' ';
        if (Convert.ToInt16(row["acPaddingAction"]) == 0)
        {
          part = part.PadLeft(Convert.ToInt32(row["acPartFromPos"]) - 1 + Convert.ToInt32(row["acPartLength"]), Convert.ToChar(row["acFillChar"]));
        }
        else
        {
          part = part.PadRight(Convert.ToInt32(row["acPartFromPos"]) - 1 + Convert.ToInt32(row["acPartLength"]), Convert.ToChar(row["acFillChar"]));
        }
        part = part.Substring(Convert.ToInt32(row["acPartFromPos"]) - 1, Convert.ToInt32(row["acPartLength"]));
      }
      else
      {
        logger.AddError(acResources.sMaskIsInvalid, dataObject.GetSignature());
        part = string.Empty;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Overwrites in place: it removes up to part.Length characters (fewer near the end) and
    /// inserts the part there. For example, "AB" plus five spaces with "." at position 2 becomes
    /// "AB." plus four spaces.
    /// </summary>
    private void InsertPart(int currentPos, string part, StringBuilder strBld)
    {
      strBld.Remove(currentPos, Math.Min(part.Length, strBld.Length - currentPos));
      strBld.Insert(currentPos, part);
    }

    private string GetSpecificPart(string part, string tableName, string fieldName, poDataObject dataObject
      , Dictionary<string, object> namedArgs)
    {
      // The helper is chosen by the upper-cased table name.
      return acCodeSetupKeys.GetCodeMaskHelper(tableName.ToUpper(), _AppContext)
                            .GetSpecificPart(part, tableName, fieldName, dataObject, namedArgs);
    }

    #endregion

    #region קוד רץ לריצה במערך
    /// <summary>
    /// Runs only when the collection carries the array auto-code flag and the system parameters
    /// enable it for the table. Only objects in the New state receive a code.
    /// </summary>
    public void GetArrayAutoCodes(Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection collection)
    {
      bool isAutoCodeArray =
        collection.Structure.Flags.ContainsKey(acDataObjectsCollectionFlags.ArrayAutoCodeField)
        && _AppContext.GetService<acSystemParams>().IsAutoCodeArray(collection.Structure.TableName);
      if (!isAutoCodeArray)
        return;
      short autoCodeLngth = _AppContext.GetService<acSystemParams>().AutoCodeArrayLength(collection.Structure.TableName);
      short autoCodeStep = _AppContext.GetService<acSystemParams>().AutoCodeArrayStep(collection.Structure.TableName);

      bool isPerCompany = collection.Structure.Fields.ContainsKey("COMPID");
      bool isPerDomain = collection.Structure.Fields.ContainsKey("DOMAIN");

      int lastFetchedInner = -1;
      var keys = new Dictionary<AutoCodeKey, int>();
      foreach (poDataObject obj
        in collection.DataObjects.FindAll(p => { return p.DataObjectState == Fenvovia.Libs.Base.DataObjects.poDataObjectState.New; }))
      {

        // With no company or domain fields, the database is queried once and each object adds the
        // step. For example, max 100 with step 10 gives 110, 120 and so on.
        if (!isPerCompany && !isPerDomain)
        {
          if (lastFetchedInner == -1)
            lastFetchedInner = GetNextAutoCode(collection, isPerCompany, null, isPerDomain, null);
          lastFetchedInner += autoCodeStep;
        }
        else
        {
          string compid = null;
          short? domain = null;
          if (isPerCompany)
            compid = obj.GetValue("CompID").ToString();
          if (isPerDomain)
            domain = Convert.ToInt16(obj.GetValue("Domain"));
          // The dictionary keeps one running counter per company/domain pair, so each pair is
          // queried only once.
          var key = new AutoCodeKey(compid, domain);
          if (keys.ContainsKey(key))
          {
            lastFetchedInner = keys[key] + autoCodeStep;
            keys[key] = lastFetchedInner;
          }
          else
          {
            lastFetchedInner = GetNextAutoCode(collection, isPerCompany, compid, isPerDomain, domain);
            lastFetchedInner += autoCodeStep;
            keys[key] = lastFetchedInner;
          }

        }

        // Pads to the configured length; longer numbers are not shortened.
        string s = lastFetchedInner.ToString().PadLeft(autoCodeLngth, '0');

        obj.SetValue(collection.Structure.Flags[acDataObjectsCollectionFlags.ArrayAutoCodeField].ToString(), s);
        obj.EndEdit();
      }
    }

    /// <summary>
    /// Returns MAX of the flagged field's column. It skips locked rows when the table has a LOCKED
    /// field, and filters by company and domain when those are given. A null or non-numeric maximum
    /// yields 0.
    /// </summary>
    private int GetNextAutoCode(poDataObjectsCollection col, bool isPerCompany, string compID, bool isPerDomain, short? domain)
    {
      poSelectQuery sel = new poSelectQuery(col.Structure.TableName);
      string s = col.Structure.Fields[col.Structure.Flags[acDataObjectsCollectionFlags.ArrayAutoCodeField].ToString().ToUpper()].FieldName;
      if (col.Structure.Fields.ContainsKey("LOCKED"))
      {
        sel.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acLocked"), sel.ParameterValue(0), CompareOperator.Equal));
      }
      if (isPerCompany && !string.IsNullOrEmpty(compID))
      {

        sel.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acCompID"), sel.ParameterValue(compID), CompareOperator.Equal));
      }
      if (isPerDomain && domain != null)
      {
        sel.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acDomain"), sel.ParameterValue(domain.Value), CompareOperator.Equal));
      }
      sel.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Max,
                                                              SqlExpression.Field(s)), "amax"));
      int retVal = 0;
      var v = _AppContext.Db.SqlOmExecuteScalar(sel);

      if ((!Fenvovia.Libs.Base.poSys.IsNull(v)) && (!int.TryParse(v.ToString(), out retVal)))
        retVal = 0;

      return retVal;
    }


    /// <summary>
    /// Dictionary key for the per-group counters. Equals treats null and empty CompID as the same,
    /// compares CompID case-insensitively and matches Domain exactly, including both being null.
    /// </summary>
    class AutoCodeKey : IEquatable<AutoCodeKey>
    {

      public string CompID { get; set; }
      public short? Domain { get; set; }

      public AutoCodeKey(string compID, short? domain)
      {
        CompID = compID;
        Domain = domain;
      }

      public int CompareTo(object obj)
      {
        if (obj == null || (!(obj is acObjectLogicExtensions.AutoCodeKey)))
          return -1;
        var right = obj as acObjectLogicExtensions.AutoCodeKey;

        if (
            ((string.IsNullOrEmpty(right.CompID.ToUpper()) && string.IsNullOrEmpty(CompID.ToUpper()))
            ||
            ((!string.IsNullOrEmpty(right.CompID.ToUpper()) && (!string.IsNullOrEmpty(CompID.ToUpper()) && right.CompID.ToUpper().CompareTo(CompID.ToUpper()) == 0))))
           &&
           ((right.Domain == null && Domain == null)
            ||
           ((right.Domain != null && Domain != null) && right.Domain.Value.CompareTo(Domain.Value) == 0))
           )
          return 0;
        return 1;
      }

      public override int GetHashCode()
      {
        // Null and empty CompID both hash to 0, in line with Equals treating them as equal.
        return (string.IsNullOrEmpty(CompID) ? 0 : CompID.GetHashCode()) ^ (Domain == null ? 0 : Domain.GetHashCode());
      }

      public bool Equals(AutoCodeKey other)
      {
        if (other == null)
          return false;
        return
          (
            ((string.IsNullOrEmpty(other.CompID) && string.IsNullOrEmpty(CompID))
            ||
            ((!string.IsNullOrEmpty(other.CompID) && (!string.IsNullOrEmpty(CompID) && other.CompID.ToUpper().CompareTo(CompID.ToUpper()) == 0))))
           &&
           ((other.Domain == null && Domain == null)
            ||
           ((other.Domain != null && Domain != null) && other.Domain.Value.CompareTo(Domain.Value) == 0))
        );
      }
    }
    #endregion
  }
}
