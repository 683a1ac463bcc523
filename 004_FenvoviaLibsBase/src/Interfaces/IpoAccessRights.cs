/*
 * Implements the access-rights service by forwarding each call to the remote AccessRights object
 * through the application context, and caches only the current user's rights. Init must be called
 * first, because every other method reads appContext.
 */
using System;

namespace Fenvovia.Libs.Base.Interfaces
{
    using Fenvovia.Libs.Base.Helpers;
    using Fenvovia.Libs.Base.Interfaces;

    internal class clsInModules : IpoAccessRights, IpoAppContextInit
    {
        protected IpoAppContext appContext;

        public poAccessRightsList GetGroupAccessRights(string sGroupID)
        {
            return appContext.CallObjectProxyMethod<poAccessRightsList>(                "Fenvovia", "AccessRights", "GetGroupAccessRights",
                sGroupID);
        }

        public poAccessRightsList GetUserAccessRights()
        {
            // A fixed key keeps at most one cached entry, and the lambda fills it from the remote
            // call when the cache has to build it.
            return appContext.Cache.Get<AccessRightsCache>(Guid.Empty.ToString(), (c) => {
                var ret = new AccessRightsCache();
                ret.Items = appContext.CallObjectProxyMethod<poAccessRightsList>(
                    "Fenvovia", "AccessRights", "GetUserAccessRights");
                return ret;
                }).Items;
        }

        public void SaveGroupAccessRights(string sGroupID, poAccessRightsList items)
        {
            // The returned value is discarded, and saving here leaves the cached user rights
            // untouched until ClearCache runs.
            appContext.CallObjectProxyMethod<poAccessRightsList>(                "Fenvovia", "AccessRights", "SaveGroupAccessRights",
                sGroupID, items);
        }

        public bool DeleteGroupAccessRights(string sGroupID)
        {
            return appContext.CallObjectProxyMethod<bool>(                "Fenvovia", "AccessRights", "DeleteGroupAccessRights",
                sGroupID);
        }

        public void Init(IpoAppContext appContext)
        {
            this.appContext = appContext;
        }

        public void ClearCache()
        {
            // Drops the cached user rights, so GetUserAccessRights has to build the entry again.
            appContext.Cache.Clear<AccessRightsCache>();
        }

        /// <summary>
        /// Wraps the list so it can be stored in the cache as an IpoCacheItem.
        /// </summary>
        private class AccessRightsCache : IpoCacheItem
        {
            public poAccessRightsList Items { get; set; }
        }
    }
}
