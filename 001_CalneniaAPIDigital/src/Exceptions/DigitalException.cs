using System;
using System.Runtime.Serialization;

namespace Calnenia.API.Digital.Exceptions
{
    /// <summary>
    /// Represents errors that occur during document processing.
    /// </summary>
    [Serializable]
    public class DigitalException : Exception
    {

        /// <summary>
        /// Initializes a new instance of the DigitalException class.
        /// </summary>
        public DigitalException()
        { }

        /// <summary>
        /// Initializes a new instance of the DigitalException class with a specified error message.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param> 
        public DigitalException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the DigitalException class with a specified error message 
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">
        /// The exception that is the cause of the current exception. If the innerException paramete is not a null reference 
        /// the current exception is raised in a catch block that handles by the original exception.
        /// </param>
        public DigitalException(string message, Exception inner)
            : base(message, inner)
        { }

        /// <summary>
        /// Initializes a new instance of the DigitalException class with a specified error message and a error code.
        /// </summary>
        /// <param name="message">The message that describes the error.</param> 
        /// <param name="code">The integer that represents the error.</param>
        public DigitalException(string message, int code)
            : base(message)
        {
            this.HResult = code;
        }

        /// <summary>
        /// Initializes a new instance of the DigitalException class with a specified error message, a error code 
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="code">The integer that represents the error.</param>
        /// <param name="inner">
        /// The exception that is the cause of the current exception. If the innerEx paramete is not a null reference 
        /// the current exception is raised in a catch block that handles by the original exception.
        /// </param>
        public DigitalException(string message, int code, Exception inner)
            : base(message, inner)
        {
            this.HResult = code;
        }

        /// <summary>
        /// Initializes a new instance of the DigitalException class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination..</param>
        protected DigitalException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
