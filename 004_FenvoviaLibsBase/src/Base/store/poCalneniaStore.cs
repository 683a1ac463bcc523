/*
 * The store service contract and the UI contract that feeds it. Listing, existence checks,
 * creation and updates take a domain and two keys. Download, delete, fetch and rating address one
 * item by its GUID string, and screenshots add a short number. Both attributes map to the same
 * poPylonStore type. The UI contract supplies the domain, the keys and the item to upload, and it
 * receives downloaded bytes.
 */
using Fenvovia.Libs.Base.Attributes;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Store
{
    [poServiceObjectClient("Fenvovia", typeof(poPylonStore))]
    [poServiceObjectServer("Fenvovia", typeof(poPylonStore))]
    public interface IpoCalneniaStore
    {
        /// <summary>
        /// Returns the items under domain, key1 and key2.
        /// </summary>
        List<poStoreItemInfo> GetItemsList(string domain, string key1, string key2);
        List<poStoreItemInfo> FilterStoreItems(List<poStoreItemInfo> list);
        List<poStoreItemInfo> FilterItemVersions(List<poStoreItemInfo> list, string itemID);
        /// <summary>
        /// Returns a list of matches for itemID under the domain and keys, not a bool.
        /// </summary>
        List<poStoreItemInfo> CheckItemExists(string domain, string key1, string key2, string itemID);
        bool CreateItem(string domain, string key1, string key2, poStoreItemInfo item, byte[] data);
        bool UploadItemScreenshot(string guid, Int16 screenshotNo, byte[] screenshotData);
        bool DeleteItemScreenshot(string guid, Int16 screenshotNo);
        /// <summary>
        /// This overload takes no content bytes; the next one also passes the item data.
        /// </summary>
        bool UpdateItem(string domain, string key1, string key2, poStoreItemInfo item);
        bool UpdateItem(string domain, string key1, string key2, poStoreItemInfo item, byte[] data);
        byte[] DownloadItem(string itemGuid);
        byte[] DownloadItemScreenshot(string itemGuid, Int16 screenshotNo);
        bool DeleteItem(string itemGuid);
        poStoreItemInfo GetItem(string itemGuid);
        bool RateItem(string itemGuid, Int16 rating);
    }

    /// <summary>
    /// GetStoreDomain and the two key getters supply the values for the domain, key1 and key2
    /// parameters of IpoCalneniaStore.
    /// </summary>
    public interface IpoCalneniaStoreUI
    {
        string GetStoreDomain();
        string GetStoreKey1();
        string GetStoreKey2();

        poUploadStoreItemInfo GetStoreItemToUpload();
        void SaveStoreDownloadedItem(byte[] data);
    }
}
