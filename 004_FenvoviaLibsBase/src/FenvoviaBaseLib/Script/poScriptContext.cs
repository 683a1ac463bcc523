/*
 * Runs one script against an application context through the shared engine singleton, using an
 * engine module that each context creates once and then reuses. InitContext must come first: it
 * stores the context and script, builds the module through the abstract CreateModule, then calls
 * the Init hook. Evaluate puts the script into the arguments and sends it to formula or script
 * execution by its type, rewrapping failures as system exceptions. Evaluate<T> then coerces the
 * raw result into a few primitive target types.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script
{
    /// <summary>
    /// poScriptContext
    /// </summary>
    public abstract partial class poScriptContext : IDisposable
    {
        #region Private Attributes

        private IpoAppContext _appContext;
        private poScript _script;
        /// <summary>
        /// Created lazily by EnsureModule and kept for the life of the context, so every evaluation
        /// shares one module instance.
        /// </summary>
        private poScriptEngineModuleBase _module;

        #endregion
        #region Public Methods

        /// <summary>
        /// Create script module instance
        /// </summary>
        /// <param name="appContext"></param>
        /// <returns></returns>
        internal abstract poScriptEngineModuleBase CreateModule(IpoAppContext appContext);
        /// <summary>
        /// Standard constructor
        /// </summary>
        public poScriptContext()
        { }
        /// <summary>
        /// Dispose scrip context
        /// </summary>
        public void Dispose()
        {}
        #endregion

        #region Protected Attributes

        /// <summary>
        /// Application context
        /// </summary>
        protected internal IpoAppContext AppContext { get { return _appContext; } internal set { _appContext = value; } }
        /// <summary>
        /// Current executed script
        /// </summary>
        protected poScript Script { get { return _script; } private set { _script = value; } }

        #endregion

        #region Internal Implementation

        /// <summary>
        /// Init script Context
        /// </summary>
        /// <param name="script">Executed script</param>
        /// <param name="appContext">Application context</param>
        internal void InitContext(poScript script, IpoAppContext appContext)
        {
            // AppContext is set before EnsureModule because CreateModule receives it, and Init
            // runs last so overrides see the script, context and module all in place.
            AppContext = appContext;
            Script = script;
            EnsureModule();
            Init();
        }

        /// <summary>
        /// Custom script initializer
        /// </summary>
        protected virtual void Init()
        { }

        /// <summary>
        /// Evaluate script method
        /// </summary>
        /// <param name="namedArgs">Set of arguments</param>
        /// <returns>Return evaluated value</returns>
        public object Evaluate(Dictionary<string, object> namedArgs)
        {
            // This writes into the caller's dictionary and overwrites any entry the caller already
            // had under this key.
            namedArgs["@@Script"] = Script;
            switch (Script.ScriptType)
            {
                case poScriptType.Formula:
                    return EvaluateFormula(namedArgs);

                case poScriptType.Script:
                    return EvaluateScript(namedArgs);

                default:
                    // Any script type other than Formula or Script fails here, before the engine
                    // is reached.
                    throw new NotImplementedException();
            }
        }

        private object EvaluateScript(Dictionary<string, object> namedArgs)
        {
            try
            {
                // This creates a module if InitContext never built one, using whatever AppContext
                // holds at that moment.
                EnsureModule();
                return poScriptEngine.Instance.ExecuteScript(
                    AppContext,
                    _module,
                    Script.Code,
                    Script.EntryPoint, namedArgs);
            }
            catch (Exception ex)
            {
                // Only a poException whose Data["ExceptionType"] equals Application is rethrown as
                // a System poException with the same message. Every other exception, including
                // other poExceptions, becomes a poScriptEngineException whose message starts with
                // a newline. The original exception is kept as the inner exception in both cases.
                if (ex is poException &&
                    ((poException)ex).Data["ExceptionType"] != null &&
                        Convert.ToInt16(((poException)ex).Data["ExceptionType"]) == ((int)poExceptionType.Application))
                { throw new poException(poExceptionType.System, ex.Message, ex); }

                throw new poScriptEngineException(poExceptionType.System, Environment.NewLine + ex.Message, ex);
            }
        }
        /// <summary>
        /// This mirrors EvaluateScript, including its error wrapping, but passes no entry point.
        /// </summary>
        private object EvaluateFormula(Dictionary<string, object> namedArgs)
        {
            try
            {
                EnsureModule();
                return poScriptEngine.Instance.ExecuteFormula(
                    AppContext,
                    _module,
                    Script.Code, namedArgs);
            }
            catch (Exception ex)
            {
                if (ex is poException &&
                    ((poException)ex).Data["ExceptionType"] != null &&
                        Convert.ToInt16(((poException)ex).Data["ExceptionType"]) == ((int)poExceptionType.Application))
                { throw new poException(poExceptionType.System, ex.Message, ex); }

                throw new poScriptEngineException(poExceptionType.System, Environment.NewLine + ex.Message, ex);
            }
        }
        private void EnsureModule()
        {
            if (_module == null)
            {
                _module = CreateModule(AppContext);
            }
        }

        /// <summary>
        /// Evaluate script method
        /// </summary>
        /// <typeparam name="T">Expected result type</typeparam>
        /// <param name="namedArgs">Set of arguments</param>
        /// <returns>Return evaluated value</returns>
        public T Evaluate<T>(Dictionary<string, object> namedArgs)
        {
            var result = Evaluate(namedArgs);

            // A null result skips conversion, so the cast below succeeds for reference and
            // nullable targets but throws for a non-nullable value type.
            if (result != null)
            {
                if (typeof(T) == typeof(decimal) || typeof(T) == typeof(decimal?))
                {
                    // NaN is turned into 0 first because Convert throws OverflowException for NaN
                    // with these integral and decimal targets.
                    if (result is double && double.IsNaN((double)result)) result = 0;
                    result = Convert.ToDecimal(result);
                }
                else if (typeof(T) == typeof(string))
                {
                    result = Convert.ToString(result);
                }
                else if (typeof(T) == typeof(int) || typeof(T) == typeof(int?))
                {
                    if (result is double && double.IsNaN((double)result)) result = 0;
                    // Convert rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
                    result = Convert.ToInt32(result);
                }
                else if (typeof(T) == typeof(short) || typeof(T) == typeof(short?))
                {
                    if (result is double && double.IsNaN((double)result)) result = 0;
                    result = Convert.ToInt16(result);
                }
                else if (typeof(T) == typeof(long) || typeof(T) == typeof(long?))
                {
                    if (result is double && double.IsNaN((double)result)) result = 0;
                    result = Convert.ToInt64(result);
                }
                else if (typeof(T) == typeof(bool) || typeof(T) == typeof(bool?))
                {
                    result = Convert.ToBoolean(result);
                }
                else if (typeof(T) == typeof(DateTime) || typeof(T) == typeof(DateTime?))
                {
                    result = Convert.ToDateTime(result);
                }
            }

            // Targets outside the listed types get no conversion, so the boxed result must already
            // be exactly T, or an InvalidCastException follows.
            return (T)result;
        }

        #endregion
    }
}
