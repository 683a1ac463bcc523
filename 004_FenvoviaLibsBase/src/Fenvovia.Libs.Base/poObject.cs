/*
 * Base class for application objects whose methods are called by name through a poObjectMethods
 * table. The context must be supplied first through IpoAppContextInit.Init, which also builds that
 * table. Each InvokeMethod call is wrapped in performance-counter calls on the context. Disposing
 * runs the Clean hook.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using System;

namespace Fenvovia.Libs.Base
{
    public class poObject : IpoAppContextInit, IpoObject, IDisposable
    {
        private poObjectMethods _poObjectMethods;
        private IpoAppContext _appContext;

        public void Dispose()
        {
            Clean();
        }

        public IpoAppContext AppContext
        {
            get
            {
                return _appContext;
            }

            set
            {
                _appContext = value;
            }
        }

        protected virtual void Clean() { }

        /// <summary>
        /// AppContext must be set before GetObjectMethodsPrompt reads IsServer, and the Init hook
        /// runs last so that overrides can already use the method table.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            AppContext = appContext;
            _poObjectMethods = new poObjectMethods(this, appContext, GetObjectMethodsPrompt());
            Init();
        }

        protected virtual string GetObjectMethodsPrompt()
        {
            return (AppContext.IsServer) ? "S-Object" : "C-Object";
        }

        protected virtual void Init() { }

        protected virtual string LogAliasMethodName(string name, params object[] args)
        {
            return name;
        }

        /// <summary>
        /// Requires AppContext to be a poAppContext and Init to have run. The finally block records
        /// the end counters even when the method throws.
        /// </summary>
        public object InvokeMethod(string name, params object[] args)
        {
            ((poAppContext)AppContext).PerfomanceCountersInvokeMethodStart(this, name, args);

            try
            {
                // Passes null as the customization when the subclass does not implement
                // IpoObjectMethodsCustomization.
                return _poObjectMethods.ObjectInvokeMethod(this as IpoObjectMethodsCustomization, name, LogAliasMethodName(name, args), args);
            }
            finally
            {
                ((poAppContext)AppContext).PerfomanceCountersInvokeMethodEnd(this, name, args);
                ((poAppContext)AppContext).PerfomanceCountersInvokeMethod(this, name, args);
            }
        }

        /// <summary>
        /// Throws InvalidCastException on a type mismatch, and NullReferenceException when a null
        /// result is unboxed to a value type T.
        /// </summary>
        public T InvokeMethod<T>(string name, params object[] args)
        {
            return (T)InvokeMethod(name, args);
        }

        public void AddObjectMethods(object graph)
        {
            _poObjectMethods.AddObjectMethods(graph);
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public poAsyncHandle InvokeMethodAsync(string name, params object[] args)
        {
            throw new NotSupportedException();
        }

        Type IpoObject.RealType
        {
            get { return GetType(); }
        }
    }
}
