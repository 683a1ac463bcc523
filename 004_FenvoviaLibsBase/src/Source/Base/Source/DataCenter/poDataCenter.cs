/*
 * Gives the program one shared data center entry point: if a specific assembly exists in the
 * application's Apps/Customs folder, a named implementation type is loaded from it, initialised
 * and used to answer service requests. The implementation base keeps a list of service types that
 * Init registers. GetService scans that list in registration order and creates a new instance of
 * the first type assignable to the requested type, initialising it with the app context and the
 * implementation.
 */
using System;
using System.Collections.Generic;

using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;
using System.IO;

namespace Fenvovia.Libs.Base.DataCenter
{
    public class poDataCenter
    {
        private poDataCenterImplementationBase _dcImpl = null;

        /// <summary>
        /// Assigned once by the static constructor, so the load attempt runs at most once per
        /// AppDomain.
        /// </summary>
        public static poDataCenter Instance { get; private set; } 

        private poDataCenter()
        {
            // Stays NotAvailable unless the file exists and both loading and RunInit succeed.
            DCType = poDataCenterType.NotAvailable;

            try
            {
                if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Apps", "Customs", "Fenvovia.Libs.Azure.dll")))
                {
                    var t = poSys.LoadType("Fenvovia.Libs.Azure", "Fenvovia.Libs.Azure.poDataCenterAzureImplementation");
                    _dcImpl = Activator.CreateInstance(t) as poDataCenterImplementationBase;
                    try
                    {
                        _dcImpl.RunInit();
                    }
                    catch
                    {
                        // Drops the partly initialised implementation before rethrowing; the empty
                        // outer catch then swallows the error, so construction never throws.
                        _dcImpl = null;
                        throw;
                    }

                    DCType = poDataCenterType.Azure;
                }
            }
            catch
            {
            }
        }

        static poDataCenter()
        {
            Instance = new poDataCenter();
        }

        public poDataCenterType DCType { get; set; }

        public T GetService<T>(Interfaces.IpoAppContext appContext) where T : poDataCenterServiceBase
        {
            return _dcImpl.GetService<T>(appContext);
        }
    }


    public abstract class poDataCenterImplementationBase
    {
        /// <summary>
        /// Filled only through RegisterService, normally from Init; duplicate types are kept in
        /// order.
        /// </summary>
        private List<Type> _services;

        protected internal abstract IpoDb CreateDataCenterDB();

        internal void RunInit()
        {
            Init();
        }


        protected virtual void Init()
        {
        }

        protected void RegisterService(Type t)
        {
            _services.Add(t);
        }

        protected void RegisterService<T>()
        {
            RegisterService(typeof(T));
        }

        protected void RegisterObject(object obj)
        {
        }



        /// <summary>
        /// Creates a new instance on every call and returns null when nothing matches; if two
        /// registered types both fit T, the one registered first is chosen.
        /// </summary>
        public T GetService<T>(IpoAppContext appContext) where T : poDataCenterServiceBase
        {
            foreach (var t in _services)
            {
                if (typeof(T).IsAssignableFrom(t))
                {
                    return CreateService<T>(t, appContext);
                }
            }

            return null;
        }

        private TService CreateService<TService>(Type serviceType, IpoAppContext appContext)
            where TService : poDataCenterServiceBase
        {
            var obj = Activator.CreateInstance(serviceType) as TService;
            obj.Init(appContext, this);
            return  obj;
        }

        protected poDataCenterImplementationBase()
        {
            // Created here, before RunInit calls Init, so overrides of Init can register services.
            _services = new List<Type>();
        }

    }
}
