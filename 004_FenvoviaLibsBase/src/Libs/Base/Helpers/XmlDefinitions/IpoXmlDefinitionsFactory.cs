/*
 * Declares a Single/List kind enum and a factory that maps types to strings and creates
 * poSchemaXmlDefinition instances, either by generic argument or by Type value. Both attributes
 * name the same XmlDefinitionsFactory type.
 */
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Attributes;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers.XmlDefinitions
{
    public enum poXmlDefinitionKind
    {
        Single,
        List
    }

    [poServiceObjectClient("Fenvovia", typeof(Fenvovia.Libs.Base.Devices.XmlDefinitionsFactory))]
    [poServiceObjectServer("Fenvovia", typeof(Fenvovia.Libs.Base.Devices.XmlDefinitionsFactory))]
    public interface IpoXmlDefinitionsFactory
    {
        Dictionary<Type, string> XmlDefinitionsList();
        T Create<T>(Type t) where T : poSchemaXmlDefinition;
        T Create<T>() where T : poSchemaXmlDefinition;
        poSchemaXmlDefinition Create(Type t);
    }
}
