/*
 * Stores and loads one settings object per definition class through an "XmlDefinitions" object
 * call, keyed by the class's unique name, a work area and a machine name. The app context sets up
 * each definition through the explicit IpoAppContextInit.Init, which fills in defaults and then
 * runs the virtual Init hook for subclasses. GetCore and SaveCore pick a direct or proxy call by
 * whether the context is a server. The generic subclass fixes the data type and casts what GetCore
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers.XmlDefinitions
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaXmlDefinitionAttribute : poRegisterSchemaItemAttribute
    {
        public poSchemaXmlDefinitionAttribute(string domain, string name) : base(domain, name)
        {
        }

        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
        }
    }

    [Serializable]
    public class poSchemaXmlDefinitionData
    {
        public poSchemaXmlDefinitionData()
        {
            // Every new data object gets an ID when it is constructed, including the fallback
            // instance that GetCore returns.
            ID = poSys.SequentialGuid();
        }

        public string ID { get; set; }
    }

    public class poSchemaXmlDefinitionElement
    {
        public string PropertyName { get; set; }
        public string Description { get; set; }
        public Type DataType { get; set; }
    }

    public abstract class poSchemaXmlDefinition : IpoAppContextInit
    {
        public abstract Type XmlDataType { get; }

        #region Context

        protected IpoAppContext AppContext { get; private set; }

        /// <summary>
        /// Defaults are set before Init() so that subclass overrides can change Description, Kind
        /// or the sensitivity flags and add to Elements. Elements can only be created here because
        /// its setter is private. GetCore and SaveCore read AppContext, so this must run before
        /// them.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            AppContext = appContext;
            ScopeSensitive = true;

            Description = "Xml Description";
            Kind = poXmlDefinitionKind.Single;
            Elements = new List<poSchemaXmlDefinitionElement>();

            Init();
        }

        protected virtual void Init()
        {
        }

        public string Description { get; protected set; }

        /// <summary>
        /// Se verdadeira, torna o dado sensivel ao PylonWork e Landscape (Base de dados)
        /// </summary>
        public bool ScopeSensitive { get; set; }

        /// <summary>
        /// Se verdadeira, torna o dado sensivel a Estação (Computador)
        /// </summary>
        public bool ComputerSensitive { get; set; }

        public string KeyValue { get { return poSys.TypeFullNameToUniqueName(this.GetType()); } }

        /// <summary>
        /// When ScopeSensitive is false, every work area sends the same empty-Guid string, so they
        /// all share one key.
        /// </summary>
        public string WorkAreaValue
        {
            get
            {
                if (ScopeSensitive)
                    return AppContext.Info.WorkArea;
                else
                    return Guid.Empty.ToString();
            }
        }

        /// <summary>
        /// ComputerSensitive starts out false, so unless a subclass sets it, every machine sends
        /// the same empty-Guid string.
        /// </summary>
        public string StationNameValue
        {
            get
            {
                if (ComputerSensitive)
                    return Environment.MachineName;
                else
                    return Guid.Empty.ToString();
            }
        }

        public poXmlDefinitionKind Kind { get; set; }
        public List<poSchemaXmlDefinitionElement> Elements { get; private set; }
        #endregion

        /// <summary>
        /// The arguments are sent in the order key, work area, station. If poSys.IsNull finds no
        /// result, a new XmlDataType instance is built with its parameterless constructor and is
        /// not saved.
        /// </summary>
        public poSchemaXmlDefinitionData GetCore()
        {
            object current = null;

            if (this.AppContext.IsServer)
                current = this.AppContext.CallObjectMethod("Fenvovia", "XmlDefinitions", "Get", new object[] { this.KeyValue, this.WorkAreaValue, this.StationNameValue });
            else
                current = this.AppContext.CallObjectProxyMethod("Fenvovia", "XmlDefinitions", "Get", new object[] { this.KeyValue, this.WorkAreaValue, this.StationNameValue });

            if (!poSys.IsNull(current))
                return (poSchemaXmlDefinitionData)current;

            return (poSchemaXmlDefinitionData)Activator.CreateInstance(this.XmlDataType);
        }

        /// <summary>
        /// The arguments follow GetCore's order, with the data appended as the fourth one.
        /// </summary>
        public void SaveCore(poSchemaXmlDefinitionData data)
        {
            if (this.AppContext.IsServer)
                this.AppContext.CallObjectMethod("Fenvovia", "XmlDefinitions", "Save", new object[] { this.KeyValue, this.WorkAreaValue, this.StationNameValue, data });
            else
                this.AppContext.CallObjectProxyMethod("Fenvovia", "XmlDefinitions", "Save", new object[] { this.KeyValue, this.WorkAreaValue, this.StationNameValue, data });
        }

        public poSchemaXmlDefinitionElement GetXmlDefinitionElement(System.Type dataType, string fieldName)
        {
            // A match needs both the exact DataType and the same PropertyName; otherwise this
            // returns null.
            return this.Elements.FirstOrDefault(p => p.DataType.Equals(dataType) && p.PropertyName == fieldName);
        }
    }

    public abstract class poSchemaXmlDefinition<T> : poSchemaXmlDefinition
        where T : poSchemaXmlDefinitionData
    {
        public T Get()
        {
            // The cast throws if the returned object is not a T.
            return (T)base.GetCore();
        }

        public void Save(T data)
        {
            base.SaveCore((poSchemaXmlDefinitionData)data);
        }

        public override Type XmlDataType
        {
            get { return typeof(T); }
        }
    }
}
