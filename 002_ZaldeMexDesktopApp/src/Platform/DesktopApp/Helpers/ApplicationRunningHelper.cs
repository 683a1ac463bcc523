/*
 * Finds other processes with this process's name in the same session and, when one exists,
 * restores and activates its main window through user32 calls. The true result tells the caller
 * that another copy is already running.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZaldeMex.DesktopApp.Helpers
{
    public static class ApplicationRunningHelper
    {
        /// <summary>
        /// Passed to ShowWindowAsync only when the other instance's window is minimized.
        /// </summary>
        private const int SW_RESTORE = 9;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int swCommand);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string sClass, string sWindow);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetClassName(IntPtr hWnd, System.Text.StringBuilder lpClassName, int nMaxCount);

        public static bool AlreadyRunning()
        {
            var me = Process.GetCurrentProcess();
            // Filtering on SessionId means copies running in other users' sessions are not
            // counted.
            var instances = Process.GetProcessesByName(me.ProcessName).Where(p=>p.SessionId == me.SessionId).ToList();

            // The list includes this process itself, so a count above one means another copy
            // exists.
            if (instances.Count > 1)
            {
                for (var i = 0; i < instances.Count; i++)
                {
                    if (instances[i].Id != me.Id)
                    {
                        var handle = instances[i].MainWindowHandle;
                        if (IsIconic(handle))
                        {
                            ShowWindowAsync(handle, SW_RESTORE);
                        }
                        // A zero handle means the other process exposes no main window, so no
                        // focus is attempted, but true is still returned.
                        if (handle.Equals(IntPtr.Zero))
                            break;
                        SetForegroundWindow(handle); //sets focus to instance window
                        // Only the first other instance found is activated.
                        break;
                    }
                }
                return true; //this one prevents a 2nd instance from loading
            }
            return false;
        }
    }
}
