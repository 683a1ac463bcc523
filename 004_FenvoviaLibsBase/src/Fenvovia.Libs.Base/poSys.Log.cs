using System;
using System.Diagnostics;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys: logging. Every entry goes to System.Diagnostics.Trace (category "Fenvovia.&lt;scale&gt;", routed by the
    /// application's trace listeners) and to the trace database of poTrace (poSys.Trace.cs).
    /// </summary>
    public partial class poSys
    {
        // Implemented in poSys.Trace.cs, which hands the entry to poTrace
        static partial void TraceWriteLog(poSysLogScale scale, TimeSpan duration, string text, object[] args);
        static partial void TraceEndWriteLog(object[] data);

        public static void WriteLog(poSysLogScale scale, string text, params object[] args)
        {
            Log(scale, TimeSpan.Zero, text, args);
            TraceWriteLog(scale, TimeSpan.Zero, text, args);
        }

        /// <summary>
        /// Runs the action and logs the text with its duration
        /// </summary>
        public static void WriteLog(poSysLogScale scale, Action action, string text, params object[] args)
        {
            DateTime start = DateTime.Now;
            try
            {
                action();
            }
            finally
            {
                TimeSpan duration = DateTime.Now - start;
                Log(scale, duration, text, args);
                TraceWriteLog(scale, duration, text, args);
            }
        }

        /// <summary>
        /// Starts a timed entry; hand the result to WriteLogEnd
        /// </summary>
        public static object[] WriteLogStart(poSysLogScale scale, string text, params object[] args)
        {
            return new object[] { scale, DateTime.Now, text, args };
        }

        public static void WriteLogEnd(object[] data)
        {
            if (data == null)
            {
                return;
            }
            Log((poSysLogScale)data[0], DateTime.Now - (DateTime)data[1], (string)data[2], (object[])data[3]);
            TraceEndWriteLog(data);
        }

        /// <summary>
        /// Logs an exception that is handled and not shown
        /// </summary>
        public static void SilentException(Exception ex)
        {
            if (ex != null)
            {
                WriteLog(poSysLogScale.Exception, ex.ToString());
            }
        }

        private static void Log(poSysLogScale scale, TimeSpan duration, string text, object[] args)
        {
            try
            {
                string message = (args == null || args.Length == 0) ? text : string.Format(text, args);
                if (duration > TimeSpan.Zero)
                {
                    message += " (" + duration.TotalMilliseconds.ToString("0") + " ms)";
                }
                Trace.WriteLine(message, "Fenvovia." + scale);
            }
            catch
            {
                // logging never breaks the caller
            }
        }
    }
}
