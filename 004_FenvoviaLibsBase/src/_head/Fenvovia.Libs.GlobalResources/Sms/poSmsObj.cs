/*
 * Carries the result of an SMS send as two lists, errors and successful numbers, both created
 * empty on construction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poSmsObj
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poSmsObj()
        {
            // Both lists start empty rather than null, but the public setters can still replace
            // either with null.
            this.Errors = new List<poSmsError>();
            this.SuccessNumbers = new List<poSmsSuccess>();
        }
        public List<poSmsError> Errors { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public List<poSmsSuccess> SuccessNumbers { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
