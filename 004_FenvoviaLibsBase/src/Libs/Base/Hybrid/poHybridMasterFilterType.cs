/*
 * Value kinds a filter can compare: String, Number, Date or LookupArray.
 */
using Fenvovia.Libs.Base;
using System;

namespace Fenvovia.Libs.Base.Hybrid
{
    public enum poHybridMasterFilterType
    {
        String,
        Number,
        Date,
        LookupArray
    }
}
