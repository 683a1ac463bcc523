using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
    /// <summary>
    /// Document number configuration model
    /// </summary>
    public sealed class DocNumberConfigurationModel
    {
        /// <summary>
        /// Gets or sets the base factor.
        /// </summary>
        /// <value>
        /// The base factor.
        /// </value>
        public double BaseFactor { get; set; }

        /// <summary>
        /// Gets or sets the date deviation factor.
        /// </summary>
        /// <value>
        /// The date deviation factor.
        /// </value>
        public double DateDeviationFactor { get; set; }

        /// <summary>
        /// Gets or sets the backword base factor.
        /// </summary>
        /// <value>
        /// The backword base factor.
        /// </value>
        public double BackwordBaseFactor { get; set; }

        /// <summary>
        /// Gets or sets the backword line weight.
        /// </summary>
        /// <value>
        /// The backword line weight.
        /// </value>
        public double BackwordLineWeight { get; set; }

        /// <summary>
        /// Gets or sets the backword date deviation factor.
        /// </summary>
        /// <value>
        /// The backword date deviation factor.
        /// </value>
        public double BackwordDateDeviationFactor { get; set; }

        /// <summary>
        /// Gets or sets the backword date line span.
        /// </summary>
        /// <value>
        /// The backword date line span.
        /// </value>
        public int BackwordDateLineSpan { get; set; }

        /// <summary>
        /// Gets or sets the forward base factor.
        /// </summary>
        /// <value>
        /// The forward base factor.
        /// </value>
        public double ForwardBaseFactor { get; set; }

        /// <summary>
        /// Gets or sets the forward line weight.
        /// </summary>
        /// <value>
        /// The forward line weight.
        /// </value>
        public double ForwardLineWeight { get; set; }

        /// <summary>
        /// Gets or sets the forward date deviation factor.
        /// </summary>
        /// <value>
        /// The forward date deviation factor.
        /// </value>
        public double ForwardDateDeviationFactor { get; set; }

        /// <summary>
        /// Gets or sets the forward date line span.
        /// </summary>
        /// <value>
        /// The forward date line span.
        /// </value>
        public int ForwardDateLineSpan { get; set; }

        /// <summary>
        /// Gets or sets the common words.
        /// </summary>
        /// <value>
        /// The common words.
        /// </value>
        public Dictionary<string, double> CommonWords { get; private set; }

        /// <summary>
        /// Gets or sets the common patterns.
        /// </summary>
        /// <value>
        /// The common patterns strings.
        /// </value>
        public Dictionary<string, double> CommonPatterns { get; set; }

        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the <see cref="DocNumberConfigurationModel"/> class.
        /// </summary>
        /// <param name="baseFactor">The base factor.</param>
        /// <param name="dateDeviationFactor">The date deviation factor.</param>
        /// <param name="backwordBaseFactor">The backword base factor.</param>
        /// <param name="backwordLineWeight">The backword line weight.</param>
        /// <param name="backwordDateDeviationFactor">The backword date deviation factor.</param>
        /// <param name="backwordDateLineSpan">The backword date line span.</param>
        /// <param name="forwardBaseFactor">The forward base factor.</param>
        /// <param name="forwardLineWeight">The forward line weight.</param>
        /// <param name="forwardDateDeviationFactor">The forward date deviation factor.</param>
        /// <param name="forwardDateLineSpan">The forward date line span.</param>
        /// <param name="commonWords">The common words.</param>
        /// <param name="commonPatterns">The common patterns.</param>
        private DocNumberConfigurationModel(double baseFactor, double dateDeviationFactor, double backwordBaseFactor,
            double backwordLineWeight, double backwordDateDeviationFactor, int backwordDateLineSpan, double forwardBaseFactor,
            double forwardLineWeight, double forwardDateDeviationFactor, int forwardDateLineSpan, Dictionary<string, double> commonWords,
            Dictionary<string, double> commonPatterns)
        {
            BaseFactor = baseFactor;
            DateDeviationFactor = dateDeviationFactor;
            BackwordBaseFactor = backwordBaseFactor;
            BackwordLineWeight = backwordLineWeight;
            BackwordDateDeviationFactor = backwordDateDeviationFactor;
            BackwordDateLineSpan = backwordDateLineSpan;
            ForwardBaseFactor = forwardBaseFactor;
            ForwardLineWeight = forwardLineWeight;
            ForwardDateDeviationFactor = forwardDateDeviationFactor;
            ForwardDateLineSpan = forwardDateLineSpan;
            CommonWords = commonWords;
            CommonPatterns = commonPatterns;
        }
    }
}
