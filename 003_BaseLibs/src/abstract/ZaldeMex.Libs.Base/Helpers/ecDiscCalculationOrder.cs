/*
 * Holds one discount's calculation position, pairing a numeric order with a discount type and
 * calculation method, plus a named list collecting such entries.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using EvriVex.Libs.Base.Flags;

namespace ZaldeMex.Libs.Base.Helpers
{
    /// <summary>
    /// Σειρά υπολογισμού μιας έκπτωσης
    /// </summary>
    public class ecDiscCalculationOrder
    {
        public Int16 Order { get; set; }
        public DiscountTypes Disctype { get; set; }
        public CalcMethod CalcMethod { get; set; }
    }

    /// <summary>
    /// Adds no members of its own, so it behaves exactly as a List of these entries.
    /// </summary>
    public class ecDiscountOrder : List<ecDiscCalculationOrder>
    {
    }

}
