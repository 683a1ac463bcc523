/*
 * Array logic for one data collection type whose cache key and load and save paths all derive from
 * a single key name given to the constructor.
 */
using System;

using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.DataObjects;

namespace EvriVex.Libs.Base.Logic
{
  public class acObjectLogicArrayCodeName<T> : acObjectLogicArray<T>
    where T : poDataObjectsCollection
  {
    string _KeyName;

    public acObjectLogicArrayCodeName(string keyName)
    {
      _KeyName = keyName;
    }

    protected override void Init()
    {
      base.Init();

      // For key name Unit, the cache key becomes EvriVex.Unit while GetPath and SavePath use
      // acUnit.
      CacheKey = "EvriVex." + _KeyName;
    }

    protected override poDataObjectsGetPath GetPath()
    {
      var retVal = new poDataObjectsGetPath("ac" + _KeyName, null);
      var structure = poDataObjectsFactory.Create<T>(AppContext, null).Structure;
      return retVal;
    }

    protected override poDataObjectsSavePath SavePath()
    {
      return new poDataObjectsSavePath("ac" + _KeyName, null);
    }
  }
}
