using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using EvriVex.Libs.Base.DataObjects;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using ZaldeMex.Libs.Base.Helpers;
using EvriVex.Libs.Base.Logic;
using EvriVex.Libs.Base;
using ZaldeMex.Libs.Base.DataObjects;
using Reeb.SqlOM;
using Fenvovia.Libs.Base.DataObjects;

namespace ZaldeMex.Libs.Base.Logic
{
  /// <summary>
  /// Assists in deciding which extensions are required on a ecObject (e.g:Customer) 
  /// </summary>
  public  class ecObjectLogicExtensions
  {
    private IpoAppContext _appContext;

    /// <summary>
    /// Creates a new object extension
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="appContext"></param>
    internal ecObjectLogicExtensions(poObject owner, IpoAppContext appContext)
    {
      _appContext = appContext;
    }


    /// <summary>
    /// Gets the next auto generated code for master (o_customers, o_suppliers, crdocs)
    /// </summary>
    /// <param name="maskID"></param>
    /// <param name="tableName"></param>
    /// <param name="fieldName"></param>
    /// <param name="dataObject"></param>
    /// <param name="logger"></param>
    /// <returns></returns>
    public string GetMasterNextCode(string maskID, string tableName, string fieldName, acDataObject dataObject, poActionLogger logger)
    {
        return GetMasterNextCode(maskID, tableName, fieldName, dataObject, logger, null);
    }


    /// <summary>
    /// Gets the next auto generated code for master (o_customers, o_suppliers, crdocs)
    /// </summary>
    /// <param name="maskID"></param>
    /// <param name="tableName"></param>
    /// <param name="fieldName"></param>
    /// <param name="dataObject"></param>
    /// <param name="logger"></param>
    /// <param name="namedArgs"></param>
    /// <returns></returns>
    public string GetMasterNextCode(string maskID, string tableName, string fieldName, acDataObject dataObject, poActionLogger logger, Dictionary<string,object> namedArgs)
    {
      // Execute parts
      poSelectQuery parts = new poSelectQuery("ecCodeSetupParts");
      parts.AddColumns("*");
      // Parts must be processed in ecPartIndex order. The autoinc part reads its prefix from the
      // parts already written to its left.
      parts.OrderByTerms.Add(new OrderByTerm("ecPartIndex", OrderByDirection.Ascending));
      parts.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecCdstID"), parts.ParameterValue(maskID), CompareOperator.Equal));
      DataRow[] partsArr = _appContext.Db.SqlOmExecuteResultSet(parts).Tables[0].Rows.Cast<DataRow>().ToArray();

      //Get the contained value
      string containedValue = dataObject.GetValue<string>(dataObject.Owner.Structure.DbFields[fieldName.ToUpper()].RefPropertyName);
      if (containedValue == null) containedValue = string.Empty;

      // Note autoinc field position will be use for automatic padding of the code
      int autoincFieldLength = -1;
      int pos = 0;
      
      // Check total lengh
      int totalLength = 0;
      foreach (DataRow part in partsArr) totalLength += Convert.ToInt32(part["ecPartLength"]);
      // The value is padded with spaces to the sum of part lengths so every Substring(pos, length)
      // below stays in range. A longer value is left as is and cut back to pos at the end. A mask
      // with no parts returns an empty string.
      if (containedValue.Length != totalLength)
        containedValue = containedValue.PadRight(totalLength, ' ');

      // create new code
      var allValue = new StringBuilder(containedValue);

      // create each part
      foreach (DataRow part in partsArr)
      {
        string strValue = string.Empty;

        switch (part["ecPartType"].ToString())
        {
          case "<autoinc>":
            autoincFieldLength = Convert.ToInt32(part["ecPartLength"]);
            // The autoinc part writes straight into allValue. strValue stays empty, so the
            // ReplaceValue call that follows changes nothing.
            GetPartAutoInc(tableName, fieldName, parts, containedValue, autoincFieldLength, pos, allValue);
            break;
          case "<static>":
            strValue = Convert.ToString(part["ecPartConst"]);
            break;
          case "<.>":
            strValue = ".";
            break;
          case "<,>":
            strValue = ",";
            break;
          case "<alphanum>":
            // Alphanum and numeric parts only check the characters already typed and leave them in
            // place. On failure the code built so far is returned and an error is logged.
            if (!acSys.Instance.IsAlphaNum(containedValue.Substring(pos, Convert.ToInt32(part["ecPartLength"]))))
            {
              logger.AddError(ecResources.sMaskIsInvalid, dataObject.GetSignature());
              return allValue.ToString();
            }
            break;
          case "<numeric>":
            if (!acSys.Instance.IsNum(containedValue.Substring(pos, Convert.ToInt32(part["ecPartLength"]))))
            {
              logger.AddError(ecResources.sMaskIsInvalid, dataObject.GetSignature());
              return allValue.ToString();
            }
            break;
          default: // User defined part e.g: Department
            strValue = GetPartCustom(part["ecPartType"].ToString(), tableName, fieldName, dataObject, namedArgs);
            // DoPartStuff writes its defaults back into the part row: FromPos 1, padding action 1
            // (pad right) and a space as fill character.
            if (!DoPartStuff(dataObject, logger, part, ref strValue))
              return allValue.ToString();
            break;
        }

        // Save the part
        ReplaceValue(pos, strValue, allValue);

        // next part
        pos += Convert.ToInt32(part["ecPartLength"]);

      }

      // Trim End of code
      if (allValue.Length > pos)
        allValue.Remove(pos, allValue.Length - pos); // Cut last non exist chars

      // Return value
      return allValue.ToString();
    }

