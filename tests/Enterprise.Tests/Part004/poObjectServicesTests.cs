using System;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Touch;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// poSys.Create and poObjectServices: objects made for an application context are initialised through IpoAppContextInit
    /// </summary>
    public class poObjectServicesTests
    {
        [Fact]
        public void CreateInitialisesThroughIpoAppContextInit()
        {
            var ctx = FenvoviaContext(false);

            Assert.Same(ctx, poSys.Create<InitProbe>(ctx).AppContext);
            Assert.Same(ctx, ((InitProbe)poSys.Create(typeof(InitProbe), ctx)).AppContext);
            // Init runs with no context too (poCache prepares itself there)
            Assert.True(poSys.Create<InitProbe>((IpoAppContext)null).Initialised);

            // by assembly and class name, through the non-public constructor of an internal class
            object touch = poSys.Create<IpoTouchCustomization>("Fenvovia.Libs.Base", "Fenvovia.Libs.Base.Touch.poTouchCustomization", ctx);
            Assert.Same(ctx, AppContextOf(touch));
            Assert.Throws<TypeLoadException>(() => poSys.LoadType("Fenvovia.Libs.Base", "Fenvovia.Libs.Base.NoSuchClass"));
        }

        [Fact]
        public void ObjectServicesPickTheClientOrServerImplementation()
        {
            var client = FenvoviaContext(false);
            var server = FenvoviaContext(true);

            IpoTouchCustomization onClient = new poObjectServices(client).GetService<IpoTouchCustomization>();
            IpoTouchCustomization onServer = new poObjectServices(server).GetService<IpoTouchCustomization>();

            Assert.Equal("Fenvovia.Libs.Base.Touch.poTouchCustomization", onClient.GetType().FullName);
            Assert.Equal("Fenvovia.Libs.Base.ControlPanel.poTouchCustomization", onServer.GetType().FullName);
            Assert.Same(client, AppContextOf(onClient));
            Assert.Same(server, AppContextOf(onServer));

            // one instance per context; a context without the service's domain gets none
            var services = new poObjectServices(client);
            Assert.Same(services.GetService<IpoTouchCustomization>(), services.GetService<IpoTouchCustomization>());
            var other = FenvoviaContext(false);
            other.Info.Domains.Clear();
            Assert.Null(new poObjectServices(other).GetService<IpoTouchCustomization>());
        }

        private static TestAppContext FenvoviaContext(bool isServer)
        {
            var ctx = new TestAppContext(isServer);
            ctx.Info.Domains.Add("Fenvovia");
            return ctx;
        }

        private static object AppContextOf(object obj)
        {
            return obj.GetType().GetProperty("AppContext").GetValue(obj);
        }

        private class InitProbe : IpoAppContextInit
        {
            private InitProbe()
            {
            }

            public IpoAppContext AppContext { get; private set; }
            public bool Initialised { get; private set; }

            void IpoAppContextInit.Init(IpoAppContext appContext)
            {
                AppContext = appContext;
                Initialised = true;
            }
        }
    }
}
