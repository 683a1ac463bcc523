/*
 * Keeps an in-memory list of data objects, each wrapping a DataRow of one table in the shared
 * DataSet held by Storage, and keeps that list, the table rows, the bound views and the Logic
 * hooks in step. InitInternal must run before most members work, because it supplies the context,
 * storage, structure, logic and parent relation that the other methods dereference.
 * LoadFromStorage rebuilds the list from the table or from the parent's child rows while the
 * Storage.IsInitializing counter is raised, so the per-item insert hooks stay quiet until the
 * views are rebuilt at the end. New objects are made by InternalNewDataObject and attached by
 * InternalAdd, and the CollectionBase insert and remove hooks then notify the views and Logic. The
 * rest answers data binding through ITypedList, walks nested collections, detects pending changes,
 * exports to a flat DataTable, resolves captions and searches.
 */
using System;
using Microsoft.JScript;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Collections;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Customization;
using Fenvovia.Libs.Base.ExtRules;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Extensibility;
using Fenvovia.Libs.Base.DataObjects.Descriptors;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
namespace Fenvovia.Libs.Base.DataObjects {
  /// <summary>
  /// A base class for a derived collections of our BusinessObjects
  /// </summary>
  [System.ComponentModel.Browsable(false)]
  public abstract partial class poDataObjectsCollection : CollectionBase, ITypedList {
    /// <summary>
    /// Guards _itemCtors, which is static and so shared by every collection instance on every
    /// thread.
    /// </summary>
    private static object _itemCtorLock = new object();
    /// <summary>
    /// Compiled parameterless constructors keyed by the item type's full name, filled by
    /// LoadFromStorage. SortedDictionary is not thread-safe, so every read and write goes through
    /// _itemCtorLock.
    /// </summary>
    private static SortedDictionary<string, Func<object>> _itemCtors = new SortedDictionary<string, Func<object>>();
    /// <summary>
    /// Per-instance cache of PropertyDescriptorCollection keyed by item Type, filled by
    /// pd_CustomGetItemProperties, so child item types described through this collection share it.
    /// </summary>
    private Hashtable _cachedProperties;
    /// <summary>
    /// Captions keyed by the upper-cased property name, so lookups that differ only in case share
    /// one entry.
    /// </summary>
    private Dictionary<string, string> _captionCache;
    /// <summary>
    /// Loaded lazily by GetPropertyCaption; while the schema lookup returns null it is retried on
    /// every call.
    /// </summary>
    private poDbTableInfo _tableInfo;
    /// <summary>
    /// Return a view based on the data object
    /// </summary>
    /// <returns></returns>
    internal abstract IEnumerable CreateView();

    /// <summary>
    /// Set only by the typed constructor; after the parameterless one it stays null and Structure,
    /// LoadFromStorage and GetListName will fail.
    /// </summary>
    public Type DataObjectType {
      get;
      private set;
    }

    public poDataObjectsCollection() {
      _cachedProperties = new Hashtable();
      _captionCache = new Dictionary<string, string>();
      Views = new List<IpoBindingList>();
      Rules = new ObservableCollection<poDataObjectFieldRuleBase>();
      // FieldRules starts empty and is emptied again whenever Rules changes.
      SetFieldRules(new SortedDictionary<string, poDataObjectFieldRuleBase[]>());
      // Subscribed after FieldRules exists, so the handler always has a dictionary to clear.
      Rules.CollectionChanged += Rules_CollectionChanged;
      ForwardProperties = new SortedDictionary<string, Tuple<string, Func<poDataObject, poDataObject>>>();
    }

    public poDataObjectsCollection(Type dataObjectType)
      : this() {
      DataObjectType = dataObjectType;
      // Looks up the table attribute including inherited ones; without it Domain and Name stay
      // null and the extension lookup in InitInternal is skipped.
      poSchemaDbTableAttribute[] attributes = DataObjectType.GetCustomAttributes(typeof(poSchemaDbTableAttribute), true) as poSchemaDbTableAttribute[];
      if (attributes.Length > 0) {
        // Domain and Name come from the first attribute's named arguments and later select
        // extensions and schema table info.
        Domain = attributes[0].NamedArgs["Domain"].ToString();
        Name = attributes[0].NamedArgs["Name"].ToString();
      }
    }

    public string Domain {
      get;
      private set;
    }

    public string Name {
      get;
      private set;
    }

    /// <summary>
    /// The App which the Fenvovia instance belongs to.
    /// </summary>
    protected internal IpoAppContext AppContext {
      get;
      private set;
    }

    public ObservableCollection<poDataObjectFieldRuleBase> Rules {
      get;
      set;
    }
    private SortedDictionary<string, poDataObjectFieldRuleBase[]> FieldRules {
      get;
      set;
    }

