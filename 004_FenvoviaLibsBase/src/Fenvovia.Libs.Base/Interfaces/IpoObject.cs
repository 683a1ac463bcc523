/*
 * Base contract for late-bound objects: methods called by name return an object, a typed T or a
 * poAsyncHandle, and RealType exposes the concrete type behind the interface.
 */
using System;
using System.Security.Cryptography;


namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoObject : IDisposable
    {
        object InvokeMethod(string name, params object[] args);

        T InvokeMethod<T>(string name, params object[] args);

        poAsyncHandle InvokeMethodAsync(String name, params object[] args);

        Type RealType { get; }

    }
}
