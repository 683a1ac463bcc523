/*
 * A factory contract that exposes schema items and string triples, and returns one poAppImport by
 * string ID. Both attributes name poAppImportsFactory.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.AppImports;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(poAppImportsFactory))]
    [poServiceObjectServer("Fenvovia", typeof(poAppImportsFactory))]
    public interface IpoAppImportsFactory
    {
        List<poSchemaItem> SchemaItems { get; }
        List<Tuple<string, string, string>> Items { get; }
        poAppImport Get(string id);
    }
}
