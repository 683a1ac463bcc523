/*
 * Resolves services for one application context by type, so each requested type gets one shared
 * instance. A lookup tries, in order: the cache keyed by the requested type's GUID, the live
 * instances, the registered types, and finally attributes on the requested interface or class
 * itself. Whatever a lookup finds or creates is cached under the requested type's GUID, so later
 * calls for that type return the same object. Registration and lookup share one lock, and Dispose
 * releases the held instances.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poObjectServices : IpoObjectServices, IDisposable
    {
        /// <summary>
        /// Guards all three collections during GetService and RegisterService; the attribute-based
        /// creators run only inside that lock.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Types that can be instantiated on demand, searched in insertion order after the live
        /// instances.
        /// </summary>
        private List<Type> serviceObjectTypes = new List<Type>();
        /// <summary>
        /// Live instances in creation or registration order; GetService returns the first one
        /// compatible with the requested type.
        /// </summary>
        private List<object> serviceObjects = new List<object>();
        /// <summary>
        /// Keyed by the requested type's GUID, not the instance's own type, so a request for an
        /// interface and one for its class are cached separately.
        /// </summary>
        private SortedDictionary<Guid, object> serviceObjectsFinder = new SortedDictionary<Guid, object>();
        private IpoAppContext appContext;

        public poObjectServices(IpoAppContext appContext)
        {
            this.appContext = appContext;
        }

        public void Dispose()
        {
            // Meeting an IpoExplorer ends Dispose at once, so any later objects are not disposed
            // and neither collection is cleared.
            foreach (var o in serviceObjects)
            {
                if (o is IpoExplorer) return;
                IDisposable ox = o as IDisposable;
                try
                {
                    if (ox != null) ox.Dispose();
                }
                catch (Exception ex)
                {
                    // A failing Dispose is reported silently so the remaining objects are still
                    // disposed.
                    poSys.SilentException(ex);
                }
            }
            serviceObjects.Clear();
            serviceObjectsFinder.Clear();
        }

        /// <summary>
        /// Builds a service from the client or server attribute on interface T, chosen by
        /// appContext.IsServer, and only when the attribute's domain is listed in
        /// appContext.Info.Domains. Without a matching attribute it returns default(T), null for
        /// reference types.
        /// </summary>
        private T tryServiceObjectFromInterface<T>()
        {
            if (typeof(T).IsInterface)
            {
                if (!appContext.IsServer)
                {
                    var attribs = typeof(T).GetCustomAttributes(typeof(poServiceObjectClientAttribute), false) as poServiceObjectClientAttribute[];
                    if ((attribs.Length > 0) && appContext.Info.Domains.Contains(attribs[0].Domain))
                    {
                        object obj = null;
                        // With no MethodName the class named in the attribute is loaded and
                        // created with the context; otherwise a static method of that class is
                        // called with the context as its only argument and acts as a factory.
                        if (string.IsNullOrEmpty(attribs[0].MethodName))
                        {
                            Type t = poSys.LoadType(attribs[0].AssemblyName, attribs[0].ClassName);
                            serviceObjectTypes.Add(t);
                            obj = poSys.Create(t, appContext);
                        }
                        else
                        {
                            var m = poSys.LoadType(attribs[0].AssemblyName, attribs[0].ClassName).GetMethod(attribs[0].MethodName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                            obj = m.Invoke(null, new object[] { appContext });
                            // The factory's result type is recorded, not the declaring class, so
                            // later compatibility checks match the object actually produced.
                            serviceObjectTypes.Add(obj.GetType());
                        }
                        serviceObjects.Add(obj);
                        // The created object is also kept as a live instance and cached, so this
                        // path runs at most once per requested type.
                        serviceObjectsFinder[typeof(T).GUID] = obj;
                        return (T)obj;
                    }
                }
                else
                {
                    var attribs = typeof(T).GetCustomAttributes(typeof(poServiceObjectServerAttribute), false) as poServiceObjectServerAttribute[];
                    if ((attribs.Length > 0) && appContext.Info.Domains.Contains(attribs[0].Domain))
                    {
                        object obj = null;
                        if (string.IsNullOrEmpty(attribs[0].MethodName))
                        {
                            Type t = poSys.LoadType(attribs[0].AssemblyName, attribs[0].ClassName);
                            serviceObjectTypes.Add(t);
                            obj = poSys.Create(t, appContext);
                        }
                        else
                        {
                            var m = poSys.LoadType(attribs[0].AssemblyName, attribs[0].ClassName).GetMethod(attribs[0].MethodName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                            obj = m.Invoke(null, new object[] { appContext });
                            serviceObjectTypes.Add(obj.GetType());
                        }
                        serviceObjects.Add(obj);
                        serviceObjectsFinder[typeof(T).GUID] = obj;
                        return (T)obj;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Same as the interface path, but the attribute sits on class T and T itself is created,
        /// or supplies the static factory method.
        /// </summary>
        private T tryServiceObjectFromClass<T>()
        {
            if (typeof(T).IsClass)
            {
                if (!appContext.IsServer)
                {
                    var attribs = typeof(T).GetCustomAttributes(typeof(poServiceObjectClientAttribute), false) as poServiceObjectClientAttribute[];
                    if ((attribs.Length > 0) && appContext.Info.Domains.Contains(attribs[0].Domain))
                    {
                        object obj = null;
                        if (string.IsNullOrEmpty(attribs[0].MethodName))
                        {
                            Type t = typeof(T);
                            serviceObjectTypes.Add(t);
                            obj = poSys.Create(t, appContext);
                        }
                        else
                        {
                            var m = typeof(T).GetMethod(attribs[0].MethodName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                            obj = m.Invoke(null, new object[] { appContext });
                            serviceObjectTypes.Add(obj.GetType());
                        }
                        serviceObjects.Add(obj);
                        serviceObjectsFinder[typeof(T).GUID] = obj;
                        return (T)obj;
                    }
                }
                else
                {
                    var attribs = typeof(T).GetCustomAttributes(typeof(poServiceObjectServerAttribute), false) as poServiceObjectServerAttribute[];
                    if ((attribs.Length > 0) && appContext.Info.Domains.Contains(attribs[0].Domain))
                    {
                        object obj = null;
                        if (string.IsNullOrEmpty(attribs[0].MethodName))
                        {
                            Type t = typeof(T);
                            serviceObjectTypes.Add(t);
                            obj = poSys.Create(t, appContext);
                        }
                        else
                        {
                            var m = typeof(T).GetMethod(attribs[0].MethodName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                            obj = m.Invoke(null, new object[] { appContext });
                            serviceObjectTypes.Add(obj.GetType());
                        }
                        serviceObjects.Add(obj);
                        serviceObjectsFinder[typeof(T).GUID] = obj;
                        return (T)obj;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Tells whether type t can serve a request for pt. Interfaces use assignability; classes
        /// accept the same type or a subclass. For example, a request for base class B accepts a
        /// derived D and B itself, but not an unrelated type.
        /// </summary>
        private bool compatible(Type t, Type pt)
        {
            if (pt.IsInterface)
            {
                return pt.IsAssignableFrom(t);
            }
            else
            {
                if (t.IsSubclassOf(pt)) return true;
                else if (t.Equals(pt)) return true;
            }
            return false;
        }

        public T GetService<T>()
        {
            lock (locker)
            {
                object obj;
                // A cache hit skips every search; it also makes an instance cached here win over
                // one registered later for the same type.
                if (serviceObjectsFinder.TryGetValue(typeof(T).GUID, out obj))
                {
                    return (T)obj;
                }
                foreach (var obj1 in serviceObjects)
                {
                    if (compatible(obj1.GetType(), typeof(T)))
                    {
                        serviceObjectsFinder[typeof(T).GUID] = obj1;
                        return (T)obj1;
                    }
                }
                foreach (var t in serviceObjectTypes)
                {
                    if (compatible(t, typeof(T)))
                    {
                        // A registered type is created only on first need, and the new instance is
                        // added to the live list, so later requests for compatible types reuse it.
                        var dbo = poSys.Create(t, appContext);
                        serviceObjects.Add(dbo);
                        serviceObjectsFinder[typeof(T).GUID] = dbo;
                        return (T)dbo;
                    }
                }
                // The attribute paths are tried last, and only when nothing registered fits; when
                // they find nothing too, default(T) is returned.
                var sobj = tryServiceObjectFromInterface<T>();
                if (sobj != null) return sobj;
                sobj = tryServiceObjectFromClass<T>();
                if (sobj != null) return sobj;
            }
            return default(T);
        }

        public void RegisterService(object obj)
        {

            lock (locker)
            {
                // A Type argument is only recorded and is created lazily by GetService; any other
                // object is recorded both as a type and as a live instance. Neither case touches
                // the GUID cache.
                if (obj is Type)
                {
                    serviceObjectTypes.Add((Type)obj);
                }
                else
                {
                    serviceObjectTypes.Add(obj.GetType());
                    serviceObjects.Add(obj);
                }
            }
        }
    }
}
