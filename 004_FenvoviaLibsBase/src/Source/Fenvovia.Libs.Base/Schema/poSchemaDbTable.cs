/*
 * Builds an in-memory description of one database table: its name, domain, fields, indexes,
 * foreign keys and primary key. The description comes from one of two sources. For a data-object
 * type it is read from attributes on the type and its properties, with the reflection results
 * cached per type. Otherwise the type is a subclass of this class that fills itself through the
 * Init and InitForDB hooks. Either way, user-defined fields, indexes and foreign keys from
 * customization data are then appended. The finished description can produce upper-case constraint
 * names and an ADO.NET DataTable whose columns mirror the fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.Customization;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Schema
{
    [Serializable]
    public class poSchemaDbTable
    {
        /// <summary>
        /// Pairs a public property of a data-object type with the first field attribute found on
        /// it, so the reflection lookup runs once per type rather than once per table build.
        /// </summary>
        private class FieldBinding
        {
            public PropertyInfo Property;

            public poSchemaDbTableFieldAttribute FieldAttribute;
        }

        /// <summary>
        /// Reflection results for one data-object type, kept in the shared cache. Nothing in this
        /// class changes an entry after it is inserted.
        /// </summary>
        private class TableMetadata
        {
            public FieldBinding[] FieldBindings;

            public poSchemaDbTablePkeyAttribute[] PKeyAttributes;

            public poSchemaDbTableIndexAttribute[] IndexAttributes;

            public poSchemaDbTableFKeyAttribute[] FKeyAttributes;
        }

        /// <summary>
        /// Shared by all threads and keyed by the text form of the type's GUID; SortedDictionary is
        /// not thread-safe, so every lookup and insert goes through the lock.
        /// </summary>
        private static SortedDictionary<string, TableMetadata> _metadataCache;

        /// <summary>
        /// Guards both the lookup and the insert into the metadata cache, so a type's reflection
        /// work is done at most once even under concurrent builds.
        /// </summary>
        private static object _cacheLock;

        private string _name;

        private string _domain;

        private List<poSchemaDbTableField> _fields;

        private List<poSchemaDbTableIndex> _indexes;

        private List<poSchemaDbTableFKey> _foreignKeys;

        /// <summary>
        /// Taken from the Fields value of the first primary-key attribute on a data-object type; it
        /// stays null when the type has no such attribute.
        /// </summary>
        private string _pKeyFields;

        private string _shortName;

        private short _isUserDefined;

        /// <summary>
        /// Starts as NoGrid, set by the constructor.
        /// </summary>
        private poSchemaDbTableVisibleMode _visibleMode;

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _name = value;
            }
        }

        public string Domain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _domain;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _domain = value;
            }
        }

        public List<poSchemaDbTableField> Fields
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _fields;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _fields = value;
            }
        }

        public List<poSchemaDbTableIndex> Indexes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _indexes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _indexes = value;
            }
        }

        public List<poSchemaDbTableFKey> ForeignKeys
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _foreignKeys;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _foreignKeys = value;
            }
        }

        public string PKeyFields
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pKeyFields;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _pKeyFields = value;
            }
        }

        public string ShortName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _shortName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _shortName = value;
            }
        }

        public short IsUserDefined
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isUserDefined;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isUserDefined = value;
            }
        }

        public poSchemaDbTableVisibleMode VisibleMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _visibleMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _visibleMode = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static poSchemaDbTable CreateInstance(IpoAppContext appContext, Type t)
        {
            poSchemaDbTable poSchemaDbTable3;
            // Data-object types are described by their attributes, while any other type must
            // itself derive from this class. The as-cast in the else branch otherwise yields null,
            // and the call to InitializeTable then throws NullReferenceException.
            if (typeof(poDataObject).IsAssignableFrom(t))
            {
                poSys.Create(t, appContext);
                poSchemaDbTable3 = CreateFromDataObject(t, appContext);
            }
            else
            {
                poSchemaDbTable poSchemaDbTable2 = poSys.Create(t, appContext) as poSchemaDbTable;
                poSchemaDbTable2.InitializeTable(appContext);
                poSchemaDbTable3 = poSchemaDbTable2;
            }
            // Runs after both branches, so attribute-built and subclass-built tables alike receive
            // the user-defined additions.
            poSchemaDbTable3.ApplyCustomization(appContext);
            return poSchemaDbTable3;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCustomization(IpoAppContext appContext)
        {
            // Customization is looked up by the upper-cased table name, so Name must already be
            // set, or ToUpper throws. A null result means there is nothing to merge, and the table
            // is left as built.
            poCustomizationData poCustomizationData2 = ((IpoObjectServices)appContext).GetService<IpoCustomization>().GetService<poCustomizationDbTableExtension>().GetEveryone(Name.ToUpper());
            if (poCustomizationData2 != null)
            {
                // Only entries flagged IsUserDefined == 1 are copied, and they are appended after
                // the built-in ones with no check for duplicate names or IDs. For example, a
                // customization table with fields A (0) and B (1) adds only B.
                poSchemaDbTable poSchemaDbTable2 = poCustomizationData2.NameArgs["Table"] as poSchemaDbTable;
                poSchemaDbTableField[] userFields = (from field in poSchemaDbTable2.Fields
                                                     where field.IsUserDefined == 1
                                                     select field).ToArray();
                poSchemaDbTableField[] array = userFields;
                foreach (poSchemaDbTableField item in array)
                {
                    Fields.Add(item);
                }
                poSchemaDbTableIndex[] userIndexes = (from index in poSchemaDbTable2.Indexes
                                                      where index.IsUserDefined == 1
                                                      select index).ToArray();
                poSchemaDbTableIndex[] array2 = userIndexes;
                foreach (poSchemaDbTableIndex item2 in array2)
                {
                    Indexes.Add(item2);
                }
                poSchemaDbTableFKey[] userForeignKeys = (from fkey in poSchemaDbTable2.ForeignKeys
                                                         where fkey.IsUserDefined == 1
                                                         select fkey).ToArray();
                poSchemaDbTableFKey[] array3 = userForeignKeys;
                foreach (poSchemaDbTableFKey item3 in array3)
                {
                    ForeignKeys.Add(item3);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static poSchemaDbTable CreateFromDataObject(Type t, IpoAppContext appContext)
        {
            poSchemaDbTable poSchemaDbTable2 = new poSchemaDbTable();
            // The type must carry a poSchemaDbTableAttribute whose NamedArgs holds both "Name" and
            // "Domain". A missing attribute gives null here, and the next line then throws.
            poSchemaDbTableAttribute poSchemaDbTableAttribute = Attribute.GetCustomAttribute(t, typeof(poSchemaDbTableAttribute), false) as poSchemaDbTableAttribute;
            poSchemaDbTable2.Name = poSchemaDbTableAttribute.NamedArgs["Name"].ToString();
            poSchemaDbTable2.Domain = poSchemaDbTableAttribute.NamedArgs["Domain"].ToString();
            poSchemaDbTable2.ShortName = poSchemaDbTableAttribute.ShortName;
            TableMetadata metadata;
            lock (_cacheLock)
            {
                // On a cache miss the type is reflected once and the result stored. Later builds
                // of the same type skip straight to creating the schema objects.
                if (!_metadataCache.TryGetValue(t.GUID.ToString(), out metadata))
                {
                    metadata = new TableMetadata();
                    PropertyInfo[] properties = t.GetProperties();
                    List<FieldBinding> list = new List<FieldBinding>();
                    PropertyInfo[] array = properties;
                    foreach (PropertyInfo propertyInfo in array)
                    {
                        // Inherited attributes are included, but only the first field attribute on
                        // each property is kept. Properties with none are ignored.
                        poSchemaDbTableFieldAttribute[] array2 = (poSchemaDbTableFieldAttribute[])propertyInfo.GetCustomAttributes(typeof(poSchemaDbTableFieldAttribute), true);
                        if (array2.Length != 0)
                        {
                            FieldBinding item = new FieldBinding
                            {
                                Property = propertyInfo,
                                FieldAttribute = array2[0]
                            };
                            list.Add(item);
                        }
                    }
                    metadata.FieldBindings = list.ToArray();
                    metadata.PKeyAttributes = (Attribute.GetCustomAttributes(t, typeof(poSchemaDbTablePkeyAttribute), true) as poSchemaDbTablePkeyAttribute[]);
                    metadata.IndexAttributes = (Attribute.GetCustomAttributes(t, typeof(poSchemaDbTableIndexAttribute), true) as poSchemaDbTableIndexAttribute[]);
                    metadata.FKeyAttributes = (Attribute.GetCustomAttributes(t, typeof(poSchemaDbTableFKeyAttribute), true) as poSchemaDbTableFKeyAttribute[]);
                    _metadataCache[t.GUID.ToString()] = metadata;
                }
            }
            // The cached metadata is only read from here on, so this part runs outside the lock.
            // Each build creates fresh poSchemaDbTableField objects from the shared attributes.
            FieldBinding[] fieldBindings = metadata.FieldBindings;
            foreach (FieldBinding fieldBinding in fieldBindings)
            {
                poSchemaDbTableField item2 = new poSchemaDbTableField
                {
                    Name = fieldBinding.FieldAttribute.Name,
                    FieldType = fieldBinding.FieldAttribute.FieldType,
                    Kind = fieldBinding.FieldAttribute.Kind,
                    Required = fieldBinding.FieldAttribute.Required,
                    Size = fieldBinding.FieldAttribute.Size,
                    DefaultValue = fieldBinding.FieldAttribute.DefaultValue,
                    MinValue = fieldBinding.FieldAttribute.MinValue,
                    MaxValue = fieldBinding.FieldAttribute.MaxValue,
                    ForwardTableName = fieldBinding.FieldAttribute.ForwardTableName,
                    ForwardFieldName = fieldBinding.FieldAttribute.ForwardFieldName,
                    DecimalsDriver = fieldBinding.FieldAttribute.DecimalsDriver
                };
                poSchemaDbTable2.Fields.Add(item2);
            }
            // Only the first primary-key attribute is used. With none, PKeyFields keeps its
            // default.
            if (metadata.PKeyAttributes.Length != 0)
            {
                poSchemaDbTable2.PKeyFields = metadata.PKeyAttributes[0].Fields;
            }
            poSchemaDbTableIndexAttribute[] indexAttributes = metadata.IndexAttributes;
            foreach (poSchemaDbTableIndexAttribute poSchemaDbTableIndexAttribute2 in indexAttributes)
            {
                // Index and foreign-key IDs come straight from the attributes, and they later feed
                // IndexName and ForeignName to form the constraint names.
                poSchemaDbTable2.Indexes.Add(new poSchemaDbTableIndex(poSchemaDbTableIndexAttribute2.ID, poSchemaDbTableIndexAttribute2.Fields, poSchemaDbTableIndexAttribute2.Unique));
            }
            poSchemaDbTableFKeyAttribute[] fKeyAttributes = metadata.FKeyAttributes;
            foreach (poSchemaDbTableFKeyAttribute poSchemaDbTableFKeyAttribute2 in fKeyAttributes)
            {
                poSchemaDbTable2.ForeignKeys.Add(new poSchemaDbTableFKey(poSchemaDbTableFKeyAttribute2.ID, poSchemaDbTableFKeyAttribute2.Fields, poSchemaDbTableFKeyAttribute2.ForeignTableName, poSchemaDbTableFKeyAttribute2.ForeignFields));
            }
            // A throwaway instance, created with no app context, is asked to adjust the schema and
            // add its constraints. This happens after all fields, indexes and foreign keys are in
            // place, so both calls see the full attribute-derived table.
            poDataObject poDataObject2 = poSys.Create(t, (IpoAppContext)null) as poDataObject;
            poDataObject2.UpdateSchemaDbTable(appContext, poSchemaDbTable2);
            poDataObject2.BuildConstraints(appContext, poSchemaDbTable2);
            return poSchemaDbTable2;
        }

        /// <summary>
        /// Unique and non-unique indexes get different infixes, and the ID is zero-padded to at
        /// least two digits. For Name "Orders", unique index 3 gives "ORDERS_UINX03" and non-unique
        /// index 12 gives "ORDERS_INX12". An ID of 100 or more gives three digits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string IndexName(poSchemaDbTableIndex index)
        {
            if (index.Unique)
            {
                return (Name + "_UINX" + index.ID.ToString("00")).ToUpper();
            }
            return (Name + "_INX" + index.ID.ToString("00")).ToUpper();
        }

        /// <summary>
        /// For Name "Orders" and foreign key ID 5 this returns "ORDERS_FKEY05".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ForeignName(poSchemaDbTableFKey fkey)
        {
            return (Name + "_FKEY" + fkey.ID.ToString("00")).ToUpper();
        }

        /// <summary>
        /// For Name "Orders" this returns "ORDERS_PKEY".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string PrimaryKeyName()
        {
            return (Name + "_PKEY").ToUpper();
        }

        /// <summary>
        /// The generic Init runs first, so InitForDB can then adjust or add to what it set up for
        /// the active database type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitializeTable(IpoAppContext appContext)
        {
            Init();
            InitForDB(appContext.Db.DbType);
        }

        /// <summary>
        /// Empty by default; a subclass overrides it for changes that depend on the database type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void InitForDB(poDbType dbType)
        {
        }

        /// <summary>
        /// Empty by default; a subclass overrides it to set Name and fill Fields, Indexes and
        /// ForeignKeys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Init()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poSchemaDbTable()
        {
            // All three lists are created here so the rest of the class can add to them without
            // null checks; 1000 is only the starting capacity, not a limit.
            Fields = new List<poSchemaDbTableField>(1000);
            Indexes = new List<poSchemaDbTableIndex>(1000);
            ForeignKeys = new List<poSchemaDbTableFKey>(1000);
            VisibleMode = poSchemaDbTableVisibleMode.NoGrid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateDataTable(IpoAppContext appContext, DataSet ds, poSchemaDbTable table)
        {
            // A DataSet already holding a table of this upper-cased name is left unchanged, which
            // makes repeated calls harmless.
            if (ds.Tables.Contains(table.Name.ToUpper()))
            {
                return;
            }
            // The table is added before its columns, so if a field has an unsupported type and the
            // switch throws, the table stays in the DataSet with only the columns added so far.
            DataTable dataTable = ds.Tables.Add(table.Name.ToUpper());
            foreach (poSchemaDbTableField field in table.Fields)
            {
                DataColumn dataColumn;
                switch (field.FieldType)
                {
                    case poSchemaDbFieldType.Guid:
                        dataColumn = dataTable.Columns.Add(field.Name.ToUpper(), typeof(string));
                        // A GUID in its braced text form is 38 characters: 32 hex digits, 4
                        // hyphens and 2 braces.
                        dataColumn.MaxLength = 38;
                        break;
                    case poSchemaDbFieldType.VarChar:
                        dataColumn = dataTable.Columns.Add(field.Name.ToUpper(), typeof(string));
                        // The column's length limit comes from the field's declared Size.
                        dataColumn.MaxLength = field.Size;
                        break;
                    case poSchemaDbFieldType.Int16:
                        dataColumn = dataTable.Columns.Add(field.Name.ToUpper(), typeof(short));
                        break;
                    case poSchemaDbFieldType.Int32:
                        dataColumn = dataTable.Columns.Add(field.Name.ToUpper(), typeof(int));
                        break;
                    case poSchemaDbFieldType.DateTime:
                        dataColumn = poSys.AddDataTableFieldDateTime(dataTable, field.Name.ToUpper());
                        break;
                    case poSchemaDbFieldType.Decimal:
                        dataColumn = dataTable.Columns.Add(field.Name.ToUpper(), typeof(decimal));
                        break;
                    case poSchemaDbFieldType.Memo:
                        // Memo fields get a string column with no MaxLength set, unlike VarChar.
                        dataColumn = dataTable.Columns.Add(field.Name.ToUpper(), typeof(string));
                        break;
                    case poSchemaDbFieldType.Blob:
                        dataColumn = dataTable.Columns.Add(field.Name.ToUpper(), typeof(byte[]));
                        break;
                    case poSchemaDbFieldType.Int64:
                        dataColumn = dataTable.Columns.Add(field.Name.ToUpper(), typeof(long));
                        break;
                    default:
                        throw new NotSupportedException();
                }
                // A Required field rejects DBNull in the column. Every field must have a non-null
                // DisplayInfo, because its Caption becomes the column caption.
                dataColumn.AllowDBNull = !field.Required;
                dataColumn.Caption = field.DisplayInfo.Caption;
            }
        }

        /// <summary>
        /// The cache and its lock are created before any static or instance member runs, so
        /// CreateFromDataObject can rely on both existing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static poSchemaDbTable()
        {
            _metadataCache = new SortedDictionary<string, TableMetadata>();
            _cacheLock = new object();
        }
    }
}
