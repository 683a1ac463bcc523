/*
 * Keeps a cache for one app context, with objects grouped first by the full name of their type and
 * then by a string key, and a single lock around the shared dictionary. Get returns a stored entry
 * that is not marked dirty and refreshes its timestamp. Otherwise it calls the supplied loader
 * with the app context and stores the result through Set. SetDirty, the predicate form of Clear
 * and the broker event mark entries dirty instead of removing them, and Exists and Get then treat
 * those entries as missing. Init must run first because it creates the dictionary. On non-server
 * contexts, clearing and events are passed on to the caches of the joined app contexts.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Cache für IpoCacheItem-Objekte, gruppiert nach Typ und Schlüssel, je AppContext instanziert
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poCache: IpoCache, IpoAppContextInit, IDisposable, IWeakEventListener
    {
        /// <summary>
        /// One stored entry, holding the object, the time it was last stored, hit or marked dirty,
        /// and the Dirty flag that hides it from Exists and Get until Set replaces it.
        /// </summary>
        private class cacheItem
        {
            public DateTime TimeStamp;
            public object Item;
            public bool Dirty;

            public cacheItem()
            {
                Item = null;
                TimeStamp = DateTime.Now;
            }
        }

        /// <summary>
        /// Guards _allCaches only; loaders and calls into joined caches run after it is released.
        /// </summary>
        private object _lock;
        private IpoAppContext _appContext;
        /// <summary>
        /// The outer key is typeof(T).FullName and the inner key is the caller's key, so
        /// Set&lt;Foo&gt;("A", x) lands in the inner dictionary for Foo's full name under "A".
        /// </summary>
        private SortedDictionary<string, SortedDictionary<string, cacheItem>> _allCaches;




        public poCache()
        {
            this._lock = new object();
        }

        public void Dispose()
        {
            // Only non-server contexts registered with the broker in Init, so only they unregister
            // here.
            if(_appContext != null && !_appContext.IsServer)
            {
                poMessageBrokerManager.RemoveListener(this);
            }
        }


        /// <summary>
        /// Marks an existing entry dirty; a missing key changes nothing except creating an empty
        /// bucket for T.
        /// </summary>
        public void SetDirty<T>(string key)
        {
            lock (_lock)
            {
                SortedDictionary<string, cacheItem> cache;
                if (!_allCaches.TryGetValue(typeof(T).FullName, out cache))
                {
                    cache = new SortedDictionary<string, cacheItem>();
                    _allCaches[typeof(T).FullName] = cache;
                }
                cacheItem ti;
                if (cache.TryGetValue(key, out ti))
                {
                    ti.TimeStamp = DateTime.Now;
                    ti.Dirty = true;
                }
            }
        }

        public bool Exists<T>(string key) where T: IpoCacheItem
        {
            lock (_lock)
            {
                SortedDictionary<string, cacheItem> cache;
                if (!_allCaches.TryGetValue(typeof(T).FullName, out cache))
                {
                    cache = new SortedDictionary<string, cacheItem>();
                    _allCaches[typeof(T).FullName] = cache;
                }
                cacheItem ti;
                if (cache.TryGetValue(key, out ti))
                {
                    // A dirty entry answers false, exactly like a missing one.
                    if(!ti.Dirty) return true;
                }
                return false;
            }
        }


        public T Get<T>(string key, Func<IpoAppContext, T> methodGet) where T : IpoCacheItem
        {
            lock (_lock)
            {
                SortedDictionary<string, cacheItem> cache;
                if(!_allCaches.TryGetValue(typeof(T).FullName, out cache))
                {
                    cache = new SortedDictionary<string, cacheItem>();
                    _allCaches[typeof(T).FullName] = cache;
                }
                cacheItem ti;
                if (cache.TryGetValue(key, out ti))
                {
                    if (!ti.Dirty)
                    {
                        // A hit refreshes the timestamp, so TimeStamp reflects the last use.
                        ti.TimeStamp = DateTime.Now;
                        return (T)ti.Item;
                    }
                }
            }

            // Reached on a miss or a dirty entry; the loader runs outside the lock, so concurrent
            // misses for one key can each invoke it and the last Set wins.
            if(methodGet != null)
            {
                // The loader's result is stored even when it is null or default.
                var r = methodGet.Invoke(_appContext);
                this.Set<T>(key, r);
                return r;
            }
            // Without a loader, a miss returns default(T), which is null for reference types.
            return default(T);

        }

        public T Get<T>(string key) where T : IpoCacheItem
        {
            return Get<T>(key, null);
        }

        public void Set<T>(string key, T graph) where T : IpoCacheItem
        {
            lock (_lock)
            {
                SortedDictionary<string, cacheItem> cache;
                if (!_allCaches.TryGetValue(typeof(T).FullName, out cache))
                {
                    cache = new SortedDictionary<string, cacheItem>();
                    _allCaches[typeof(T).FullName] = cache;
                }
                // A new entry always starts with Dirty false, so Set is what clears a dirty mark.
                cache[key] = new cacheItem() { TimeStamp = DateTime.Now, Item = graph };
            }
        }

        public void Clear<T>()
        {
            lock (_lock)
            {
                // Drops the whole bucket for T, dirty entries included.
                if (_allCaches.ContainsKey(typeof(T).FullName))
                {
                    _allCaches.Remove(typeof(T).FullName);
                }
            }
            if(_appContext != null && !_appContext.IsServer)
            {
                // Each joined cache repeats this clear and may pass it on to its own joined
                // contexts.
                var apps = _appContext.GetService<poJoinedAppContexts>();
                if(apps != null)
                {
                    foreach(var appL in apps.GetAppContexts())
                    {
                        appL.Cache.Clear<T>();
                    }
                }
            }
        }

        public void Clear<T>(Func<string, T,bool> del)
        {
            lock (_lock)
            {
                if (_allCaches.ContainsKey(typeof(T).FullName))
                {
                    
                    // Skips entries that are already dirty, so an entry stays dirty once marked;
                    // if del returns true, the entry is marked, and if it returns false, nothing
                    // changes.
                    foreach (var item in _allCaches[typeof(T).FullName].ToArray())
                    {
                        if(!item.Value.Dirty)
                        {
                            item.Value.Dirty = del.Invoke(item.Key, (T)item.Value.Item);
                        }
                        
                    }
                }
                
            }
            if (_appContext != null && !_appContext.IsServer)
            {
                var apps = _appContext.GetService<poJoinedAppContexts>();
                if (apps != null)
                {
                    foreach (var appL in apps.GetAppContexts())
                    {
                        appL.Cache.Clear<T>(del);
                    }
                }
            }
        }

        public void ClearAll()
        {
            lock (_lock)
            {
                // Empties the buckets but keeps the dictionary, so the cache stays usable
                // afterwards.
                _allCaches.Clear();
            }
            if (_appContext != null && !_appContext.IsServer)
            {
                var apps = _appContext.GetService<poJoinedAppContexts>();
                if (apps != null)
                {
                    foreach (var appL in apps.GetAppContexts())
                    {
                        appL.Cache.ClearAll();
                    }
                }
            }
        }

        /// <summary>
        /// Every other member reads _allCaches, so this must be called before them.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            _appContext = appContext;
            _allCaches = new SortedDictionary<string, SortedDictionary<string,cacheItem>>();
            if (_appContext != null && !_appContext.IsServer)
            {
                poMessageBrokerManager.AddListener(this);
            }
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            
            lock (_lock)
            {
                foreach (var g in _allCaches.ToArray())
                {
                    foreach (var k in g.Value.ToArray())
                    {
                        // Only items that implement the cache listener interface get to react to
                        // the broker event.
                        var listener = k.Value.Item as IpoCacheItemWeakEventListener;
                        if (listener != null)
                        {
                            if (!k.Value.Dirty)
                            {
                                // Passes the entry's Dirty field by reference, so the item itself
                                // decides whether to mark itself dirty.
                                listener.ReceiveWeakEvent(managerType, sender, e, ref k.Value.Dirty);
                            }
                        }
                    }
                }
            }
            if (_appContext != null && !_appContext.IsServer)
            {
                var apps = _appContext.GetService<poJoinedAppContexts>();
                if (apps != null)
                {
                    foreach (var appL in apps.GetAppContexts())
                    {
                        (appL.Cache as IWeakEventListener).ReceiveWeakEvent(managerType, sender, e);
                    }
                }
            }
            // Always reports the event as handled.
            return true;
        }
    }
}
