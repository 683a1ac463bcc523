using System;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys: hands log entries to the trace database (poTrace.WriteLog / EndWriteLog exist for poSys).
    /// Kept apart so that poSys builds while poTrace does not.
    /// </summary>
    public partial class poSys
    {
        static partial void TraceWriteLog(poSysLogScale scale, TimeSpan duration, string text, object[] args)
        {
            poTrace.WriteLog(scale, duration, text, args);
        }

        static partial void TraceEndWriteLog(object[] data)
        {
            poTrace.EndWriteLog(data, poTrace.LinkedAppContext(data));
        }
    }
}
