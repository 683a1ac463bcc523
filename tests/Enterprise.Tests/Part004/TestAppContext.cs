using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// Application context of the tests: holds what a test gives it (database, cache, system params, schema application, services); object calls are not supported
    /// </summary>
    internal class TestAppContext : IpoAppContext
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public TestAppContext(bool isServer = true)
        {
            IsServer = isServer;
            Info = new poAppContextInfo();
        }

        public poAppContextInfo Info { get; private set; }
        public bool IsServer { get; private set; }
        public IpoCache Cache { get; set; }
        public IpoDb Db { get; set; }
        public poSystemParams SystemParams { get; set; }
        public poSchemaApplication SchemaApplication { get; set; }
        public void AddService<T>(T service) { services[typeof(T)] = service; }
        public T GetService<T>() { object s; return services.TryGetValue(typeof(T), out s) ? (T)s : Db is T ? (T)(object)Db : default(T); }
        public void RegisterService(object obj) { }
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
        public poAsyncHandle AsyncHandle { get { return null; } }
        public bool IsAsync { get { return false; } }
        public IpoAppContext Clone() { throw new NotSupportedException(); }
        public bool IsClone { get { return false; } }
        public string PerformanceCounterID { get { return null; } }
        public void Dispose() { }
    }
}
