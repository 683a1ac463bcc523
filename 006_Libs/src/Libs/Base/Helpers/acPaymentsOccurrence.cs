using Fenvovia.Libs.Base.Attributes;
using EvriVex.Libs.Base.DataObjects;
using EvriVex.Libs.Base.Helpers;

namespace EvriVex.Libs.Base.Helpers
{
    /// <summary>
    /// Payment Occurance kind
    /// </summary>
    public enum acPaymentOccurrenceKind
    {
        Days = 0,
        Months = 1
    }

    /// <summary>
    /// Payment Occurence Days of Week
    /// </summary>
    public enum acPaymentOccurrenceDayOfWeek
    {
        /// <summary>
        /// Sunday is 1 and None takes 0, unlike System.DayOfWeek, so a direct cast is off by one:
        /// DayOfWeek.Monday (1) becomes Sunday.
        /// </summary>
        None = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 3,
        Wednesday = 4,
        Thursday = 5,
        Friday = 6,
        Saturday = 7
    }
}
