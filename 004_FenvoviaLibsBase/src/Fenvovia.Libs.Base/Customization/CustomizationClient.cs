/*
 * Implements the customization base's storage hooks by forwarding every get, save, delete and
 * record-list request to CustomizationServerObject through an object proxy. Data crosses the proxy
 * as raw bytes: SaveCore serializes here before sending, and GetCore deserializes the bytes that
 * come back. SaveCore and DeleteCore stamp the context timestamp around the remote call. Each
 * method creates its own proxy and disposes it when the call ends.
 */
using System;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Customization
{
  internal class CustomizationClient : poCustomizationBase
  {
    #region Overrides

    protected override poCustomizationData GetCore(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
    {
      using (IpoObject obj = AppContext.CreateObjectProxy<CustomizationServerObject>())
      {
        // The cast yields null when the server returns no bytes or a non-byte value, and both
        // cases fall through to a null result.
        byte[] data = obj.InvokeMethod("GetByteArray", new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name }) as byte[];
        if (data != null)
          return poSys.Deserialize<poCustomizationData>(data, true);
        return null;
      }
    }

    protected override void SaveCore(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name, poCustomizationData data)
    {
      // The timestamp is set before the remote call and again after it returns, so it ends up
      // holding the time the call finished.
      AppContext.Info.TimeStamp = DateTime.Now;
      using (IpoObject obj = AppContext.CreateObjectProxy<CustomizationServerObject>())
      {
        obj.InvokeMethod("SaveByteArray", new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name, poSys.Serialize(data, true) });
      };
      AppContext.Info.TimeStamp = DateTime.Now;
    }

    protected override System.Data.DataSet GetDbRecs(string custType)
    {
      using (IpoObject obj = AppContext.CreateObjectProxy<CustomizationServerObject>())
      {
        // The DataSet is returned exactly as the server built it, with key columns only.
        return obj.InvokeMethod<System.Data.DataSet>(
          "GetDbRecs",  new object[] { custType });
      }
    }

    protected override void DeleteCore(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
    {
      // The timestamping is the same as in SaveCore, wrapped around the remote delete.
      AppContext.Info.TimeStamp = DateTime.Now;
      using (IpoObject obj = AppContext.CreateObjectProxy<CustomizationServerObject>())
      {
        obj.InvokeMethod("Delete", new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name });
      };
      AppContext.Info.TimeStamp = DateTime.Now;
    }

    #endregion Overrides
  }
}
