/*
 * Contract for an extension that is called by method name with loose arguments, and returns either
 * an object or a value typed as T.
 */
using System;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoExtender
    {
        object InvokeMethod(string name, params Object[] args);

        T InvokeMethod<T>(string name, params Object[] args);
    }
}
