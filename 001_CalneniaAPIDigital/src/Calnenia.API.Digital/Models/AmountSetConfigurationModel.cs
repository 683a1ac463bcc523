using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
    /// <summary>
    /// Amount set configuration model
    /// </summary>
    public sealed class AmountSetConfigurationModel
    {
        /// <summary>
        /// Gets or sets the base factor.
        /// </summary>
        /// <value>
        /// The base factor.
        /// </value>
        public double BaseFactor { get; set; }

        /// <summary>
        /// Gets or sets the by three amounts.
        /// </summary>
        /// <value>
        /// By three amounts.
        /// </value>
        public double ByThreeAmounts { get; set; }

        /// <summary>
        /// Gets or sets the by two amounts.
        /// </summary>
        /// <value>
        /// By two amounts.
        /// </value>
        public double ByTwoAmounts { get; set; }

        /// <summary>
        /// Gets or sets the biggest amount.
        /// </summary>
        /// <value>
        /// The biggest amount.
        /// </value>
        public double BiggestAmount { get; set; }

        /// <summary>
        /// Gets or sets the biggest amount per VAT.
        /// </summary>
        /// <value>
        /// The biggest amount per VAT.
        /// </value>
        public double BiggestAmountPerVat { get; set; }

        /// <summary>
        /// Gets or sets the lines offset percent.
        /// </summary>
        /// <value>
        /// The lines offset percent.
        /// </value>
        public double LinesOffsetPercent { get; set; }

        /// <summary>
        /// Gets or sets the lines offset minimum.
        /// </summary>
        /// <value>
        /// The lines offset minimum.
        /// </value>
        public int LinesOffsetMinimum { get; set; }

        /// <summary>
        /// Gets or sets the decimals precision.
        /// </summary>
        /// <value>
        /// The decimals precision.
        /// </value>
        public int DecimalsPrecision { get; set; }

        [JsonConstructor]
        /// <summary>
        /// Initializes a new instance of the <see cref="AmountSetConfigurationModel"/> class.
        /// </summary>
        /// <param name="baseFactor">The base factor.</param>
        /// <param name="byThreeAmounts">The three amounts maximum factor.</param>
        /// <param name="byTwoAmounts">The two amounts maximum factor.</param>
        /// <param name="biggestAmount">The bigest amount maximum factor.</param>
        /// <param name="biggestAmountPerVat">The bigest amount per vat maximum factor.</param>
        /// <param name="linesOffsetPercent">The lines offset percent.</param>
        /// <param name="linesOffsetMinimum">The lines offset minimum.</param>
        /// <param name="decimalsPrecision">The decimals precision.</param>
        private AmountSetConfigurationModel(double baseFactor, double byThreeAmounts, double byTwoAmounts, double biggestAmount,
            double biggestAmountPerVat, double linesOffsetPercent, int linesOffsetMinimum, int decimalsPrecision)
        {
            BaseFactor = baseFactor;
            ByThreeAmounts = byThreeAmounts;
            ByTwoAmounts = byTwoAmounts;
            BiggestAmount = biggestAmount;
            BiggestAmountPerVat = biggestAmountPerVat;
            LinesOffsetPercent = linesOffsetPercent;
            LinesOffsetMinimum = linesOffsetMinimum;
            DecimalsPrecision = decimalsPrecision;
        }
    }
}
