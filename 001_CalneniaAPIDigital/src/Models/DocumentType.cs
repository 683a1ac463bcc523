/*
 * Holds a document-type classification with its probability, built by Json.NET through the private
 * constructor and printed as a brace-wrapped text pair.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;

namespace Calnenia.API.Digital.Models
{
    public sealed class DocumentType
    {
        public eDocumentType DocType { get; set; }
        public Double Probability { get; private set; }

        /// <summary>
        /// Constructor used by Json.net deserializer
        /// </summary>
        /// <param name="docType"></param>
        /// <param name="probability"></param>
        [JsonConstructor]
        private DocumentType(eDocumentType docType, Double probability)
        {
            DocType = docType;
            Probability = probability;
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{ ");
            sb.Append("DocType: ");
            // This uses the enum's own ToString, so an undefined value prints as its number
            // instead of Unknown.
            sb.Append(DocType.ToString());
            sb.Append(", ");
            sb.Append("Probability: ");
            sb.Append(Probability);
            sb.Append(" }");

            return sb.ToString();
        }
    }
}
