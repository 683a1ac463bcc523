/*
 * Base for data-center services. The internal Init(context, implementation) must run before use.
 * It stores the implementation and app context, then calls the protected Init hook for subclass
 * setup. CreateDataCenterDB forwards to that implementation.
 */
using System;
using Fenvovia.Libs.Config;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.DataCenter
{
    public abstract class poDataCenterServiceBase
    {
        
        public poDataCenterServiceBase()
        {
        }

        

        private poDataCenterImplementationBase fImplementation;

        internal void Init(
            Fenvovia.Libs.Base.Interfaces.IpoAppContext pAppContext,
            poDataCenterImplementationBase pImplementation)
        {
            fImplementation = pImplementation;
            AppContext = pAppContext;
            // The hook runs after both fields are set, so overrides may use AppContext and
            // CreateDataCenterDB.
            Init();
        }

        protected virtual void Init()
        {
        }

        private Fenvovia.Libs.Base.Interfaces.IpoAppContext fAppContext;
        protected Fenvovia.Libs.Base.Interfaces.IpoAppContext AppContext
        {
            get { return fAppContext; }
            private set { fAppContext = value; }
        }

        protected Fenvovia.Libs.Base.Interfaces.IpoDb CreateDataCenterDB()
        {
            // Before Init has run, fImplementation is null and this call throws
            // NullReferenceException.
            return fImplementation.CreateDataCenterDB();
        }

    }
}
