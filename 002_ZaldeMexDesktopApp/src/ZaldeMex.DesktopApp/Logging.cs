/*
 * Appends diagnostic entries as rows of an HTML table in App_Data/logging.htm under the executable
 * folder. Exception details and JSON dumps of objects go to separate GUID-named text files beside
 * it, linked from the row. The public Log overloads and LogQuery check Consts.LoggingLevel, build
 * the message text and end in WriteToLogging. Level 2 enables the object dumps, while any nonzero
 * level enables plain messages and exceptions. StackHelper reads the call stack to name the
 * calling class and method, which is why the methods are marked NoInlining. Ping separately
 * reports liveness to the app server on a background task.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Interfaces;
using Newtonsoft.Json;
using Fenvovia.Libs.Base;

namespace ZaldeMex.DesktopApp
{
    public static class Logging
    {
        /// <summary>
        /// Shared writer behind every Log overload: it makes sure the App_Data folder exists and
        /// writes the opening &lt;table border=1&gt; tag only when the file is absent, so later
        /// calls just append rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteToLogging(string type, string classname, string methodname, string message, string exfilename)
        {
            string AppPath = AppHelper.Application.ExecutableFolder;

            string f = AppPath + "/App_Data/logging.htm";
            CreatePathIfNotExists(f);
            if (!File.Exists(f))
            {
                File.AppendAllText(f, "<table border=1>");
            }

            // Up to ten attempts, 100 ms apart, absorb transient failures such as the file being
            // held by another writer; if all ten fail, the entry is dropped and no error reaches
            // the caller.
            for (int _racewinCounter = 0; _racewinCounter < 10; _racewinCounter++)
            {
                try
                {
                    // One row per entry, with the local time including milliseconds formatted in
                    // invariant culture so it does not vary with the user's locale. The link
                    // target is a bare file name resolved relative to logging.htm in the same
                    // folder, and it is empty for plain LOG rows.
                    File.AppendAllText(f, "<tr><td>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "</td><td>" + type + "</td><td>" + classname + "." + methodname + "</td><td>" + message + "</td><td><a href='" + exfilename + "' target='_blank'>" + exfilename + "</a></td></tr>");
                    break;
                }
                catch
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Δημιουργία αρχείου του StackTrace της εξαίρεσης με το όνομα ex_guid.txt
        /// </summary>
        /// <param name="ex">Εξαίρεση</param>
        /// <returns>Επιστρέφει το όνομα του αρχείου της εξαίρεσης</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string WriteExFile(Exception ex)
        {
            // Each call uses a new GUID, so exception files never overwrite one another; only the
            // bare name is returned because logging.htm links to it from the same App_Data folder.
            string AppPath = AppHelper.Application.ExecutableFolder;
            string guid = Guid.NewGuid().ToString();
            string text = "";
            // The content is all messages, a blank line, then all stack traces, as produced by the
            // GetAllMessages and GetAllStackTrace extensions.
            text = ex.GetAllMessages() + Environment.NewLine + Environment.NewLine + ex.GetAllStackTrace();

            string exfilename = AppPath + "/App_Data/ex_" + guid + ".txt";
            CreatePathIfNotExists(exfilename);
            File.AppendAllText(exfilename, text);
            return "ex_" + guid + ".txt";
        }

        /// <summary>
        /// Δημιουργία αρχείου του αντικείμενου o με το όνομα obj_guid.txt
        /// </summary>
        /// <param name="o">Αντικείμενο</param>
        /// <returns>Επιστρέφει το όνομα του αρχείου του αντικειμένου</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string WriteObjFile(object o)
        {
            string AppPath = AppHelper.Application.ExecutableFolder;
            string guid = Guid.NewGuid().ToString();
            // The object is written as indented JSON; any exception from serialization propagates
            // to the Log caller, since nothing here catches it.
            string text = JsonConvert.SerializeObject(o, Newtonsoft.Json.Formatting.Indented);
            string exfilename = AppPath + "/App_Data/obj_" + guid + ".txt";
            CreatePathIfNotExists(exfilename);
            File.AppendAllText(exfilename, text);
            return "obj_" + guid + ".txt";
        }

        /// <summary>
        /// Δημιουργία του φακέλου του αρχείου αν δεν υπάρχει
        /// </summary>
        /// <param name="path">Η διαδρομή του αρχείου</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreatePathIfNotExists(string path)
        {
            // Path.GetDirectoryName strips the file name, and CreateDirectory also builds any
            // missing parent folders.
            string dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Start logging a server call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogQuery(string message, IQuery query, object result)
        {
            // At level 2 only, this writes two JSON files, one for the query and one for the
            // result, and logs the message with links to both. Entries logged this way are
            // attributed to Logging.LogQuery, since that is the frame StackHelper sees two levels
            // above Log.
            if (Consts.LoggingLevel == 2)
            {
                string extra = "&nbsp;<i>(<a href='" + WriteObjFile(query) + "' target='_blank'>query</a>&nbsp;|&nbsp;<a href='" + WriteObjFile(result) + "' target='_blank'>data</a>)</i>";
                Log(message + extra);
            }
        }

        /// <summary>
        /// Εγγραφή ενός μηνύματος με το αντικείμενο o1 στο logging.htm και δημιουργία αρχείου του αντικείμενου o2 με το όνομα obj_guid.txt
        /// </summary>
        /// <param name="message">Το μήνυμα</param>
        /// <param name="o1">o1</param>
        /// <param name="o2">o2</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(string message, object o1, object o2 = null)
        {
            if (Consts.LoggingLevel == 2)
            {
                // o1 is serialized inline into a monospaced blockquote in the row, while o2, when
                // given, goes to its own file and only a link to it is added.
                string text = JsonConvert.SerializeObject(o1, Newtonsoft.Json.Formatting.Indented);
                string extra = "";
                if (o2 != null)
                {
                    extra = "&nbsp;<i>(<a href='" + WriteObjFile(o2) + "' target='_blank'>data</a>)</i>";
                }
                Log(message + extra + "<br/><blockquote style='font-family:courier new'>" + text + "</blockquote>");
            }
        }

        /// <summary>
        /// Εγγραφή ενός μηνύματος στο logging.htm
        /// </summary>
        /// <param name="message">Το μήνυμα</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(string message)
        {
            if (Consts.LoggingLevel != 0)
            {
                // Seen from StackHelper, frame 2 is the method that called this overload, because
                // frame 0 is the helper and frame 1 is Log itself; NoInlining on both keeps those
                // frames in place.
                string methodName = StackHelper.GetCurrentMethodName();
                string className = StackHelper.GetCurrentMethodDeclaringType().Name;
                WriteToLogging("LOG", className, methodName, message, "");
            }
        }

        /// <summary>
        /// Εγγραφή μιας εξαίρεσης με το stacktrace στο logging.htm και δημιουργία αρχείου του stacktrace με το όνομα ex_guid.txt
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Log(Exception ex)
        {
            if (Consts.LoggingLevel != 0)
            {
                string methodName = StackHelper.GetCurrentMethodName();
                string className = StackHelper.GetCurrentMethodDeclaringType().Name;
                // Builds a flat chain by walking InnerException; for example, an exception with
                // one inner exception gives "ex0:<outer message>, ex1:<inner message>".
                string message = "ex0:" + ex.Message;
                int i = 1;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    message += ", ex" + (i++) + ":" + ex.Message;
                }
                string exfilename = WriteExFile(ex);
                WriteToLogging("EXCEPTION", className, methodName, message, exfilename);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Ping(string extras, string exceptions)
        {
            // The task is started and never awaited, and its catch discards any failure, so a ping
            // cannot raise an error in the caller. ecIAmAlive_Ping is called only when
            // Consts.PingMode is 1.
            var task = new Task(
                () =>
                {
                    try
                    {
                        if (Consts.PingMode == 1)
                        {
                            // Sends the caller's extras and exceptions text together with the
                            // external IP, assembly version and machine name.
                            AppHelper.AppContext.GetAppServer.MethodGetSingle("ZaldeMex", "ecIAmAlive_Ping", new System.Collections.Generic.Dictionary<string, object>
                            {
                                {"extras", extras},
                                {"ipaddress", AppHelper.Application.ExternalIP},
                                {"exceptions", exceptions},
                                {"version", Assembly.GetExecutingAssembly().GetName().Version.ToString()},
                                {"machinename", Environment.MachineName}
                            });

                        }
                    }
                    catch
                    {
                    }
                }
            );
            task.Start();
        }


        /// <summary>
        /// Class private helper για το logging class
        /// </summary>
        private static class StackHelper
        {
            /// <summary>
            /// Επιστρέφει το Frame της calling μεθόδου
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static StackFrame GetCurrentMethodFrame()
            {
                // Frame 1 here is the direct caller of this helper, unlike the frame-2 lookups
                // below, which skip one more level.
                return new StackTrace().GetFrame(1);
            }

            /// <summary>
            /// Επιστρέφει το όνομα του calling μεθόδου
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string GetCurrentMethodName()
            {
                return new StackTrace().GetFrame(2).GetMethod().Name;
            }

            /// <summary>
            /// Επιστρέφει τον τύπο της calling κλάσης
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static Type GetCurrentMethodDeclaringType()
            {
                return new StackTrace().GetFrame(2).GetMethod().DeclaringType;
            }

            /// <summary>
            /// Επιστρέφει τον τύπο της calling κλάσης
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static Type GetCurrentMethodReflectedType()
            {
                // Returns the ReflectedType of the direct caller's method, which is one frame
                // nearer than the frame GetCurrentMethodDeclaringType uses.
                return new StackTrace().GetFrame(1).GetMethod().ReflectedType;
            }

            /// <summary>
            /// Uses the last write time of the executing assembly file, so copying or touching the
            /// file changes the reported date.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static DateTime GetBuildDate()
            {
                FileInfo info = new FileInfo(Assembly.GetExecutingAssembly().Location);
                return info.LastWriteTime;
            }
        }

    }
}
