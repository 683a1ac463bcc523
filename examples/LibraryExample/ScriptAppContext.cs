using System;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace Enterprise.Examples
{
    /// <summary>
    /// The least application context the script engine needs for a formula: a blank schema application. The database,
    /// cache, system parameters and objects are the host program's (its IpoDb and schema): they are not here.
    /// </summary>
    internal class ScriptAppContext : IpoAppContext
    {
        public poAppContextInfo Info { get; } = new poAppContextInfo();
        public poSchemaApplication SchemaApplication { get; } = new poSchemaApplication();
        public bool IsServer { get { return false; } }
        public IpoCache Cache { get { return null; } }
        public IpoDb Db { get { return null; } }
        public poSystemParams SystemParams { get { return null; } }
        public poAsyncHandle AsyncHandle { get { return null; } }
        public bool IsAsync { get { return false; } }
        public bool IsClone { get { return false; } }
        public string PerformanceCounterID { get { return null; } }
        public T GetService<T>() { return default(T); }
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
        public IpoAppContext Clone() { throw new NotSupportedException(); }
        public void Dispose() { }
    }
}
