/*
 * Holds one detail-type classification with its probability, produced by Json.NET through the
 * private constructor. ToString renders it as a brace-wrapped text pair, taking the type's name
 * from a switch rather than from the enum's own ToString.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;

namespace Calnenia.API.Digital.Models
{
    public sealed class DocumentDetailType
    {
        public eDocumentDetailType DocDetailType { get; set; }
        /// <summary>
        /// The private setter means Probability can only be set in the constructor, while
        /// DocDetailType can still be reassigned after deserialization.
        /// </summary>
        public Double Probability { get; private set; }

        /// <summary>
        /// Constructor used by Json.net deserializer
        /// </summary>
        /// <param name="docType"></param>
        /// <param name="probability"></param>
        [JsonConstructor]
        private DocumentDetailType(eDocumentDetailType docType, Double probability)
        {
            DocDetailType = docType;
            Probability = probability;
        }
        /// <summary>
        /// For example, TIM with probability 0.85 gives "{ DocDetailType: TIM, Probability: 0.85
        /// }". Append(double) formats with the current culture, so the decimal separator may be a
        /// comma.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{ ");
            sb.Append("DocDetailType: ");
            sb.Append(GetDocDetailTypeName(DocDetailType));
            sb.Append(", ");
            sb.Append("Probability: ");
            sb.Append(Probability);
            sb.Append(" }");

            return sb.ToString();
        }
        private static String GetDocDetailTypeName(eDocumentDetailType o)
        {
            // Each listed member maps to its own name. A member added to the enum without a case
            // here prints as Unknown.
            switch (o)
            {
                case eDocumentDetailType.TDA: return nameof(eDocumentDetailType.TDA);
                case eDocumentDetailType.TIM: return nameof(eDocumentDetailType.TIM);
                case eDocumentDetailType.TPY: return nameof(eDocumentDetailType.TPY);
                case eDocumentDetailType.PT: return nameof(eDocumentDetailType.PT);
                case eDocumentDetailType.TPY_DA: return nameof(eDocumentDetailType.TPY_DA);
                case eDocumentDetailType.ALP: return nameof(eDocumentDetailType.ALP);
                case eDocumentDetailType.APY: return nameof(eDocumentDetailType.APY);
                case eDocumentDetailType.Z: return nameof(eDocumentDetailType.Z);
                case eDocumentDetailType.EAS: return nameof(eDocumentDetailType.EAS);
                case eDocumentDetailType.AED: return nameof(eDocumentDetailType.AED);
                case eDocumentDetailType.LOG: return nameof(eDocumentDetailType.LOG);
                case eDocumentDetailType.F: return nameof(eDocumentDetailType.F);
                case eDocumentDetailType.ESA: return nameof(eDocumentDetailType.ESA);
                case eDocumentDetailType.ASF: return nameof(eDocumentDetailType.ASF);
                case eDocumentDetailType.KOIN: return nameof(eDocumentDetailType.KOIN);
                case eDocumentDetailType.ENOIK: return nameof(eDocumentDetailType.ENOIK);
                case eDocumentDetailType.FD: return nameof(eDocumentDetailType.FD);
                case eDocumentDetailType.SIN: return nameof(eDocumentDetailType.SIN);
                case eDocumentDetailType.EFKA: return nameof(eDocumentDetailType.EFKA);

                // Catches every unlisted value, including integers cast to the enum that match no
                // member, so the output never shows a bare number.
                default: return nameof(eDocumentDetailType.Unknown);
            }
        }
    }
}
