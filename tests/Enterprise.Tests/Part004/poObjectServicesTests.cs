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
            var ctx = new TestAppContext(false);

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
            var client = new TestAppContext(false);
            var server = new TestAppContext(true);

            IpoTouchCustomization onClient = new poObjectServices(client).GetService<IpoTouchCustomization>();
            IpoTouchCustomization onServer = new poObjectServices(server).GetService<IpoTouchCustomization>();

            Assert.Equal("Fenvovia.Libs.Base.Touch.poTouchCustomization", onClient.GetType().FullName);
            Assert.Equal("Fenvovia.Libs.Base.ControlPanel.poTouchCustomization", onServer.GetType().FullName);
            Assert.Same(client, AppContextOf(onClient));
            Assert.Same(server, AppContextOf(onServer));

            // one instance per context; a context without the service's domain gets none
            var services = new poObjectServices(client);
            Assert.Same(services.GetService<IpoTouchCustomization>(), services.GetService<IpoTouchCustomization>());
            var other = new TestAppContext(false);
            other.Info.Domains.Clear();
            Assert.Null(new poObjectServices(other).GetService<IpoTouchCustomization>());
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

        /// <summary>
        /// Context with the "Fenvovia" domain, on the client or the server side; nothing else works
        /// </summary>
        private class TestAppContext : IpoAppContext
        {
            public TestAppContext(bool isServer)
            {
                IsServer = isServer;
                Info = new poAppContextInfo();
                Info.Domains.Add("Fenvovia");
            }

            public poAppContextInfo Info { get; private set; }
            public bool IsServer { get; private set; }
            public object CallObjectMethod(string domain, string name, string methodName, params object[] args) { throw new NotSupportedException(); }
            public object CallObjectProxyMethod(string domain, string name, string methodName, params object[] args) { throw new NotSupportedException(); }
            public T CallObjectMethod<T>(string domain, string name, string methodName, params object[] args) { throw new NotSupportedException(); }
            public T CallObjectProxyMethod<T>(string domain, string name, string methodName, params object[] args) { throw new NotSupportedException(); }
            public IpoObject CreateObject(string domain, string name) { throw new NotSupportedException(); }
            public IpoObject CreateObject<T>() { throw new NotSupportedException(); }
            public IpoObject CreateObject(Type t) { throw new NotSupportedException(); }
            public IpoObject CreateObjectProxy(string domain, string name) { throw new NotSupportedException(); }
            public IpoObject CreateObjectProxy<T>() { throw new NotSupportedException(); }
            public IpoObject CreateObjectProxy(Type t) { throw new NotSupportedException(); }
            public IpoCache Cache { get { return null; } }
            public IpoDb Db { get { return null; } }
            public poSystemParams SystemParams { get { return null; } }
            public poAsyncHandle AsyncHandle { get { return null; } }
            public bool IsAsync { get { return false; } }
            public poSchemaApplication SchemaApplication { get { return null; } }
            public IpoAppContext Clone() { throw new NotSupportedException(); }
            public bool IsClone { get { return false; } }
            public string PerformanceCounterID { get { return null; } }
            public T GetService<T>() { return default(T); }
            public void RegisterService(object obj) { }
            public void Dispose() { }
        }
    }
}
