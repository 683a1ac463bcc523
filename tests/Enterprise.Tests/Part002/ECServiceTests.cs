using System.ServiceModel;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.ECService;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // The web portal's local service, hosted by the program at ECServiceURL (App.config: this machine).
    [Collection("Part002")]
    public class ECServiceTests : ProgramTest
    {
        [Fact]
        public void Hello_answers_a_caller_on_this_machine_with_the_login_state()
        {
            var program = typeof(AppHelper).Assembly.GetType("ZaldeMex.DesktopApp.Program");
            Call(program, "HostECService");
            var factory = new ChannelFactory<IECService>(new BasicHttpBinding(), Consts.ECServiceURL);
            try
            {
                var service = factory.CreateChannel();
                Assert.Equal("LoggedOut", service.Hello());
                Assert.Equal(UserManager.LoginState.Success, Login());
                Assert.Equal("OK", service.Hello());
            }
            finally
            {
                factory.Abort();
                ((ServiceHost)program.GetField("AppServiceHost").GetValue(null))?.Close();
            }
        }
    }
}
