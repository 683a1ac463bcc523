using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace Calnenia.API.Digital.Models
{
    /// <summary>
    /// Organization's Tax Code information
    /// </summary>
    public sealed class DocumentTIN
    {
        #region Properties

        /// <summary>
        /// Tax code
        /// </summary>
        public string TIN { get; set; }

        /// <summary>
        /// Probability, that is aligned with tax code
        /// </summary>
        public double Probability { get; private set; }

        #endregion

        #region CTOR

#pragma warning disable 612
        /// <summary>
        /// Creates the instance
        /// </summary>
        [JsonConstructor]
        private DocumentTIN(string tin, double probability)
        {
            TIN = tin;
            Probability = probability;
        }
#pragma warning restore 612

        #endregion

        #region Overrides

        /// <summary>
        /// Casts the information to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (TIN == null)
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();
            result.Append("TIN: ");
            result.Append(TIN);
            result.Append(" ( ");
            result.Append(Probability);
            result.Append("%");
            result.Append(" )");

            return result.ToString();
        }

        #endregion
    }
}
