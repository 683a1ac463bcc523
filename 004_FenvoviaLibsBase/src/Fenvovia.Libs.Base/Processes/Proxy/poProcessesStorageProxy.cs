/*
 * Lists stored process items by passing a GetItems call with no arguments to
 * AppContext.CallObjectProxyMethod for the "Fenvovia" "ProcessesStorage" object. Every other
 * operation is inherited from the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.Processes.Proxy
{
    internal class poProcessesStorageProxy : Fenvovia.Libs.Base.Processes.poProcessesStorageBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<poProcessesStorageItem> GetItems() => AppContext.CallObjectProxyMethod<List<poProcessesStorageItem>>("Fenvovia", "ProcessesStorage", "GetItems", new object[0]);
    }
}
