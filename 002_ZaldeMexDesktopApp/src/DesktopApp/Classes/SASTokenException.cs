/*
 * Exception subclass that passes its message unchanged to the base Exception.
 */
using System;

namespace ZaldeMex.DesktopApp.Classes
{
    public class SASTokenException : Exception
    {
        public SASTokenException(string message) : base(message)
        {
        }
    }
}
