// Stand-in for Microsoft.JScript.JScriptException (JScript .NET runtime, which Mono does not have):
// an error of a script, with the place in the script text where it happened.
using System;

namespace Microsoft.JScript
{
    public class JScriptException : ApplicationException
    {
        public JScriptException(string description, int line, int column, string lineText, Exception innerException = null)
            : base(description, innerException)
        {
            Description = description;
            Line = line;
            Column = column;
            LineText = lineText;
        }

        /// <summary>Text of the error</summary>
        public string Description { get; private set; }

        /// <summary>Line of the error in LineText, from 1</summary>
        public int Line { get; private set; }

        /// <summary>Column of the error, from 1</summary>
        public int Column { get; private set; }

        /// <summary>Script text the error is in</summary>
        public string LineText { get; private set; }
    }
}
