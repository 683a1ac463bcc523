using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script
{
    public abstract partial class poScriptContext
    {
        /// <summary>
        /// Init script context for executing the script
        /// </summary>
        /// <param name="script">Executed script</param>
        /// <param name="appContext">Application context</param>
        internal void Initialize(poScript script, IpoAppContext appContext)
        {
            InitContext(script, appContext);
        }

        /// <summary>
        /// Script engine module of this context (its variables and snippets)
        /// </summary>
        /// <param name="appContext">Application context</param>
        /// <returns>Engine module</returns>
        internal poScriptEngineModuleBase GetEngineModule(IpoAppContext appContext)
        {
            AppContext = appContext;
            EnsureModule();
            return _module;
        }
    }
}
