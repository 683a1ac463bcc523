/*
 * Holds the fields of one trace notification: message text, kind, level, execution time, method
 * name and stack trace.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    internal class NotifyRecord
    {
        public string Message;
        public bool ShowLineInfo;
        public poTraceKind NTfyTraceKind;
        public poTraceLevel NTfyTraceLevel;
        public TimeSpan TsExecutionTime;

        public string MethodName;
        public string StackTrace;
    }
}
