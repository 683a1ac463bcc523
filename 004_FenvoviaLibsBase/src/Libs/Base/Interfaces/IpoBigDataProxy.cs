/*
 * Two disposable contracts for invoking methods by name. The proxy calls a method on a domain and
 * name target directly, or returns an object already bound to that target, so later calls on it
 * need only the method name.
 */
using Fenvovia.Libs.Base.Attributes;
using System;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoBigDataObject : IDisposable
    {
        object InvokeMethod(string methodName, params object[] args);
        T InvokeMethod<T>(string methodName, params object[] args);
    }

    public interface IpoBigDataProxy : IDisposable
    {
        object InvokeMethod(string domain, string name, string methodName, params object[] args);
        T InvokeMethod<T>(string domain, string name, string methodName, params object[] args);
        IpoBigDataObject CreateProxy(string domain, string name);
    }
}
