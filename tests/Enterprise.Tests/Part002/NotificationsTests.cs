using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.XtraGrid;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The user's notifications from the application server, their window and the general-notifications setting.
    [Collection("Part002")]
    public class NotificationsTests : ProgramTest
    {
        private static acNotifications Notification(string id, MessageType category, int day)
        {
            var parameters = new Dictionary<string, string>() { { "Category", category.ToString() }, { "Title", "title " + id }, { "Url", "http://portal.example/" + id } };
            return new acNotifications() { acID = id, acParams = JSON.ToJSON(parameters), acDate = new DateTime(2026, 1, day) };
        }

        [Fact]
        public void Only_new_notifications_are_told_and_news_only_while_general_notifications_are_on()
        {
            var app = AppHelper.Application;
            Assert.Equal(UserManager.LoginState.Success, Login());

            // the settings screen's "general notifications", kept in the user's storage
            app.ShowGeneralNotifications = false;
            app.SetGeneralNotifications();
            app.ShowGeneralNotifications = true;
            app.InitializeGeneralNotifications();
            Assert.False(app.ShowGeneralNotifications);

            var sent = new List<acNotifications>() { Notification("n1", MessageType.Application, 1), Notification("n2", MessageType.Marketing, 2) };
            Server.Answers["acNotifications_GetCounters"] = a => sent;
            var notifications = app.LocalNotifications;
            Assert.Equal(new[] { "n1" }, notifications.ReceiveNotifications().Keys);
            sent.Add(Notification("n3", MessageType.Support, 3));
            var received = notifications.ReceiveNotifications();
            Assert.Equal(new[] { "n3" }, received.Keys);
            Assert.Equal(new[] { "Τμήμα Υποστήριξης", "title n3", "http://portal.example/n3" }, received["n3"]);

            // the window lists them newest first and the tray counts them; a clicked one is deleted
            var window = app.NotificationFormStandalone;
            var grid = (GridControl)typeof(DXfNotificationsStandalone).GetField("gridNotifications", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            Func<IEnumerable<string>> listed = () => ((List<DXfNotificationsStandalone.NotificationItem>)grid.DataSource).Select(n => n.Id);
            window.updateGrid();
            Assert.Equal(new[] { "n3", "n1" }, listed());
            Assert.Equal(2, app.UnreadCount);
            notifications.DeleteNotification("n3");
            window.updateGrid();
            Assert.Equal(new[] { "n1" }, listed());
            Assert.Equal("n3", Assert.Single(Server.Calls("acNotifications_DeleteNotificationItem"))["ID"]);
        }
    }
}
