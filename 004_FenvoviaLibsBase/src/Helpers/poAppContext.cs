/*
 * Holds per-session context data (cultures, user identifiers, flags, session arguments) in a
 * serializable info object, plus an abstract base that binds that info to an application schema, a
 * cache and a service registry. The constructor builds the service registry and cache, resolves
 * the application schema by the info's application name, then registers the IpoDb type. Objects
 * are created as proxies around types resolved through the schema manager. The call helpers create
 * an object, invoke one method by name and dispose it. Subclasses supply proxy creation and the
 * server/async flags, and may install their own cache, which this base then leaves undisposed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ServiceModel;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable()]
    public class poAppContextInfo
    {
        /// <summary>
        /// Cultures and station names are captured from the current thread and environment when the
        /// instance is built, not when it is used; identifier fields start as the empty-Guid string
        /// and Created and TimeStamp both take the local time.
        /// </summary>
        public poAppContextInfo()
        {
            ID=poSys.GuidToString();
            Created=DateTime.Now;
            UICulture=Thread.CurrentThread.CurrentUICulture.ToString();
            Culture=Thread.CurrentThread.CurrentCulture.ToString();
            Domains=new List<string>();
            UserID=Guid.Empty.ToString();
            ContactID=Guid.Empty.ToString();
            Username="";
            CustGroupID=Guid.Empty.ToString();
            WorkArea="Global";
            State=poAppContextState.Normal;
            TimeStamp=DateTime.Now;
            StationName=Environment.UserDomainName+"."+Environment.MachineName;
            Scope="Generic";
            SessionArgs=new Dictionary<string, object>();
            Flags=poAppContextFlags.None;
            Mode=poAppContextMode.Normal;
            DataCenterType=poDataCenterType.NotAvailable;
            ClientMachineName=Environment.UserDomainName+"."+Environment.MachineName;
            CustomizationLvlI=true;
            CustomizationLvlII=true;
        }
        public string ID { get; set; }
        public string ApplicationName { get; set; }
        public string UICulture { get; set; }
        public string Culture { get; set; }
        public string DatabaseAlias { get; set; }
        public List<string> Domains { get; set; }
        public string UserID { get; set; }
        public string ContactID { get; set; }
        public string Username { get; set; }
        public string CustGroupID { get; set; }
        public DateTime Created { get; private set; }
        public string WorkArea { get; set; }
        public poAppContextState State { get; set; }
        public DateTime TimeStamp { get; set; }
        public string StationName { get; set; }
        public string Scope { get; set; }
        public poAppContextFlags Flags { get; set; }
        public Dictionary<string, object> SessionArgs { get; set; }
        public poAppContextMode Mode { get; set; }
        public poDataCenterType DataCenterType { get; set; }
        /// <summary>
        /// Kept as a short; the context's IsClone property reads only the value 1 as true and
        /// writes 1 or 0.
        /// </summary>
        public short IsClone { get; set; }
        public string MessageVersion { get; set; }
        public string SerialNumber { get; set; }
        public string ClientMachineName { get; set; }
        public bool CustomizationLvlI { get; set; }
        public bool CustomizationLvlII { get; set; }
        public string ApplicationVersion { get; set; }
    }
    public abstract class poAppContext : IpoAppContext, IDisposable, IpoObjectServices
    {
        public abstract IpoObject CreateObjectProxy(string domain, string name);
        public abstract IpoObject CreateObjectProxy<T>();
        public abstract IpoObject CreateObjectProxy(Type t);
        public abstract bool IsServer { get;}
        public abstract poAsyncHandle AsyncHandle { get; }
        public abstract bool IsAsync { get;}
        private poObjectServices _objectServices=null;
        private IpoDb _db = null;
        private poSchemaApplication _schemaApplication = null;
        /// <summary>
        /// True while this instance owns the cache it created; SetCache clears it so Dispose does
        /// not dispose a cache supplied from outside.
        /// </summary>
        bool _hasCache = true;
        /// <summary>
        /// Generated once per context instance, at field initialization.
        /// </summary>
        private string _performanceCounterID = poSys.SequentialGuid();
        #region Init and Clean
        protected poAppContext(poAppContextInfo info)
        {
            _objectServices = new poObjectServices(this);
            // Info is still null at this point, since it is assigned on the next step.
            Cache = poSys.Create<poCache>((IpoAppContext)this);

                Info = info;

                try
                {
                    // Any exception from the lookup is replaced by a system poException, so the
                    // original cause is not carried along.
                    Application = poSchemaManager.Instance.Get<poSchemaApplicationAttribute, poSchemaApplication>("Global", info.ApplicationName);
                }
                catch
                {

                    throw new poException(poExceptionType.System, "Unknown application");
                }
            // Registers the Type object itself and runs only once the application lookup has
            // succeeded.
            RegisterService(typeof(IpoDb));
        }

        public virtual void Dispose()
        {
            // Clean runs first so subclasses release their resources while the services and cache
            // still exist; the nulled fields make a second Dispose only call Clean again.
            Clean();
            if (_objectServices != null)
            {
                _objectServices.Dispose();
                _objectServices = null;
            }
            if (Cache != null && _hasCache)
            {
                ((poCache)Cache).Dispose();
                Cache = null;
            }
        }

        /// <summary>
        /// Must be called with a cache the caller keeps ownership of, since Dispose will skip it.
        /// </summary>
        protected void SetCache(IpoCache cache)
        {
            Cache = cache;
            _hasCache = false;
        }

        protected void SetInfo(poAppContextInfo info)
        {
            Info = info;
        }

        protected virtual void Clean()
        {

        }
        #endregion
        #region Inizializzazione
        public poAppContextInfo Info { get; private set; }
        public poSchemaApplication Application { get; private set; }

        protected void Init()
        {
        }
        #endregion
        #region OBJECT SERVICES

        public T GetService<T>()
        {
            // After Dispose the registry is null, so every lookup then yields default(T) instead
            // of throwing.
            if (_objectServices == null) return default(T);
            return _objectServices.GetService<T>();
        }
        public void RegisterService(object obj)
        {
            // Must be called before Dispose, because the registry field is nulled there.
            _objectServices.RegisterService(obj);
        }
        #endregion
        #region Oggetti

        /// <summary>
        /// Istanzia un nuovo oggetto a partire della sua classe o interfaccia
        /// </summary>
        /// <param name="domain">La categoria (MDM, Sales, Warehouse etc.)</param>
        /// <param name="name">Nome completo oggetto (namespace+nome)</param>
        public IpoObject CreateObject(string domain, string name)
        {
            // The type comes from the schema's object entries for the domain and name; unlike
            // CreateObjectProxy, the proxy is built here rather than by the subclass.
            Type t = poSchemaManager.Instance.SchemaGetType<poSchemaObjectAttribute>(domain, name);
            return new poObjectProxy(this, t);
        }

        public IpoObject CreateObject<T>()
        {
            return new poObjectProxy(this, typeof(T));
        }

        public IpoObject CreateObject(Type t)
        {
            return new poObjectProxy(this, t);
        }
        #endregion
        #region Invoke
        public object CallObjectMethod(string domain, string name, string methodName, params object[] args)
        {
            // The using block disposes the object even when InvokeMethod throws, so each call gets
            // a fresh object.
            using (IpoObject obj = CreateObject(domain, name))
            {
                return obj.InvokeMethod(methodName, args);
            }
        }

        public object CallObjectProxyMethod(string domain, string name, string methodName, params object[] args)
        {
            using (IpoObject obj = CreateObjectProxy(domain, name))
            {
                return obj.InvokeMethod(methodName, args);
            }
        }

        public T CallObjectMethod<T>(string domain, string name, string methodName, params object[] args)
        {
            // A direct cast: a null result with a value-type T, or a result of another type,
            // throws at the cast.
            return (T)CallObjectMethod(domain, name, methodName, args);
        }

        public T CallObjectProxyMethod<T>(string domain, string name, string methodName, params object[] args)
        {
            return (T)CallObjectProxyMethod(domain, name, methodName, args);
        }


        #endregion
        #region Servizi
        public IpoCache Cache { get; private set; }

        public IpoDb Db
        {
            get
            {
                // Lazily fetched; if the registry returns null, the lookup is repeated on every
                // access.
                if (_db == null)
                {
                    _db = GetService<IpoDb>();
                }
                return _db;
            }
        }
        /// <summary>
        /// Not cached, so each access queries the service registry again.
        /// </summary>
        public poSystemParams SystemParams { get { return GetService<poSystemParams>(); } }
        #endregion
        #region Schema
        public poSchemaApplication SchemaApplication
        {
            get
            {
                if (_schemaApplication == null)
                {
                    // Reads Info.ApplicationName at first access, so after SetInfo it can differ
                    // from Application, which was resolved in the constructor.
                    _schemaApplication = poSchemaManager.Instance.Get<poSchemaApplicationAttribute, poSchemaApplication>("Global", Info.ApplicationName);
                }
                return _schemaApplication;
            }
        }
        #endregion
        #region Proprietà
        public virtual IpoAppContext Clone()
        {
            // The base does not support cloning; subclasses that allow it must override.
            throw new NotSupportedException();
        }

        public bool IsClone
        {
            get { return Info.IsClone==1; }
            // Convert.ToInt16 maps true to 1 and false to 0.
            set { Info.IsClone = Convert.ToInt16(value); }
        }
        /// <summary>
        /// Empty hooks around method invocation; the base records nothing unless a subclass
        /// overrides them.
        /// </summary>
        protected internal virtual void PerfomanceCountersInvokeMethodStart(object obj, string name, params object[] args)
        {
        }
        protected internal virtual void PerfomanceCountersInvokeMethodEnd(object obj, string name, params object[] args)
        {
        }
        protected internal virtual void PerfomanceCountersInvokeMethod(object obj, string name, params object[] args)
        {
        }
        public string PerformanceCounterID { get { return _performanceCounterID; } }
        #endregion
    }
}
