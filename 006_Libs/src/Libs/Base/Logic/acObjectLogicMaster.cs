/*
 * Master-data logic that, during the save fix-data step, stamps audit fields and revision numbers
 * on master objects. Init creates the extension helper; sDoSaveFixData runs the base step first,
 * then DoFixMasterData, which proceeds only when the collection's object type derives from
 * acDataObjectMaster.
 */
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Logic;
using EvriVex.Libs.Base.DataObjects;
using System;
using System.Collections.Generic;

namespace EvriVex.Libs.Base.Logic
{
  public class acObjectLogicMaster<T> : poObjectLogicMaster<T>
    where T : Fenvovia.Libs.Base.DataObjects.poDataObjectsCollection
  {
    protected override void Init()
    {
      base.Init();
      LogicExt = new acObjectLogicExtensions(this, AppContext);
    }

    public acObjectLogicExtensions LogicExt
    {
      get; private set;
    }

    protected override void sDoSaveFixData(T col, Fenvovia.Libs.Base.DataObjects.poDataObjectsSavePath path, Dictionary<string, object> namedArgs, Fenvovia.Libs.Base.poActionLogger actionLogger)
    {
      base.sDoSaveFixData(col, path, namedArgs, actionLogger);
      DoFixMasterData(AppContext, col);
    }

    protected void DoFixMasterData(IpoAppContext AppContext, T col)
    {
      // This type check guards the cast in the loop of DoFixMasterDataSpecific; other collections
      // are left untouched.
      if (typeof(acDataObjectMaster).IsAssignableFrom(col.DataObjectType))
        DoFixMasterDataSpecific(AppContext, col);
    }

    protected void DoFixMasterDataSpecific(IpoAppContext AppContext, poDataObjectsCollection col)
    {
      // New objects start at revision 1 with creation and update stamps from the current user;
      // modified ones get update stamps and revision plus one; unchanged ones gain a revision only
      // when details changed, so revision 3 becomes 4.
      foreach (acDataObjectMaster obj in col.DataObjects)
      {
        if (obj.DataObjectState == poDataObjectState.New)
        {
          obj.CreationDate = DateTime.Now;
          obj.UpdateDate = DateTime.Now;
          obj.CreationUsrsID = AppContext.Info.UserID;
          obj.UpdateUsrsID = AppContext.Info.UserID;
          obj.RevisionNumber = 1;
          obj.EndEdit();
        }
        if (obj.DataObjectState == poDataObjectState.Modified)
        {
          obj.UpdateDate = DateTime.Now;
          obj.UpdateUsrsID = AppContext.Info.UserID;
          obj.RevisionNumber += 1;
          obj.EndEdit();
        }
        if (obj.DataObjectState == poDataObjectState.Unchanged)
        {
          if (obj.HasAnyChangesInDetails())
          {
            obj.RevisionNumber += 1;
            obj.EndEdit();
          }
        }
      }
    }
  }
}
