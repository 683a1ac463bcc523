using System;

namespace Fenvovia.Libs.Base.Script
{
    public partial class poScriptEngineException
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="extype">Exception type</param>
        /// <param name="message">Message</param>
        /// <param name="inner">Inner exception</param>
        public poScriptEngineException(poExceptionType extype, string message, Exception inner) : base(extype, message, inner)
        {
        }
    }
}
