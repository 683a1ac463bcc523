/*
 * Serializable carriers for DBStorage payloads and the lists that cross the remote calls.
 * poDBStorageData holds the raw bytes and a version number. poDBStorageInfo pairs an entry's ID
 * and name with its data. Two List subclasses hold many of each for calls that return several
 * results, such as GetDataByDomainAndKey.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
  #region poDBStorageData

  [Serializable()]
  public class poDBStorageData
  {
    #region Constructors

    public poDBStorageData()
    {
      // New instances start at version 1 and Data stays null until it is set.
      this.Version = 1;
    } // poDBStorageData

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Stores opaque bytes; nothing here reads or checks their contents.
    /// </summary>
    public byte[] Data
    {
      get;
      set;
    } // Data

    public int Version
    {
      get;
      set;
    } // Version

    #endregion Properties
  } // poDBStorageData

  #endregion poDBStorageData

  #region poDBStorageDataList

  [Serializable()]
  public class poDBStorageDataList : List<poDBStorageData>
  {
    #region Constructors

    public poDBStorageDataList()
    {
    } // poDBStorageDataList

    #endregion Constructors
  } // poDBStorageDataList

  #endregion poDBStorageDataList

  #region poDBStorageInfo

  [Serializable()]
  public class poDBStorageInfo
  {
    #region Constructors

    public poDBStorageInfo()
    {
    } // poDBStorageInfo

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Holds the entry's ID as a string, the same kind of ID that poDBStorageClient passes to Get,
    /// GetName and Delete.
    /// </summary>
    public string ID
    {
      get;
      set;
    } // ID

    public string Name
    {
      get;
      set;
    } // Name

    /// <summary>
    /// Nests the full payload, so a single poDBStorageInfo can carry the entry's bytes together
    /// with its ID and name.
    /// </summary>
    public poDBStorageData Data
    {
      get;
      set;
    } // Data

    #endregion Properties
  } // poDBStorageInfo

  #endregion poDBStorageInfo

  #region poDBStorageInfoList

  [Serializable()]
  public class poDBStorageInfoList : List<poDBStorageInfo>
  {
    #region Constructors

    public poDBStorageInfoList()
    {
    } // poDBStorageInfoList

    #endregion Constructors
  } // poDBStorageInfoList

  #endregion poDBStorageInfoList
}
