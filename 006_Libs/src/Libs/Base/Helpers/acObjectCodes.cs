using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using System;
using System.Runtime.CompilerServices;

namespace EvriVex.Libs.Base.Helpers
{
    public enum acCodeMaskTypeKind
    {
        Const = 0,
        Func = 1,
        Query= 2
    }


    /// <summary>
    /// Setup Part Name Keys
    /// </summary>
    /// 
    public static class acCodeSetupPartKeys
    {
        /// <summary>
        /// Comma Key
        /// </summary>
        public const string Comma = "<,>";
        
        /// <summary>
        /// Dot Key
        /// </summary>
        public const string Dot = "<.>";
        
        /// <summary>
        /// Static Key
        /// </summary>
        public const string Static = "<static>";
        
        /// <summary>
        /// AutoInc key
        /// </summary>
        public const string AutoInc = "<autoinc>";
        
        /// <summary>
        /// AlphaNumeric key
        /// </summary>
        public const string AlphaNumeric = "<alphanum>";
        
        /// <summary>
        /// Numeric Key
        /// </summary>
        public const string Numeric = "<numeric>";
    }
}
