/*
 * Lists three distribution operators with implicit values 0, 1 and 2, so reordering them changes
 * their numbers.
 */
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;
using EvriVex.Libs.Base.Helpers;
using EvriVex.Libs.Base.Interfaces;
using System.Runtime.CompilerServices;

namespace EvriVex.Libs.Base.Helpers
{
    public enum acDistributeOperator
    {
        Replace,
        Addition,
        Deduction
    }
}
