using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
    /// <summary>
    /// Cash configuration model
    /// </summary>
    public sealed class CashConfigurationModel
    {
        /// <summary>
        /// Gets or sets the base factor.
        /// </summary>
        /// <value>
        /// The base factor.
        /// </value>
        public double BaseFactor { get; set; }

        /// <summary>
        /// Gets or sets the line weight.
        /// </summary>
        /// <value>
        /// The line weight.
        /// </value>
        public double LineWeight { get; set; }

        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the <see cref="CashConfigurationModel"/> class.
        /// </summary>
        /// <param name="baseFactor">The base factor.</param>
        /// <param name="lineWeight">The line weight.</param>
        private CashConfigurationModel(double baseFactor, double lineWeight)
        {
            BaseFactor = baseFactor;
            LineWeight = lineWeight;
        }
    }
}
