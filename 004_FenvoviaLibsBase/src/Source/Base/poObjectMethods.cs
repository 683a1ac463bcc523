#define TRANSACTION
using System;
using System.Collections.Generic;
using System.Reflection;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Extensibility;
using System.ComponentModel;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Helpers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class poObjectMethods
    {
        private class InternalObjectMethodPack
        {
            public string Name { get; set; }
            public MethodInfo Method { get; set; }
            public bool Transactional { get; set; }
            public bool NoLogging { get; set; }
        }

        private class InternalObjectMethodsPack
        {
            public List<InternalObjectMethodPack> List { get; set; }

            public InternalObjectMethodsPack()
            {
                List = new List<InternalObjectMethodPack>();
            }
        }

        private class ObjectMethodPack
        {
            private object instance;
            public object Instance { get { return instance; } set { instance = value; } }
            private MethodInfo method;
            public MethodInfo Method { get { return method; } set { method = value; } }
            private bool transactional;
            public bool GetTransactional() { return transactional; }
            public void SetTransactional(bool value) { transactional = value; }
            private bool noLogging;
            public bool GetNoLogging() { return noLogging; }
            public void SetNoLogging(bool value) { noLogging = value; }
        }

        protected static bool BanOn;
        private object ownerObject;
        private SortedDictionary<string, ObjectMethodPack> objectMethodsDictionary;
        private string message;
        private string objectType;
        private IpoAppContext appContext;

        // Lazy Load
        private static SortedDictionary<string, InternalObjectMethodsPack> objectMethodsPackDictionary = new SortedDictionary<string, InternalObjectMethodsPack>();
        private static object @lock = new object();

        public poObjectMethods(object owner, IpoAppContext appContext, string message)
        {
            objectMethodsDictionary = new SortedDictionary<string, ObjectMethodPack>();
            this.appContext = appContext;
            ownerObject = owner;
            this.message = message;
            objectType = ownerObject.GetType().FullName;
            var attribs = ownerObject.GetType().GetCustomAttributes(typeof(poRegisterSchemaItemAttribute), true) as poRegisterSchemaItemAttribute[];
            if (attribs.Length > 0) objectType = "(" + attribs[0].NamedArgs["Domain"].ToString() + ":" + attribs[0].NamedArgs["Name"].ToString() + ")";
            else objectType = "(" + objectType + ")";
            CheckCache(owner);
        }

        public void SetTypeMessage(string text)
        {
            objectType = "(" + text + ")";
        }

        private void CheckCache(object owner)
        {
            InternalObjectMethodsPack pack = null;
            lock (@lock)
            {
                string key = appContext == null ? owner.GetType().GUID.ToString() + ".null" : owner.GetType().GUID.ToString() + "." + appContext.IsServer.ToString();
                if (!objectMethodsPackDictionary.TryGetValue(key, out pack))
                {
                    pack = new InternalObjectMethodsPack();
                    var methodInfos = owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (var methodInfo in methodInfos)
                    {
                        var attribs = methodInfo.GetCustomAttributes(typeof(poObjectMethodAttribute), true) as poObjectMethodAttribute[];
                        if (attribs.Length > 0)
                        {
                            if (appContext != null)
                            {
                                if (appContext.IsServer)
                                {
                                    if (attribs[0].Kind == poObjectMethodKind.Client) continue;
                                }
                                else
                                {
                                    if (attribs[0].Kind == poObjectMethodKind.Server) continue;
                                }
                            }
                            var m = new InternalObjectMethodPack()
                            {
                                Name = attribs[0].Name,
                                Method = methodInfo,
                                Transactional = attribs[0].Transactional,
                                NoLogging = attribs[0].NoLogging,
                            };
                            pack.List.Add(m);
                        }
                    }
                    objectMethodsPackDictionary[key] = pack;
                }
            }
            foreach (var m in pack.List)
            {
                objectMethodsDictionary[m.Name] = new ObjectMethodPack()
                {
                    Instance = owner,
                    Method = m.Method,
                };
                objectMethodsDictionary[m.Name].SetTransactional(m.Transactional);
                objectMethodsDictionary[m.Name].SetNoLogging(m.NoLogging);
            }
        }

        public void AddObjectMethods(object graph)
        {
            CheckCache(graph);
        }

        #region InvokeMethod

        public object ObjectInvokeMethod(IpoObjectMethodsCustomization customization, string name, string aliasName, params object[] args)
        {
            return StartMethod(customization, name, aliasName, args);
        }

        public object InvokeMethod(string name, string aliasName, params object[] args)
        {
            return StartMethod(null, name, aliasName, args);
        }

        #region StartMethod
        private object StartMethod(IpoObjectMethodsCustomization customization, string name, string aliasName, params object[] args)
        {
            var ownerObjectLogic = ownerObject as poObjectLogic;
            var ownerPresenter = ownerObject as IpoPresenter;
            bool noLogging = false;
            object[] logLinkList = poSys.WriteLogStart(poSysLogScale.Low, "{2} Method: {0}:{1}", objectType, aliasName, message);
            try
            {
                if (!objectMethodsDictionary.ContainsKey(name)) throw new poException(poExceptionType.System, string.Format("Invalid method <{0}> , object <{1}>", name, ownerObject.GetType().FullName));
                noLogging = objectMethodsDictionary[name].GetNoLogging();
                if (!noLogging)
                {
                    if (BanOn) System.Threading.Thread.Sleep(300);
                }
                IpoDb db = null;
#if TRANSACTION
                if (objectMethodsDictionary[name].GetTransactional())
                {
                    db = appContext.GetService<IpoDb>();
                    db.BeginTransaction();
                }
#endif
                try
                {
                    if ((ownerObjectLogic != null) && !string.IsNullOrWhiteSpace(ownerObjectLogic.SchemaDomain) && !string.IsNullOrWhiteSpace(ownerObjectLogic.SchemaName))
                        poSys.ExtensionCall(appContext, () =>
                        {
                            foreach (var ox in poExtensionsManager.Instance.GetList<poExtensionObjectLogic>(appContext.SchemaApplication.DomainKey, ownerObjectLogic.SchemaDomain, ownerObjectLogic.SchemaName, "Fenvovia.ObjectLogicMethod", appContext))
                            {
                                ox.BeforeInvokeMethod(objectMethodsDictionary[name].Method.Name, args);
                                ox.BeforeInvokeMethod(ownerObjectLogic, objectMethodsDictionary[name].Method.Name, args);
                            }
                        }
                    );

                    if ((ownerPresenter != null) && !string.IsNullOrWhiteSpace(ownerPresenter.SchemaDomain) && !string.IsNullOrWhiteSpace(ownerPresenter.SchemaName))
                        poSys.ExtensionCall(appContext, () =>
                        {
                            foreach (var ox in poExtensionsManager.Instance.GetList<poExtensionPresenter>(appContext.SchemaApplication.DomainKey, ownerPresenter.SchemaDomain, ownerPresenter.SchemaName, "Fenvovia.PresenterMethod", appContext))
                            {
                                ox.BeforeInvokeMethod(objectMethodsDictionary[name].Method.Name, args);
                                ox.BeforeInvokeMethod(ownerPresenter, objectMethodsDictionary[name].Method.Name, args);
                            }
                        }
                    );

                    object res = null;

                    if (args == null) args = new object[1];
                    if ((customization != null) && !customization.IsEmpty) res = customization.InvokeMethod(objectMethodsDictionary[name].Method.Name, objectMethodsDictionary[name].Method, args, () => objectMethodsDictionary[name].Method.Invoke(objectMethodsDictionary[name].Instance, args));
                    else res = objectMethodsDictionary[name].Method.Invoke(objectMethodsDictionary[name].Instance, args);
                    if ((ownerObjectLogic != null) && !string.IsNullOrWhiteSpace(ownerObjectLogic.SchemaDomain) && !string.IsNullOrWhiteSpace(ownerObjectLogic.SchemaName))
                        poSys.ExtensionCall(appContext, () =>
                        {
                            foreach (var ox in poExtensionsManager.Instance.GetList<poExtensionObjectLogic>(appContext.SchemaApplication.DomainKey, ownerObjectLogic.SchemaDomain, ownerObjectLogic.SchemaName, "Fenvovia.ObjectLogicMethod", appContext))
                            {
                                res = ox.AfterInvokeMethod(objectMethodsDictionary[name].Method.Name, args, res);
                                res = ox.AfterInvokeMethod(ownerObjectLogic, objectMethodsDictionary[name].Method.Name, args, res);
                            }
                        }
                    );
                    if ((ownerPresenter != null) && !string.IsNullOrWhiteSpace(ownerPresenter.SchemaDomain) && !string.IsNullOrWhiteSpace(ownerPresenter.SchemaName))
                        poSys.ExtensionCall(appContext, () =>
                        {
                            foreach (var ox in poExtensionsManager.Instance.GetList<poExtensionPresenter>(appContext.SchemaApplication.DomainKey, ownerPresenter.SchemaDomain, ownerPresenter.SchemaName, "Fenvovia.PresenterMethod", appContext))
                            {
                                res = ox.AfterInvokeMethod(objectMethodsDictionary[name].Method.Name, args, res);
                                res = ox.AfterInvokeMethod(ownerPresenter, objectMethodsDictionary[name].Method.Name, args, res);
                            }
                        }
                    );
#if TRANSACTION
                    if (objectMethodsDictionary[name].GetTransactional())
                    {
                        db.SpecialCommand("SafeCommitOn");
                        db.Commit();
                    }
#endif
                    return res;
                }
                catch
                {
#if TRANSACTION
                    if (objectMethodsDictionary[name].GetTransactional())
                    {
                        db.RollBack();
                    }
#endif
                    throw;
                }
            }
            finally
            {
                if (!noLogging)
                {
                    poTrace.LinklogObjectMethodCall(logLinkList, appContext);
                    poSys.WriteLogEnd(logLinkList);
                }
            }
        }
        #endregion

        #endregion
    }
}
