/*
 * Caches one item per application node, keyed by appContext.Info.ID, and builds items on demand
 * through a caller-supplied factory. GetItem does all its work under LockObject. It replaces
 * entries that are out of date, updates the access time on each hit, and evicts entries that are
 * stale or in excess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    internal class poMaintainAsyncLoader<T> where T: poMaintainAsyncItem
    {
        private SortedDictionary<string, T> _items;
        public object LockObject;
        private int _maxItems;
        private TimeSpan _maxItemAge;
        private DateTime _lastRefresh;

        public poMaintainAsyncLoader(int maxItems, TimeSpan maxItemAge)
        {
            this._items = new SortedDictionary<string, T>();
            this.LockObject = new object();
            this._lastRefresh = DateTime.MinValue;
            this._maxItems = maxItems;
            this._maxItemAge = maxItemAge;
        }

        public T GetItem(IpoAppContext appContext, Func<T> del) 
        {
            lock (LockObject)
            {
                T result = default(T);
                T lst = default(T);
                
                // An entry is reused only while its ItemTimeStamp equals the context's TimeStamp;
                // otherwise it is dropped and rebuilt below.
                _items.TryGetValue(appContext.Info.ID, out lst);
                if ((object)lst != null)
                {
                    if(lst.ItemTimeStamp != appContext.Info.TimeStamp)
                    {
                        _items.Remove(appContext.Info.ID);
                        lst = default(T);
                    }
                }

                if((object)lst == null)
                {
                    
                    lst = del.Invoke();
                    lst.AppNodeID = appContext.Info.ID;
                    lst.ItemTimeStamp = appContext.Info.TimeStamp;
                    lst.TimeStamp = DateTime.Now;
                    this._items[appContext.Info.ID] = lst;
                    
                    result = lst;
                }
                else
                {
                    lst.TimeStamp = DateTime.Now;
                    result = lst;
                }

                // _lastRefresh starts at MinValue, so the first call always sweeps. ToArray copies
                // the matches so that removal does not change the collection being enumerated.
                if (DateTime.Now - _lastRefresh > TimeSpan.FromMinutes(1))
                {
                    _lastRefresh = DateTime.Now;
                    foreach (var st in _items.Where(x => (DateTime.Now - x.Value.TimeStamp > _maxItemAge)).ToArray())
                    {
                        _items.Remove(st.Key);
                    }
                }
                // Trimming waits until there are 50 entries over the limit, which also guarantees
                // closeout holds at least 51 entries. With maxItems 100 it starts at 151 entries
                // and removes the 50 least recently accessed, leaving 101.
                if(_items.Count > (_maxItems + 50))
                {
                    var closeout = _items.OrderBy(x => x.Value.TimeStamp).ToArray();
                    for(int i = 0; i < 50; i++)
                    {
                        _items.Remove(closeout[i].Key);
                    }
                    
                }
                
                return result;
            }
        }


    }
}
