/*
 * Enums for a table-schema field's stored data type and its kind: physical, virtual, calculated or
 * collection.
 */
namespace EvriVex.ModelObjects.TableScehma {
    public enum poSchemaDbFieldType {
        Guid,
        VarChar,
        Int64,
        Int32,
        Int16,
        Decimal,
        DateTime,
        Blob,
        Memo,
    }

    public enum poSchemaDbFieldKind {
        Physical,
        Virtual,
        Calc,
        Collection,
    }
}
