/*
 * Import exception that carries a response severity next to the base exception type and message,
 * storing it in Data under the key ecResponseType.
 */
using Fenvovia.Libs.Base;

namespace ZaldeMex.Libs.Base.ImportCommon
{
    public class ecImportException : poException
    {
        public enum ecResponseType
        {
            NoError = 0,
            Warning = 1,
            Error = 2
        }
        public ecImportException(ecImportException.ecResponseType responseType,poExceptionType extype, string message) : base(extype, message)
        {
            this.Data["ecResponseType"] = responseType;
        }
    }
}
