// Stand-in for Microsoft.JScript.ErrorObject (JScript .NET runtime): a script Error object handed to .NET code,
// e.g. the "e" of a script's catch (e) passed to scActionLogger.
using System;

namespace Microsoft.JScript
{
    public class ErrorObject
    {
        private readonly string _name;
        private readonly string _message;

        internal ErrorObject(string name, string message)
        {
            _name = name;
            _message = message;
        }

        /// <summary>The .NET exception for a script error</summary>
        public static Exception ToException(ErrorObject err)
        {
            return new JScriptException(err._message, 0, 0, null);
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(_message) ? _name : _name + ": " + _message;
        }
    }
}
