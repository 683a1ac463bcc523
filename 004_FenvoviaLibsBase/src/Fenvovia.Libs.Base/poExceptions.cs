/*
 * Exception raised to signal that the database needs synchronization; it always carries
 * poExceptionType.System and a fixed message. It is hidden from editor IntelliSense and keeps a
 * protected constructor for deserialization.
 */
using System;
using System.Runtime.Serialization;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base
{
    [Serializable()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class poDbReqSynchronizationException : poException
    {
        protected poDbReqSynchronizationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public poDbReqSynchronizationException()
            : base(poExceptionType.System, "Database required synchronization")
        {
        }
    }
}
