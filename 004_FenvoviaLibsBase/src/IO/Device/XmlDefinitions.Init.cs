/*
 * XmlDefinitionsFactory lists the XML definition schema items that poSchemaManager reports for the
 * current app context, and builds instances through poSys.Create. Every member passes AppContext,
 * which stays null until IpoAppContextInit.Init is called, so Init must run first.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Helpers.XmlDefinitions;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Devices
{
    class XmlDefinitionsFactory : IpoXmlDefinitionsFactory, IpoAppContextInit
    {
        public IpoAppContext AppContext { get; private set; }

        void IpoAppContextInit.Init(IpoAppContext appContext) { AppContext = appContext; }

        public Dictionary<Type, string> XmlDefinitionsList()
        {
            var result = new Dictionary<Type, string>();

            // The items' runtime types become the dictionary keys, so Add throws if two items
            // share a type.
            foreach (var i in poSchemaManager.Instance.GetItems<poSchemaXmlDefinitionAttribute, poSchemaXmlDefinition>(this.AppContext))
                result.Add(i.GetType(), i.Description);

            return result;
        }

        public T Create<T>(Type type) where T : poSchemaXmlDefinition
        {
            // The cast throws InvalidCastException if the created object is not a T.
            return (T)poSys.Create(type, AppContext);
        }

        public T Create<T>() where T : poSchemaXmlDefinition
        {
            return (T)poSys.Create(typeof(T), AppContext);
        }

        public poSchemaXmlDefinition Create(Type type)
        {
            return (poSchemaXmlDefinition)poSys.Create(type, AppContext);
        }
    }
}
