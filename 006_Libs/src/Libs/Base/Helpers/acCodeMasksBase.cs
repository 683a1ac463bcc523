using System.Collections.Generic;

using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;

namespace EvriVex.Libs.Base.Helpers
{
  public class acCodeMasksBase
  {
    protected IpoAppContext AppContext;

    public acCodeMasksBase(IpoAppContext appContext)
    {
      AppContext = appContext;
    }

    public string GetSpecificPart(string part, string tableName, string fieldName, poDataObject dataObject, Dictionary<string, object> namedArgs)
    {
      return GetSpecificPartCore(part, tableName, fieldName, dataObject, namedArgs);
    }

    protected virtual string GetSpecificPartCore(string part, string tableName, string fieldName, poDataObject dataObject, Dictionary<string, object> namedArgs)
    {
      return string.Empty;
    }
  }

  public static class acCodeSetupKeys
  {
    public static acCodeMasksBase GetCodeMaskHelper(string tableName, IpoAppContext appContext)
    {
      return new acCodeMasksBase(appContext);
    }
  }
}
