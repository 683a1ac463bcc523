using System;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
  #region poDBStorageBase

  public abstract class poDBStorageBase : IpoDBStorage, IpoAppContextInit
  {
    #region Constants

    /// <summary>
    /// poDBStorageClient replaces a null or empty key1 or key2 with this text before sending, so a
    /// missing key is stored and matched as this fixed value rather than as null.
    /// </summary>
    protected const string Empty = "EMPTY - {B77421D3-EFF0-40E9-818E-7E36848FC9EB}";

    #endregion Constants

    #region Properties

    /// <summary>
    /// The setter is public, so Init is not the only place that can set or replace the context.
    /// </summary>
    public IpoAppContext AppContext
    {
      get;
      set;
    } // AppContext

    #endregion Properties

    #region Methods

    #region Public

    #region Get

    public abstract poDBStorageData Get(string ID);


    #endregion Get

    #region GetName

    public abstract string GetName(string ID);

    #endregion GetName

    #region Get

    public abstract poDBStorageData Get(string domain, string name, string key1, string key2);

    #endregion Get

    #region Save

    /// <summary>
    /// When userID is null or empty, poDBStorageClient fills in the context user; the string result
    /// is whatever the remote Save returns.
    /// </summary>
    public abstract string Save(string ID, string domain, string name, string userID, string key1, string key2, poDBStorageData data);

    #endregion Save

    #region Delete

    public abstract void Delete(string ID);

    #endregion Delete

    #region GetDataByDomainAndKey

    public abstract poDBStorageInfoList GetDataByDomainAndKey(string domain, string key1, string key2);

    #endregion GetDataByDomainAndKey

    #region ExistsSameName

    public abstract poDBStorageInfo ExistsSameName(string excludeID, string domain, string name, string key1, string key2);

    #endregion ExistsSameName

    #endregion Public

    #region Interfaces

    #region IpoAppContextInit

    /// <summary>
    /// Stores the context used by every subclass override; until this runs, AppContext is null.
    /// </summary>
    public void Init(IpoAppContext appContext)
    {
      this.AppContext = appContext;
    } // Init

    #endregion IpoAppContextInit

    #endregion Interfaces

    #endregion Methods
  } // poDBStorageBase

  #endregion poDBStorageBase
}
