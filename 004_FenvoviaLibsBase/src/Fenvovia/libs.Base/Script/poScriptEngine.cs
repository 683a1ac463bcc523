/*
 * Runs JScript code for script modules through one shared engine instance. For each module
 * UniqueID, the first call loads the module's assembly, looks up the Evaluator type and two of its
 * methods by reflection, and keeps them in a static cache guarded by a lock. RunScript passes the
 * code to one method, and InvokeScript wraps the code so that it ends by calling a named function
 * and passes it to the other. In both, the module preprocesses the script into the invoke
 * arguments, and a new Evaluator instance is created for every call. Errors go through
 * ReformatException, which turns the first JScript error in the chain into a poException.
 */
using Microsoft.JScript;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Script {
	public partial class poScriptEngine {

		/// <summary>
		/// Holds the loaded assembly and the reflected type and methods for one module.
		/// </summary>
		private class CScriptEvaluatorContainer {
			private Assembly m_Ass;
			private Type m_EvaluatorType;
			private MethodInfo m_EvaluatorMethod;
			private MethodInfo m_InvokerMethod;
			private string m_UniqueKey;

			public string UniqueKey { get => m_UniqueKey; set => m_UniqueKey = value; }
			public Assembly Ass { get => m_Ass; set => m_Ass = value; }
			public Type EvaluatorType { get => m_EvaluatorType; set => m_EvaluatorType = value; }
			public MethodInfo EvaluatorMethod { get => m_EvaluatorMethod; set => m_EvaluatorMethod = value; }
			public MethodInfo InvokerMethod { get => m_InvokerMethod; set => m_InvokerMethod = value; }
		}
		/// <summary>
		/// Keyed by UniqueID; this file only adds entries and never removes them.
		/// </summary>
		private static Dictionary<string, CScriptEvaluatorContainer> EvaluatorsII = new Dictionary<string, CScriptEvaluatorContainer>();
		/// <summary>
		/// Held across the whole lookup-and-create step, so two threads asking for the same ID get
		/// one container.
		/// </summary>
		private static Object BigLockII = new Object();
		private static Object BigII2 = new object();
		[MethodImpl(MethodImplOptions.NoInlining)]
		private poScriptEngine() {
			
		}

		/// <summary>
		/// The static constructor creates the single instance, and the private constructor stops
		/// other code from creating more.
		/// </summary>
		static poScriptEngine() {
			Instance = new poScriptEngine();
		}

		public static poScriptEngine Instance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CScriptEvaluatorContainer GetScript(poScriptEngineModuleBase element) {
			
			lock(BigLockII) {
				string unique = element.UniqueID;
				CScriptEvaluatorContainer c;
				if (!EvaluatorsII.TryGetValue(unique, out c)) {
					CScriptEvaluatorContainer container = new CScriptEvaluatorContainer();

					// This runs under the shared lock, so callers for every module wait until it
					// returns.
					container.Ass = element.CompiledJScriptType();
					container.EvaluatorType = container.Ass.GetType("Evaluator");
					container.EvaluatorMethod = container.EvaluatorType.GetMethod("x$$$Eval");
					container.InvokerMethod = container.EvaluatorType.GetMethod("x$$$Func");

					EvaluatorsII[unique] = container;
					return container;
				} else {
					return c;
				}
			}			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal object RunScript(Base.Interfaces.IpoAppContext appContext, poScriptEngineModuleBase element, string scriptCode, Dictionary<string, object> parameters) {

			try {

				CScriptEvaluatorContainer scriptAssembly = GetScript(element);
				// The module receives the target method and returns the argument array passed to
				// Invoke.
				var runTimeScript = element.PreProcessScript(scriptAssembly.EvaluatorMethod, appContext, parameters, scriptCode);
				return scriptAssembly.EvaluatorMethod.Invoke(Activator.CreateInstance(scriptAssembly.EvaluatorType), runTimeScript);
			} catch (Exception e) {
				// Passing false reports error lines as the engine gives them.
				throw ReformatException(e, false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal object InvokeScript(Base.Interfaces.IpoAppContext appContext, poScriptEngineModuleBase element, string scriptCode, string functionName, Dictionary<string, object> parameters) {
			try {
				CScriptEvaluatorContainer scriptAssembly = GetScript(element);
				scriptCode = "function ScriptCode(){" + Environment.NewLine + scriptCode + Environment.NewLine + "return " + functionName + "();" + Environment.NewLine + "}" + Environment.NewLine + "ScriptCode();";
				var runTimeScript = element.PreProcessScript(scriptAssembly.InvokerMethod, appContext, parameters, scriptCode);
				return scriptAssembly.InvokerMethod.Invoke(Activator.CreateInstance(scriptAssembly.EvaluatorType), runTimeScript);
			} catch (Exception e) {
				throw ReformatException(e, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Exception ReformatException(Exception e, bool ignoreFirst) {

			Exception workerException = e;
			while (workerException != null) { //scan all exceptions
				JScriptException se = workerException as JScriptException;
				if (se != null) {
					// When the innermost exception is a poException thrown from inside the script,
					// it is returned as it is, so its type and message survive.
					if (workerException.GetBaseException() is poException) {
						return workerException.GetBaseException();
					}
					string detail = se.Description + Environment.NewLine;
					string message = workerException.GetBaseException().Message;
					// The message starts with the JScript description, or with the innermost
					// exception's message when that text differs.
					if (se.Description != message) {
					detail = message + Environment.NewLine;
				}
					detail = detail + string.Format("Error at Line {0}, Column {1}:", ignoreFirst ? se.Line - 1 : se.Line, se.Column) + Environment.NewLine;

					string[] lines = se.LineText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
					// The source line is chosen with the unshifted Line, counted from 1 into
					// LineText split on newlines.
					detail += lines[se.Line - 1].Trim();
					return new poException(poExceptionType.System, detail);
				}
				workerException = workerException.InnerException;
			}
			return e;
		}
	}
}