    internal SortedDictionary<string, poDataObjectFieldRuleBase[]> GetFieldRules() {
      return FieldRules;
    }

    internal void SetFieldRules(SortedDictionary<string, poDataObjectFieldRuleBase[]> value) {
      FieldRules = value;
    }

    /// <summary>
    /// Any add, remove or replace in Rules discards the cached per-field rule arrays so no stale
    /// array outlives a rule change.
    /// </summary>
    private void Rules_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      GetFieldRules().Clear();
    }

    /// <summary>
    /// Stores the collaborators first because Structure, used just below, reads StorageStructure;
    /// Init runs last so overrides see everything wired, including customization rules and
    /// extensions.
    /// </summary>
    internal void InitInternal(IpoAppContext appContext, poDataObject parent, string relationName, poDataObjectsStorage storage, poDataObjectsStructure structure, poDataObjectsLogic logic) {
      AppContext = appContext;
      Storage = storage;
      StorageStructure = structure;
      Logic = logic;
      Parent = parent;
      ParentRelationName = relationName;
      // Required-value customizations apply only when a context exists and the user is not a
      // system user.
      if (AppContext != null && !appContext.SystemParams.IsSystemUser) {
        var customization = (AppContext as IpoObjectServices).GetService<IpoCustomization>()
          .GetService<poCustomizationExtRulesSimple>().Get(Structure.TableName);
        foreach (poExtRuleBase rule in customization.Rules.Items) {
          // Only rules whose database field exists in this structure are kept, and each is turned
          // into a not-null rule on the mapped property name; every Add fires
          // Rules_CollectionChanged and clears FieldRules.
          if (rule is poExtRuleRequiredValue && Structure.DbFields.ContainsKey((rule as poExtRuleRequiredValue).FieldName)) {
            Rules.Add(new poDataObjectRuleNotAllowNull(Structure.DbFields[(rule as poExtRuleRequiredValue).FieldName].PropertyName));
          }
        }
      }
      // Extensions are looked up only when both Domain and Name are non-blank, each receiving this
      // collection in Init.
      poSys.ExtensionCall(appContext, delegate() {
        if (!string.IsNullOrWhiteSpace(Domain) && !string.IsNullOrWhiteSpace(this.Name)) {
          foreach (poExtensionDataObjectsCollection extObj in poExtensionsManager.Instance.GetList<poExtensionDataObjectsCollection>(appContext.SchemaApplication.DomainKey, Domain, this.Name, "Fenvovia.DataObjectsCollection", appContext)) {
            extObj.Init(this);
          }
        }
      });
      Init();
    }

    protected virtual void Init() {
    }

    public SortedDictionary<string, Tuple<string, Func<poDataObject, poDataObject>>> ForwardProperties {
      get;
      private set;
    }

    public poDataObjectsStorage Storage {
      get;
      private set;
    }

    public poDataObjectsStructure StorageStructure {
      get;
      private set;
    }

    public poDataObjectsLogic Logic {
      get;
      private set;
    }

    public poDataObject Parent {
      get;
      private set;
    }

    public string ParentRelationName {
      get;
      private set;
    }

    /// <summary>
    /// Resolved on every access from StorageStructure by DataObjectType, so it throws until
    /// InitInternal has set StorageStructure.
    /// </summary>
    public poDataObjectStructure Structure { get { return StorageStructure.DataObjectStruct[DataObjectType]; } }

    IEnumerable _baseView;

    /// <summary>
    /// CreateView runs at most once; later reads return the same view object.
    /// </summary>
    public IEnumerable BaseView {
      get {
        if (_baseView == null)
          _baseView = CreateView();
        return _baseView;
      }
    }

    /// <summary>
    /// Binding lists told about adds, removes, property changes, loads and refreshes of this
    /// collection.
    /// </summary>
    public List<IpoBindingList> Views { get; private set; }

