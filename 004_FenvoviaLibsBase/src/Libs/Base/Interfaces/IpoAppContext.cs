/*
 * An application context that is disposable and extends IpoObjectServices. It exposes info, a
 * server flag, cache, database, system parameters, async state and the application schema. It
 * creates objects or proxies by domain and name, by generic type or by Type, and calls methods on
 * them by name, with untyped or generic results. Clone returns another context, and IsClone is
 * exposed alongside it.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Schema;
using System;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoAppContext : IDisposable, IpoObjectServices
    {
        poAppContextInfo Info { get; }
        bool IsServer { get; }

        object CallObjectMethod(string domain, string name, string methodName, params object[] args);
        object CallObjectProxyMethod(string domain, string name, string methodName, params object[] args);
        /// <summary>
        /// The generic overloads return the call result typed as T instead of object.
        /// </summary>
        T CallObjectMethod<T>(string domain, string name, string methodName, params object[] args);
        T CallObjectProxyMethod<T>(string domain, string name, string methodName, params object[] args);

        IpoObject CreateObject(string domain, string name);
        IpoObject CreateObject<T>();
        IpoObject CreateObject(Type t);
        IpoObject CreateObjectProxy(string domain, string name);
        IpoObject CreateObjectProxy<T>();
        IpoObject CreateObjectProxy(Type t);

        IpoCache Cache { get; }
        IpoDb Db { get; }

        poSystemParams SystemParams { get; }
        poAsyncHandle AsyncHandle { get; }
        bool IsAsync { get; }
        poSchemaApplication SchemaApplication { get; }

        IpoAppContext Clone();
        bool IsClone { get; }

        string PerformanceCounterID { get; }
    }

    /// <summary>
    /// Lets a type receive a context through a single Init call.
    /// </summary>
    public interface IpoAppContextInit
    {
        void Init(IpoAppContext appContext);
    }
}
