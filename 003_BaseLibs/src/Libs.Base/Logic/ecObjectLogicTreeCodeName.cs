/*
 * Maintains a tree of code-and-name records under a configurable key name, which forms the cache
 * key and the "ec"-prefixed get and save paths. On each save, after the base fix-up, rows are
 * renumbered level by level so each sort number matches the row's position among its siblings and
 * its inner code spells out the chain of positions from its root. Derived classes can also ask the
 * database whether an inner code repeats within a domain, optionally narrowed by company or by the
 * acsm column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base;
using ZaldeMex.Libs.Base.DataObjects;
using Reeb.SqlOM;
using Fenvovia.Libs.Base.SqlOM;

namespace ZaldeMex.Libs.Base.Logic
{
    public class ecObjectLogicTreeCodeName<T> : ecObjectLogicTree<T> where T : poDataObjectsCollection
    {
        private string keyName;

        public ecObjectLogicTreeCodeName(string keyName)
        {
            this.keyName = keyName;
        }

        protected override void Init()
        {
            base.Init();
            base.CacheKey = "ZaldeMex." + this.keyName;
        }

        protected override void sDoSaveFixData(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
            base.sDoSaveFixData(col, path, namedArgs, actionLogger);
            // Every item must cast to ecDataObjectTreeCodeName; the walk starts at rows without a
            // parent, kept in their current sort order, with an empty prefix.
            RenumberInnerCodes(col, col.Cast<ecDataObjectTreeCodeName>().Where(p => poSys.IsNull(p.ParentID)).OrderBy(p => p.SortNumber).ToArray<ecDataObjectTreeCodeName>(), string.Empty);
        }

        private void RenumberInnerCodes(T col, ecDataObjectTreeCodeName[] rows, string parentCode)
        {
            int i;
            for (i = 0; i < rows.Count<ecDataObjectTreeCodeName>(); i++)
            {
                rows[i].SortNumber = i + 1;
                // Each level appends six zero-padded digits, so the second root becomes 000002 and
                // its first child 000002000001.
                rows[i].InnerCode = parentCode + rows[i].SortNumber.ToString().PadLeft(6, '0');
            }

            // Children are looked up only after the whole level is numbered, so each recursive
            // call receives its parent's final code; rows whose parent is never reached keep their
            // old numbers.
            for (i = 0; i < rows.Count<ecDataObjectTreeCodeName>(); i++)
                RenumberInnerCodes(col, col.Cast<ecDataObjectTreeCodeName>().Where(p => poSys.IsEquals(p.ParentID, rows[i].ID)).OrderBy(p => p.SortNumber).ToArray<ecDataObjectTreeCodeName>(), rows[i].InnerCode);
        }

        protected override poDataObjectsGetPath GetPath()
        {
            var gp = new poDataObjectsGetPath("ec" + keyName);
            // Only tables with a COMPID field get the CompID = -1 filter; a new instance is
            // created here just to read the structure.
            if (poDataObjectsFactory.Create<T>(AppContext).Structure.Fields.ContainsKey("COMPID")) 
                gp.Filters.Add(new poDataObjectsGetPathFilter(poDataObjectsGetPathFilterKind.Equal, "CompID", -1));
            return gp;
        }

        protected override poDataObjectsSavePath SavePath()
        {
            return new poDataObjectsSavePath("ec" + keyName);
        }

        protected bool IsDuplicateInnerCodeFound(string tableName, int domain, string compID, string ecsmID)
        {
            // With no table name or a negative domain no query runs and the answer is false.
            if (string.IsNullOrEmpty(tableName) || domain < 0)
            {
                return false;
            }
            poSelectQuery poSelectQuery = new poSelectQuery(tableName);
            poSelectQuery.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Count, SqlExpression.Field("ecInnerCode", poSelectQuery.BaseTable)), "InnerCode"));
            poSelectQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecDomain", poSelectQuery.BaseTable), poSelectQuery.ParameterValue(domain), CompareOperator.Equal));
            if (compID != null) { poSelectQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecCompID", poSelectQuery.BaseTable), poSelectQuery.ParameterValue(compID), CompareOperator.Equal)); poSelectQuery.GroupByTerms.Add(new GroupByTerm("ecCompID")); }
            if (ecsmID != null) { poSelectQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecAcsmID", poSelectQuery.BaseTable), poSelectQuery.ParameterValue(ecsmID), CompareOperator.Equal)); poSelectQuery.GroupByTerms.Add(new GroupByTerm("ecAcsmID")); }
            // Rows are grouped by inner code and domain, plus company or acsm when given, and only
            // groups counted more than once are kept; the scalar is the count from the first such
            // group, so a result above one means a duplicate.
            poSelectQuery.GroupByTerms.Add(new GroupByTerm("ecInnerCode"));
            poSelectQuery.GroupByTerms.Add(new GroupByTerm("ecDomain"));
            poSelectQuery.HavingPhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Function(SqlAggregationFunction.Count, SqlExpression.Field("ecInnerCode", poSelectQuery.BaseTable)), poSelectQuery.ParameterValue(1), CompareOperator.Greater));
            return Convert.ToDecimal(base.AppContext.Db.SqlOmExecuteScalar(poSelectQuery)) > 1.0m;
        }

        protected bool IsDuplicateInnerCodeFound(string tableName, int domain, string compID)
        {
            return this.IsDuplicateInnerCodeFound(tableName, domain, compID, null);
        }

        protected bool IsDuplicateInnerCodeFoundForTreesAcct(string tableName, int domain, string ecsmID)
        {
            return this.IsDuplicateInnerCodeFound(tableName, domain, null, ecsmID);
        }

        protected bool IsDuplicateInnerCodeFound(string tableName, int domain)
        {
            return this.IsDuplicateInnerCodeFound(tableName, domain, null, null);
        }

    }//End class
}//End namespace
