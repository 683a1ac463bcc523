/*
 * Lets script code create, load and save data object collections for a business object named by
 * domain and name. The collection type is found from the schema type by walking its base chain for
 * a generic argument that derives from poDataObjectsCollection, and is cached per instance.
 * Loading and saving call named methods on the business object through the app context's
 * CallObjectMethod (GetPath, Get, New, Save, SavePath, ExternalDataFix), and the storage they
 * return is wrapped by poDataObjectsFactory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scDataObjectsFactory
    {
        private Fenvovia.Libs.Base.Interfaces.IpoAppContext m_AppContext;

        /// <summary>
        /// Cache from the upper-cased "DOMAIN;NAME" key to the resolved collection type; every read
        /// and write goes under a lock on m_oDTypes.
        /// </summary>
        private Dictionary<string, Type> m_dTypes;
        private object m_oDTypes;

        public scDataObjectsFactory(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext)
        {
            m_AppContext = appContext;

            m_dTypes = new Dictionary<string, Type>();
            m_oDTypes = new object();
        }

        public Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection Create(string domain, string name)
        {         
            return Create(domain, name, null);
        }

        private Type GetDataObjectType(string domain, string name)
        {
            // Upper-casing makes the cache case-insensitive: ("Sales", "Orders") and ("SALES",
            // "orders") both give "SALES;ORDERS". A null domain or name throws here.
            String sTypeKey = domain.ToUpper() + ";" + name.ToUpper();

            // The lock is released before the schema walk, so two threads that miss the same key
            // may both resolve it; the later write to the dictionary wins.
            lock (this.m_oDTypes)
            {
                if (this.m_dTypes.ContainsKey(sTypeKey))
                {
                    return this.m_dTypes[sTypeKey];
                }
            }

            Type t = Schema.poSchemaManager.Instance.SchemaGetType<poSchemaObjectAttribute> (domain, name);

            // Climbs from the schema type through its base types; the first generic type in the
            // chain with an argument that subclasses poDataObjectsCollection decides the result.
            // IsSubclassOf excludes poDataObjectsCollection itself, so only derived collection
            // types match.
            while (t != null)
            {
                if (t.IsGenericType)
                {
                    Type[] genArgs = t.GetGenericArguments();

                    foreach (Type dataObjectType in genArgs)
                    {
                        if (dataObjectType.IsSubclassOf(typeof(poDataObjectsCollection)))
                        {
                            lock (this.m_oDTypes)
                            {
                                this.m_dTypes[sTypeKey] = dataObjectType;
                            }

                            return dataObjectType;
                        }
                    }
                }

                t = t.BaseType;
            }

            // Null results are not cached, so a name that does not resolve repeats the schema walk
            // on every call.
            return null;
        }

        public Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection Create(string domain, string name, Fenvovia.Libs.Base.DataObjects.poDataObjectsStorage storage)
        {      
            // A null type from GetDataObjectType is handed to the factory as it is.
            poDataObjectsCollection dataObject = Libs.Base.DataObjects.poDataObjectsFactory.Create(m_AppContext, this.GetDataObjectType(domain, name), storage);

            // Constraints are switched off on every collection made by Create, and so by NewMaster
            // too; GetMasterByID and GetArray build through the factory directly and skip this
            // step.
            dataObject.Logic.DisableConstraints();

            return dataObject;
        }

        public Fenvovia.Libs.Base.poActionLogger Save(string domain, string name, Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection col)
        {
            // Whatever SavePath returns is passed unchanged to Save, together with the
            // collection's storage rather than the collection.
            Object path = m_AppContext.CallObjectMethod (domain, name, "SavePath");

            return m_AppContext.CallObjectMethod<poActionLogger> (domain, name, "Save", col.Storage, path);
        }

        public Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection NewMaster (string domain, string name)
        {
            // The business object's New method supplies a fresh storage, which Create wraps and
            // then disables constraints on.
            return (this.Create (domain, name, m_AppContext.CallObjectMethod<Libs.Base.DataObjects.poDataObjectsStorage> (domain, name, "New")));
        }

        public Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection GetMasterByID (string domain, string name, string id)
        {
            Type t = Schema.poSchemaManager.Instance.SchemaGetType<poSchemaObjectAttribute>(domain, name);
            // The schema type must implement IpoObjectLogicMaster; an unresolved (null) type also
            // fails this check, since IsAssignableFrom(null) is false.
            if (!typeof(IpoObjectLogicMaster).IsAssignableFrom(t))
            {
                throw new poException(poExceptionType.System, "Not supported master logic from bussiness object");
            }

            poDataObjectsGetPath path = m_AppContext.CallObjectMethod<poDataObjectsGetPath>(domain, name, "GetPath");

            // Narrows the business object's default path to the single record whose ID equals id.
            path.Filters.Add(new poDataObjectsGetPathFilter(poDataObjectsGetPathFilterKind.Equal, "ID", id));

            poDataObjectsStorage storage = m_AppContext.CallObjectMethod<poDataObjectsStorage>(domain, name, "Get", path);

            return Libs.Base.DataObjects.poDataObjectsFactory.Create(m_AppContext,
                this.GetDataObjectType(domain, name),
                storage);
        }

        public Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection GetArray (string domain, string name)
        {
            Type t = Schema.poSchemaManager.Instance.SchemaGetType<poSchemaObjectAttribute>(domain, name);
            // Same gate as GetMasterByID but for IpoObjectLogicArray; the default path is then
            // used with no extra filter.
            if (!typeof(IpoObjectLogicArray).IsAssignableFrom(t))
            {
                throw new poException(poExceptionType.System, "Not supported array logic from bussiness object");
            }

            poDataObjectsGetPath path = m_AppContext.CallObjectMethod<poDataObjectsGetPath>(domain, name, "GetPath");

            poDataObjectsStorage storage = m_AppContext.CallObjectMethod<poDataObjectsStorage>(domain, name, "Get", path);

            return Libs.Base.DataObjects.poDataObjectsFactory.Create(m_AppContext,
                this.GetDataObjectType(domain, name),
                storage);
        }

        public void ExternalDataFix (string domain, string name, Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection col)
        {
            // No auto-complete lock fields are given; the typed null local and a trailing null are
            // passed to the business object's ExternalDataFix.
            List<Enum> autoCompleteLockFields = null;

            m_AppContext.CallObjectMethod (domain, name, "ExternalDataFix", col, autoCompleteLockFields, null);
        }
    }
}
