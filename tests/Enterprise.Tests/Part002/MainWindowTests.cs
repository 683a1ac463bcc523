using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The main window (DXfMain) as the tray's "Άνοιγμα" shows it: login, then its views.
    [Collection("Part002")]
    public class MainWindowTests : ProgramTest
    {
        private static T Shown<T>(Control control) where T : Control
        {
            return control.Controls.Cast<Control>().Select(c => c is T && c.Visible ? (T)c : Shown<T>(c)).FirstOrDefault(c => c != null);
        }

        private static Control Field(object form, string name)
        {
            return (Control)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void After_the_login_the_window_shows_the_Sync_view_and_opens_Settings_and_Updates()
        {
            var app = AppHelper.Application;
            app.GenerateInstallationFile();
            AppHelper.ForceOpenMainForm = true;
            var main = app.MainForm;
            main.LoadForm(AppHelper.UI_ChildForms.Login, true);
            main.FLogin.SetUsername(User);
            main.FLogin.SetPassword("secret");
            Call(main.FLogin, "btnLogin_Click", null, EventArgs.Empty);

            // the Loading view until the sync session has initialised, then the Sync view with its button whole
            WaitFor(() => Shown<DXfSync>(main) != null);
            var sync = Shown<DXfSync>(main);
            Control footer = Field(sync, "layoutFooter"), button = Field(sync, "btnStartSync");
            Assert.True(footer.RectangleToScreen(footer.ClientRectangle).Contains(button.RectangleToScreen(button.ClientRectangle)));

            Call(main, "menu_Settings_Click", null, EventArgs.Empty);
            Assert.NotNull(Shown<DXfSettings>(main));

            // an update check while the window is open shows in its footer from the check's own thread
            int checks = 0;
            app.Updater.OnCompleteCheck += (s, e) => checks++;
            main.LoadForm(AppHelper.UI_ChildForms.Updater, true);
            app.Updater.Check();
            WaitFor(() => checks == 1);
            Assert.NotNull(Shown<DXfUpdate>(main));
        }

        [Fact]
        public void Settings_open_ready_to_use_with_the_schedule_of_a_new_installation()
        {
            var app = AppHelper.Application;
            app.GenerateInstallationFile();
            app.FromTime = 0;  // a new installation's scheduler hours
            app.ToTime = 0;
            app.SetSystemSettings();
            AppHelper.ForceOpenMainForm = true;
            var main = app.MainForm;
            main.LoadForm(AppHelper.UI_ChildForms.Login, true);
            main.FLogin.SetUsername(User);
            main.FLogin.SetPassword("secret");
            Call(main.FLogin, "btnLogin_Click", null, EventArgs.Empty);
            WaitFor(() => Shown<DXfSync>(main) != null);

            Call(main, "menu_Settings_Click", null, EventArgs.Empty);
            Assert.True(Shown<DXfSettings>(main).Enabled);
        }

        [Fact]
        public void A_call_from_another_thread_runs_on_the_main_window_thread_while_the_window_stays_in_the_tray()
        {
            var main = AppHelper.Application.MainForm;  // built here, never shown (a start signed in)
            int thread = 0;
            var scheduler = new Thread(() => Util.ExecuteOnMainThread(m => thread = Thread.CurrentThread.ManagedThreadId));
            scheduler.Start();
            scheduler.Join();
            WaitFor(() => thread != 0);
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
            Assert.False(main.Visible);
        }
    }
}