    /// <summary>
    /// gets the auto incremented part of the code
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="fieldName"></param>
    /// <param name="parts"></param>
    /// <param name="containedValue"></param>
    /// <param name="autoincFieldLength"></param>
    /// <param name="pos"></param>
    /// <param name="allValue"></param>
    private void GetPartAutoInc(string tableName, string fieldName, poSelectQuery parts, string containedValue, int autoincFieldLength, int pos, StringBuilder allValue)
    {
      // Increment code
      string tail = allValue.ToString().Substring(Math.Min(allValue.Length, pos + autoincFieldLength));
      // The tail after the autoinc slot is saved, then the buffer is cut back to the prefix built
      // by the earlier parts. The prefix is the LIKE filter, so the counter runs separately for
      // each prefix. Example: prefix "AB", length 4, tail "Z", stored max "AB0041Z" gives "0041",
      // so the new code is "AB0042Z".
      allValue.Remove(pos, allValue.Length - pos);
      parts = new poSelectQuery(tableName);
      parts.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Max, SqlExpression.Field(fieldName)), "amax"));
      parts.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName), parts.ParameterValue(allValue.ToString() + "%"), CompareOperator.Like));
      string s = _appContext.Db.SqlOmExecuteScalar<string>(parts);

      int autoIncValue = 0;
      if (!poSys.IsNull(s))
      {
        // This takes at most autoincFieldLength characters after the prefix. They must be digits,
        // or Convert.ToInt32 throws.
        s = s.Substring(allValue.Length, Math.Min(autoincFieldLength, s.Length - allValue.Length)); // Trim to number only
        autoIncValue = Convert.ToInt32(s);
      }

      autoIncValue++;
      // PadLeft never shortens. Once the counter passes the slot width (9999 to 10000 for length
      // 4), the code grows by a character.
      s = autoIncValue.ToString().PadLeft(autoincFieldLength, '0');
      allValue.Insert(pos, s);
      allValue.Append(tail);
    }

    /// <summary>
    /// pares the custom part of the code
    /// </summary>
    /// <param name="dataObject"></param>
    /// <param name="logger"></param>
    /// <param name="part"></param>
    /// <param name="strValue"></param>
    /// <returns>wqs the action successfull</returns>
    private bool DoPartStuff(poDataObject dataObject, poActionLogger logger, DataRow part, ref string strValue)
    {
      // deal with empty value
      if (strValue == null)
        strValue = string.Empty;

      // Check ecPartFromPos
      if (poSys.IsNull(part["ecPartFromPos"]) || Convert.ToInt32(part["ecPartFromPos"]) == 0)
        part["ecPartFromPos"] = 1;

      // Handle padding
      if (Convert.ToInt32(part["ecPartFromPos"]) > 0)
      {
        // Check padding
        if (poSys.IsNull(part["ecPaddingAction"]))
          part["ecPaddingAction"] = 1;
        // Example: value "7", FromPos 1, length 3, padding action 0, fill '0' gives PadLeft to 3,
        // "007". Value "SALES", FromPos 2, length 3, padding right gives Substring(1, 3), "ALE".
        if (poSys.IsNull(part["ecFillChar"]))
          part["ecFillChar"] = ' ';


        // Pad string explizitly to specified length
        if (Convert.ToInt16(part["ecPaddingAction"]) == 0)
          strValue = strValue.PadLeft(Convert.ToInt32(part["ecPartFromPos"]) - 1 + Convert.ToInt32(part["ecPartLength"]), Convert.ToChar(part["ecFillChar"]));
        else
          strValue = strValue.PadRight(Convert.ToInt32(part["ecPartFromPos"]) - 1 + Convert.ToInt32(part["ecPartLength"]), Convert.ToChar(part["ecFillChar"]));

        // Work out real length to insert into string
        strValue = strValue.Substring(Convert.ToInt32(part["ecPartFromPos"]) - 1, Convert.ToInt32(part["ecPartLength"]));
      }
      else
      {
        // A negative FromPos makes the whole mask invalid. The caller then stops and returns the
        // partial code.
        logger.AddError(ecResources.sMaskIsInvalid, dataObject.GetSignature());
        strValue = string.Empty;
        return false;
      }
      return true;
    }

    /// <summary>
    /// replaces the value in the given position in the given string buider object
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="strValue"></param>
    /// <param name="allValue"></param>
    private void ReplaceValue(int pos, string strValue, StringBuilder allValue)
    {
      // This removes as many characters as it inserts, so the code length stays the same only when
      // strValue has the part's length. An empty strValue leaves the buffer untouched.
      allValue.Remove(pos, strValue.Length);
      allValue.Insert(pos, strValue);
    }

    /// <summary>
    /// gets the value for the given cust part
    /// </summary>
    /// <param name="partType"></param>
    /// <param name="tableName"></param>
    /// <param name="fieldName"></param>
    /// <param name="dataObject"></param>
    /// <param name="namedArgs"></param>
    /// <returns></returns>
    private string GetPartCustom(string partType, string tableName, string fieldName, acDataObject dataObject, Dictionary<string, object> namedArgs)
    {
      // The helper is chosen by the uppercased table name. namedArgs may be null when the shorter
      // overload is used.
      return ecCodeSetupKeys.GetCodeMaskHelper(tableName.ToUpper(), _appContext).GetCodePartValue(partType, tableName, fieldName, dataObject, namedArgs);
    }


    #region auto increment field

    /// <summary>
    /// Gets and sets auto code array
    /// </summary>
    /// <param name="collection"></param>
    public void GetArrayAutoCodes(poDataObjectsCollection collection)
    {
      // Check if auto code array
      if (!collection.Structure.Flags.ContainsKey(acDataObjectsCollectionFlags.ArrayAutoCodeField) ||
       !_appContext.GetService<acSystemParams>().IsAutoCodeArray(collection.Structure.TableName))
        return;

      // Details
      short autoCodeArrayLength = _appContext.GetService<acSystemParams>().AutoCodeArrayLength(collection.Structure.TableName);
      short autoCodeArrayStep = _appContext.GetService<acSystemParams>().AutoCodeArrayStep(collection.Structure.TableName);
      // Field keys are checked in upper case, while values are read through the property names
      // "CompID" and "Domain".
      bool compIDFiled = collection.Structure.Fields.ContainsKey("COMPID");
      bool domainField = collection.Structure.Fields.ContainsKey("DOMAIN");

      // Init
      int lastCode = -1;
      // Each CompID and Domain pair reads its database maximum once. Later objects in the same
      // pair continue from the in-memory value.
      Dictionary<AutoCodeArrayComparar, int> compIDDomainAutoCode = new Dictionary<AutoCodeArrayComparar, int>();

      // Go over all new data objects
      foreach (poDataObject dataObj in collection.DataObjects.FindAll(p => p.DataObjectState == poDataObjectState.New))
      {

        // Only acting on identities
        if (!compIDFiled && !domainField)
        {
          // With neither field present, the database maximum is read once for the whole collection
          // and then stepped for each new object.
          if (lastCode == -1)
            lastCode = GetHighestAutoCode(collection, compIDFiled, null, domainField, null);

          // Inc
          lastCode += autoCodeArrayStep;
        }
        else
        {
          string compID = null;
          short? domain = null;

          // Refine identity
          if (compIDFiled)
            compID = dataObj.GetValue("CompID").ToString();
          if (domainField)
            domain = Convert.ToInt16(dataObj.GetValue("Domain"));

          // Hash identity compariasn
          AutoCodeArrayComparar compInfo = new AutoCodeArrayComparar(compID, domain);

          // Already found it (Not syncrinized but worst cae is non unique code array, highly unlikely
          if (compIDDomainAutoCode.ContainsKey(compInfo))
          {
            // Inc
            lastCode = compIDDomainAutoCode[compInfo] + autoCodeArrayStep;
            compIDDomainAutoCode[compInfo] = lastCode;
          }
          else
          {
            // Get last code
            lastCode = GetHighestAutoCode(collection, compIDFiled, compID, domainField, domain);
            // Inc
            lastCode += autoCodeArrayStep;
            // Save
            compIDDomainAutoCode[compInfo] = lastCode;
          }
        }

        // Example: max 120, step 10, length 6 gives "000130", then "000140" for the next new
        // object. PadLeft does not truncate longer values.
        string val = lastCode.ToString().PadLeft(autoCodeArrayLength, '0');
        dataObj.SetValue(collection.Structure.Flags[acDataObjectsCollectionFlags.ArrayAutoCodeField].ToString(), val);
        dataObj.EndEdit();
      }

    }

    /// <summary>
    /// Gets the last code generated for the given comp id and domain
    /// </summary>
    /// <param name="compID"></param>
    /// <param name="domain"></param>
    /// <returns></returns>
    private int GetHighestAutoCode(poDataObjectsCollection collection, bool compIDFiled, string compID, bool domainField, short? domain)
    {
      poSelectQuery selAccAutoCamp = new poSelectQuery(collection.Structure.TableName);

      //get max auto code for CompID or domain
      string autoCodeFieldNameInDb = collection.Structure.Fields[collection.Structure.Flags[acDataObjectsCollectionFlags.ArrayAutoCodeField].ToString().ToUpper()].FieldName;

      // Only non locked lines
      if (collection.Structure.Fields.ContainsKey("LOCKED"))
        selAccAutoCamp.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecLocked"), selAccAutoCamp.ParameterValue(0), CompareOperator.Equal));
    
      // A null or empty CompID adds no company filter, so the maximum spans all companies. The
      // same applies to a null Domain.
      if (compIDFiled && !string.IsNullOrEmpty(compID))
        selAccAutoCamp.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecCompID"), selAccAutoCamp.ParameterValue(compID), CompareOperator.Equal));
      if (domainField && domain != null)
        selAccAutoCamp.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecDomain"), selAccAutoCamp.ParameterValue((short)domain), CompareOperator.Equal));
      
      selAccAutoCamp.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Max, SqlExpression.Field(autoCodeFieldNameInDb)), "amax"));

      int lastCode = 0;
      object lastCodeObj = _appContext.Db.SqlOmExecuteScalar(selAccAutoCamp);
      // A null or non-numeric maximum counts as 0, so the first code equals the step.
      if (lastCodeObj != null && !poSys.IsNull(lastCodeObj) && !int.TryParse(lastCodeObj.ToString(), out lastCode))
        lastCode = 0;
      return lastCode;
    }

    /// <summary>
    /// Used  to diffrenciate auto code indexer by checking 
    /// </summary>
    private class AutoCodeArrayComparar : IEquatable<AutoCodeArrayComparar>
    {
      public string CompID { get; set; }
      public short? Domain { get; set; }

      public AutoCodeArrayComparar(string compid, short? domain)
      {
        CompID = compid;
        Domain = domain;
      }

      public int CompareTo(object obj)
      {
        if (obj == null || !(obj is AutoCodeArrayComparar)) return -1;

        AutoCodeArrayComparar acc = obj as AutoCodeArrayComparar;

        // Check emptys
        if ((string.IsNullOrEmpty(acc.CompID.ToUpper()) && string.IsNullOrEmpty(CompID.ToUpper()) ||
          !string.IsNullOrEmpty(acc.CompID.ToUpper()) && !string.IsNullOrEmpty(CompID.ToUpper()) && acc.CompID.ToUpper().CompareTo(CompID.ToUpper()) == 0) &&
          (acc.Domain == null && Domain == null || acc.Domain != null && Domain != null && acc.Domain.Value.CompareTo(Domain.Value) == 0))
          return 0;

        return 1;
      }

      public override int GetHashCode()
      {
        // Null and empty CompID both hash to 0, in line with Equals treating them as the same
        // identity. The Dictionary above compares keys through this hash and IEquatable.Equals.
        return (string.IsNullOrEmpty(CompID) ? 0 : CompID.GetHashCode()) ^ (Domain == null? 0 : Domain.GetHashCode());
      }

      #region IEquatable<AutoCodeArrayComparar> Members

      public bool Equals(AutoCodeArrayComparar acc)
      {
        if (acc == null) return false;
        // Check emptys
        if ((string.IsNullOrEmpty(acc.CompID) && string.IsNullOrEmpty(CompID) ||
          !string.IsNullOrEmpty(acc.CompID) && !string.IsNullOrEmpty(CompID) && acc.CompID.ToUpper().CompareTo(CompID.ToUpper()) == 0) &&
          (acc.Domain == null && Domain == null || acc.Domain != null && Domain != null && acc.Domain.Value.CompareTo(Domain.Value) == 0))
          return true;

        return false;
      }

      #endregion
    }

    #endregion
  }
}
