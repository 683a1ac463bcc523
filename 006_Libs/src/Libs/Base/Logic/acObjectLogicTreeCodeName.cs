/*
 * Tree logic for code/name records keyed by a given name. Before saving, it renumbers the whole
 * tree: starting from the root rows (null ParentID) in SortNumber order, it gives siblings
 * consecutive SortNumbers from 1. Each InnerCode is the parent's InnerCode followed by the
 * six-digit sort number, and the method then recurses into each node's children. Get and save
 * paths use "ac" plus the key name, and reading filters by CompID when the structure has that
 * field. Protected queries report whether inner codes are duplicated within a domain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.DataObjects;
using EvriVex.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.SqlOM;

namespace EvriVex.Libs.Base.Logic
{
  public class acObjectLogicTreeCodeName<T> : acObjectLogicTree<T>
    where T : poDataObjectsCollection
  {
    string _KeyName;

    public acObjectLogicTreeCodeName(string keyName)
    {
      _KeyName = keyName;
    }

    protected override void Init()
    {
      base.Init();

      // Set after base.Init so this key takes effect.
      CacheKey = "EvriVex." + _KeyName;
    }

    protected override void sDoSaveFixData(T col, Fenvovia.Libs.Base.DataObjects.poDataObjectsSavePath path, Dictionary<string, object> namedArgs, Fenvovia.Libs.Base.poActionLogger actionLogger)
    {
      base.sDoSaveFixData(col, path, namedArgs, actionLogger);
      FixRows(col,
              (from p in col.Cast<acDataObjectTreeCodeName>()
               where Fenvovia.Libs.Base.poSys.IsNull(p.ParentID)
               orderby p.SortNumber
               select p).ToArray(),
              string.Empty);
    }

    private void FixRows(T col, acDataObjectTreeCodeName[] rows, string prompt)
    {
      //set SortNumber and InnerCode
      for (int i = 0; i < rows.Length; i++)
      {
        rows[i].SortNumber = i + 1;
        // Example: the second root gets "000002", and its third child gets "000002000003".
        rows[i].InnerCode = prompt + rows[i].SortNumber.ToString().PadLeft(6, '0');
      }
      for (int i = 0; i < rows.Length; i++)
      {
        // Children are found by matching ParentID to the row's ID and ordered by their existing
        // SortNumber before they are renumbered.
        FixRows(col, (from p in col.Cast<acDataObjectTreeCodeName>()
                      where Fenvovia.Libs.Base.poSys.IsEquals(p.ParentID, rows[i].ID)
                      orderby p.SortNumber
                      select p).ToArray(),
          rows[i].InnerCode);
      }
    }

    protected override poDataObjectsGetPath GetPath()
    {
      var retVal = new poDataObjectsGetPath("ac" + _KeyName, null);
      // An instance is created only to inspect its structure's fields.
      T o = poDataObjectsFactory.Create<T>(AppContext, null);
      if (o.Structure.Fields.ContainsKey("COMPID"))
        retVal.Filters.Add(new poDataObjectsGetPathFilter(poDataObjectsGetPathFilterKind.Equal, "CompID", -1));
      return retVal;
    }

    protected override poDataObjectsSavePath SavePath()
    {
      return new poDataObjectsSavePath("ac" + _KeyName, null);
    }

    /// <summary>
    /// Counts rows grouped by inner code and domain, plus company or acsmID when given, and keeps
    /// only groups with a count above 1. The scalar is the first such group's count, so any
    /// duplicate gives true. With no groups the scalar is null, which converts to 0 and gives
    /// false.
    /// </summary>
    protected bool IsDuplicateInnerCodeFound(string tableName, int domain, string compID, string acsmID)
    {
      // An empty table name or a negative domain is reported as no duplicate, and no query runs.
      if (string.IsNullOrEmpty(tableName) || domain < 0)
        return false;
      poSelectQuery q = new poSelectQuery(tableName);
      q.Columns.Add(new Reeb.SqlOM.SelectColumn(Reeb.SqlOM.SqlExpression.Function(Reeb.SqlOM.SqlAggregationFunction.Count, Reeb.SqlOM.SqlExpression.Field("acInnerCode", q.BaseTable)), "InnerCode"));
      q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("acDomain", q.BaseTable), q.ParameterValue(domain), Reeb.SqlOM.CompareOperator.Equal));
      if (compID != null)
      {
        q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("acCompID", q.BaseTable), q.ParameterValue(compID), Reeb.SqlOM.CompareOperator.Equal));
        q.GroupByTerms.Add(new Reeb.SqlOM.GroupByTerm("acCompID"));
      }
      if (acsmID != null)
      {
        q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("acAcsmID", q.BaseTable), q.ParameterValue(acsmID), Reeb.SqlOM.CompareOperator.Equal));
        q.GroupByTerms.Add(new Reeb.SqlOM.GroupByTerm("acAcsmID"));
      }
      q.GroupByTerms.Add(new Reeb.SqlOM.GroupByTerm("acInnerCode"));
      q.GroupByTerms.Add(new Reeb.SqlOM.GroupByTerm("acDomain"));
      q.HavingPhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Function(Reeb.SqlOM.SqlAggregationFunction.Count, Reeb.SqlOM.SqlExpression.Field("acInnerCode", q.BaseTable)), q.ParameterValue(1), Reeb.SqlOM.CompareOperator.Greater));

      return Convert.ToDecimal(AppContext.Db.SqlOmExecuteScalar(q)) > 1.0M;
    }

    protected bool IsDuplicateInnerCodeFound(string tableName, int domain, string compID)
    {
      return IsDuplicateInnerCodeFound(tableName, domain, compID, null);
    }

    protected bool IsDuplicateInnerCodeFoundForTreesAcct(string tableName, int domain, string acsmID)
    {
      return IsDuplicateInnerCodeFound(tableName, domain, null, acsmID);
    }

    protected bool IsDuplicateInnerCodeFound(string tableName, int domain)
    {
      return IsDuplicateInnerCodeFound(tableName, domain, null, null);
    }

  }
}
