/*
 * Base class for presenter extensions, shaped like the logic extension: it stores the application
 * context from IpoAppContextInit and exposes overridable hooks that are empty by default, plus two
 * more for property changes and added data objects.
 */
using System;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Extensibility
{
	/// <summary>
	/// Defines a kind of simple extension for IpoPresenter
	/// </summary>
	public class poExtensionPresenter : poExtensionBase, IpoAppContextInit
    {
		#region Properties
        protected IpoAppContext AppContext { get; private set; }
		#endregion
		#region Methods
        /// <summary>
        /// Explicit interface implementation; AppContext stays null until a caller invokes Init
        /// through an IpoAppContextInit reference.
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
        /// The default passes the result through untouched, so an override that does nothing still
        /// leaves the original return value in place; the sender overload below does the same.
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
        /// <summary>
        /// Public method to do some action after a property of a poDataObject is changed
        /// </summary>
        public virtual void LogicPropertyChanged(object sender, poDataObject dataObject, string propertyName, object value, object oldValue, bool eventsEnabled)
        {
        }
        public virtual void LogicAfterAddDataObject(poDataObjectsCollection collection, poDataObject dataObject)
        {
        }
        #endregion
    }
}
