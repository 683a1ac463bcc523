using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Item of a poCache&lt;T&gt;
    /// </summary>
    public abstract class poCacheItem
    {
        internal DateTime TimeStamp = DateTime.Now;
    }

    /// <summary>
    /// Static cache holding one item per database and user, renewed after its time to live
    /// </summary>
    public class poCache<T> where T : poCacheItem
    {
        private readonly int capacity;
        private readonly TimeSpan timeToLive;
        private readonly Dictionary<string, T> items = new Dictionary<string, T>();
        private readonly object syncRoot = new object();

        public poCache(int capacity, TimeSpan timeToLive)
        {
            this.capacity = capacity;
            this.timeToLive = timeToLive;
        }

        public object SyncRoot
        {
            get { return syncRoot; }
        }

        public T GetOrCreateItem(IpoAppContext appContext, Func<T> create)
        {
            string key = appContext.Info.DatabaseAlias + "\\" + appContext.Info.Username;
            lock (syncRoot)
            {
                T item;
                if (items.TryGetValue(key, out item) && DateTime.Now - item.TimeStamp < timeToLive)
                    return item;

                items.Remove(key);
                if (items.Count >= capacity)
                    items.Remove(items.OrderBy(i => i.Value.TimeStamp).First().Key);

                item = create();
                items[key] = item;
                return item;
            }
        }
    }
}
