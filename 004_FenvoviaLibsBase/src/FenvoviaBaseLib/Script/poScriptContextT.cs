/*
 * Implements CreateModule by building the module type T through poSys.Create with the application
 * context, so a derived context only has to name its module type.
 */
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script
{
    /// <summary>
    /// poScriptContext
    /// </summary>
    public abstract class poScriptContext<T> : poScriptContext where T : poScriptEngineModuleBase
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        protected poScriptContext()
        { }

        #region Internal Implementation

        internal override poScriptEngineModuleBase CreateModule(IpoAppContext appContext)
        {
            return (poScriptEngineModuleBase)poSys.Create<T>(appContext);
        }

        #endregion
    }
}
