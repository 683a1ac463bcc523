/*
 * Implements the DBStorage contract by sending each call to the remote "Fenvovia"/"DBStorage"
 * object through a proxy that is created and disposed per call. The key-based methods replace a
 * null or empty key1 or key2 with the Empty constant before sending, so the remote side never
 * receives them missing. Save also fills in the current context user when userID is blank.
 * ID-based calls pass the ID through unchanged. Every method reads this.AppContext, so Init must
 * run first, or creating the proxy throws NullReferenceException.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
  #region poDBStorageClient

  public class poDBStorageClient : poDBStorageBase
  {
    #region Overrides

    #region Get

    public override poDBStorageData Get(string ID)
    {
      using (IpoObject obj = this.AppContext.CreateObjectProxy("Fenvovia", "DBStorage"))
      {
        // The ID overload calls the remote method "GetByID", while the key overload calls "Get".
        return obj.InvokeMethod<poDBStorageData>("GetByID", new object[] { ID });
      }
    }

    #endregion Get

    #region GetName

    public override string GetName(string ID)
    {
      using (IpoObject obj = this.AppContext.CreateObjectProxy("Fenvovia", "DBStorage"))
      {
        return obj.InvokeMethod<string>("GetName", new object[] { ID });
      }
    }

    #endregion GetName

    #region Get

    public override poDBStorageData Get(string domain, string name, string key1, string key2)
    {
      // For example, key1 null and key2 "A" are sent as Empty and "A", which matches entries that
      // were saved with key1 left empty.
      if (string.IsNullOrEmpty(key1))
        key1 = Empty;
      if (string.IsNullOrEmpty(key2))
        key2 = Empty;

      using (IpoObject obj = this.AppContext.CreateObjectProxy("Fenvovia", "DBStorage"))
      {
        return obj.InvokeMethod<poDBStorageData>(
          "Get", new object[] { domain, name, key1, key2 });
      }
    }

    #endregion Get

    #region Save

    public override string Save(string ID, string domain, string name, string userID, string key1, string key2, poDBStorageData data)
    {
      if (string.IsNullOrEmpty(key1))
        key1 = Empty;
      if (string.IsNullOrEmpty(key2))
        key2 = Empty;
      // A blank userID becomes the context's UserID, so an entry saved with no user is stored
      // under the current user.
      if (string.IsNullOrEmpty(userID))
        userID = this.AppContext.Info.UserID;

      using (IpoObject obj = this.AppContext.CreateObjectProxy("Fenvovia", "DBStorage"))
      {
        // Returns the string produced by the remote Save unchanged.
        return obj.InvokeMethod<string>(
          "Save", new object[] { ID, domain, name, userID, key1, key2, data });
      }
    }

    #endregion Save

    #region GetDataByDomainAndKey

    public override poDBStorageInfoList GetDataByDomainAndKey(string domain, string key1, string key2)
    {
      if (string.IsNullOrEmpty(key1))
        key1 = Empty;
      if (string.IsNullOrEmpty(key2))
        key2 = Empty;

      using (IpoObject obj = this.AppContext.CreateObjectProxy("Fenvovia", "DBStorage"))
      {
        return obj.InvokeMethod<poDBStorageInfoList>(
          "GetDataByDomainAndKey", new object[] { domain, key1, key2 });
      }
    }

    #endregion GetDataByDomainAndKey

    #region ExistsSameName

    /// <summary>
    /// Only the two keys are normalized; excludeID, domain and name are sent exactly as given.
    /// </summary>
    public override poDBStorageInfo ExistsSameName(string excludeID, string domain, string name, string key1, string key2)
    {
      if (string.IsNullOrEmpty(key1))
        key1 = Empty;
      if (string.IsNullOrEmpty(key2))
        key2 = Empty;

      using (IpoObject obj = this.AppContext.CreateObjectProxy("Fenvovia", "DBStorage"))
      {
        return obj.InvokeMethod<poDBStorageInfo>(
          "ExistsSameName", new object[] { excludeID, domain, name, key1, key2 });
      }
    }

    #endregion ExistsSameName

    #region Delete

    public override void Delete(string ID)
    {
      // Deletes by ID alone, with no key normalization.
      using (IpoObject obj = this.AppContext.CreateObjectProxy("Fenvovia", "DBStorage"))
      {
        obj.InvokeMethod("Delete", new object[] { ID });
      }
    }

    #endregion Delete

    #endregion Overrides
  } // poDBStorageClient

  #endregion poDBStorageClient
}
