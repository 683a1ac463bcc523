using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calnenia.API.Digital.Exceptions
{
    /// <summary>
    /// Represents errors that occur when an image is not processed correctly. It inherits from <see cref="Calnenia.API.Digital.Exceptions.DigitalException"/>.
    /// </summary>
    [Serializable]
    public class DigitalDocumentNotProcessed : DigitalException
    {
        /// <summary>
        /// Initializes a new instance of the DigitalDocumentNotProcessed class for a document that has no result for a country.
        /// </summary>
        /// <param name="path">The path of the document.</param>
        /// <param name="cc">The country code the document was not processed for.</param>
        public DigitalDocumentNotProcessed(string path, eProcessCountryCode cc)
            : base($"{path} is not processed for {cc}")
        { }

        /// <summary>
        /// Initializes a new instance of the DigitalDocumentNotProcessed class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination..</param>
        protected DigitalDocumentNotProcessed(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
