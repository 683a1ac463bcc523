using Fenvovia.Libs.Base.Schema;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Egyedi riportok listáját tartalmazó lista önmagában is használható szerializált változata
    /// </summary>
    [Serializable]
    public class poCustomReportList : List<poCustomReportInfo>
    {

    }
}
