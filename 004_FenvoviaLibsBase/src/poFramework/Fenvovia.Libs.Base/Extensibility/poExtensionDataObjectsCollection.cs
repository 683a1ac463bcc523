using System;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Extensibility
{
	/// <summary>
	/// Defines a kind of simple (parametrized, non-typed) extension for poDataObjectsCollection classes
	/// </summary>
	public class poExtensionDataObjectsCollection : poExtensionBase, IpoAppContextInit
    {
		#region Properties
        protected IpoAppContext AppContext { get; private set; }
		#endregion
		#region Methods
        public void Init(IpoAppContext appContext)
        {
            this.AppContext = appContext;
        }
        public virtual void Init(poDataObjectsCollection col)
        {
        }
        #endregion
    }
}
