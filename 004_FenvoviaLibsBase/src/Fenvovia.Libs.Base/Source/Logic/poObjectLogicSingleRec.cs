/*
 * Makes a get never return an empty collection: after the base processing, an empty result
 * receives one new record.
 */
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.GlobalResources;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Logic
{
    public class poObjectLogicSingleRec<T> : poObjectLogicArray<T> where T : poDataObjectsCollection
    {
        protected override void sDoAfterGet(T col, poDataObjectsGetPath path, Dictionary<string, object> namedArgs)
        {
            base.sDoAfterGet(col, path, namedArgs);

            if (col.Count == 0)
            {
                // Constraints are turned off before the blank record from BaseNew is added, and
                // nothing here turns them back on.
                col.Logic.DisableConstraints();
                col.BaseAdd(col.BaseNew());
            }
        }
    }
}
