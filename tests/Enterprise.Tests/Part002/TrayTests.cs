using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The tray icon tells the program's state, the more urgent first.
    [Collection("Part002")]
    public class TrayTests : ProgramTest
    {
        private static object Field(object target, string name)
        {
            var type = target as System.Type ?? target.GetType();
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(target is System.Type ? null : target);
        }

        [Fact]
        public void The_icon_shows_the_most_urgent_state()
        {
            var app = AppHelper.Application;
            var tray = app.SystemTray;
            Assert.Equal(UserManager.LoginState.Success, Login());
            System.Func<string, bool> shows = image => ((NotifyIcon)Field(tray, "_notyIcon")).Icon == Field(typeof(SystemTray), image);

            Call(tray, "RefreshStatus");
            Assert.True(shows("_missingImage"));
            app.UnreadCount = 2;
            Call(tray, "RefreshStatus");
            Assert.True(shows("_notificationImage"));
            Assert.Equal("Έχετε 2 νέες ειδοποιήσεις", ((NotifyIcon)Field(tray, "_notyIcon")).Text);
            app.SettingsChanged = true;
            Assert.True(shows("_warningImage"));

            // an import error (the importer's): its count drawn on the icon
            Call(app.LocalStorage, "AddImportError", "q1", "Πελάτες: error", false, true);
            Assert.DoesNotContain(new[] { "_missingImage", "_notificationImage", "_warningImage", "_disconnectedImage", "_syncingImage" }, i => shows(i));

            // while syncing
            typeof(SyncManager).GetField("Synced", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app.SyncManager, true);
            Call(tray, "RefreshStatus");
            Assert.True(shows("_syncingImage"));

            app.IsDisconnected = true;
            Call(tray, "SetDisconnected");
            Assert.True(shows("_disconnectedImage"));
        }
    }
}
