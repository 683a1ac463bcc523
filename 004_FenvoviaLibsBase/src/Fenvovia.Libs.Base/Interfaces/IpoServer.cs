/*
 * Disposable server contract that invokes a named method on an object found by domain and name, or
 * by alias.
 */
using System;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoServer : IDisposable
    {
        Object InvokeObjectMethod(bool isAlias, string domain, string name, string methodName, params object[] args);
    }
}
