using System;
using Fenvovia.Libs.Base.Helpers;

namespace Vcg7q350cUNftvn0QHJ
{
    /// <summary>
    /// One entry of poTrace's queue: the text with its kind, level and duration, and the user and machine of the context that wrote it.
    /// </summary>
    internal class P6bvHI5Y9towWgWPWDj
    {
        /// <summary>Text</summary>
        public String pOvmfYmoFT;
        /// <summary>The context's user and machine are set</summary>
        public Boolean sB5mwfvARB;
        /// <summary>Kind</summary>
        public poTraceKind QEUmARyEtN;
        /// <summary>Level</summary>
        public poTraceLevel zxEmJgJ3Pr;
        /// <summary>Machine name of the context</summary>
        public String LnbmzwptZa;
        /// <summary>User name of the context</summary>
        public String cYtmFw4xNf;
        /// <summary>Duration</summary>
        public TimeSpan vOVm1SRjGE;
    }
}
