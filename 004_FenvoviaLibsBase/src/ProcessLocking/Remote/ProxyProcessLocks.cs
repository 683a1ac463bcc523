/*
 * Supplies GetItems through AppContext.CallObjectProxyMethod with the same names and no arguments;
 * every other lock operation comes from ProcessLocksBase.
 */
using ProcessLocking;
using Fenvovia.Libs.Base.Helpers;
using System;
using System.Collections.Generic;

namespace ProcessLocking.Remote
{
    internal class ProxyProcessLocks : ProcessLocksBase
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override List<poProcessLocksItem> GetItems()
        {
            return AppContext.CallObjectProxyMethod<List<poProcessLocksItem>>("Fenvovia", "ProcessLocks", "GetItems", new object[0]);
        }
    }
}
