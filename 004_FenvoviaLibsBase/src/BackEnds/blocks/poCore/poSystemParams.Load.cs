using System.Data;

using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base
{
    namespace Helpers
    {
        public partial class poSystemParams
        {
            /// <summary>
            /// Load the system params record (table poSystemParams) to cache.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void _SystemParamsLoad()
            {
                if (_DBSystemParams == null)
                {
                    DataSet ds = null;
                    _SystemParamsCacheItem cacheItem = _UserParamsCache.GetOrCreateItem(_AppContext, () =>
                    {
                        return new _SystemParamsCacheItem();
                    });

                    if (cacheItem.UserDataSet == null)
                    {
                        ds = _AppContext.GetService<IpoDb>().ExecuteResultSet("select * from poSystemParams", new poDbCommandArgs());

                        lock (_UserParamsCache.SyncRoot)
                        {
                            cacheItem.UserDataSet = ds;
                        }
                    }
                    else ds = cacheItem.UserDataSet;

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        _DBSystemParams = ds.Tables[0].Rows[0];
                        return;
                    }

                    lock (_UserParamsCache.SyncRoot)
                    {
                        cacheItem.UserDataSet = null;
                    }
                }
            }
        }
    }
}
