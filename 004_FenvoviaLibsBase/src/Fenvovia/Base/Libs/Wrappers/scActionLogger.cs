/*
 * Turns an object thrown from JScript code into a poActionLogger. GetException converts a JScript
 * ErrorObject to an Exception, passes an Exception through and yields null for anything else.
 * GetFromJScriptException asks poActionLogger for the logger tied to that exception, and
 * CreateFromException builds a new one when none is found.
 */
using System;
using System.ComponentModel;
using Microsoft.JScript;
using Fenvovia.Libs.Base.DataObjects;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]
    public class scActionLogger : Libs.Base.poActionLogger
    {
        private static Exception GetException (object excObj)
        {
            Exception excRes = null;

            if (excObj is ErrorObject)
            {
                excRes = Microsoft.JScript.ErrorObject.ToException(excObj as ErrorObject);
            }
            else if (excObj is Exception)
            {
                excRes = excObj as Exception;
            }

            return excRes;
        }

        public new static poActionLogger GetFromJScriptException(object excObj)
        {
            return poActionLogger.GetFromException(GetException (excObj));
        }

        public new static Libs.Base.poActionLogger CreateFromException(object excObj)
        {
            poActionLogger log = GetFromJScriptException(excObj);

            // With no logger found, an empty logger is the fallback; it is replaced by one built
            // from the exception only when the object converts to one, so an unrecognised object
            // returns the empty logger.
            if (log == null)
            {
                log = new poActionLogger();

                Exception ex = GetException(excObj);
                if (ex != null)
                {
                    log = poActionLogger.CreateFromException(ex);
                }
            }

            return log;
        }
    }
}
