using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script {
	public partial class poScriptEngine {

		/// <summary>
		/// Evaluates a formula (an expression) with the variables of the module
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ExecuteFormula(IpoAppContext appContext, poScriptEngineModuleBase element, string scriptCode, Dictionary<string, object> parameters) {
			return RunScript(appContext, element, scriptCode, parameters);
		}

		/// <summary>
		/// Runs a script and returns the result of its entry point function
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object ExecuteScript(IpoAppContext appContext, poScriptEngineModuleBase element, string scriptCode, string entryPoint, Dictionary<string, object> parameters) {
			return InvokeScript(appContext, element, scriptCode, entryPoint, parameters);
		}
	}
}
