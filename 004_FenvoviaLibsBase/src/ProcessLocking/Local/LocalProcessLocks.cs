/*
 * Supplies GetItems by calling AppContext.CallObjectMethod with the Fenvovia, ProcessLocks and
 * GetItems names and no arguments; every other lock operation is inherited from ProcessLocksBase.
 */
using ProcessLocking;
using Fenvovia.Libs.Base.Helpers;
using System;
using System.Collections.Generic;

namespace ProcessLocking.Local
{
    internal class LocalProcessLocks : ProcessLocksBase
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override List<poProcessLocksItem> GetItems()
        {
            return AppContext.CallObjectMethod<List<poProcessLocksItem>>("Fenvovia", "ProcessLocks", "GetItems", new object[0]);
        }
    }
}