    /// <summary>
    /// With list accessors only the last one matters: a collection-typed property is described by
    /// its element type, anything else yields an empty collection. Without accessors the items of
    /// this collection are described.
    /// </summary>
    PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors) {
      if (listAccessors != null && listAccessors.Length > 0) {
        PropertyDescriptor pd = listAccessors[listAccessors.Length - 1];
        if (pd.PropertyType.IsSubclassOf(typeof(poDataObjectsCollection))) {
          // GetEntityType is invoked with a null target and no arguments, so the property's
          // collection type must expose it as a static parameterless method returning the element
          // Type.
          Type entityType = pd.PropertyType.GetMethod("GetEntityType", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy).Invoke(null, null) as Type;
          return pd_CustomGetItemProperties(TypeDescriptor.GetProperties(entityType), entityType, pd, _cachedProperties, StorageStructure, Storage);
        }
      } else {
        return pd_CustomGetItemProperties(TypeDescriptor.GetProperties(DataObjectType, new System.Attribute[] { }), DataObjectType, null, _cachedProperties, StorageStructure, Storage);
      }
      return new PropertyDescriptorCollection(null);
    }

    string ITypedList.GetListName(PropertyDescriptor[] listAccessors) {
      return DataObjectType.Name;
    }

    /// <summary>
    /// Builds the bindable property set for an item type: bindable schema fields, child collections
    /// described through their DefaultView attributes, and at runtime the user-defined table
    /// columns, all sorted by name. A cached result for the type is returned before any of this
    /// work.
    /// </summary>
    static PropertyDescriptorCollection pd_CustomGetItemProperties(PropertyDescriptorCollection baseItemProperties, Type dataObjectType, PropertyDescriptor forwardPropTo, Hashtable cachedProps, poDataObjectsStructure structure, poDataObjectsStorage storage) {
      if (cachedProps != null && cachedProps[dataObjectType] != null) {
        return cachedProps[dataObjectType] as PropertyDescriptorCollection;
      }
      // An empty input gives an empty result that is not cached.
      if (baseItemProperties == null || baseItemProperties.Count == 0) {
        return new PropertyDescriptorCollection(null);
      }
      //filter list
      ArrayList newProps = new ArrayList();
      foreach (PropertyDescriptor propertyDesc in baseItemProperties) {
        // this also filters out all sub tables:
        poSchemaDbTableFieldAttribute tableFieldAttr = propertyDesc.Attributes[typeof(poSchemaDbTableFieldAttribute)] as poSchemaDbTableFieldAttribute;
        if (tableFieldAttr != null) {
          List<Attribute> attList = new List<Attribute>();
          foreach (var att in propertyDesc.Attributes) {
            if (att is Attribute) { attList.Add(att as Attribute); }
          }
          if (tableFieldAttr.Bindable) {
            newProps.Add(new poInstanceDescriptor(propertyDesc.ComponentType, propertyDesc.PropertyType, propertyDesc.Name, attList.ToArray()));
          }
        }
        if (propertyDesc.Attributes[typeof(poSchemaDbTableCollectionFieldAttribute)] is poSchemaDbTableCollectionFieldAttribute) {
          // Child collection types must expose a DefaultView property; its attributes are copied
          // onto the child descriptor.
          PropertyDescriptor childProp = TypeDescriptor.GetProperties(propertyDesc.PropertyType)["DefaultView"];
          Attribute[] atts = new Attribute[childProp.Attributes.Count];
          childProp.Attributes.CopyTo(atts, 0);
          newProps.Add(new poDataObjectCollectionDescriptor(propertyDesc.PropertyType, propertyDesc.PropertyType, propertyDesc.Name, atts));
        }
      }
      // Outside runtime, or without structure and storage, only the statically declared properties
      // are offered.
      if (poSys.RunTime && structure != null && storage != null) {
        var struc = structure.DataObjectStruct[dataObjectType];
        if (struc != null) {
          var t = storage.Data.Tables[struc.TableName];
          foreach (var field in struc.DbFields) {
            if (field.Value.IsUserDefined == 1) {
              // User-defined fields take their type from the live DataTable column, since no CLR
              // property declares them.
              newProps.Add(new poRelativePropertyDescriptor(dataObjectType, t.Columns[field.Value.FieldName].DataType, field.Value.FieldName, new Attribute[0]));
            }
          }
        }
      }
      // Caching needs both a cache and a structure; for example, a call with a cache but a null
      // structure returns a fresh, uncached collection each time.
      if (cachedProps != null && structure != null) {
        cachedProps[dataObjectType] = new PropertyDescriptorCollection((from p in newProps.Cast<PropertyDescriptor>() orderby p.Name select p).ToArray());
      } else {
        return new PropertyDescriptorCollection((from p in newProps.Cast<PropertyDescriptor>() orderby p.Name select p).ToArray());
      }
      return cachedProps[dataObjectType] as PropertyDescriptorCollection;
    }

    public poDataObject BaseNew() {
      return InternalNewDataObject();
    }

    /// <summary>
    /// Returns a detached, initialized object that is not yet in the list or the table; InternalAdd
    /// attaches it.
    /// </summary>
    internal poDataObject InternalNewDataObject() {
      if (Parent != null) {
        // Pending new items in the parent's owning collection views are committed first.
        foreach (var view in Parent.Owner.Views) {
          view.EndNew();
        }
      }
      poDataObject newDataObject = Activator.CreateInstance(DataObjectType) as poDataObject;
      // NewRow builds a row with the table's schema and defaults but leaves it outside the table
      // until InternalAdd.
      var row = Storage.Data.Tables[Structure.TableName].NewRow();
      newDataObject.SetInternal(this, row);
      if (poSys.RunTime) {
        // Property-change events are suppressed while defaults are set, and the finally block
        // restores them even when an init step throws.
        Logic.DisablePropertyChangeEvents();
        try {
          newDataObject.InitAllReadOnlyOutPropInternal();
          newDataObject.InitValues(AppContext);
          newDataObject.Owner.OnInitDataObject(newDataObject);
          Logic.OnInitDataObjectInternal(newDataObject);
        } finally {
          Logic.EnablePropertyChangeEvents();
        }
        // Marked dirty only at runtime, after events are enabled again.
        Logic.IsDirty = true;
      }
      return newDataObject;
    }

    protected virtual void OnInitDataObject(poDataObject dataObject) {
    }

    /// <summary>
    /// Views are always told; trigger extensions and OnPropertyChanged run only while the Logic
    /// suppression counter is zero, and OnPropertyChangedExtension runs regardless.
    /// </summary>
    internal void SendPropertyChanged(poDataObject parent, string propertyName, object value, object oldValue) {
      foreach (var view in Views) {
        view.PropertyChanged(parent, propertyName);
      }
      if (Logic.DisableOnPropertyChangeEvent == 0) {
        Logic.TryTriggerOnPropertyChangeExtensions(parent, propertyName, value, oldValue);
        OnPropertyChanged(parent, propertyName, value, oldValue);
      }
      Logic.OnPropertyChangedExtension(parent, propertyName, value, oldValue);
    }

    protected virtual void OnPropertyChanged(poDataObject dataObject, string propertyName, object value, object oldValue) {

    }

    /// <summary>
    /// Unknown objects are ignored; RemoveAt goes through CollectionBase, which calls
    /// OnRemoveComplete.
    /// </summary>
    public void Remove(poDataObject dataObject) {
      int index = List.IndexOf(dataObject);
      if (index >= 0) {
        RemoveAt(index);
      }
    }

    protected override void OnRemoveComplete(int index, object value) {
      base.OnRemoveComplete(index, value);
      // Dirty is set even while storage is initializing; only the notifications below are skipped
      // then.
      Logic.IsDirty = true;
      if (Storage.IsInitializing == 0) {
        foreach (var view in Views) {
          view.RemoveDataObject(value as poDataObject);
        }
        Logic.DataObjectRemoveInternal(value as poDataObject);
        // The overridable delete hook is skipped while Logic reports trigger recursion.
        if (Logic.IsTriggerRecursion == 0) {
          OnDeleteDataObject(value as poDataObject);
        }
      }
    }

    protected virtual void OnDeleteDataObject(poDataObject dataObject) {

    }

    protected internal virtual void OnBeforeDelete(poDataObject dataObject) {
    }

    protected internal virtual void OnAfterDelete(poDataObject dataObject) {
    }

    /// <summary>
    /// LoadFromStorage adds items with IsInitializing raised, so views and Logic hear nothing per
    /// item and rebuild afterwards instead. Unlike removal, insertion does not mark Logic dirty
    /// here.
    /// </summary>
    protected override void OnInsertComplete(int index, object value) {
      base.OnInsertComplete(index, value);
      if (Storage.IsInitializing == 0) {
        foreach (var view in Views) {
          view.AddDataObject(value as poDataObject);
        }
        Logic.DataObjectAddInternal(value as poDataObject);
        if (Logic.IsTriggerRecursion == 0) {
          OnAddDataObject(value as poDataObject);
        }
      }
    }

    protected virtual void OnAddDataObject(poDataObject dataObject) {

    }

    public void BaseAdd(poDataObject dataObject) {
      InternalAdd(dataObject);
    }

    /// <summary>
    /// The row joins the table before List.Add, so the insert hooks see an attached row. A throw
    /// from a before-hook, AddingNewInternal or the rule check leaves both the table and the list
    /// unchanged.
    /// </summary>
    internal void InternalAdd(poDataObject dataObject) {
      dataObject.BeforeAdd(AppContext);
      dataObject.Owner.BeforeAdd(dataObject);
      Logic.AddingNewInternal(this, dataObject);
      if (Storage.Data.EnforceConstraints) {
        // Runtime rules are checked only while the DataSet enforces constraints.
        dataObject.CheckRuntimeRuleInternal();
      }
      // Rows.Add throws if the row already belongs to a table, so an object can be added only
      // once.
      Storage.Data.Tables[Structure.TableName].Rows.Add(dataObject.DataRow);
      List.Add(dataObject);
      dataObject.AfterAdd(AppContext);
      dataObject.Owner.AfterAdd(dataObject);
      Logic.NotifyDataObjectAdd(this, dataObject);
      Logic.OnAfterAddExtension(this, dataObject);
    }

    protected virtual void BeforeAdd(poDataObject dataObject) {
    }

    protected virtual void AfterAdd(poDataObject dataObject) {

    }

    /// <summary>
    /// Fills the list from stored rows without going through InternalAdd, reusing a cached emitted
    /// constructor per item type because this runs for every row.
    /// </summary>
    internal void LoadFromStorage() {
      Func<object> ctor = null;
      lock (_itemCtorLock) {
        _itemCtors.TryGetValue(DataObjectType.FullName, out ctor);
      }
      // Two threads may both miss and build a delegate; the later write simply replaces an
      // equivalent one.
      if (ctor == null) {
        //fastest way to create a new object
        System.Reflection.Emit.DynamicMethod dm = new System.Reflection.Emit.DynamicMethod("ItemCtor", DataObjectType, null);
        System.Reflection.Emit.ILGenerator ilGen = dm.GetILGenerator();
        // GetConstructor with an empty type array finds only a public parameterless constructor,
        // which the item type therefore needs.
        ilGen.Emit(System.Reflection.Emit.OpCodes.Newobj, DataObjectType.GetConstructor(new Type[] { }));
        ilGen.Emit(System.Reflection.Emit.OpCodes.Ret);
        // The method returns DataObjectType, and for a reference type that binds to Func<object>
        // through return-type covariance.
        ctor = (Func<object>)dm.CreateDelegate(typeof(Func<object>));
        lock (_itemCtorLock) {
          _itemCtors[DataObjectType.FullName] = ctor;
        }
      }

      Logic.DisableCollectionChangeEvents();
      Logic.DisablePropertyChangeEvents();
      // A counter rather than a flag, so nested loads stay in the initializing state until the
      // outermost one ends.
      Storage.IsInitializing++;
      try {
        // Drops the previous objects only; their rows stay in the table.
        Clear();

        DataRow[] rows = new DataRow[] { };

        if (Parent != null) {
          // A child collection holds only the rows linked to its parent through the named
          // relation; a top-level one holds the whole table.
          rows = Parent.DataRow.GetChildRows(ParentRelationName);
        } else {
          rows = Storage.Data.Tables[Structure.TableName].Rows.OfType<DataRow>().ToArray();
        }

        foreach (DataRow row in rows) {
          // Deleted rows stay in the table until changes are accepted but are not shown as
          // objects.
          if (row.RowState != DataRowState.Deleted) {
            poDataObject newDataObject = ctor() as poDataObject;
            newDataObject.SetInternal(this, row);
            List.Add(newDataObject);
          }
        }
      } finally {
        Logic.EnableCollectionChangeEvents();
        Logic.EnablePropertyChangeEvents();
        Storage.IsInitializing--;
      }

      // Views are rebuilt once, after the counters are restored, instead of once per item.
      foreach (var view in Views) {
        view.BuildCollection();
      }
    }

    public override string ToString() {
      // For example, a subclass named X holding 3 items gives "X: 3".
      return this.GetType().Name + ": " + this.Count.ToString();
    }

    internal void RefreshViews() {
      foreach (var view in Views) {
        view.Refresh();
      }
    }

    /// <summary>
    /// Copies the items into a new list on each read; changing that list does not change the
    /// collection.
    /// </summary>
    public List<poDataObject> DataObjects {
      get {
        return List.Cast<poDataObject>().ToList();
      }
    }

    /// <summary>
    /// Walks this collection and every nested one; each failing object gives one line prefixed with
    /// its table name, lines are joined by newlines, and null means no failures.
    /// </summary>
    public string CheckRules() {
      string resultStr = null;
      WalkTree(this, delegate (poDataObject dataObject) {
        string t = dataObject.CheckRules();
        if (!poSys.IsNull(t)) {
          var curr = dataObject.Owner.Structure.TableName + "." + dataObject.CheckRules();
          if (!String.IsNullOrEmpty(resultStr)) {
            resultStr += Environment.NewLine;
          }
          resultStr += curr;
        }
      });
      return resultStr;
    }

    /// <summary>
    /// Null or empty states give false. Deleted objects are no longer in the list, so the Deleted
    /// state is answered from the table's deleted rows instead.
    /// </summary>
    public bool HasChanges(List<poDataObjectState> whatStates) {
      bool result = false;
      if (whatStates == null || whatStates.Count == 0) {
        return result;
      }
      result = DataObjects.Find(delegate (poDataObject p) { return whatStates.Contains(p.DataObjectState); }) != null;
      if (!result && whatStates.Contains(poDataObjectState.Deleted)) {
        // GetChanges returns null when the table has no rows in that state.
        var deletedRows = Storage.Data.Tables[Structure.TableName].GetChanges(DataRowState.Deleted);
        if (deletedRows != null) {
          // A top-level collection counts any deleted row of its table.
          if (Parent == null) {
            return true;
          } else {
            foreach (DataRow row in deletedRows.Rows) {
              // Deleted rows have no current version, so the child key and parent key are compared
              // by Original values, using only the first column pair of the relation.
              if (poSys.IsEquals(row[Parent.DataRow.Table.DataSet.Relations[ParentRelationName].ChildColumns[0].ColumnName, DataRowVersion.Original], Parent.DataRow[Parent.DataRow.Table.DataSet.Relations[ParentRelationName].ParentColumns[0].ColumnName, DataRowVersion.Original])) {
                return true;
              }
            }
          }
        } else {
          return result;
        }
      }
      return result;
    }

    public bool HasAnyChanges() {
      // The four wrappers only choose which states HasChanges looks for.
      return HasChanges(new List<poDataObjectState>() { poDataObjectState.New, poDataObjectState.Modified, poDataObjectState.Deleted });
    }

    public bool HasNewRecords() {
      return HasChanges(new List<poDataObjectState>() { poDataObjectState.New });
    }

    public bool HasModifiedRecords() {
      return HasChanges(new List<poDataObjectState>() { poDataObjectState.Modified });
    }

    public bool HasDeletedRecords() {
      return HasChanges(new List<poDataObjectState>() { poDataObjectState.Deleted });
    }

    /// <summary>
    /// Loop over the object/tree of objects in a collection,
    /// call callBack for each node of type K.
    /// </summary>
    /// <typeparam name="K">Type of node to implement a custom callBack</typeparam>
    /// <param name="entity">Root node of the tree</param>
    /// <param name="callBack">Callback to be call when K node found</param>
    public static void WalkTree<K>(poDataObject entity, Action<K> callBack) where K : poDataObject {
      // Runs the untyped walk and calls the callback only for nodes that are K.
      WalkTree(entity, (obj) => {
        K t = obj as K;
        if (t != null) { callBack(t); }
      });
    }

    /// <summary>
    /// Loop over all the collections/objects int the tree,
    /// call callBack for nodes of type K.
    /// </summary>
    /// <typeparam name="K">Node type</typeparam>
    /// <param name="col">Root of tree</param>
    /// <param name="callBack">Callback called when K node found</param>
    public static void WalkTree<K>(poDataObjectsCollection col, Action<K> callBack) where K : poDataObject {
      WalkTree(col, (obj) => {
        K t = obj as K;
        if (t != null) { callBack(t); }
      });
    }

    /// <summary>
    /// Pre-order: the callback gets the object first, then every public property whose type derives
    /// from poDataObjectsCollection is walked. Such properties must return a collection, since the
    /// collection overload dereferences it. A null callback still walks the tree.
    /// </summary>
    public static void WalkTree(poDataObject entity, Action<poDataObject> callBack) {
      var pinfo = entity.GetType().GetProperties();
      var dataContainerProperties = new List<PropertyInfo>();
      foreach (var pi in pinfo) {
        if (pi.PropertyType.IsSubclassOf(typeof(poDataObjectsCollection))) {
          dataContainerProperties.Add(pi);
        }
      }
      if (callBack != null) {
        callBack(entity);
      }
      for (int i = 0; i < dataContainerProperties.Count; i++) {
        WalkTree(dataContainerProperties[i].GetValue(entity, null) as poDataObjectsCollection, callBack);
      }
    }

    public static void WalkTree(poDataObjectsCollection col, Action<poDataObject> callBack) {
      // The child-collection properties are found once from the item type and reused for every
      // item.
      var pinfo = col.DataObjectType.GetProperties();
      var dataContainerProperties = new List<PropertyInfo>();
      foreach (var pi in pinfo) {
        if (pi.PropertyType.IsSubclassOf(typeof(poDataObjectsCollection))) {
          dataContainerProperties.Add(pi);
        }
      }
      foreach (poDataObject row in col) {
        if (callBack != null) {
          callBack(row);
        }
        for (int i = 0; i < dataContainerProperties.Count; i++) {
          WalkTree(dataContainerProperties[i].GetValue(row, null) as poDataObjectsCollection, callBack);
        }
      }
    }

    /// <summary>
    /// This function is used for generating DataTables to be used in LINQ queries. Unfortunatly LINQ to SQL
    /// don't support any Converts we have to expose all fields as native data types.
    /// So enums are converted to Int16, all other types except Byte[] to DateTime, string and decimal.
    /// </summary>
    /// <param name="c"></param>
    /// <param name="manualLoadDataTable"></param>
    /// <returns></returns>
    public static DataTable CollectionToDataTable(poDataObjectsCollection c, Action<DataTable, poDataObjectsCollection, List<PropertyInfo>> manualLoadDataTable) {
      var resDataTable = new DataTable(c.Structure.TableName);
      var propInfoList = c.DataObjectType.GetProperties();
      var colProps = new List<PropertyInfo>();
      List<poSchemaDbTableField> extProperies = null;
      if (c.AppContext != null) {
        var domainTable = c.DataObjectType.GetCustomAttributes(typeof(poSchemaDbTableAttribute), true) as poSchemaDbTableAttribute[];
        // Extension columns are added only with a context and exactly one table attribute.
        if (domainTable != null && domainTable.Length == 1) {
          //collect and add extension
          extProperies = poSchemaManager.Instance.Get<poSchemaDbTableInfoAttribute, poDbTableInfo>(domainTable[0].Domain, domainTable[0].Name, c.AppContext).DbTable.Fields.FindAll(p => (p.Kind == poSchemaDbFieldKind.Field || p.Kind == poSchemaDbFieldKind.Calc || p.Kind == poSchemaDbFieldKind.Virtual) && (p.IsExtension == 1 || p.IsUserDefined == 1));
          foreach (var field in extProperies) {
            switch (field.FieldType) {
              case poSchemaDbFieldType.Guid:
                resDataTable.Columns.Add(new DataColumn(field.Name, typeof(String)));
                break;
              case poSchemaDbFieldType.VarChar:
                resDataTable.Columns.Add(new DataColumn(field.Name, typeof(String)));
                break;
              case poSchemaDbFieldType.Int64:
                resDataTable.Columns.Add(new DataColumn(field.Name, typeof(Int64)));
                break;
              case poSchemaDbFieldType.Int32:
                resDataTable.Columns.Add(new DataColumn(field.Name, typeof(Int32)));
                break;
              case poSchemaDbFieldType.Int16:
                resDataTable.Columns.Add(new DataColumn(field.Name, typeof(Int16)));
                break;
              case poSchemaDbFieldType.Decimal:
                resDataTable.Columns.Add(new DataColumn(field.Name, typeof(Decimal)));
                break;
              case poSchemaDbFieldType.DateTime:
                poSys.AddDataTableFieldDateTime(resDataTable, field.Name);
                break;
              case poSchemaDbFieldType.Blob:
                resDataTable.Columns.Add(new DataColumn(field.Name, typeof(Byte[])));
                break;
              case poSchemaDbFieldType.Memo:
                resDataTable.Columns.Add(new DataColumn(field.Name, typeof(String)));
                break;
            }
          }
        }
      }
      foreach (var pi in propInfoList) {
        if ((pi.GetCustomAttributes(typeof(poSchemaDbTableFieldAttribute), false) as poSchemaDbTableFieldAttribute[]).Length > 0) {
          Type convType = pi.PropertyType;
          // The first generic argument is used, so Nullable<int> maps to Int32.
          if (convType.GetGenericArguments().Length > 0) {
            convType = convType.GetGenericArguments()[0];
          }
          // Properties holding data objects are skipped and never reach colProps.
          if (!convType.IsSubclassOf(typeof(poDataObject))) {
            colProps.Add(pi);
            if (convType.IsEnum) {
              resDataTable.Columns.Add(new DataColumn(pi.Name, typeof(Int16)));
            } else {
              switch (convType.ToString()) {
                case "System.String":
                  resDataTable.Columns.Add(new DataColumn(pi.Name, typeof(String)));
                  break;
                case "System.Int16":
                  resDataTable.Columns.Add(new DataColumn(pi.Name, typeof(Int16)));
                  break;
                case "System.Int32":
                  resDataTable.Columns.Add(new DataColumn(pi.Name, typeof(Int32)));
                  break;
                case "System.Int64":
                  resDataTable.Columns.Add(new DataColumn(pi.Name, typeof(Int64)));
                  break;
                case "System.Byte[]": //Binary
                  resDataTable.Columns.Add(new DataColumn(pi.Name, typeof(Byte[])));
                  break;
                case "System.DateTime":
                  poSys.AddDataTableFieldDateTime(resDataTable, pi.Name);
                  break;
                case "System.Decimal":
                  resDataTable.Columns.Add(new DataColumn(pi.Name, typeof(Decimal)));
                  break;
                // TimeSpan properties stay in colProps but get no column; the fill loop's IndexOf
                // check skips them.
                case "System.TimeSpan": //The type is not supported, skip it
                  break;
                default:
                  // Any other property type stops the export with an exception.
                  throw new poException(poExceptionType.System, "Unsupported Type");
              }
            }
          }
        }
      }
      // BeginLoadData turns off notifications, index maintenance and constraints until
      // EndLoadData, which also runs after a manual load.
      resDataTable.BeginLoadData();
      if (manualLoadDataTable == null) {
        foreach (var dof in c.DataObjects) {
          var dtRow = resDataTable.NewRow();
          //Traverse all Prop in DataObj
          foreach (var colProp in colProps) {
            if (resDataTable.Columns.IndexOf(colProp.Name) >= 0) {
              var value = colProp.GetValue(dof, null);
              // Values that poSys.IsNull accepts are stored as DBNull.
              if (poSys.IsNull(value)) {
                value = DBNull.Value;
              }
              dtRow[colProp.Name] = value;
            }
          }
          //Add extension fields
          if (extProperies != null) {
            foreach (var ext in extProperies) {
              // Extension values are copied only when the object's own row has that column.
              if (dof.DataRow.Table.Columns.Contains(ext.Name)) {
                var value = dof.GetValue(ext.Name);
                if (poSys.IsNull(value)) {
                  value = DBNull.Value;
                }
                dtRow[ext.Name] = value;
              }
            }
          }

          resDataTable.Rows.Add(dtRow);
        }
      } else {
        //There are situations when we want to handle this manualy we provide possibility to manipulate it.
        manualLoadDataTable(resDataTable, c, colProps);
      }
      resDataTable.EndLoadData();
      return resDataTable;
    }

    /// <summary>
    /// Null or empty gives null; a found caption is cached by upper-cased name, and a miss returns
    /// the given name unchanged and uncached.
    /// </summary>
    public string GetPropertyCaption(string propertyName) {
      if (String.IsNullOrEmpty(propertyName)) {
        return null;
      }
      if (_captionCache.ContainsKey(propertyName.ToUpper())) {
        return _captionCache[propertyName.ToUpper()];
      }
      if (_tableInfo == null) {
        _tableInfo = poSchemaManager.Instance.GetOrDefault<poSchemaDbTableInfoAttribute, poDbTableInfo>(Domain, Name, AppContext);
      }
      // Structure.Fields is keyed by upper-cased property name, and the schema field is found
      // through the structure's RefFieldName.
      if (_tableInfo != null && Structure.Fields.ContainsKey(propertyName.ToUpper())) {
        poDataObjectFieldStructure struc = Structure.Fields[propertyName.ToUpper()];
        if (struc != null) {
          string s = struc.RefFieldName;
          poDbTableFieldInfo fieldInfo = _tableInfo.GetField(s);
          if (fieldInfo != null) {
            _captionCache[propertyName.ToUpper()] = fieldInfo.Caption;
            return fieldInfo.Caption;
          }
        }
      }
      return propertyName;
    }

    protected internal virtual void ProcessFillPath(poSelectQuery query) {
    }

    protected internal virtual void ProcessFillPath(poSelectQuery query, poDataObjectsGetPath path) {
    }

    /// <summary>
    /// Uses the same parent filter as HasChanges; GetChanges returns a copy, so the returned rows
    /// belong to that copy, not to the live table.
    /// </summary>
    public List<DataRow> GetDeletedRows() {
      List<DataRow> ret = new List<DataRow>();
      var deletedRows = Storage.Data.Tables[Structure.TableName].GetChanges(DataRowState.Deleted);
      if (deletedRows != null) {
        if (Parent != null) {
          foreach (DataRow row in deletedRows.Rows) {
            if (poSys.IsEquals(row[Parent.DataRow.Table.DataSet.Relations[ParentRelationName].ChildColumns[0].ColumnName, DataRowVersion.Original], Parent.DataRow[Parent.DataRow.Table.DataSet.Relations[ParentRelationName].ParentColumns[0].ColumnName, DataRowVersion.Original])) {
              ret.Add(row);
            }
          }
        } else {
          foreach (DataRow row in deletedRows.Rows) {
            ret.Add(row);
          }
        }
      }
      return ret;
    }

    protected internal virtual void PrepareCopyRow(DataRow dataRow) {
    }

    protected internal virtual void PrepareCopy(DataSet dataSet) {
    }

    /// <summary>
    /// Search function for searching in DataObjectCollections based on properties inside dataObject.
    /// </summary>
    /// <param name="compare">A function returning boolen (true to include and false to exclude) based on dataObject.</param>
    /// <returns></returns>
    public poDataObject[] Search(Microsoft.JScript.Closure compare) {
      // Each object is passed to the JScript closure, which also serves as its own this; a
      // non-boolean result throws on the cast.
      return this.DataObjects.Where(delegate (poDataObject p) { return (bool)compare.Invoke(compare, new object[] { p }); }).ToArray();
    }

    /// <summary>
    /// Search function for searching in DataObjectCollection based on property value.
    /// </summary>
    /// <param name="propertyName"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public poDataObject SearchByField(string propertyName, object value) {
      // Values are compared with object.Equals, so a boxed int 5 does not match a long 5; zero
      // matches or more than one both give null.
      var result = this.DataObjects.Where(delegate (poDataObject p) { return object.Equals(p.GetValue(propertyName), value); }).ToArray();
      return (result.Length == 1 ? result[0] : null);
    }
  }
}
