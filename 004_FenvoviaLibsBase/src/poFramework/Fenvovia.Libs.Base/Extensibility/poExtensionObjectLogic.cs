/*
 * Base class for extensions attached to logic objects: it keeps the application context given
 * through IpoAppContextInit and offers overridable hooks that do nothing by default, paired with
 * and without a sender argument.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Extensibility
{
	/// <summary>
	/// Defines a kind of simple extension for poDataObjectLogic logic classes
	/// </summary>
	public class poExtensionObjectLogic : poExtensionBase, IpoAppContextInit
    {
		#region Properties
        protected IpoAppContext AppContext { get; private set; }
		#endregion
		#region Methods
        /// <summary>
        /// Implemented explicitly, so this Init is reachable only through an IpoAppContextInit
        /// reference; it is the only place AppContext is set.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            this.AppContext = appContext;
        }
        public virtual void Init(object sender)
        {
        }
        protected internal virtual void BeforeInvokeMethod(string methodName, object[] methodArgs)
        {
        }
        /// <summary>
        /// The default returns the result it was given unchanged, so an override that does nothing
        /// still keeps the original return value.
        /// </summary>
        protected internal virtual object AfterInvokeMethod(string methodName, object[] methodArgs, object result)
        {
            return result;
        }

        protected internal virtual void BeforeInvokeMethod(object sender, string methodName, object[] methodArgs)
        {
        }
        protected internal virtual object AfterInvokeMethod(object sender, string methodName, object[] methodArgs, object result)
        {
            return result;
        }
        #endregion
    }
}
