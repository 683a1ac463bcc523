/*
 * Stands in for a poObject type without holding an instance. Each synchronous call creates a new
 * instance through poSys.Create, invokes the method and disposes the instance, so no state carries
 * over between calls. On the server, asynchronous calls are sent by reflection to a static method
 * on poServer; on the client they go through a synchronous call under a special method name.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Reflection;

namespace Fenvovia.Libs.Base
{
    internal class poObjectProxy : IpoObject, IDisposable
{       IpoAppContext _appContext;
        Type _type;

        internal poObjectProxy(IpoAppContext ipoAppContext, Type t)
        {
            _appContext = ipoAppContext;
            _type = t;
        }

        poObject GetObjectInstance()
        {
            return poSys.Create(_type, _appContext) as poObject;
        }

        /// <summary>
        /// The using block runs the instance's Clean even when the invoked method throws.
        /// </summary>
        object IpoObject.InvokeMethod(string name, params object[] args)
        {
            using (var obj = GetObjectInstance())
            {
                return obj.InvokeMethod(name, args);
            }
        }

        T IpoObject.InvokeMethod<T>(string name, params object[] args)
        {
            return (T)(this as IpoObject).InvokeMethod(name, args);
        }
        /// <summary>
        /// Nothing is held between calls, so there is nothing to release.
        /// </summary>
        void IDisposable.Dispose()
        {
        }

        poAsyncHandle IpoObject.InvokeMethodAsync(string name, params object[] args)
        {
            if (_appContext.IsServer)
            {
                // The type must carry poSchemaObjectAttribute, because its Domain and Name
                // identify the object to the server method.
                var att = _type.GetCustomAttribute<poSchemaObjectAttribute>();
                // Resolves poServer at runtime by assembly and type name and invokes its
                // non-public static method with a null target.
                return poSys.LoadType("Fenvovia.Libs.Server", "Fenvovia.Libs.Server.poServer")
                    .GetMethod("CallObjectMethodAsyncServer2Server", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.CreateInstance | BindingFlags.FlattenHierarchy | BindingFlags.Instance)
                    .Invoke(null, new object[] { _appContext.Info, att.Domain, att.Name, name, args }) as poAsyncHandle;
            }
            else
            {
                return (poAsyncHandle)(this as IpoObject).InvokeMethod("!@#$%Async%$#@!", args);
            }
        }

        /// <summary>
        /// Reports the proxied type rather than poObjectProxy.
        /// </summary>
        Type IpoObject.RealType { get { return _type; } }
    }
}
