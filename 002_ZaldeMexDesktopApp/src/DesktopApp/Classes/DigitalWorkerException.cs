/*
 * Sealed exception type for worker failures, with the three usual Exception constructors.
 */
using System;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class DigitalWorkerException : Exception
    {
        public DigitalWorkerException() : base() { }
        public DigitalWorkerException(string message) : base(message) { }
        public DigitalWorkerException(string message, Exception innerException) : base(message, innerException) { }
    }
}
