/*
 * Performs customization storage against the pocustomization table, where each row is addressed by
 * an eight-part key: type, object key, group, user, key3 to key5 and name. The methods come in
 * pairs. GetByteArray and SaveByteArray move the stored podata bytes unchanged, so the caller
 * serializes them; CustomizationClient uses this pair through its proxy. Get and Save take and
 * return poCustomizationData and do the serialization here; CustomizationServiceObject uses this
 * pair. Both save methods delete any row with the same key before inserting the new one. GetDbRecs
 * lists the keys for one type without their data.
 */
using System;
using System.Linq;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Customization
{
  internal class CustomizationServerObject : poObject
  {
    public CustomizationServerObject()
    {
    }

    #region Server Methods

    /// <summary>
    /// Filters on all eight key columns and returns the podata value from ExecuteScalar without
    /// decoding it.
    /// </summary>
    [poObjectMethod("GetByteArray", poObjectMethodKind.Server, false)]
    public byte[] GetByteArray(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
    {
      // The cast throws InvalidCastException if the context does not implement IpoObjectServices,
      // so every server method needs a context that does.
      IpoDb db = ((IpoObjectServices)AppContext).GetService<IpoDb>();
      return db.ExecuteScalar<byte[]>(
        "select podata from pocustomization where pocusttype=@vcusttype and poobjectkey=@vobjectkey"
        + " and pogroupid=@vgroupid and pouserid=@vuserid"
        + " and pokey3=@vkey3 and pokey4=@vkey4 and pokey5=@vkey5 and poname=@vname", new poDbCommandArgs(new string[] { "@vcusttype", "@vobjectkey", "@vgroupid",
          "@vuserid", "@vkey3", "@vkey4", "@vkey5", "@vname" }, new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name }));
    }

    /// <summary>
    /// Runs the same query as GetByteArray but deserializes the bytes here, matching the
    /// serialization flag used by Save.
    /// </summary>
    [poObjectMethod("Get", poObjectMethodKind.Server, false)]
    public poCustomizationData Get(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
    {
      IpoDb db = ((IpoObjectServices)AppContext).GetService<IpoDb>();
      byte[] data = db.ExecuteScalar<byte[]>(
        "select podata from pocustomization where pocusttype=@vcusttype and poobjectkey=@vobjectkey"
        + " and pogroupid=@vgroupid and pouserid=@vuserid"
        + " and pokey3=@vkey3 and pokey4=@vkey4 and pokey5=@vkey5 and poname=@vname", new poDbCommandArgs(new string[] { "@vcusttype", "@vobjectkey", "@vgroupid",
          "@vuserid", "@vkey3", "@vkey4", "@vkey5", "@vname" }, new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name }));
      // Returns null when the scalar gives no bytes, so callers cannot tell an absent row from one
      // with a null podata.
      if (data != null)
        return poSys.Deserialize<poCustomizationData>(data, true);
      return null;
    }

    /// <summary>
    /// Filters on the type alone, so it returns one row per stored key under that type and leaves
    /// out the podata column.
    /// </summary>
    [poObjectMethod("GetDbRecs", poObjectMethodKind.Server, false)]
    public System.Data.DataSet GetDbRecs(string custType)
    {
      IpoDb db = ((IpoObjectServices)AppContext).GetService<IpoDb>();
      return db.ExecuteResultSet("select pogroupid, pouserid, pokey3, pokey4, pokey5, poobjectkey, poname from pocustomization where pocusttype=@vcusttype",
        new poDbCommandArgs(new string[] { "@vcusttype" }, new object[] { custType }));
    }

    [poObjectMethod("SaveByteArray", poObjectMethodKind.Server, true)]
    public void SaveByteArray(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name, byte[] data)
    {
      IpoDb db = ((IpoObjectServices)AppContext).GetService<IpoDb>();
      // The delete runs first, so saving an existing key replaces its row instead of adding a
      // second row with the same key.
      db.ExecuteNonQuery("delete from pocustomization where pocusttype=@vcusttype and poobjectkey=@vobjectkey"
        + " and pogroupid=@vgroupid and pouserid=@vuserid and pokey3=@vkey3 and pokey4=@vkey4 and pokey5=@vkey5 and poname=@vname", new poDbCommandArgs(new string[] { "@vcusttype", "@vobjectkey", "@vgroupid",
          "@vuserid", "@vkey3", "@vkey4", "@vkey5", "@vname" }, new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name }));

      // Each save gets a new poid from SequentialGuid, so the row id changes on every save, even
      // when the key stays the same.
      db.ExecuteNonQuery("insert into pocustomization(poid, pocusttype, poobjectkey, pogroupid, pouserid, pokey3, pokey4, pokey5, poname, podata)"
        + " values(@vid, @vcusttype, @vobjectkey, @vgroupid, @vuserid, @vkey3, @vkey4, @vkey5, @vname, @vdata)", new poDbCommandArgs(new string[] { "@vid", "@vcusttype", "@vobjectkey", "@vgroupid",
          "@vuserid", "@vkey3", "@vkey4", "@vkey5", "@vname", "@vdata" }, new object[] { poSys.SequentialGuid(), custType, objectKey, groupID, userID, key3, key4, key5, name, data }));
    }

    /// <summary>
    /// Does the same delete-then-insert as SaveByteArray, but receives the object and serializes it
    /// here.
    /// </summary>
    [poObjectMethod("Save", poObjectMethodKind.Server, true)]
    public void Save(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name, poCustomizationData data)
    {
      IpoDb db = ((IpoObjectServices)AppContext).GetService<IpoDb>();
      db.ExecuteNonQuery("delete from pocustomization where pocusttype=@vcusttype and poobjectkey=@vobjectkey"
        + " and pogroupid=@vgroupid and pouserid=@vuserid and pokey3=@vkey3 and pokey4=@vkey4 and pokey5=@vkey5 and poname=@vname", new poDbCommandArgs(new string[] { "@vcusttype", "@vobjectkey", "@vgroupid",
          "@vuserid", "@vkey3", "@vkey4", "@vkey5", "@vname" }, new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name }));

      db.ExecuteNonQuery("insert into pocustomization(poid, pocusttype, poobjectkey, pogroupid, pouserid, pokey3, pokey4, pokey5, poname, podata)"
        + " values(@vid, @vcusttype, @vobjectkey, @vgroupid, @vuserid, @vkey3, @vkey4, @vkey5, @vname, @vdata)", new poDbCommandArgs(new string[] { "@vid", "@vcusttype",
         "@vobjectkey", "@vgroupid", "@vuserid", "@vkey3", "@vkey4", "@vkey5", "@vname", "@vdata" }, new object[] { poSys.SequentialGuid(), custType, objectKey, groupID, userID,
           key3, key4, key5, name, poSys.Serialize(data, true) }));
    }

    [poObjectMethod("Delete", poObjectMethodKind.Server, false)]
    public void Delete(string custType, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
    {
      IpoDb db = ((IpoObjectServices)AppContext).GetService<IpoDb>();
      // Only a row whose eight key values all match is removed.
      db.ExecuteNonQuery("delete from pocustomization where pocusttype=@vcusttype and poobjectkey=@vobjectkey"
        + " and pogroupid=@vgroupid and pouserid=@vuserid and pokey3=@vkey3 and pokey4=@vkey4 and pokey5=@vkey5 and poname=@vname", new poDbCommandArgs(new string[] { "@vcusttype", "@vobjectkey", "@vgroupid",
          "@vuserid", "@vkey3", "@vkey4", "@vkey5", "@vname" }, new object[] { custType, objectKey, groupID, userID, key3, key4, key5, name }));
    }

    #endregion Server Methods

  }
}
