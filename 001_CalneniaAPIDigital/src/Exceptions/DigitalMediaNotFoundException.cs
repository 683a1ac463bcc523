using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calnenia.API.Digital.Exceptions
{
    /// <summary>
    /// Represents errors that occur when a dossier media is not found. It inherits from <see cref="Calnenia.API.Digital.Exceptions.DigitalException"/>.
    /// </summary>
    [Serializable]
    public class DigitalMediaNotFoundException : DigitalException
    {
        /// <summary>
        /// Initializes a new instance of the DigitalMediaNotFoundException class for the missing media path.
        /// </summary>
        /// <param name="path">The path of the media that was not found.</param>
        public DigitalMediaNotFoundException(string path)
            : base(path)
        { }

        /// <summary>
        /// Initializes a new instance of the DigitalMediaNotFoundException class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination..</param>
        protected DigitalMediaNotFoundException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
