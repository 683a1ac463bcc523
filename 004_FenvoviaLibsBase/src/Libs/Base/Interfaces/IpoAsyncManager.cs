/*
 * Async management is split into two contracts. The base one is hidden from IntelliSense by
 * EditorBrowsable Never and covers active thread counts, async handles, pin status, and storage
 * items keyed by handle ID. The server one adds saving a described result and reading a stored
 * exception.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Helpers.IO;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Interfaces
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IpoAsyncManagerBase
    {
        int GetActiveThreads();
        List<poAsyncHandle> GetAsyncThreads();
        short GetPinStatus(poAsyncHandle handle);
        void DeleteStorageItem(string asyncHandleID);
        poMemoryStream GetStorageItemData(string asyncHandleID);
        void DeleteAllStorageItems();
        List<poAsyncStorageItem> GetStorageItems();
        poAsyncStorageItem GetStorageItem(string asyncHandleID);
    }

    /// <summary>
    /// The server attribute gives assembly and type names as strings instead of typeof, so this
    /// assembly needs no compile-time reference to that type.
    /// </summary>
    [poServiceObjectServer("Fenvovia", "Fenvovia.Libs.Server", "Fenvovia.Libs.Server.Helpers.poAsyncManager")]
    public interface IpoAsyncManagerServer : IpoAsyncManagerBase
    {
        void Save(string description, string kind, bool isException, poAsyncResult data);
        Exception GetStorageItemException(string asyncHandleID);
    }
}
