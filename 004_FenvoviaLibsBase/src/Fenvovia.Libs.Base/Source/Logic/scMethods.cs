/*
 * Gives script code read-only access to one method's named arguments. During Init, scMethod takes
 * the dictionary stored under its VariableKey in namedArgs and wraps it in scMethodParameters,
 * which answers lookups by name and returns null for absent names. ReturnValue is the
 * "##ReturnValue" entry of that same dictionary.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.Script.Engine;

namespace Fenvovia.Libs.Base.Logic
{
    public class scMethodParameters
    {
        #region Private Fields



        /// <summary>
        /// Holds the dictionary passed to the constructor without copying it, so later writes to it
        /// are visible through the indexer.
        /// </summary>
        private Dictionary<string, object> _methodArgs;

        #endregion
        #region Constructors


        [MethodImpl(MethodImplOptions.NoInlining)]
        public scMethodParameters(Dictionary<string, object> methodArgs)
        {
            _methodArgs = methodArgs;
        }


        #endregion
        #region Public Indexers


        public object this[string name]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An absent name gives null instead of KeyNotFoundException, so absent and
                // null-valued arguments read the same.
                if (_methodArgs.ContainsKey(name))
                    return _methodArgs[name];
                else
                    return null;
            }
        }


        #endregion
    }

    public class scMethod : scScriptObject
    {
        #region Public Constructors


        [MethodImpl(MethodImplOptions.NoInlining)]
        public scMethod(string variableKey)
            : base(variableKey)
        {
        }


        #endregion
        #region Protected Overrides


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Init(Interfaces.IpoAppContext appContext, string variableName, Dictionary<string, object> namedArgs)
        {
            base.Init(appContext, variableName, namedArgs);

            // A missing VariableKey entry makes this indexer throw KeyNotFoundException. A value
            // that is not a dictionary becomes null through "as".
            Parameters = new scMethodParameters(namedArgs[this.VariableKey] as Dictionary<string, object>);
        }


        #endregion
        #region Public Properties


        private scMethodParameters _parameters;

        public scMethodParameters Parameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _parameters; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _parameters = value; }
        }


        /// <summary>
        /// Stays null until something stores "##ReturnValue" in the wrapped argument dictionary.
        /// </summary>
        public object ReturnValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.Parameters["##ReturnValue"]; }
        }

        #endregion
    }

}
