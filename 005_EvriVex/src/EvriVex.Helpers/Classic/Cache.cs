using System;
using System.Runtime.Caching;
using EvriVex.Repositories;

namespace EvriVex.Helpers.Classic
{
    /// <summary>
    /// Cache of values (the application server's responses) for a number of seconds,
    /// in the session, in the process memory or application-wide, as the CacheType says.
    /// </summary>
    public class Cache
    {
        public enum CacheType
        {
            None,
            NoCache,
            Nothing,
            Session,
            Memory,
            MemoryCache,
            System,
            All
        }

        private class CacheItem
        {
            public object Value;
            public DateTime Expires;
        }

        private string prefix;

        public Cache(string name)
        {
            prefix = "Cache_" + Encode.ToMD5(name) + "_";
        }

        public T FromCache<T>(string key)
        {
            string cacheKey = prefix + key;
            foreach (CacheItem item in new CacheItem[] { acDualContext.Current.Session[cacheKey] as CacheItem, MemoryCache.Default.Get(cacheKey) as CacheItem, acDualContext.Current.Application[cacheKey] as CacheItem })
            {
                if (item != null && item.Expires > DateTime.Now && item.Value is T)
                {
                    return (T)item.Value;
                }
            }
            return default(T);
        }

        public void ToCache(string key, object value, CacheType cacheType, int seconds)
        {
            string cacheKey = prefix + key;
            CacheItem item = new CacheItem() { Value = value, Expires = DateTime.Now.AddSeconds(seconds) };

            if (cacheType == CacheType.Session || cacheType == CacheType.All)
            {
                acDualContext.Current.Session[cacheKey] = item;
            }
            if (cacheType == CacheType.Memory || cacheType == CacheType.MemoryCache || cacheType == CacheType.All)
            {
                MemoryCache.Default.Set(cacheKey, item, item.Expires);
            }
            if (cacheType == CacheType.System || cacheType == CacheType.All)
            {
                acDualContext.Current.Application[cacheKey] = item;
            }
        }
    }
}
