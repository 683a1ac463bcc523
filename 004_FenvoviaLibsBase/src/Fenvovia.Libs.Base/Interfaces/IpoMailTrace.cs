/*
 * Stores and queries email trace records: it fetches them by arguments or by entity ID, saves one,
 * and deletes all of them or those with given IDs; each write returns a poActionLogger. The client
 * and server attributes give the same handler type.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Mail;
using System.Collections.Generic;


namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", "Fenvovia.Obj.Framework", "Fenvovia.Obj.Framework.LogicalObjects.poEmailTraceHandler")]
    [poServiceObjectServer("Fenvovia", "Fenvovia.Obj.Framework", "Fenvovia.Obj.Framework.LogicalObjects.poEmailTraceHandler")]
    public interface IpoMailTrace
    {
        List<poEmailTraceObject> Get(poEmailTraceArgs args);
        List<poEmailTraceObject> GetByEntityID(string entityID);
        poActionLogger Save(poEmailTraceObject traceObj);
        poActionLogger DeleteAll();
        poActionLogger DeleteByIDs(List<string> traceIDs);
    }
}
