using System;
using System.Runtime.Serialization;

namespace Calnenia.API.Digital.Exceptions
{
    /// <summary>
    /// Represents errors that occur when a dossier cannot be processed because its media is of unknown type. It inherits <see cref="Calnenia.API.Digital.Exceptions.DigitalException"/>.
    /// </summary>
    [Serializable]
    public class DigitalMediaKindNotFoundException : DigitalException
    {
        /// <summary>
        /// Initializes a new instance of the DigitalMediaKindNotFoundException class for the media path of unknown type.
        /// </summary>
        /// <param name="path">The path of the media of unknown type.</param>
        public DigitalMediaKindNotFoundException(string path)
            : base(path)
        { }

        /// <summary>
        /// Initializes a new instance of the DigitalMediaKindNotFoundException class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination..</param>
        protected DigitalMediaKindNotFoundException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
