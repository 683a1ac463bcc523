using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using EvriVex.Repositories;
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The program's start (Program.Main) with no application server at Consts.baseServiceURL.
    [Collection("Part002")]
    public class StartTests
    {
        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        [Fact]
        public void Start_without_the_application_server_ends_on_the_Disconnected_screen()
        {
            acDualContext.Current.Application["AppContext"] = null;  // as in a new process
            var app = AppHelper.Application;
            var program = typeof(AppHelper).Assembly.GetType("ZaldeMex.DesktopApp.Program");
            try
            {
                // Main: the context's init fails on the first server call, and Main's catch sets the program disconnected
                Assert.ThrowsAny<WebException>(() => app.InitializeContext());
                program.GetMethod("SetDisconnected", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Assert.True(app.IsDisconnected);

                // the tray's "Άνοιγμα" opens the main window, on the Disconnected screen
                typeof(ZaldeMex.DesktopApp.Classes.SystemTray).GetMethod("Open_Main", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(app.SystemTray, new object[] { null, null });
                Assert.True(app.MainForm.Visible);
                Assert.Contains(Descendants(app.MainForm), c => c is DXfDisconnected && c.Visible);
            }
            finally
            {
                app.StopAllJobs();
                app.CloseMainForm();
                AppHelper.ForceOpenMainForm = false;
            }
        }
    }
}
