using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using EvriVex.Repositories;
using ZaldeMex.DesktopApp;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The program signed in at the application server's stand-in (stubs/AppServer, with its shipped data) hosted here: the
    // subscription check stays in force until the test marks the user active.
    [Collection("Part002")]
    public class AppServerSignInTests : ProgramTest
    {
        [Fact]
        public void The_shipped_user_signs_in_once_the_test_marks_the_subscription_active()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            string data = Path.Combine(Path.GetTempPath(), "appserver-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var server = new AppServer.Server(data, url + "json/", url + "es3/"))
                {
                    server.Start();
                    acDualContext.Current.Application["AppContext"] = null;
                    ecConfig.GetAppContext(url + "json/", Consts.applicationName, Consts.database, Consts.scheduledSplitLetters).RegisterServices();

                    Assert.Equal(UserManager.LoginState.FailSubscription, Login());
                    Assert.False((bool)Call(AppHelper.Application.UserManager, "IsLoggedIn"));
                    server.MarkActive("demo");
                    Assert.Equal(UserManager.LoginState.Success, Login());
                    Assert.Equal("demo", AppHelper.AppContext.GetMembership.Member().Username);
                }
            }
            finally
            {
                Directory.Delete(data, true);
            }
        }
    }
}
