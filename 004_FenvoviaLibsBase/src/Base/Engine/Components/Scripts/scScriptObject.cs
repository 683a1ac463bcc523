using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script.Engine
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class poScriptFieldDescription : Attribute
    {
        /// <summary>
        /// when initializing attribute
        /// </summary>
        /// <param name="methodName">Static method, that should be called for getting 'Description' field value</param>
        public poScriptFieldDescription(string methodName)
        {
            this.MethodName = methodName;
        }
        /// <summary>
        /// Static method, that should be called for getting 'Description' field value
        /// </summary>
        public string MethodName { get; set; }
    }
    public abstract class scScriptObject
    {
        public scScriptObject(string variableKey)
        {
            this.VariableKey = variableKey;
        }

        protected internal virtual void Init(IpoAppContext appContext, string variableName, Dictionary<string, object> namedArgs)
        {
            this.AppContext = appContext;
        }

        protected IpoAppContext AppContext { get; private set; }
        public string VariableKey { get; private set; }
    }
}
