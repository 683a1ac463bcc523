/*
 * Keeps one shared registry of extension descriptors and add-in descriptors and turns them into
 * live objects. GetOne and GetList filter Items by kind, domain, optionally name, and a domain-key
 * pattern, cache the matching descriptors per query, then build fresh instances through
 * poSys.Create on every call. AddIns loads each add-in type on first read and keeps those whose
 * LicenceIsValid returns true. The cache and the add-in list share one lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Extensibility
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poSchemaAddInItem
    {
        public string ClassFullName;
        public string AssemblyName;
    }

    /// <summary>
    /// Descriptor for one extension: Kind, Domain, Name and DomainKey are what GetOne and GetList
    /// match on, DomainKey may hold several ';'-separated patterns, and AssemblyName with
    /// ClassFullName name the type that gets instantiated.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poExtensionItem
    {
        public string ID;
        public string AttributeFullName;
        public string ClassFullName;
        public string AssemblyName;
        public string DomainKey;
        public string Domain;
        public string Name;
        public string Kind;
        public string AddInID;
        public Dictionary<String, Object> NamedArgs;
        public poExtensionItem()
        {
            NamedArgs = new Dictionary<string, object>();
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poExtensionsManager
    {
        class CacheEntry
        {
            public object Value;
        }

        /// <summary>
        /// Query results keyed by scope GUID, kind, domain and domain key; entries are never
        /// removed, so descriptors added to Items after a query has run are not seen by that same
        /// query again.
        /// </summary>
        SortedDictionary<string, CacheEntry> cache;
        
        object syncRoot = new object();

        List<poSchemaAddIn> addIns=null;

        /// <summary>
        /// Runs the factory inside the lock on a miss and stores whatever it returns, including an
        /// entry with a null Value, so a query with no match is also cached; if the factory throws,
        /// nothing is stored and the next call retries.
        /// </summary>
        CacheEntry GetCached(Guid scope, string domainKey, string kind, string domain, Func < CacheEntry> factory)
        {
            var key = scope.ToString() + "." + kind.ToString() + "." + domain + "." + domainKey;
            CacheEntry entry;
            lock (syncRoot)
            {
                if (!cache.TryGetValue(key, out entry))
                {
                    entry = factory();
                    cache[key] = entry;
                }
            }
            return entry;
        }
        private poExtensionsManager() {
            cache = new SortedDictionary<string, CacheEntry>();

            Items = new List<poExtensionItem>();
            AddInsItems = new List<poSchemaAddInItem>();

        }
        public static poExtensionsManager Instance { get; private set; } = new poExtensionsManager();
        
        public List<poExtensionItem> Items { get; internal set; }
        public List<poSchemaAddInItem> AddInsItems { get; internal set; }

        T CreateExtension<T>(IpoAppContext appContext, poExtensionItem item)
        {
            return poSys.Create<T>(item.AssemblyName, item.ClassFullName, appContext);
        }


        public List<poSchemaAddIn> AddIns
        {
            get {
                if (addIns == null){
                    lock(syncRoot)
                    {
                        addIns = new List<poSchemaAddIn>();
                        foreach (var item in AddInsItems)
                        {
                            // The cast throws if the loaded type does not derive from
                            // poSchemaAddIn.
                            var obj = (poSchemaAddIn)Activator.CreateInstance(poSys.LoadType(item.AssemblyName, item.ClassFullName));
                            if (obj.LicenceIsValid())
                                addIns.Add(obj);
                        }
                    }
                }
                return addIns;
            }
        }

        /// <summary>
        /// Example: keys "Sales.*;Orders" match domainKey "Sales.Invoice" by prefix and "Orders"
        /// exactly, but not "Order"; a lone "*" matches any domain key.
        /// </summary>
        bool MatchesDomainKey(string keys , string domainKey)
        {
            var itKeys = (keys).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            bool matches = false;
            foreach (var p in itKeys)
            {
                if (p.EndsWith("*"))
                {
                    matches |= domainKey.StartsWith(p.Substring(0, p.Length - 1));
                }
                else
                {
                    matches |= (domainKey == p);
                }
                if (matches)
                {
                    break;
                }
            }
            return matches;
        }
        /// <summary>
        /// Returns a extension by it domain
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="domain"></param>
        /// <returns></returns>
        public T GetOne<T>(string domainKey, string domain, string kind) where T: poExtensionBase
        {
            var dr = GetCached(new Guid("{EAE2A1CC-BFB8-4140-8EE1-C969E6683037}"), domainKey, kind, domain, () =>
             {
                var data = Items.Where(p => p.Kind == kind && p.Domain == domain && MatchesDomainKey(p.DomainKey,domainKey)).ToArray();
                // More than one match is an error; because the exception leaves the factory,
                // nothing is cached and each later call throws again.
                if (data.Length > 1)
                    throw new poException(poExceptionType.System, "Not allow multiple extensions");
                if (data.Length == 1)
                    return new CacheEntry() { Value = data[0] };
                return new CacheEntry();
            });
            var q = dr.Value;
            if (q != null)
            {
                // Each call builds a new instance, with no application context passed.
                return CreateExtension<T>(null, (poExtensionItem)q);
            }
            return default(T);
        }
        /// <summary>
        /// Returns a list of extensions for a domain
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="domainKey"></param>
        /// <param name="domain"></param>
        /// <returns></returns>
        public T[] GetList<T>(string domainKey, string domain, string name, string kind, IpoAppContext appContext)
        {
            List<T> result = new List<T>();
            
            // A null name is written into the key as the empty GUID text so it does not share an
            // entry with other names; "*" selects items of any name, while null matches only items
            // whose Name is null.
            var dr = GetCached(new Guid("{50BB0BA2-1481-41CF-9F2C-43C513888229}"), domainKey, kind, domain+"."+(name == null? Guid.Empty.ToString() : name), () =>
            {
                var data = Items.Where(p => p.Kind == kind && p.Domain == domain
                    && (p.Name == name || (name == "*"))
                    && MatchesDomainKey(p.DomainKey, domainKey)).ToArray();
                if (data.Length == 0)
                    return new CacheEntry();
                return new CacheEntry { Value = data };
            });
            var q = dr.Value;
            if (q != null)
            {
                foreach (var p in (poExtensionItem[])q)
                {
                    result.Add(CreateExtension<T>(appContext, p));
                }
            }
            // Returns an empty array, never null, when nothing matches.
            return result.ToArray();
        }
    }
}
