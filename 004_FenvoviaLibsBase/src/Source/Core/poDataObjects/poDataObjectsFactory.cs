/*
 * Builds typed data-object collections backed by in-memory ADO.NET tables, and derives their table
 * layout from schema attributes. Create first calls CreateStorage, which finds the element type of
 * the collection type, reads its table, key and field attributes, adds a DataTable with columns, a
 * primary key and relations, and recurses into child collection properties. It then creates the
 * collection through a cached emitted constructor and links it to the storage, structure and
 * logic. Static caches keyed by type full name hold constructors, element types and attribute
 * arrays, each guarded by a lock. CreateChild instead reuses the parent owner's storage, structure
 * and logic.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Reflection;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.DataObjects
{
    #region DataObjects Factory

    /// <summary>
    /// Exposes static entry points only; its single private instance exists so that the recursive
    /// schema builder can run as an instance method.
    /// </summary>
    public class poDataObjectsFactory
    {
        /// <summary>
        /// Signature of the emitted constructors: no arguments, and the new collection is returned
        /// as object.
        /// </summary>
        private delegate object CreateNewDelegate();

        /// <summary>
        /// Guards the whole check-then-add on DynamicConstructors, so two threads cannot both try
        /// to Add the same key; a duplicate Add would throw.
        /// </summary>
        static private object FactoryConstructorLock;
        /// <summary>
        /// Emitted parameterless-constructor delegates, keyed by the collection type's FullName and
        /// filled lazily by Create.
        /// </summary>
        static private SortedDictionary<String, CreateNewDelegate> DynamicConstructors;
        /// <summary>
        /// Maps a collection type's FullName to its element type; GetDataObjectType locks on this
        /// dictionary itself, not on a separate object.
        /// </summary>
        static private SortedDictionary<String, Type> DynamicGetDataObjectType;
        /// <summary>
        /// Attribute arrays keyed by a composed string of type name, attribute kind and optional
        /// property name; see GetCustomAttributesCached.
        /// </summary>
        static private SortedDictionary<String, Object[]> DynamicTypeAttributes;
        static private object DynamicTypeAttributeslock;

        static private poDataObjectsFactory BaseInstance = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private poDataObjectsFactory()
        {
        }

        /// <summary>
        /// Runs before any static member is used, so every cache, lock object and the singleton is
        /// non-null when a factory method first runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static poDataObjectsFactory()
        {
            FactoryConstructorLock = new object();
            DynamicConstructors = new SortedDictionary<string, CreateNewDelegate>();
            DynamicGetDataObjectType = new SortedDictionary<string, Type>();
            DynamicTypeAttributes = new SortedDictionary<string, object[]>();
            DynamicTypeAttributeslock = new object();
            Instance = new poDataObjectsFactory();
        }

        /// <summary>
        /// The singleton that CreateStorage uses to reach the private recursive builder; only the
        /// static constructor assigns it.
        /// </summary>
        protected static poDataObjectsFactory Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return BaseInstance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { BaseInstance = value; }
        }

        /// <summary>
        /// Precondition: t must derive from poDataObjectsCollection and have a public parameterless
        /// constructor. If the cast fails, c is null and the next call throws; parent and
        /// parent.Owner must be non-null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static poDataObjectsCollection CreateChild(Interfaces.IpoAppContext appContext, Type t, poDataObject parent, string foreignName)
        {
            poDataObjectsCollection c;

            c = Activator.CreateInstance(t) as poDataObjectsCollection;
            // Passing the owner's storage, structure and logic makes the child's rows live in the
            // same DataSet where CreateStorage already defined the parent-child relation;
            // foreignName selects that relation.
            c.InitInternal(appContext, parent, foreignName, parent.Owner.Storage, parent.Owner.StorageStructure, parent.Owner.Logic);
            c.EndInit();

            return c;
        }

        /// <summary>
        /// The order matters. The schema is built first, then the instance is created, then
        /// InitInternal receives the finished storage. Rows from an optional source storage are
        /// merged last, once matching tables exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static poDataObjectsCollection Create(Interfaces.IpoAppContext appContext, Type t, poDataObjectsStorage storage)
        {
            poDataObjectsStorage mstorage;
            poDataObjectsStructure datastructure;

            // Each root collection gets its own logic object, later linked back to the collection.
            poDataObjectsLogic logic = new poDataObjectsLogic();

            // Produces a new storage and structure on every call; only attribute lookups and
            // element types are cached, not the built schema.
            CreateStorage(appContext, t, out mstorage, out datastructure);

            CreateNewDelegate cndt;

            // The lookup and the emit happen under one lock, so each collection type gets its
            // delegate compiled at most once.
            lock (FactoryConstructorLock)
            {
                // If we have not already cached the necessary
                // DynamicMethod instance, then create one.
                if (!DynamicConstructors.TryGetValue(t.FullName, out cndt))
                {
                    // Create a parameterless dynamic method that returns
                    // an instance of T, matching the CreateNewDelegate delegate.
                    DynamicMethod dm = new DynamicMethod(
                        "ItemCtor",
                        t,
                        null
                    );

                    // Get an ILGenerator. This is used to emit the IL that
                    // will comprise the dynamic method.
                    ILGenerator ilgen = dm.GetILGenerator();

                    // Emit the IL that creates the new instance of T.

                    // Call the 0-argument (default) constructor of T.
                    ilgen.Emit(OpCodes.Newobj, t.GetConstructor(new Type[] { }));

                    // Emit the ret instruction to return the new
                    // instance of T.
                    ilgen.Emit(OpCodes.Ret);

                    // Create a delegate and cache it.
                    DynamicConstructors.Add(t.FullName, (CreateNewDelegate)dm.CreateDelegate(typeof(CreateNewDelegate)));

                    // Reads back the delegate just added, so both branches leave cndt set to the
                    // cached instance.
                    cndt = DynamicConstructors[t.FullName];

                }
            }

            // Create an instance by using the cached dynamic method.
            poDataObjectsCollection r = cndt() as poDataObjectsCollection;
            // The storage holds a back-reference to the collection it serves.
            mstorage.DataObjects = r;

            logic.ItemsColl = r;
            // A null parent and a null foreign name make this a root collection that owns its
            // storage rather than sharing a parent's.
            r.InitInternal(appContext, null, null, mstorage, datastructure, logic);

            // if we are deriving this from another table, then try to transfer it
            if (storage != null)
            {
                // Runs only after the new storage has its full table layout, so rows from the
                // supplied storage can land in tables of the same names.
                r.Storage.Merge(storage, false);
            }

            return r;
        }

        /// <summary>
        /// Typed wrapper; the cast always succeeds because the non-generic Create instantiates
        /// typeof(T) itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Create<T>(Interfaces.IpoAppContext appContext, poDataObjectsStorage storage = null) where T : poDataObjectsCollection
        {
            return (T)Create(appContext, typeof(T), storage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Type GetDataObjectType<T>()
        {
            return GetDataObjectType(typeof(T));
        }

        /// <summary>
        /// Creates a view over an existing typed collection; nothing is cached and no storage is
        /// created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static poDataObjectsCollectionView<T> CreateView<T>(poDataObjectsCollection<T> collection)
            where T : poDataObject
        {
            return new poDataObjectsCollectionView<T>(collection);
        }

        /// <summary>
        /// Returns the first generic argument of the nearest generic type on t's base chain.
        /// Example: for class OrdersColl : poDataObjectsCollection&lt;Order&gt;, OrdersColl has no
        /// generic arguments, so its base is checked and Order is returned. A chain with no generic
        /// type reaches a null BaseType, and reading FullName on it throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Type GetDataObjectType(Type t)
        {
            Type r = null;
            bool isInCache;

            // The lock covers only the lookup. Two threads may compute the same entry at once, but
            // the indexer assignment below just overwrites it with an equal value.
            lock (DynamicGetDataObjectType) { isInCache = DynamicGetDataObjectType.TryGetValue(t.FullName, out r); }

            if (!isInCache)
            {
                // get the base type template
                Type[] ta = t.GetGenericArguments();

                if (ta.Length == 0)
                {
                    // The recursion also caches every intermediate base type on the way up.
                    r = GetDataObjectType(t.BaseType);
                }
                else
                {
                    // Only the first generic argument counts; any further arguments are ignored.
                    r = ta[0];
                }

                lock (DynamicGetDataObjectType) { DynamicGetDataObjectType[t.FullName] = r; }
            }

            return r;
        }

        /// <summary>
        /// Entry point for schema building: the root table starts at tree level 0 with no parent
        /// table, and both outputs are fresh objects filled by the recursive builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateStorage(Interfaces.IpoAppContext appContext, Type t, out poDataObjectsStorage st, out poDataObjectsStructure sc)
        {
            st = new poDataObjectsStorage();
            st.CollectionType = t;

            sc = new poDataObjectsStructure();

            poDataObjectsFactory.Instance.CreateStorage(appContext, t, st, sc, 0, null);
        }

        /// <summary>
        /// Thin instance wrapper so recursion into child collections can keep adding to the same
        /// storage and structure objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private poDataObjectsStorage CreateStorage(Interfaces.IpoAppContext appContext, Type t, poDataObjectsStorage st, poDataObjectsStructure sc, int treelevel, string parenttable)
        {
            _defineNewStorage(appContext, t, st, sc, treelevel, parenttable);

            return st;
        }

        /// <summary>
        /// Looks the key up, and on a miss runs getObjectInfo outside the lock and stores its
        /// result. Adding the property name keeps entries distinct per property. Every caller then
        /// gets the same stored array instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static object[] GetCustomAttributesCached(string key, PropertyInfo prop, Func<Object[]> getObjectInfo)
        {
            if (prop != null)
            {
                key = key + " + Property:" + prop.Name;
            }
            Object[] res = null;
            bool tryingToGetAttr;
            // A cached null or empty array still counts as a hit, so getObjectInfo runs at most
            // once per key unless threads race on the first call.
            lock(DynamicTypeAttributeslock) { tryingToGetAttr = DynamicTypeAttributes.TryGetValue(key, out res); }
            if (!tryingToGetAttr)
            {
                res = getObjectInfo();
                lock(DynamicTypeAttributeslock) { DynamicTypeAttributes[key] = res; }
            }

            return res;
        }

        /// <summary>
        /// Adds one table for t's element type to st.Data and registers its field metadata in sc.
        /// It then recurses for each collection-valued property, adding a child table at treelevel
        /// + 1 and a DataRelation to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _defineNewStorage(Interfaces.IpoAppContext Context, Type t, poDataObjectsStorage st, poDataObjectsStructure sc, int treelevel, string parenttable)
        {
            // Local to this call; it only holds the schema table fetched for this tableName during
            // the runtime extension step.
            Dictionary<string, poSchemaDbTable> loadedSchemaTables = new Dictionary<string, poSchemaDbTable>();

            Type dt = GetDataObjectType(t);

            // The element type must carry poSchemaDbTableAttribute, because ca[0] is read
            // unconditionally; the primary-key attribute is optional.
            poSchemaDbTableAttribute[] ca = GetCustomAttributesCached(dt.FullName + " + poSchemaDbTableAttribute", null, () => dt.GetCustomAttributes(typeof(poSchemaDbTableAttribute), true)) as poSchemaDbTableAttribute[];
            poSchemaDbTablePkeyAttribute[] pka = GetCustomAttributesCached(dt.FullName + " + poSchemaDbTablePkeyAttribute", null, () => dt.GetCustomAttributes(typeof(poSchemaDbTablePkeyAttribute), true)) as poSchemaDbTablePkeyAttribute[];
            // Upper-cased names are used throughout as DataTable, column and dictionary keys; the
            // original casing is kept separately in RefFieldName, RefPropertyName and
            // RegisteredTableName.
            string tableName = ca[0].Name.ToUpper();

            // create a table schema for this class for this storage
            // if the table has not already been created
            if (!st.Data.Tables.Contains(tableName))
            {
                // create the list of fields that define what property correspond to what field
                // and in which database table and the kind of field
                poDataObjectStructure df = new poDataObjectStructure();
                df.TableName = tableName;
                df.Domain = ca[0].Domain;
                df.RegisteredTableName = ca[0].Name;
                df.TreeLevel = treelevel;
                df.ParentTableName = parenttable;

                // The structure is indexed both by element type and by upper-case table name. The
                // Contains check above means a table reached a second time, such as a type that
                // refers to itself, gets no second definition, which also ends the recursion.
                sc.DataObjectStruct[dt] = df;
                sc.TablesStruct[tableName.ToUpper()] = df;

                // create the table referecne for the storage
                DataTable tb = st.Data.Tables.Add(tableName);

                // define fields and relations
                PropertyInfo[] pia = dt.GetProperties();

                // we store separately the properties that refer to collections
                // we need to accumulate this to avoid that enumearation breaks
                List<PropertyInfo> collectionProperties = new List<PropertyInfo>();

                // for each property marked with the db field number, create a column
                foreach (PropertyInfo prop in pia)
                {
                    // Only the first field attribute of a property is used; a property without one
                    // adds no column here.
                    Object[] a = GetCustomAttributesCached(dt.FullName + " + poSchemaDbTableFieldAttribute", prop, () => prop.GetCustomAttributes(typeof(poSchemaDbTableFieldAttribute), true)) as poSchemaDbTableFieldAttribute[];
                    if (a.Length != 0)
                    {
                        poDataObjectFieldStructure fs = new poDataObjectFieldStructure();
                        fs.RefPropertyName = prop.Name;
                        fs.RefFieldName = ((poSchemaDbTableFieldAttribute)a[0]).Name;

                        fs.PropertyName = prop.Name.ToUpper();
                        fs.FieldName = ((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper();
                        fs.DefaultValue = ((poSchemaDbTableFieldAttribute)a[0]).DefaultValue;
                        fs.MinValue = ((poSchemaDbTableFieldAttribute)a[0]).MinValue;
                        fs.MaxValue = ((poSchemaDbTableFieldAttribute)a[0]).MaxValue;
                        fs.Kind = ((poSchemaDbTableFieldAttribute)a[0]).Kind;
                        fs.ForwardTableName = ((poSchemaDbTableFieldAttribute)a[0]).ForwardTableName;
                        fs.ForwardFieldName = ((poSchemaDbTableFieldAttribute)a[0]).ForwardFieldName;
                        fs.DecimalsDriver = ((poSchemaDbTableFieldAttribute)a[0]).DecimalsDriver;
                        fs.Size = ((poSchemaDbTableFieldAttribute)a[0]).Size;
                        fs.Required = ((poSchemaDbTableFieldAttribute)a[0]).Required;
                        fs.FieldType = ((poSchemaDbTableFieldAttribute)a[0]).FieldType;

                        // Each field is registered twice, by database field name and by property
                        // name, and both entries point to the same object.
                        df.DbFields[((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper()] = fs;
                        df.Fields[prop.Name.ToUpper()] = fs;

                        // Calc fields stay in the structure for the data objects to use, but get
                        // no DataColumn.
                        if (((poSchemaDbTableFieldAttribute)a[0]).Kind == poSchemaDbFieldKind.Calc)
                        {
                            continue;
                        }

                        DataColumn c;

                        // Maps each schema type to a column type. Guids are stored as strings
                        // capped at 38 characters, the length of a braced Guid, so "{" plus 36
                        // plus "}" fits. VarChar takes its cap from Size, and Memo is an unlimited
                        // string.
                        switch (((poSchemaDbTableFieldAttribute)a[0]).FieldType)
                        {
                            case poSchemaDbFieldType.Guid:
                                {
                                    c = tb.Columns.Add(((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper(), typeof(System.String));
                                    c.MaxLength = 38;
                                    break;
                                }

                            case poSchemaDbFieldType.VarChar:
                                {
                                    c = tb.Columns.Add(((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper(), typeof(System.String));
                                    c.MaxLength = ((poSchemaDbTableFieldAttribute)a[0]).Size;
                                    break;
                                }

                            case poSchemaDbFieldType.Int16:
                                {
                                    c = tb.Columns.Add(((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper(), typeof(System.Int16));
                                    break;
                                }

                            case poSchemaDbFieldType.Int32:
                                {
                                    c = tb.Columns.Add(((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper(), typeof(System.Int32));
                                    break;
                                }

                            case poSchemaDbFieldType.DateTime:
                                {
                                    c = poSys.AddDataTableFieldDateTime(tb, ((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper());
                                    break;
                                }

                            case poSchemaDbFieldType.Decimal:
                                {
                                    c = tb.Columns.Add(((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper(), typeof(System.Decimal));
                                    break;
                                }

                            case poSchemaDbFieldType.Memo:
                                {
                                    c = tb.Columns.Add(((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper(), typeof(System.String));
                                    break;
                                }

                            case poSchemaDbFieldType.Blob:
                                {
                                    c = tb.Columns.Add(((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper(), typeof(byte[]));
                                    break;
                                }

                            case poSchemaDbFieldType.Int64:
                                {
                                    c = tb.Columns.Add(((poSchemaDbTableFieldAttribute)a[0]).Name.ToUpper(), typeof(System.Int64));
                                    break;
                                }

                            default:
                                {
                                    // Any other field type aborts the whole build with an
                                    // exception, leaving this table partly defined in st.
                                    throw new System.NotSupportedException();
                                }
                        }

                        // Required fields reject DBNull; all others accept it.
                        c.AllowDBNull = !((poSchemaDbTableFieldAttribute)a[0]).Required;

                        // Only non-null defaults that do not start with "@@" become the column
                        // default; the "@@" values are still kept in fs.DefaultValue.
                        if (!poSys.IsNull(((poSchemaDbTableFieldAttribute)a[0]).DefaultValue) && !((poSchemaDbTableFieldAttribute)a[0]).DefaultValue.ToString().StartsWith("@@"))
                        {
                            c.DefaultValue = ((poSchemaDbTableFieldAttribute)a[0]).DefaultValue;
                        }
                    }

                    // A property can carry both a field attribute and a collection attribute, so
                    // this check runs independently of the one above.
                    a = GetCustomAttributesCached(dt.FullName + " + poSchemaDbTableCollectionFieldAttribute", prop, () => prop.GetCustomAttributes(typeof(poSchemaDbTableCollectionFieldAttribute), true)) as poSchemaDbTableCollectionFieldAttribute[];
                    if (a.Length != 0)
                    {
                        // Deferring relations until every property is scanned means all of this
                        // table's columns exist, whatever the property order, before a relation
                        // refers to one of them.
                        collectionProperties.Add(prop);
                    }
                }

                // define relations for each property marked as a pointer to another data object collection
                foreach (PropertyInfo prop in collectionProperties)
                {
                    // Fetches the same attribute as in the first loop, but under a separate
                    // "/refs" key, so it is cached a second time.
                    Object[] a = GetCustomAttributesCached(dt.FullName + " + poSchemaDbTableCollectionFieldAttribute/refs", prop, () => prop.GetCustomAttributes(typeof(poSchemaDbTableCollectionFieldAttribute), true)) as poSchemaDbTableCollectionFieldAttribute[];

                    poDataObjectFieldStructure fs = new poDataObjectFieldStructure();
                    fs.PropertyName = prop.Name.ToUpper();
                    fs.RefPropertyName = prop.Name;
                    // Collection properties are entered in both maps under the property name, not
                    // a database field name.
                    df.DbFields[prop.Name.ToUpper()] = fs;
                    df.Fields[prop.Name.ToUpper()] = fs;

                    fs.Kind = poSchemaDbFieldKind.Collection;
                    fs.FieldName = ((poSchemaDbTableCollectionFieldAttribute)a[0]).FieldName.ToUpper();
                    fs.RefFieldName = ((poSchemaDbTableCollectionFieldAttribute)a[0]).FieldName;
                    fs.ChildTableName = ((poSchemaDbTableCollectionFieldAttribute)a[0]).ChildTableName.ToUpper();
                    // ChildFields is upper-cased and used as a single column name, both for the
                    // relation and for ForeignName.
                    fs.ChildFieldName = ((poSchemaDbTableCollectionFieldAttribute)a[0]).ChildFields.ToUpper();

                    // The relation name is TABLE_FIELD_CHILDTABLE_CHILDFIELD; for example ORDERS,
                    // ID, LINES and ORDERID give ORDERS_ID_LINES_ORDERID. The child storage is
                    // built into the same st and sc before the relation is added, because the
                    // relation needs the child table's column to exist.
                    fs.TableName = tableName;

                    // create the name for this relation
                    fs.ForeignName = (
                        fs.TableName + "_" + fs.FieldName + "_" +
                        fs.ChildTableName + "_" + fs.ChildFieldName
                    ).ToUpper();

                    // define a storage for the child records
                    CreateStorage(Context, prop.PropertyType, st, sc, treelevel + 1, fs.TableName);

                    // refer to another storage
                    st.Data.Relations.Add(new DataRelation(
                        fs.ForeignName.ToUpper(),
                        st.Data.Tables[fs.TableName].Columns[fs.FieldName],
                        st.Data.Tables[fs.ChildTableName].Columns[fs.ChildFieldName]
                    ));
                }

                // define the primary key
                if (pka.Length != 0)
                {
                    // The raw semicolon-separated field list is kept on the structure; the
                    // DataTable key is built from its parts.
                    df.PrimaryKey = pka[0].Fields;

                    // For example "Id;Line" splits into Id and Line, which are upper-cased to
                    // match the columns ID and LINE.
                    string[] pkfa = pka[0].Fields.Split(';');

                    List<DataColumn> refcols = new List<DataColumn>();
                    foreach (string fn in pkfa)
                    {
                        refcols.Add(tb.Columns[fn.ToUpper()]);
                    }

                    // Key columns follow the order of the list; the column must already exist, so
                    // the key may name attribute fields but not the runtime fields added below.
                    tb.PrimaryKey = refcols.ToArray();

                }

                // check for dynamic fields only if runtime mode
                if (poSys.RunTime && Context != null)
                {
                    // Runtime-only step: user-defined or extension fields that the schema service
                    // knows for this table are added as extra columns and field entries.
                    poSchemaDbTable stt = null;

                    if (!loadedSchemaTables.ContainsKey(tableName))
                    {
                        // A null result from the schema service is cached like any other, and then
                        // no extra fields are added.
                        stt = Context.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTable(tableName);
                        loadedSchemaTables[tableName] = stt;
                    }

                    stt = loadedSchemaTables[tableName];

                    if (stt != null)
                    {
                        // add additional fields defined by extension app
                        foreach (poSchemaDbTableField p in stt.Fields
                            .Where(p => p.IsUserDefined == 1 || p.IsExtension == 1).ToArray())
                        {
                            // Only Normal and Virtual kinds get a column and structure entries;
                            // other kinds from the schema service are skipped.
                            if (p.Kind == poSchemaDbFieldKind.Normal || p.Kind == poSchemaDbFieldKind.Virtual)
                            {
                                poDataObjectFieldStructure fs = new poDataObjectFieldStructure();
                                fs.RefPropertyName = p.Name;
                                fs.RefFieldName = p.Name;

                                fs.PropertyName = p.Name.ToUpper();
                                fs.FieldName = p.Name.ToUpper();
                                fs.DefaultValue = p.DefaultValue;
                                fs.DecimalsDriver = p.DecimalsDriver;
                                fs.MinValue = p.MinValue;
                                fs.MaxValue = p.MaxValue;
                                fs.Kind = p.Kind;
                                fs.ForwardTableName = p.ForwardTableName;
                                fs.ForwardFieldName = p.ForwardFieldName;
                                fs.FieldType = p.FieldType;
                                fs.Size = p.Size;
                                fs.Required = p.Required;
                                // Marked user-defined even when the source field is only an
                                // extension; IsExtension keeps the original flag.
                                fs.IsUserDefined = 1;
                                fs.IsExtension = p.IsExtension;

                                // A name already registered from an attribute is replaced in both
                                // maps, but Columns.Add throws on a column name the table already
                                // has.
                                df.DbFields[p.Name.ToUpper()] = fs;
                                df.Fields[p.Name.ToUpper()] = fs;

                                DataColumn c;

                                // Same type mapping, length caps, null rule and "@@" default rule
                                // as for attribute-defined fields.
                                switch (p.FieldType)
                                {
                                    case poSchemaDbFieldType.Guid:
                                        {
                                            c = tb.Columns.Add(p.Name.ToUpper(), typeof(System.String));
                                            c.MaxLength = 38;
                                            break;
                                        }

                                    case poSchemaDbFieldType.VarChar:
                                        {
                                            c = tb.Columns.Add(p.Name.ToUpper(), typeof(System.String));
                                            c.MaxLength = p.Size;
                                            break;
                                        }

                                    case poSchemaDbFieldType.Int16:
                                        {
                                            c = tb.Columns.Add(p.Name.ToUpper(), typeof(System.Int16));
                                            break;
                                        }

                                    case poSchemaDbFieldType.Int32:
                                        {
                                            c = tb.Columns.Add(p.Name.ToUpper(), typeof(System.Int32));
                                            break;
                                        }

                                    case poSchemaDbFieldType.DateTime:
                                        {
                                            c = poSys.AddDataTableFieldDateTime(tb, p.Name.ToUpper());
                                            break;
                                        }

                                    case poSchemaDbFieldType.Decimal:
                                        {
                                            c = tb.Columns.Add(p.Name.ToUpper(), typeof(System.Decimal));
                                            break;
                                        }

                                    case poSchemaDbFieldType.Memo:
                                        {
                                            c = tb.Columns.Add(p.Name.ToUpper(), typeof(System.String));
                                            break;
                                        }

                                    case poSchemaDbFieldType.Blob:
                                        {
                                            c = tb.Columns.Add(p.Name.ToUpper(), typeof(byte[]));
                                            break;
                                        }

                                    case poSchemaDbFieldType.Int64:
                                        {
                                            c = tb.Columns.Add(p.Name.ToUpper(), typeof(System.Int64));
                                            break;
                                        }

                                    default:
                                        {
                                            throw new System.NotSupportedException();
                                        }
                                }

                                c.AllowDBNull = !p.Required;

                                if (!poSys.IsNull(p.DefaultValue) && !p.DefaultValue.ToString().StartsWith("@@"))
                                {
                                    c.DefaultValue = p.DefaultValue;
                                }
                            }
                        }
                    }

                }

                // Runs over every registered field, including collection and runtime ones.
                // Example: NAMESOUNDEX strips to NAME; if NAME exists, its SoundexField becomes
                // the soundex property's original-case name.
                foreach (var vf in df.Fields)
                {
                    if (vf.Value.PropertyName.EndsWith("SOUNDEX"))
                    {
                        string sorc = vf.Value.PropertyName.Substring(0, vf.Value.PropertyName.Length - "SOUNDEX".Length);

                        // A SOUNDEX field with no matching base field is left as a plain field.
                        if (df.Fields.ContainsKey(sorc))
                        {
                            df.Fields[sorc].SoundexField = vf.Value.RefPropertyName;
                        }

                    }
                }
            }
        }
    }

    #endregion
}
