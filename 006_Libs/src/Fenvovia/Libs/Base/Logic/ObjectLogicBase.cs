/*
 * Extends the base array and single-record object logic with revision numbering and lock checks
 * for collections of array data objects. Init creates the shared acObjectLogicExtensions helper,
 * which the save step later uses to fill auto codes. On save, each array object's revision number
 * is set or bumped according to its state. Save validations reject deleting or changing rows that
 * are locked, but only when the table structure has a LOCKED field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Reeb.SqlOM;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.SqlOM;
using EvriVex.Libs.Base.DataObjects;

namespace EvriVex.Libs.Base.Logic
{
    public class acObjectLogicArray<T> : poObjectLogicArray<T> where T : poDataObjectsCollection
    {
        protected override void Init()
        {
            base.Init();
            
            // The helper is built after base initialisation so it receives the ready AppContext;
            // sDoSaveFixData depends on it being set.
            LogicExt = new acObjectLogicExtensions(this, AppContext);
        }

        public acObjectLogicExtensions LogicExt { get; private set; }

        /// <summary>
        /// Runs base fix-ups first, then assigns auto codes, then stamps revisions, so revision
        /// changes are applied on top of the base data.
        /// </summary>
        protected override void sDoSaveFixData(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
            base.sDoSaveFixData(col, path, namedArgs, actionLogger);
            LogicExt.GetArrayAutoCodes(col);

            foreach (acDataObject item in col)
            {
                if (item is acDataObjectArray)
                {
                    // New objects start at revision 1; a modified object at revision 3 becomes 4.
                    // EndEdit commits each change to the object.
                    if (item.DataObjectState == poDataObjectState.New)
                    {
                        (item as acDataObjectArray).RevisionNumber = 1;
                        item.EndEdit();
                    }
                    else if (item.DataObjectState ==poDataObjectState.Modified)
                    {
                        (item as acDataObjectArray).RevisionNumber++;
                        item.EndEdit();
                    }
                    else if (item.DataObjectState == poDataObjectState.Unchanged && item.HasAnyChangesInDetails())
                    {
                        (item as acDataObjectArray).RevisionNumber++;
                        item.EndEdit();
                    }
                }
            }
        }

        protected override void csDoClientServerSaveValidations(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
            base.csDoClientServerSaveValidations(col, path, namedArgs, actionLogger);

            // Collections without a LOCKED field skip both lock checks.
            if (col.Structure.Fields.ContainsKey("LOCKED"))
            {
                DataTable modTable;
                // Deleted rows only keep their Original version, so the lock flag is read from
                // there.
                modTable = col.Storage.Data.Tables[col.Structure.TableName].GetChanges(DataRowState.Deleted);

                if (modTable != null)
                {
                    foreach (DataRow row in modTable.Rows)
                    {
                        if (System.Convert.ToInt16(row["acLocked", DataRowVersion.Original]) == (short)1)
                        {
                            actionLogger.AddError(acResources.sMsg0001, "");
                        }
                    }
                }

                // Only objects that were locked before the edit and are still locked are rejected,
                // so an edit that sets Locked from 1 to 0 passes.
                foreach (poDataObject obj in 
                    col.DataObjects.FindAll(p => p.DataObjectState == poDataObjectState.Modified && System.Convert.ToInt16(p.GetOriginalValue("Locked")) == (short)1 && System.Convert.ToInt16(p.GetValue("Locked")) == (short)1))
                {
                    actionLogger.AddError(acResources.sMsg0002, obj.GetSignature());
                }
            }
        }

        private int GetNextAutoCode(T col)
        {
            poSelectQuery query;

            query = new poSelectQuery(col.Structure.TableName);

            string fldCode;
            // The flag value is upper-cased to match the keys of Fields, and the real field name
            // is taken from the field found.
            fldCode = col.Structure.Fields[col.Structure.Flags[acDataObjectsCollectionFlags.ArrayAutoCodeField].ToString().ToUpper()].FieldName;
            if (col.Structure.Fields.ContainsKey("LOCKED"))
            {
                query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acLocked"),
                    query.ParameterValue(0), CompareOperator.Equal));
            }
            // The query returns the largest existing code in the column aliased amax.
            query.Columns.Add(new SelectColumn(Reeb.SqlOM.SqlExpression.Function(SqlAggregationFunction.Max, SqlExpression.Field(fldCode)), "amax"));

            int result = 0;
            object resultScalar;

            resultScalar = AppContext.Db.SqlOmExecuteScalar(query);

            // A null result, or one that does not parse as an integer such as "A7", gives 0; "17"
            // gives 17.
            if (!poSys.IsNull(resultScalar))
            {
                if (!int.TryParse(resultScalar.ToString(), out result))
                    result = 0;
            }

            return result;
        }

    }

    public class acObjectLogicSingleRec<T> : poObjectLogicSingleRec<T> where T : poDataObjectsCollection
    {
    }
}
