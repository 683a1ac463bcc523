/*
 * Handles saving and validation for collections of array records. During the save fix-up step it
 * runs the base fix-up, fills array auto codes, and then sets each array row's revision number
 * from its edit state. During validation it reports an error for each locked row that is deleted,
 * or edited while staying locked, but only when the structure has a LOCKED field. GetLastAutoCode
 * reads the highest existing value of the configured auto-code field and returns 0 when there is
 * none.
 */
using System;
using Reeb.SqlOM;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.SqlOM;
using EvriVex.Libs.Base.Logic;
using EvriVex.Libs.Base.DataObjects;
using ZaldeMex.Libs.Base.DataObjects;
using System.Data;
using System.Runtime.CompilerServices;

namespace ZaldeMex.Libs.Base.Logic
{
    public class ecObjectLogicArray<T> : acObjectLogicArray<T>
        where T : poDataObjectsCollection
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            base.Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void sDoSaveFixData(T col, poDataObjectsSavePath path, System.Collections.Generic.Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
            base.sDoSaveFixData(col, path, namedArgs, actionLogger);
            // Auto codes are filled for the whole collection before the revision pass below
            // touches any row.
            LogicExt.GetArrayAutoCodes((poDataObjectsCollection)col);

            // The foreach casts every element to ecDataObject, so any other element type throws;
            // rows that are not ecDataObjectArray are skipped.
            foreach (ecDataObject row in (System.Collections.CollectionBase)col)
            {
                if (row is ecDataObjectArray)
                {
                    // New rows always start at revision 1, whatever value they carried before.
                    if (row.DataObjectState == poDataObjectState.New)
                    {
                        (row as ecDataObjectArray).RevisionNumber = 1;
                        row.EndEdit();
                    }
                    else if (row.DataObjectState == poDataObjectState.Modified)
                    {
                        var arrObj = row as ecDataObjectArray;
                        // A modified row goes up by one, for example from revision 3 to revision
                        // 4.
                        arrObj.RevisionNumber = arrObj.RevisionNumber + 1;
                        row.EndEdit();
                    }
                    else if (row.DataObjectState == poDataObjectState.Unchanged && row.HasAnyChangesInDetails())
                    {
                        // The row's own fields are unchanged here, but its details have changes,
                        // so edits made only in detail rows still raise the revision.
                        var arrObj = row as ecDataObjectArray;
                        arrObj.RevisionNumber = arrObj.RevisionNumber + 1;
                        row.EndEdit();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void csDoClientServerSaveValidations(T col, poDataObjectsSavePath path, System.Collections.Generic.Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
            base.csDoClientServerSaveValidations(col, path, namedArgs, actionLogger);
            
            // Structures without a LOCKED field get only the base validations.
            if (col.Structure.Fields.ContainsKey("LOCKED"))
            {
                // GetChanges returns null when no row is deleted, which is why the null check
                // follows.
                var dtDels = col.Storage.Data.Tables[col.Structure.TableName].GetChanges(DataRowState.Deleted);
                if (dtDels != null)
                {
                    foreach (DataRow row in dtDels.Rows)
                    {
                        // A deleted row's current values cannot be read, so its lock flag comes
                        // from the Original version; one error is added per locked deleted row.
                        if (Convert.ToInt16(row["ecLocked", DataRowVersion.Original]) == 1)
                        {
                            actionLogger.AddError(ecResources.sMsg0001, "");
                        }
                    }
                }

                // Only rows that were locked and are still locked are rejected, so a save that
                // flips Locked from 1 to 0, or from 0 to 1, passes this check.
                var modDOs = col.DataObjects.FindAll(p => (p.DataObjectState == poDataObjectState.Modified && Convert.ToInt16(p.GetOriginalValue("Locked")) == 1 && Convert.ToInt16(p.GetValue("Locked")) == 1));
                foreach (poDataObject o in modDOs)
                {
                    actionLogger.AddError(ecResources.sMsg0002, o.GetSignature());
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetLastAutoCode(T col)
        {
            var q = new poSelectQuery(col.Structure.TableName);
            // The field is looked up under the upper-cased flag value, matching the upper-case
            // keys used for the other Fields lookups.
            var acField = col.Structure.Fields[col.Structure.Flags[acDataObjectsCollectionFlags.ArrayAutoCodeField].ToString().ToUpper()];
            if (col.Structure.Fields.ContainsKey("LOCKED"))
            {
                // When the table has a LOCKED field, only rows whose ecLocked equals the parameter
                // value 0 take part in the maximum.
                q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecLocked"), q.ParameterValue(0), CompareOperator.Equal));
            }
            q.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Max, SqlExpression.Field(acField.FieldName)), "amax"));
            int maxValue = 0;
            var objVal = AppContext.Db.SqlOmExecuteScalar(q);
            // MAX over no rows gives NULL, which leaves the result at 0; text that is not an
            // integer also falls back to 0, while a maximum of 17 returns 17.
            if (!poSys.IsNull(objVal))
            {
                if (!int.TryParse(objVal.ToString(), out maxValue))
                    maxValue = 0;
            }
            return maxValue;
        }
    }
}
