/*
 * Boots the desktop process and routes its failures into a disconnected mode. Main pins the
 * working directory, installs exit and error hooks according to Consts.ErrorHandlingMode, checks
 * the Windows version and for a second instance, hosts the local web service, then initializes the
 * application context and runs a message loop with no form of its own. AppServiceHost is shared
 * between HostECService, which opens it, and the exit hook, which closes it. Both exception
 * handlers log and report the failure, may show a dialog in mode 1, and then call SetDisconnected,
 * which replaces running jobs with a periodic reconnect attempt.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;
using Fenvovia.Libs.Base;

namespace ZaldeMex.DesktopApp
{
    internal static class Program
    {
        /// <summary>
        /// Null when hosting failed or after the host is closed at application exit; the exit hook
        /// checks for null before closing.
        /// </summary>
        public static ServiceHost AppServiceHost = null;

        /// <summary>
        /// Σημείο εισόδου του προγράμματος.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main(string[] args)
        {
            // Force the use of these secure protocols.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Relative paths used later resolve against the executable's folder rather than
            // wherever the process was launched from, such as a shortcut with another start-in
            // folder.
            Environment.CurrentDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            Directory.SetCurrentDirectory(Environment.CurrentDirectory);
            Logging.Log("Current directory: " + Environment.CurrentDirectory);


            // Closes the hosted service when the application exits, then clears the field so the
            // hook does nothing if it fires again.
            System.Windows.Forms.Application.ApplicationExit += (sender, e) =>
            {
                if (AppServiceHost != null)
                {
                    AppServiceHost.Close();
                    AppServiceHost = null;
                }
            };


            // Mode 2 installs no handlers, leaving unhandled exceptions to the default runtime
            // behaviour; any other mode routes them to the two handlers below, and CatchException
            // makes UI-thread exceptions raise ThreadException instead of ending the loop.
            if (Consts.ErrorHandlingMode != 2)
            {
                System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                System.Windows.Forms.Application.ThreadException += OnThreadException;
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            }


            if (!IsSupportedOS())
            {
                DXMessageBox.Show("Υποστηρίζονται μόνο εκδόσεις Windows XP Service Pack 3 και νεότερες.", "Μη υποστηριζόμενη έκδοση λειτουργικού συστήματος");
                AppHelper.Application.Exit();
            }


            // The "/ignore_running" switch skips the single-instance check; RestartElevated passes
            // it because the instance that launches the elevated copy is still running when the
            // copy starts.
            if (Array.IndexOf(args, "/ignore_running") <= -1 && ApplicationRunningHelper.AlreadyRunning())
            {
                Logging.Log("App AlreadyRunning, exiting...");
                return;
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // Hosted before context initialization so the local service is reachable even when
            // initialization fails and the application falls back to the disconnected screen.
            HostECService();

            try
            {
                AppHelper.Application.InitializeContext();
            }
            catch
            {
                // Any initialization failure is swallowed here and turned into the disconnected
                // state, whose reconnect job retries the same initialization.
                SetDisconnected();
            }


            // Idle is the lowest priority class, so the process yields the CPU to other work.
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Idle;

            Logging.Ping("Boot", "");
            // Runs the loop without a main form; it ends only when Application.Exit or ExitThread
            // is called.
            System.Windows.Forms.Application.Run();
        }

        #region elevation

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RestartElevated()
        {
            // ShellExecute with the RunAs verb asks Windows for elevation; the current instance
            // exits right after starting the new one.
            var startInfo = new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = true,
                Verb = "RunAs",
                Arguments = "/ignore_running",
                FileName = Assembly.GetExecutingAssembly().CodeBase
            };

            System.Diagnostics.Process.Start(startInfo);
            AppHelper.Application.Exit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSupportedOS()
        {
            // Accepts a major version above 5, version 5.2 and later, or 5.1 with a service pack
            // number above 2. For "Service Pack 3" the prefix is removed, leaving "3", and 3 > 2
            // passes; 5.1 with "Service Pack 2" or an empty service pack string is rejected.
            OperatingSystem os = Environment.OSVersion;

            bool ok = false;
            if (os.Version.Major > 5)
            {
                ok = true;
            }
            else if (os.Version.Major == 5 && os.Version.Minor > 1)
            {
                ok = true;
            }
            else if (os.Version.Major == 5 && os.Version.Minor == 1 && (os.ServicePack.IndexOf("Service Pack ") > -1) && (int.Parse(os.ServicePack.Replace("Service Pack ", "")) > 2))
            {
                ok = true;
            }
            else
            {
                ok = false;
            }
            return ok;
        }

        #endregion

        #region ECService

        /// <summary>
        /// The local service of the web portal (IECService) on this machine, at Consts.ECServiceURL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void HostECService()
        {
            try
            {
                AppServiceHost = new ServiceHost(typeof(ZaldeMex.ECService.ECService), new Uri(Consts.ECServiceURL));
                AppServiceHost.AddServiceEndpoint(typeof(ZaldeMex.ECService.IECService), new BasicHttpBinding(), "");
                // Mono's channel listener leaves the thread that opens it inside a TransactionScope it never disposes, which every
                // SQLite connection of that thread (the task log) would join: opened on a thread of its own
                System.Threading.Tasks.Task.Factory.StartNew(AppServiceHost.Open, System.Threading.Tasks.TaskCreationOptions.LongRunning).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                // On any failure while creating or opening the host, the error is only logged and
                // the field cleared, so startup continues without the local service.
                AppServiceHost = null;
            }
        }

        #endregion

        #region error handling

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetDisconnected()
        {
            // Jobs are stopped before the reconnect job is started so it is not stopped with the
            // rest; the reconnect job reruns the context's init handler every
            // Consts.ReconnectInterval.
            AppHelper.Application.StopAllJobs();
            AppHelper.Application.IsDisconnected = true;
            AppHelper.Application.StartJob("reconnect", Consts.ReconnectInterval, AppHelper.Application.CustomApplicationContext_OnInit, AppHelper.Application.MainForm, false);

            AppHelper.Application.SystemTray.SetDisconnected();
            AppHelper.Application.MainForm.ResetChildForms(true);
            // The disconnected child form is loaded through SafeInvoke, as this method is also
            // called from OnUnhandledException, which runs on whichever thread threw.
            AppHelper.Application.MainForm.SafeInvoke(form => form.LoadForm(AppHelper.UI_ChildForms.Disconnected, false, true));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // COM exceptions are dropped without logging, reporting or disconnecting.
            if (e.ExceptionObject is COMException) return;


            // ExceptionObject is not always an Exception, in which case these as-casts give null.
            AppHelper.ErrorScreenException = (e.ExceptionObject as Exception);

            Logging.Log(e.ExceptionObject as Exception);

            try
            {
                // The direct cast throws when ExceptionObject is not an Exception; the empty catch
                // absorbs that and any failure of the report itself, so handling continues.
                var ex = (Exception)e.ExceptionObject;
                Logging.Ping("Exception", "Messages" + Environment.NewLine + "---------" + Environment.NewLine +
                                                              ex.GetAllMessages() +
                                                              Environment.NewLine + Environment.NewLine +
                                                              "StackTrace" + Environment.NewLine + "---------" +
                                                              Environment.NewLine + Environment.NewLine +
                                                              ex.GetAllStackTrace()
                        );
            }
            catch
            {
            }

            // In mode 1 the user chooses: Abort exits the application, while Retry or Ignore fall
            // through; either way SetDisconnected runs next.
            if (Consts.ErrorHandlingMode == 1)
            {
                try
                {
                    if (ShowExceptionDialog(e.ExceptionObject as Exception) == DialogResult.Abort)
                        AppHelper.Application.Exit();
                }
                catch (Exception ex)
                {
                    // If the dialog itself cannot be shown, a plain fatal box is tried, the
                    // finally block always tells the application to exit, and the dialog's
                    // exception is rethrown, so SetDisconnected is not reached.
                    Logging.Log(ex);

                    try
                    {
                        try
                        {
                            DXMessageBox.Show("Fatal Error", "Fatal Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        catch (Exception ex1)
                        {
                            Logging.Log(ex1);
                        }
                    }
                    finally
                    {
                        Logging.Log("Exiting...");
                        AppHelper.Application.Exit();
                    }
                    throw;
                }
            }

            SetDisconnected();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DialogResult ShowExceptionDialog(Exception e)
        {
            // Shows the outermost exception's message, type and stack trace, and returns the
            // Abort, Retry or Ignore choice to the caller.
            return DXMessageBox.Show("Unhandled Exception:\n\n" + e.Message + "\n\n" + e.GetType() + "\n\nStack Trace:\n" + e.StackTrace, "Application Error", System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Error);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Same flow as OnUnhandledException, for exceptions caught on the UI thread through
            // the CatchException mode set in Main; here e.Exception is already typed, so no cast
            // is needed.
            if (e.Exception is COMException) return;


            AppHelper.ErrorScreenException = e.Exception;

            Logging.Log(e.Exception);

            try
            {
                var ex = e.Exception;
                Logging.Ping("ThreadException", "Messages" + Environment.NewLine + "---------" + Environment.NewLine +
                                                              ex.GetAllMessages() +
                                                              Environment.NewLine + Environment.NewLine +
                                                              "StackTrace" + Environment.NewLine + "---------" +
                                                              Environment.NewLine + Environment.NewLine +
                                                              ex.GetAllStackTrace()
                        );
            }
            catch
            {
            }

            if (Consts.ErrorHandlingMode == 1)
            {
                try
                {
                    if (ShowExceptionDialog(e.Exception) == DialogResult.Abort)
                        AppHelper.Application.Exit();
                }
                catch (Exception ex)
                {
                    Logging.Log(ex);

                    try
                    {
                        try
                        {
                            DXMessageBox.Show("Fatal Error", "Fatal Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        catch (Exception ex1)
                        {
                            Logging.Log(ex1);
                        }
                    }
                    finally
                    {
                        Logging.Log("Exiting...");
                        AppHelper.Application.Exit();
                    }
                    throw;
                }
            }

            // After a handled UI exception the message loop keeps running, now showing the
            // disconnected screen with reconnection pending.
            SetDisconnected();
        }

        #endregion

    }


}
