/*
 * The touch customization service contract, bound to client and server types through attributes.
 * Entries are keyed by station name, scope, kind, name and two keys, and their content travels as
 * byte arrays.
 */
using Fenvovia.Libs.Base.Attributes;
using System;
using System.Data;

namespace Fenvovia.Libs.Base.Touch
{
    [poServiceObjectClient("Fenvovia", typeof(poTouchCustomization))]
    [poServiceObjectServer("Fenvovia", typeof(ControlPanel.poTouchCustomization))]
    public interface IpoTouchCustomization
    {
        /// <summary>
        /// key1 and key2 default to poSys.EmptyGUID when omitted; Save and Delete have no defaults,
        /// so callers must pass both keys.
        /// </summary>
        byte[] Get(string stationName, string scope, poTouchCustKind kind, string name, string key1 = poSys.EmptyGUID, string key2 = poSys.EmptyGUID);
        /// <summary>
        /// isdefault is an Int16 flag.
        /// </summary>
        void Save(string stationName, string scope, poTouchCustKind kind, string name, string key1, string key2, Int16 isdefault, Byte[] data);
        void Delete(string stationName, string scope, poTouchCustKind kind, string name, string key1, string key2, Int16 isdefault);
        DataTable GetAllByStation(string stationName);
        void DeleteAllStation(string stationName);

    }
}
