/*
 * Carries an extension menu's raw bytes and fetches one by menu ID through the application
 * context's object-method call, returning whatever poExtensionMenuItem that call yields.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base
{
    [Serializable()]
    public class poExtensionMenuItem : IpoCacheItem
    {
        private byte[] _data;
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public static poExtensionMenuItem GetExtMenu(IpoAppContext appContext, string menuID) 
        {
            return appContext.CallObjectMethod<poExtensionMenuItem>("Fenvovia", "MenuExtensions", "GetExtMenu", menuID);
        }
    }
}
