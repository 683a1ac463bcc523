using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script
{
    public abstract partial class poScriptEngineModuleBase
    {
        /// <summary>
        /// Arguments of an evaluator method: the module's script variables, then the script code
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object[] PreProcessScript(MethodInfo mi, IpoAppContext appContext, Dictionary<string, object> parameters, string scriptCode)
        {
            return GetExtItemsEvaluatorParams(mi, appContext, parameters, scriptCode);
        }
    }
}
