using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ZaldeMex.DesktopApp;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;

namespace Enterprise.Tests.Part002
{
    /// <summary>
    /// What the digital-accounting, cloud and Excel tests share: the program's settings file (ops.xml) as its start
    /// writes it, message boxes answered with OK, and the clean-up of what the program leaves beside its exe
    /// </summary>
    internal static class DigitalRun
    {
        private static readonly string Ops = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME, Consts.XML_OPS_NAME);

        /// <summary>
        /// Runs a test body with the settings file written by GenerateInstallationFile (the one there before is put back
        /// afterwards) and every message box the body opens closed; then stops the jobs and the main window the body
        /// started and removes the task log (da.db beside the exe)
        /// </summary>
        internal static void Run(Action body)
        {
            var app = AppHelper.Application;
            bool hadFolder = Directory.Exists(Path.GetDirectoryName(Ops));
            byte[] saved = File.Exists(Ops) ? File.ReadAllBytes(Ops) : null;
            var closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
            try
            {
                app.GenerateInstallationFile();
                closer.Start();
                body();
            }
            finally
            {
                closer.Dispose();
                app.CloseMainForm();
                app.StopAllJobs();
                typeof(DigitalAccountingLogger).GetField("current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                File.Delete(Path.Combine(app.ExecutableFolder, "da.db"));
                if (saved != null)
                {
                    File.WriteAllBytes(Ops, saved);
                }
                else if (hadFolder)
                {
                    File.Delete(Ops);
                }
                else
                {
                    Directory.Delete(Path.GetDirectoryName(Ops), true);
                }
            }
        }

        /// <summary>The Digital Accounting window as the program builds it, after the start's first server call has failed</summary>
        internal static DXfDigitalAccounting Form()
        {
            if (AppHelper.AppContext == null)
            {
                try
                {
                    ecConfig.RegisterGlobalVars();
                }
                catch (WebException)
                {
                }
            }
            return new DXfDigitalAccounting();
        }

        internal static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>A click on a button: its Click event, as the designer wired it</summary>
        internal static void Click(Control form, string button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Control>(form, button), new object[] { EventArgs.Empty });
        }

        /// <summary>Waits (handling window messages) until the condition holds or the time is up</summary>
        internal static bool Until(Func<bool> condition, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
