/*
 * Implements DMLTouchCustomization's save and delete operations by forwarding each call to the
 * TouchCustomization object through the application context's proxy call, passing the arguments
 * through unchanged except the kind.
 */
using System;
using Fenvovia.Libs.Base.Touch;

namespace Fenvovia.Libs.Base.Touch
{
    internal class poTouchCustomization : DMLTouchCustomization
    {
        public override void Save(string stationName, string scope, poTouchCustKind kind, string name, string key1, string key2, short TS, byte[] data)
        {
            // The kind is sent as its enum member name via ToString, not as its numeric value.
            this.AppContext.CallObjectProxyMethod("Fenvovia", "TouchCustomization", "Save", stationName, scope, kind.ToString(), name, key1, key2, TS, data);
        }

        public override void Delete(string stationName, string scope, poTouchCustKind kind, string name, string key1, string key2, short TS)
        {
            this.AppContext.CallObjectProxyMethod("Fenvovia", "TouchCustomization", "Delete", stationName, scope, kind.ToString(), name, key1, key2, TS);
        }

        public override void DeleteAllStation(string stationName)
        {
            this.AppContext.CallObjectProxyMethod("Fenvovia", "TouchCustomization", "DeleteAllStation", stationName);
        }

    }
}
