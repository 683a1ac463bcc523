using System;
using System.Collections.Generic;
using System.Linq;
using EvriVex.Libs.Base.Logic;
using EvriVex.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base;

namespace ZaldeMex.Libs.Base.Logic
{
  /// <summary>
  /// Represents the typed business logic (DbObject) for an object - non fixed duplicate and non array
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class ecObjectLogicMaster<T> : acObjectLogicMaster<T> where T : poDataObjectsCollection
  {
    /// <summary>
    /// Initializes this instance. Don't call this from CTOR - Handle this from open
    /// Call Base class to allow Messages subscribtion and Genetal Settings read
    /// </summary>
    protected override void Init()
    {
      // Call Base class to allow Messages subscribtion and Genetal Settings read
      base.Init();
    }

    /// <summary>
    /// Saves the fix data and then fixes the master data
    /// </summary>
    /// <param name="col"></param>
    protected override void sDoSaveFixData(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
    {
      base.sDoSaveFixData(col, path, namedArgs, actionLogger);

      DoFixMasterData(AppContext, col);
    }

  } 
}
