/*
 * Base class for schema table extensions: every hook is virtual and neutral by default, so a
 * subclass overrides only what it changes, and the Get hooks hand back the object they were given.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Extensibility
{
	/// <summary>
	/// Defines a kind of simple (parametrized, non-typed) extension for poDbTable objects
	/// </summary>
	public class poExtensionSchemaDbTable : poExtensionBase, IpoAppContextInit
    {
		#region Properties
        protected IpoAppContext AppContext { get; private set; }
		#endregion
		#region Methods
        /// <summary>
        /// Unlike the logic and presenter extensions, Init here is public, so AppContext can be set
        /// without casting to IpoAppContextInit.
        /// </summary>
        public void Init(IpoAppContext appContext)
        {
            this.AppContext = appContext;
        }
        protected internal virtual void UpdateTable(poSchemaDbTable table)
        {
        }
        protected internal virtual void UpdateTableFieldInfo(poDbTableFieldInfo fld)
        {
        }
        /// <summary>
        /// Both Register hooks receive a name-to-type dictionary that an override can fill; the
        /// default adds nothing to it.
        /// </summary>
        protected internal virtual void RegisterLookUps(Dictionary<string,Type> lookUps)
        {
        }
        protected internal virtual void RegisterMasters(Dictionary<string, Type> masters)
        {
        }
        protected internal virtual poDbTableLookUpArray GetLookUp(poDbTableInfo tableInfo, string name, poDbTableLookUpArray lookUp)
        {
            return lookUp;
        }
        protected internal virtual poDbTableLookUpMaster GetMaster(poDbTableInfo tableInfo, string name, poDbTableLookUpMaster lookUpMaster)
        {
            return lookUpMaster;
        }
        #endregion
    }
}
