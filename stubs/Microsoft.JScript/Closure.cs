// Stand-in for Microsoft.JScript.Closure (JScript .NET runtime): a script function handed to .NET code,
// e.g. the compare function of poDataObjectsCollection.Search.
using System;

namespace Microsoft.JScript
{
    public class Closure
    {
        private readonly Func<object, object[], object> _call;

        internal Closure(Func<object, object[], object> call)
        {
            _call = call;
        }

        /// <summary>Calls the script function with thisob as "this"</summary>
        public object Invoke(object thisob, params object[] args)
        {
            return _call(thisob, args);
        }
    }
}
