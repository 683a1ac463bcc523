/*
 * Application exception that records a poExceptionType, and optionally an error code, in its Data
 * dictionary, plus static helpers that find the innermost message or exception in a chain. Both
 * helpers first walk the InnerException chain looking for a Data entry under
 * MagicWordServerException. If they find one, they restart from the exception stored there, so an
 * exception carried under that key takes precedence over the local chain.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base
{
    [Serializable()]
    public class poException : Exception
    {
        /// <summary>
        /// These string constants serve as Data keys; the helpers below look up only
        /// MagicWordServerException.
        /// </summary>
        public const string MagicWordServerException = "MagicWordServerException@#!2#$%%^&";
        public const string MagicWordActionLogger = "MagicWordActionLogger@#!2#$%%^&";
        public const string MagicWordMobileAppException = "MagicWordMobileAppException@#!2#$%%^&";
        public const string MagicWordMobileAppCultureInfo = "MagicWordMobileAppCultureInfo";

        protected poException() : base()
        {
            // The parameterless constructor marks the exception as a System type.
            this.Data["ExceptionType"] = poExceptionType.System;
        }
        public poException(poExceptionType extype, string message) : base(message) 
        {
            this.Data["ExceptionType"] = extype;
        }
        public poException(poExceptionType extype, string message, Int32 errorCode) : base(message)
        {
            this.Data["ExceptionType"] = extype;
            this.Data["ErrorCode"] = errorCode;
        }
        public poException(poExceptionType extype, string message, System.Exception inner) : base(message, inner)
        {
            this.Data["ExceptionType"] = extype;
        }
        public poException(poExceptionType extype, string message, Int32 errorCode, System.Exception inner) : base(message, inner)
        {
            this.Data["ExceptionType"] = extype;
            this.Data["ErrorCode"] = errorCode;
        }

        protected poException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Returns the message of the deepest exception in the chain that has a non-empty message.
        /// Example: "A" wrapping an exception with an empty message, which wraps "C", gives "C". A
        /// null argument throws on its first line.
        /// </summary>
        public static string GetRootMessage(Exception exception)
        {
            // Starting from the top-level message means the method still returns something when
            // every message in the chain is empty.
            string output = exception.Message;
            
            Exception tempEx = exception;
            while (tempEx != null)
            {
                if  (tempEx.Data.Contains(MagicWordServerException))
                {
                    // If the stored value is not an Exception, this becomes null, the second loop
                    // does nothing, and the top-level message is returned.
                    exception = tempEx.Data[MagicWordServerException] as Exception;
                    break;
                }
                tempEx = tempEx.InnerException;
            }
            
            tempEx = exception;
            while (tempEx != null)
            {
                if (!string.IsNullOrEmpty(tempEx.Message))
                    output = tempEx.Message;

                tempEx = tempEx.InnerException;
            }

            return output;
        }

        /// <summary>
        /// Returns the last exception in the InnerException chain after the same server-exception
        /// redirect. It returns null for null input, or when the stored Data value is not an
        /// Exception.
        /// </summary>
        public static Exception GetRootException(Exception exception)
        {
            Exception tempEx = exception;
            while (tempEx != null)
            {
                if (tempEx.Data.Contains(MagicWordServerException))
                {
                    exception = tempEx.Data[MagicWordServerException] as Exception;
                    break;
                }
                tempEx = tempEx.InnerException;
            }

            tempEx = exception;
            while (tempEx != null)
            {
                exception = tempEx;
                tempEx = tempEx.InnerException;
            }

            return exception;
        }

    }
}
