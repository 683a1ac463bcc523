/*
 * Ties the array logic to one code-name table chosen by the key name passed to the constructor.
 * Init builds the cache key from it as "ZaldeMex." plus the key, and both the get path and the
 * save path use "ec" plus the key. Init depends on fKeyName, which the constructor must set first.
 */
using ZaldeMex.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.DataObjects;
using System;
using System.Runtime.CompilerServices;

namespace ZaldeMex.Libs.Base.Logic
{
    public class ecObjectLogicArrayCodeName<T> : ecObjectLogicArray<T> where T : poDataObjectsCollection
    {
        private string fKeyName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ecObjectLogicArrayCodeName(string keyName)
        {
            fKeyName = keyName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            base.Init();
            CacheKey = "ZaldeMex." + fKeyName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override poDataObjectsGetPath GetPath()
        {
            // For example, the key "Units" gives the path "ecUnits" here and the cache key
            // "ZaldeMex.Units".
            var path = new poDataObjectsGetPath("ec" + fKeyName);
            var col = poDataObjectsFactory.Create<T>(AppContext);
            return path;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override poDataObjectsSavePath SavePath()
        {
            return new poDataObjectsSavePath("ec" + fKeyName);
        }
    }
}
