/*
 * Gives code one place to read and write per-user session data, application-wide data and
 * per-request items, whatever host it runs under. The outer singleton hands out three nested
 * singletons. Each nested indexer forwards to the matching HttpContext collection when
 * HttpContext.Current is set, and otherwise to its own private dictionary, so a process with no
 * HTTP request still works against in-memory storage shared by the whole process. The session part
 * can also expire cookies, abandon the session and re-issue it under a new ID while carrying its
 * entries over, and it reports that ID, the client address and the user agent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvriVex.Security;
using System.Web;

namespace EvriVex.Repositories
{
    /// <summary>
    /// The DualContext is here to avoid missing references to the HttpContext.
    /// Within the Mvc application (or a application based on the HttpContext) the DualContext is primary handling the HttpContext.
    /// In other cases, when running in console mode for example, the DualContext handling its own way depending on the corresponding context.
    /// </summary>
    public sealed class acDualContext
    {
        /// <summary>
        /// Shared by SetRecreateSession and SessionID so that writing and reading the replacement
        /// ID under the key newSessionID do not interleave.
        /// </summary>
        static readonly object lock_obj = new object();
        /// <summary>
        /// Created once when the type is initialized; the Session, Application and Items properties
        /// hold no state of their own and just return the nested singletons.
        /// </summary>
        static readonly acDualContext current = new acDualContext();
        public static acDualContext Current { get { return current; } }
        public acSession Session { get { return acSession.Session; } }

        public acApplication Application { get { return acApplication.instance; } }

        public acItems Items { get { return acItems.instance; } }
        

        public class acSession
        {
            /// <summary>
            /// Created on first access through Session rather than at type initialization, unlike
            /// the other two nested singletons.
            /// </summary>
            public static acSession instance = null;
            /// <summary>
            /// Backs the indexer, Timeout and Destroy only when there is no HttpContext; it lives
            /// as long as the process, so every caller without a request shares this one session.
            /// </summary>
            Dictionary<string, object> store;
            private acSession()
            {
                store = new Dictionary<string, object>();
            }
            public static acSession Session
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new acSession();

                    }
                    return instance;
                }
            }

            public object this[String key]
            {
                set
                {
                    if (HttpContext.Current != null)
                    {
                        HttpContext.Current.Session[key] = value;
                    }
                    else
                    {
                        store[key] = value;
                    }
                }
                // Outside a request a missing key yields null instead of a KeyNotFoundException,
                // which matches the null an HTTP session returns for an unknown key.
                get
                {
                    if (HttpContext.Current != null)
                    {

                        return HttpContext.Current.Session[key];
                    }

                    if (!store.ContainsKey(key))
                    {
                        return null;
                    }

                    return store[key];
                }
            }

            public void Timeout(int i)
            {
                if (HttpContext.Current != null)
                {
                    HttpContext.Current.Session.Timeout = i;
                }
                else
                {
                    // Without HTTP there is no expiry to apply, so the value is only recorded
                    // under this key; it can then be read through the indexer and is wiped by
                    // Destroy like any other entry.
                    store["DualContext_Timeout"] = i;
                }
            }

            /// <summary>
            /// The order of steps matters: entries are copied before Destroy clears and abandons
            /// the session, a new ID is created and saved through acSessionIDManager, and only then
            /// are the copies written back. The new ID is also stored under newSessionID so that
            /// SessionID reports it for the rest of the current request.
            /// </summary>
            public void SetRecreateSession()
            {
                Dictionary<string, Object> restore_objects = new Dictionary<string, Object>();
                //Keep a temporary copy of the session in restore_objects.
                foreach (Object key in HttpContext.Current.Session.Keys)
                {
                    // Keys are stored as strings so the copies can be written back through the
                    // string indexer.
                    restore_objects[key.ToString()] = HttpContext.Current.Session[key.ToString()];
                }
                //Destroy the old session.
                this.Destroy();
                //Generate a new session id.
                acSessionIDManager manager = new acSessionIDManager();
                manager.Initialize();
                String newSessionId = manager.CreateSessionID(HttpContext.Current);
                lock (lock_obj)
                {
                    this["newSessionID"] = newSessionId;
                }
                bool redirected;
                bool cookieAdded;
                manager.SaveSessionID(HttpContext.Current, newSessionId, out redirected, out cookieAdded);

                //populate the new session with the saved objects.
                foreach (KeyValuePair<string, Object> entry in restore_objects)
                {
                    HttpContext.Current.Session[entry.Key] = entry.Value;
                }
            }
            public string CookieName { get { return "_atrf09ugjc"; } }
            /// <summary>
            /// Prefers the ID stored by SetRecreateSession over the session's own ID; the null
            /// check and the read both happen under lock_obj so they see the same value.
            /// </summary>
            public string SessionID
            {
                get
                {
                    lock (lock_obj)
                    {
                        if (this["newSessionID"] != null)
                        {
                            return this["newSessionID"].ToString();
                        }
                        else
                        {
                            return HttpContext.Current.Session.SessionID;
                        }
                    }
                }
            }

            public string IPAddress
            {
                get
                {
                    return HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                }
            }


            public string UserAgent
            {
                get
                {
                    return HttpContext.Current.Request.UserAgent;
                }
            }
            /// <summary>
            /// An empty prefix wipes everything. With HTTP, each request cookie is sent back empty
            /// with an expiry twenty months in the past so the browser drops it, and then the
            /// session is cleared and abandoned; without HTTP the dictionary is emptied. A
            /// non-empty prefix matches any key containing it anywhere, not only at the start, and
            /// sets those values to null instead of removing the keys.
            /// </summary>
            public void Destroy(string prefix = "")
            {
                if (prefix == "")
                {
                    if (HttpContext.Current != null)
                    {

                        foreach (String key in HttpContext.Current.Request.Cookies.AllKeys)
                        {
                            if (HttpContext.Current.Request.Cookies[key] != null)
                            {
                                HttpContext.Current.Response.Cookies.Set(new HttpCookie(key) { Value = string.Empty, Expires = DateTime.Now.AddMonths(-20) });
                            }
                        }

                        HttpContext.Current.Session.Clear();
                        HttpContext.Current.Session.RemoveAll();
                        HttpContext.Current.Session.Abandon();
                    }
                    else
                    {
                        store.Clear();
                    }
                }
                else
                {
                    // Matching keys are gathered first and changed in a second pass, so the
                    // session key collection is not modified while it is being enumerated.
                    List<String> remove_Keys = new List<String>();
                    if (HttpContext.Current != null)
                    {
                        foreach (String key in HttpContext.Current.Session.Keys)
                        {
                            if (key.Contains(prefix))
                            {
                                remove_Keys.Add(key);
                            }
                        }
                        foreach (String key in remove_Keys)
                        {
                            HttpContext.Current.Session[key] = null;
                        }
                    }
                    else
                    {
                        // ToList takes a snapshot, because assigning into the dictionary while
                        // enumerating it directly would throw InvalidOperationException.
                        foreach (KeyValuePair<String, object> Key in store.ToList())
                        {
                            if (Key.Key.Contains(prefix))
                            {
                                store[Key.Key] = null;
                            }
                        }
                    }
                }
            }
        }
        public class acApplication
        {
            /// <summary>
            /// Created eagerly; both the Application property here and the outer Application
            /// property return this same instance.
            /// </summary>
            public static readonly acApplication instance = new acApplication();
            /// <summary>
            /// Used only when HttpContext.Current is null, and lives for the whole process, much
            /// like HTTP application state.
            /// </summary>
            Dictionary<string, object> store;
            private acApplication()
            {
                store = new Dictionary<string, object>();
            }
            public static acApplication Application
            {
                get
                {
                    return instance;
                }
            }

            public object this[String key]
            {
                set
                {
                    if (HttpContext.Current != null)
                    {
                        HttpContext.Current.Application[key] = value;
                    }
                    else
                    {
                        store[key] = value;
                    }
                }
                get
                {
                    if (HttpContext.Current != null)
                    {
                        return HttpContext.Current.Application[key];
                    }

                    if (!store.ContainsKey(key))
                    {
                        return null;
                    }

                    return store[key];
                }
            }
        }

        public class acItems
        {
            public static readonly acItems instance = new acItems();
            /// <summary>
            /// Outside HTTP there is no request for items to belong to, so this dictionary keeps
            /// them for the life of the process.
            /// </summary>
            Dictionary<string, object> store;
            private acItems()
            {
                store = new Dictionary<string, object>();
            }
            public static acItems Items
            {

                get
                {
                    return instance;
                }
            }

            public object this[String key]
            {
                set
                {
                    if (HttpContext.Current != null)
                    {
                        HttpContext.Current.Items[key] = value;
                    }
                    else
                    {
                        store[key] = value;
                    }
                }
                get
                {
                    if (HttpContext.Current != null)
                    {
                        // Unlike the other two indexers, the HTTP path checks Contains first and
                        // returns null explicitly for a missing item.
                        if (!HttpContext.Current.Items.Contains(key))
                        {
                            return null;
                        }
                        return HttpContext.Current.Items[key];
                    }

                    if (!store.ContainsKey(key))
                    {
                        return null;
                    }

                    return store[key];
                }
            }
        }

    }
}
