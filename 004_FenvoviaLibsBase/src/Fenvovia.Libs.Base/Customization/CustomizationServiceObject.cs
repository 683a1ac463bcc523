/*
 * Implements the customization base's storage hooks by creating CustomizationServerObject with
 * CreateObject rather than through a proxy. It calls the server's object-level Get and Save, so
 * poCustomizationData is passed as an object and is serialized and deserialized on the server.
 * Unlike CustomizationClient, it does not touch the context timestamp. Each method creates and
 * disposes its own server object.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Customization
{
  internal class CustomizationServiceObject : poCustomizationBase
  {
    #region Overrides

    protected override poCustomizationData GetCore(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
    {
      using (IpoObject obj = AppContext.CreateObject<CustomizationServerObject>())
      {
        // The server's Get returns the deserialized object, or null when no bytes are stored for
        // the key.
        return obj.InvokeMethod<poCustomizationData>("Get", new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name });
      }
    }

    protected override void SaveCore(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name, poCustomizationData data)
    {
      using (IpoObject obj = AppContext.CreateObject<CustomizationServerObject>())
      {
        // The server's Save serializes this object and replaces any existing row with the same
        // key.
        obj.InvokeMethod("Save", new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name, data });
      };
    }

    protected override void DeleteCore(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
    {
      using (IpoObject obj = AppContext.CreateObject<CustomizationServerObject>())
      {
        obj.InvokeMethod("Delete", new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name });
      };
    }

    protected override System.Data.DataSet GetDbRecs(string custType)
    {
      using (IpoObject obj = AppContext.CreateObject<CustomizationServerObject>())
      {
        return obj.InvokeMethod<System.Data.DataSet>(
          "GetDbRecs", new object[] { custType });
      }
    }

    #endregion Overrides
  }
}
