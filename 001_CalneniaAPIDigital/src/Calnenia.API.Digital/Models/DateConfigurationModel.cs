using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
    /// <summary>
    /// Date configuration model
    /// </summary>
    public sealed class DateConfigurationModel
    {
        /// <summary>
        /// Gets or sets the base factor.
        /// </summary>
        /// <value>
        /// The base factor.
        /// </value>
        public double BaseFactor { get; set; }

        /// <summary>
        /// Gets or sets the past months off.
        /// </summary>
        /// <value>
        /// The past months off.
        /// </value>
        public int PastMonthsOff { get; set; }

        /// <summary>
        /// Gets or sets the future months off.
        /// </summary>
        /// <value>
        /// The future months off.
        /// </value>
        public int FutureMonthsOff { get; set; }

        /// <summary>
        /// Gets or sets the off range date factor.
        /// </summary>
        /// <value>
        /// The off range date factor.
        /// </value>
        public double OffRangeDateFactor { get; set; }

        /// <summary>
        /// Gets or sets the months away penalty.
        /// </summary>
        /// <value>
        /// The months away penalty.
        /// </value>
        public int MonthsAwayPenalty { get; set; }

        /// <summary>
        /// Gets or sets the line weight.
        /// </summary>
        /// <value>
        /// The line weight.
        /// </value>
        public double LineWeight { get; set; }

        /// <summary>
        /// Gets or sets the date formats.
        /// </summary>
        /// <value>
        /// The date formats.
        /// </value>
        public Dictionary<string, string> DateFormats { get; set; }

        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the <see cref="DateConfigurationModel"/> class.
        /// </summary>
        /// <param name="baseFactor">The base factor.</param>
        /// <param name="pastMonthsOff">The past months off.</param>
        /// <param name="futureMonthsOff">The future months off.</param>
        /// <param name="offRangeDateFactor">The off range date factor.</param>
        /// <param name="monthsAwayPenalty">The months away penalty.</param>
        ///<param name="lineWeight">The line weight.</param>
        /// <param name="dateFormats">The date formats.</param>
        private DateConfigurationModel(double baseFactor, int pastMonthsOff, int futureMonthsOff, double offRangeDateFactor,
            int monthsAwayPenalty, double lineWeight, Dictionary<string, string> dateFormats)
        {
            BaseFactor = baseFactor;
            PastMonthsOff = pastMonthsOff;
            FutureMonthsOff = futureMonthsOff;
            OffRangeDateFactor = offRangeDateFactor;
            MonthsAwayPenalty = monthsAwayPenalty;
            LineWeight = lineWeight;
            DateFormats = dateFormats;
        }
    }
}
