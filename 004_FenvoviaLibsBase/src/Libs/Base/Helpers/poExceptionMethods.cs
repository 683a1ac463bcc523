/*
 * Walks an exception's InnerException chain and returns the message of the innermost exception.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poExceptionMethods
    {
        public static string GetLowestExceptionMessage(Exception ex)
        {
            // A null ex fails here with NullReferenceException.
            string ret = ex.Message;
            Exception exP = ex;
            do
            {
                if (exP != null)
                    ret = exP.Message;
                exP = exP.InnerException;
            } while (exP != null);
            return ret;
        }
    }
}
