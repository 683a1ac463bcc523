using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Flags;
using Fenvovia.Libs.Base.Interfaces;
using poDays = Fenvovia.Libs.Base.DataObjects.poDataObject.poFldNames.poFinTerms.poTermOccurrences;
using acDays = EvriVex.Libs.Base.DataObjects.acDataObject.acFldNames.acFinTerms.acTermOccurrences;
using Fenvovia.Libs.Base.Helpers;
using EvriVex.Libs.Base.Helpers;
using EvriVex.Libs.Base.Interfaces;
using static Fenvovia.Libs.Base.Helpers.poEnumHelper;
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
