using System;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.Script
{
    /// <summary>
    /// Fenvovia script engine exception
    /// </summary>
    [Serializable]
    public partial class poScriptEngineException : poException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serializatoin context</param>
        protected poScriptEngineException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
