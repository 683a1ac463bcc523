/*
 * Static holder for state shared across the desktop client and for small utilities. The shared
 * state is a lazily created application context, an error-screen exception stamped with the time
 * it was set, and several plain flags that other code sets and reads. The utilities cover
 * product-version formatting, host name and IPv4 lookup, a staged shutdown sequence,
 * non-clobbering file names, flattened exception chains, and a device id. The device id comes from
 * WMI with a machine-name fallback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Repositories;
using EvriVex;
using EvriVex.Config;


namespace ZaldeMex.DesktopApp.Helpers
{
    public static class AppHelper
    {
        /// <summary>
        /// Stays null until the Application getter first reads it, and from then on the same
        /// instance is returned.
        /// </summary>
        private static CustomApplicationContext _application;
        private static Exception _errorScreenException;
        private static bool _forceOpenMainForm;
        private static bool _invokeLedgerScehdulerEvent;
        private static bool _OpenDigitalAccountingFormOnShow;
        private static bool _updating;

        public static ecAppContext AppContext
        {
            get
            {
                return acConfig.AppContext<ecAppContext>();
            }
        }

        public static Exception ErrorScreenException
        {
            get { return _errorScreenException; }
            set
            {
                _errorScreenException = value;
                // The value must be non-null, because the setter writes the current local time
                // into the value's own Data dictionary under key "dt".
                _errorScreenException.Data["dt"] = DateTime.Now;

            }
        }

        public static bool ForceOpenMainForm
        {
            get { return _forceOpenMainForm; }
            set { _forceOpenMainForm = value; }
        }

        public static bool InvokeLedgerScehdulerEvent
        {
            get { return _invokeLedgerScehdulerEvent; }
            set { _invokeLedgerScehdulerEvent = value; }
        }

        public static bool OpenDigitalAccountingFormOnShow
        {
            get { return _OpenDigitalAccountingFormOnShow; }
            set { _OpenDigitalAccountingFormOnShow = value; }
        }

        public enum UI_ChildForms
        {
            Disconnected,
            Loading,
            Incompatible,
            Updater,
            Login,
            Settings,
            Sync,
            Exit,
            Upload,
            DigitalAccounting
        }


        public static bool IsUpdating
        {
            get { return _updating; }
            set { _updating = value; }
        }

        public static CustomApplicationContext Application
        {
            get
            {
                // The context is created on first access, so reading Application is enough to
                // bring it into existence.
                if (_application == null)
                    _application = new CustomApplicationContext();

                return _application;
            }
        }

        /// <summary>
        /// Formats product version i.e 2.9.0.0 to 21009100
        /// </summary>
        public static string FormatProductVersion(string UnformattedStr)
        {
            // Stays null when fewer than three dot-separated parts exist, and any part after the
            // third is ignored.
            string formattedStr = null;
            // split str into its parts, major, minor and build
            string[] strArr = UnformattedStr.Split('.');
            if (strArr.Length >= 3)
            {
                try
                {
                    // add major
                    formattedStr = Convert.ToString(Convert.ToInt32(strArr[0]));
                    // add minor 
                    formattedStr += Convert.ToString((Convert.ToInt32(strArr[1]) + 1000));
                    // add build 
                    formattedStr += Convert.ToString((Convert.ToInt32(strArr[2]) + 100));
                }
                catch(OverflowException ex)
                {
                    // A part that is not numeric or does not fit an int is logged, and null is
                    // returned instead of a partial string.
                    Logging.Log(ex);
                    return null;
                }
                catch(FormatException ex)
                {
                    Logging.Log(ex);
                    return null;
                }
            }

            return formattedStr;
        }

        public static string TrimSOH(string str)
        {
            // Removes every U+0001 character anywhere in the string, not only at its ends.
            return str.Replace("\x01", String.Empty);
        }


        public static string LocalIPAddress()
        {
            IPHostEntry host;
            string localIP = "";
            // Returns the first IPv4 address in the order DNS lists them, or "" when the host has
            // no IPv4 address.
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                    break;
                }
            }
            return localIP;
        }

        public static string LocalHostName()
        {
            string hostName = String.Empty;
            hostName = Dns.GetHostName();
            // A blank host name falls back to the IPv4 address, which may itself be "".
            if (string.IsNullOrWhiteSpace(hostName))
            {
                hostName = LocalIPAddress();
            }

            return hostName;
        }

        /// <summary>
        /// This function must close all tasks...it will call exittread and doevent..which im unsure of the impact..just put it here instead of calling it multiple number of time
        /// </summary>
        public static void TerminateApplication()
        {
            Application.SystemTray.DisposeContextMenuStrip();
            Application.SystemTray.RemoveTrayIcon();  // a tray icon left at the end keeps Mono's process from ending
            ((Form)Application.MainForm).Close();
            Application.StopCrashHandler();
            System.Windows.Forms.Application.ExitThread();
            System.Windows.Forms.Application.DoEvents();

            // Exit follows ExitThread so that every message loop and open window is also asked to
            // close, not only the current thread's loop.
            System.Windows.Forms.Application.Exit();

            System.Windows.Forms.Application.DoEvents();

            // Mono's DoEvents (here, in the callers, or before the message loop has begun) takes the quit message ExitThread posted,
            // Exit is cancelled by the main form (kept in the tray), and a modal loop left open waits on: end once the program is idle
            System.Windows.Forms.Application.Idle += (sender, e) => Environment.Exit(0);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static string GetSafeFileName(string filename)
        {
            // Tries the name as given, then name_1.ext, name_2.ext and so on, until a path that
            // does not exist is found. Example: with report.pdf and report_1.pdf present, the
            // result is report_2.pdf.
            string absolutePath = filename;
            var counter = 0;
            while (System.IO.File.Exists(absolutePath))
            {
                // The parts are always taken from the original filename, so suffixes never stack
                // into a name like report_1_2.
                var directory = Path.GetDirectoryName(filename);
                var file = Path.GetFileNameWithoutExtension(filename);
                var fileType = Path.GetExtension(filename);


                absolutePath = Path.Combine(directory, string.Format("{0}_{1}{2}", file, counter += 1, fileType));

            }
            return absolutePath;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static FileStream GetSafeFileStream(string filename)
        {
            // Creating the file under the same type-wide lock that GetSafeFileName takes reserves
            // the chosen name before another caller in this process can pick it. The nested call
            // is allowed because the monitor is re-entrant.
            return System.IO.File.Create(GetSafeFileName(filename));
        }

        public static string FormatException(Exception ex)
        {
            var messages = new List<string>();

            // Walks the InnerException chain from the outermost exception inward, one entry per
            // level. A null argument gives an empty string.
            while (ex != null)
            {
                messages.Add($"{ex.GetType().ToString()} ({ex.Message})\n\n{ex.StackTrace}\n");
                ex = ex.InnerException;
            }

            // Example: A wrapping B yields A's type, message and trace, then "Caused by", then
            // B's.
            return String.Join("\nCaused by\n\n", messages.ToArray());
        }


        public static string GetDeviceId()
        {
            try
            {
                // Exceptions other than NotImplementedException propagate to the caller.
                return GetWmiDeviceId();
            }
            catch (NotImplementedException)
            {
                // no WMI (Mono): the computer name, as the last WMI query gives it
                return Environment.MachineName;
            }
        }

        private static string GetWmiDeviceId()
        {
            // Tries, in order, the processor id, the product UUID and the computer name, moving to
            // the next query only while the id is still empty. Only the first object of each query
            // is read.
            string deviceId = string.Empty;

            // Fastest
            using (ManagementObjectSearcher win32Proc = new ManagementObjectSearcher("Select ProcessorId From Win32_processor"))
            {
                foreach (ManagementObject obj in win32Proc.Get())
                {
                    deviceId = (obj["ProcessorId"] != null) ? obj["ProcessorId"].ToString() : string.Empty;
                    break;
                }
            }

            // Slowest
            if (deviceId.Equals(string.Empty))
            {
                using (ManagementObjectSearcher win32Proc = new ManagementObjectSearcher("Select UUID From Win32_ComputerSystemProduct"))
                {
                    foreach (ManagementObject obj in win32Proc.Get())
                    {
                        deviceId = (obj["UUID"] != null) ? obj["UUID"].ToString() : string.Empty;
                        break;
                    }
                }
            }

            // Too generic
            if (deviceId.Equals(string.Empty))
            {
                using (ManagementObjectSearcher win32Proc = new ManagementObjectSearcher("Select name From Win32_Computersystem"))
                {
                    foreach (ManagementObject obj in win32Proc.Get())
                    {
                        // A null name gives a fixed placeholder. A query that returns no objects
                        // leaves the id empty, so the method can return "".
                        deviceId = (obj["name"] != null) ? obj["name"].ToString() : "00000000000";
                        break;
                    }
                }
            }
            return deviceId;
        }
    }
}
