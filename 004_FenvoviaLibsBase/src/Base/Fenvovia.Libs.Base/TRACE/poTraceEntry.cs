using System;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// One entry of poTrace's queue: the text with its kind, level and duration, and the user and machine of the context that wrote it.
    /// </summary>
    internal class poTraceEntry
    {
        /// <summary>Text</summary>
        public String Text;
        /// <summary>The context's user and machine are set</summary>
        public Boolean HasContext;
        /// <summary>Kind</summary>
        public poTraceKind Kind;
        /// <summary>Level</summary>
        public poTraceLevel Level;
        /// <summary>Machine name of the context</summary>
        public String MachineName;
        /// <summary>User name of the context</summary>
        public String UserName;
        /// <summary>Duration</summary>
        public TimeSpan Duration;
    }
}
