/*
 * Gives poAccessRightsInfo entries a named list type marked serializable, with no behavior beyond
 * List's own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable]
    public class poAccessRightsList : List<poAccessRightsInfo>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poAccessRightsList() : base() { }
    }
}
