/*
 * Wraps one System.Data.DataRow as an editable, bindable data object whose owning
 * poDataObjectsCollection supplies the field schema, forward-property map, rule logic and change
 * notification. Values are read and written by property name: names are upper-cased to find the
 * field structure, Calc fields go through the CLR property by reflection, and other fields go
 * straight to the row column. SetValue normalizes each value (enum to Int16, trimming, empty to
 * null, rounding), writes it, marks the owner dirty, sends a change notification and propagates it
 * to a soundex field and to the parent object. Forward properties are resolved through a function
 * to another data object, and reads, writes, original values and validation are delegated to it.
 * SetInternal must run before any member that touches Owner or DataRow, since both stay null until
 * then.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Extensibility;
using Fenvovia.Libs.Base.Schema;


namespace Fenvovia.Libs.Base.DataObjects
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Estilos de nombcódigo", Justification = "<pendiente>")]
    public partial class poDataObject : System.ComponentModel.IEditableObject, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo, System.ComponentModel.ICustomTypeDescriptor, Interfaces.IpoDataObjectLocator, IpoDataObject
    {
        /// <summary>
        /// Set once by Delete and never cleared; it makes a second Delete a no-op and makes
        /// IsDisposed report true from then on.
        /// </summary>
        private bool _deleted;
        /// <summary>
        /// Cache of detail collections, keyed by upper-cased field name and filled lazily by
        /// GetDetailCollection, so repeated calls return the same collection instance.
        /// </summary>
        private Dictionary<string, poDataObjectsCollection> _children;
        /// <summary>
        /// True once a value has actually changed through SetValue or the bound row was not
        /// Unchanged; EndEdit commits the row edit only while it is set, and CancelEdit clears it.
        /// </summary>
        private bool _EditFlag;
        /// <summary>
        /// Assigned only through SetInternal; almost every member dereferences it, so it must be
        /// set first.
        /// </summary>
        private poDataObjectsCollection _Owner;
        /// <summary>
        /// The row that holds the stored values; also assigned only through SetInternal.
        /// </summary>
        private System.Data.DataRow _DataRow;

        /// <summary>
        /// Only the inherited or declared poSchemaDbTableAttribute is read here; Owner and DataRow
        /// are still null, so nothing that touches the schema or the row may run in the
        /// constructor.
        /// </summary>
        public poDataObject()
        {
            _children = new Dictionary<string, poDataObjectsCollection>();

            var attributes = this.GetType().GetCustomAttributes(typeof(Fenvovia.Libs.Base.Schema.poSchemaDbTableAttribute), true) as Fenvovia.Libs.Base.Schema.poSchemaDbTableAttribute[];
            // With no attribute, _Domain and _Name stay null; with several, only the first one is
            // used.
            if (attributes.Length != 0)
            {
                this._Domain = attributes[0].NamedArgs["Domain"].ToString();
                this._Name = attributes[0].NamedArgs["Name"].ToString();
            }
        }
        #region Propiedades

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Bindable(false)]
        public string _Domain { get; private set; }

        [System.ComponentModel.Bindable(false)]
        [System.ComponentModel.Browsable(false)]
        public string _Name { get; private set; }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Bindable(false)]
        public poDataObjectState DataObjectState
        {
            get
            {
                // Maps each DataRowState one to one onto poDataObjectState; any other value throws
                // NotSupportedException.
                switch (DataRow.RowState)
                {
                    case DataRowState.Added:
                        return poDataObjectState.New;
                    case DataRowState.Deleted:
                        return poDataObjectState.Deleted;
                    case DataRowState.Detached:
                        return poDataObjectState.Detached;
                    case DataRowState.Modified:
                        return poDataObjectState.Modified;
                    case DataRowState.Unchanged:
                        return poDataObjectState.Unchanged;
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Reads a stored value without forward-property resolution and without turning null
        /// markers into null, so SetValue compares against the raw stored value. The name must be a
        /// key of Owner.Structure.Fields once upper-cased.
        /// </summary>
        private object GetValueWithoutLogic(string propertyName, string fieldName)
        {
            if (this.Owner.Structure.Fields[propertyName.ToUpper()].Kind == poSchemaDbFieldKind.Calc)
            {
                return this.GetType().GetProperty(propertyName).GetValue(this, null);
            }
            else
            {
                return DataRow[fieldName];
            }
        }


        /// <summary>
        /// Writes without normalization, rounding, dirty marking or notification. For a Calc field,
        /// any value that poSys.IsNull counts as null is passed to the CLR property setter as plain
        /// null instead of the caller's null marker.
        /// </summary>
        private void SetValueWithoutLogic(string propertyName, string fieldName, object value)
        {

            if (this.Owner.Structure.Fields[propertyName.ToUpper()].Kind == poSchemaDbFieldKind.Calc)
            {
                System.Reflection.PropertyInfo propInfo = this.GetType().GetProperty(propertyName);

                if (poSys.IsNull(value))
                {
                    propInfo.SetValue(this, null, null);
                }
                else
                {
                    propInfo.SetValue(this, value, null);
                }
            }
            else
            {
                DataRow[fieldName] = value;
            }
        }

        public void SetValue(string propertyName, object value)
        {
            // At design time, when poSys.RunTime is false, writes are ignored.
            if (poSys.RunTime == false)
            {
                return;
            }

            // A forward property stores nothing here. Its Item2 function finds the object that
            // holds the value, and Item1 is the property name on that object.
            if (this.Owner.ForwardProperties.ContainsKey(propertyName))
            {
                // AHora asigna al padre!!

                poDataObject objOwner = this.Owner.ForwardProperties[propertyName].Item2.Invoke(this);
                // If the resolver returns null there is nowhere to write, so the value is dropped
                // without notification.
                if (objOwner != null)
                {
                    object oldValue = objOwner.GetValue(this.Owner.ForwardProperties[propertyName].Item1);

                    if (!poSys.IsEquals(oldValue, value))
                    {
                        // fix para problemas con la ejecución de las reglas y la propagación de los cambios en los campos forward
                        Owner.Logic.ToggleRulesExecutionOff();
                        // Rules are switched off only for the forwarded write, and the finally
                        // block re-enables them even if that write throws. The change is then
                        // announced under the forward name on this object's own collection.
                        try
                        {
                            objOwner.SetValue(this.Owner.ForwardProperties[propertyName].Item1, value);
                        }
                        finally
                        {
                            Owner.Logic.ToggleRulesExecutionOn();
                        }
                        this.Owner.SendPropertyChanged(this, propertyName, value, oldValue);
                    }
                }

            }
            else
            {
                //------------------------------------------------------------------------------
                // Asigna el Value propiamente dicho
                //------------------------------------------------------------------------------

                var fieldName = this.Owner.Structure.Fields[propertyName.ToUpper()].FieldName;
                // Enum values are stored as Int16. For example, an enum member whose numeric value
                // is 3 is stored as (short)3; Convert.ToInt16 throws OverflowException for a
                // member outside the Int16 range.
                if (value is System.Enum)
                {
                    value = Convert.ToInt16(value);
                }

                // Strings are trimmed, and an empty result becomes null. For example, " abc " is
                // stored as "abc", and "   " becomes null, so it clears the field.
                if (value is string)
                {
                    if (!string.IsNullOrEmpty(value as string))
                    {
                        value = ((string)value).Trim();
                    }
                    if (string.IsNullOrEmpty(value as string))
                    {
                        value = null;
                    }
                }

                // Writing null over a null value returns here, so the owner is not marked dirty
                // and no notification is sent.
                if (poSys.IsNull(GetValueWithoutLogic(propertyName, fieldName)) && poSys.IsNull(value))
                {
                    return;
                }

                // round
                if (!poSys.IsNull(this.Owner.Structure.Fields[propertyName.ToUpper()].DecimalsDriver) && !poSys.IsNull(value))
                {
                    // When the field names a DecimalsDriver, the IpoDecimalsDriver service decides
                    // the number of decimals for this object. A driver answer of 2 with a value of
                    // 1.2345 calls DecimalRound(1.2345m, 2). Convert.ToDecimal throws on a value
                    // that is not numeric.
                    value = poSys.DecimalRound(Convert.ToDecimal(value), Convert.ToInt16(AppContext.GetService<IpoDecimalsDriver>().GetDecimals(this.Owner.Structure.Fields[propertyName.ToUpper()].DecimalsDriver, this)));
                }

                // The comparison uses the already normalized and rounded new value, so a write
                // that rounds to the stored value changes nothing.
                var oldValue = GetValueWithoutLogic(propertyName, fieldName);

                if (!poSys.IsEquals(oldValue, value))
                {
                    // Null is stored as DBNull.Value, which is what DataRow columns use for empty
                    // values.
                    if (poSys.IsNull(value))
                        SetValueWithoutLogic(propertyName, fieldName, DBNull.Value);
                    else
                        SetValueWithoutLogic(propertyName, fieldName, value);

                    // Marks the collection dirty and this object edited before notifying, so
                    // handlers already see the object as changed. The notification carries the
                    // rounded value.
                    this.Owner.Logic.IsDirty = true;
                    _EditFlag = true;
                    this.Owner.SendPropertyChanged(this, propertyName, value, oldValue);


                    // Soundex
                    string soundexFieldName = this.Owner.Structure.Fields[propertyName.ToUpper()].SoundexField;
                    // When the field has a SoundexField, its soundex code is written through a
                    // full SetValue, with the same normalization and notification. A null value
                    // yields Convert.ToString(null), which is an empty string.
                    if (!poSys.IsNull(soundexFieldName))
                    {
                        this.SetValue(soundexFieldName, poSoundex.Convert(this.AppContext, System.Convert.ToString(value)));
                    }
                    if (this.Owner.Parent != null)
                    {
                        // Propagation to the parent happens only inside a child collection, and
                        // only while the logic's IUpdateForwardChildExecuting check returns true.
                        if (this.Owner.Logic.IUpdateForwardChildExecuting())
                        {

                            poDataObject objOwner;
                            // A subclass may name its own target object; otherwise the parent
                            // object of the owning collection gets SyncFields. SyncFields only
                            // raises notifications and writes no value.
                            bool updated = this.UpdateForwardChildOverride(propertyName, oldValue, value, out objOwner);
                            if (updated)
                            {
                                objOwner.SyncFields(propertyName, oldValue, value);
                            }
                            else
                            {
                                // propaga el cambio del campo al padre
                                this.Owner.Parent.SyncFields(propertyName, oldValue, value);
                            }

                        }
                    }

                }
            }
        }

        /// <summary>
        /// Hook for SetValue. The default returns false with a null objOwner, which sends
        /// propagation to Owner.Parent. An override that returns true must also set objOwner,
        /// because SyncFields is called on it.
        /// </summary>
        virtual protected bool UpdateForwardChildOverride(string propertyName, object oldValue, object value, out poDataObject objOwner)
        {
            objOwner = null;
            return false;


        }

        public void SetEnum(string propertyName, string value)
        {
            // Resolves the property's enum type, whether plain or Nullable<enum>. If the property
            // is neither, enumType stays null and Enum.Parse throws ArgumentNullException.
            System.Reflection.PropertyInfo prInfo = this.GetType().GetProperty(propertyName);
            System.Type enumType = null;

            if (prInfo.PropertyType.IsEnum)
            {
                enumType = prInfo.PropertyType;
            }
            if (prInfo.PropertyType.IsGenericType &&
                prInfo.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) &&
                System.Nullable.GetUnderlyingType(prInfo.PropertyType).IsEnum)
            {
                enumType = System.Nullable.GetUnderlyingType(prInfo.PropertyType);
            }

            // Enum.Parse accepts a member name or a numeric string. The parsed enum is then stored
            // as Int16 by SetValue.
            object enumValue = System.Enum.Parse(enumType, value);
            this.SetValue(propertyName, enumValue);
        }

        public void SendPropertyChanged(string propertyName, object value, object oldValue)
        {
            // Sends the notification on this object's behalf through its collection, the same
            // channel SetValue uses.
            this.Owner.SendPropertyChanged(this, propertyName, value, oldValue);
        }

        public void RefreshDecs(string propertyName)
        {
            // Re-applies the current value of every field on each object WalkTree visits, when
            // that field's DecimalsDriver starts with propertyName. SetValue then re-rounds the
            // value with the decimals the driver now returns. The match is by prefix, so "Cur"
            // also matches a driver named "CurrencyRate".
            poDataObjectsCollection.WalkTree(this, (poDataObject itm) =>
            {
                foreach (string field in itm.Owner.Structure.Fields.Keys)
                {
                    if (!poSys.IsNull(itm.Owner.Structure.Fields[field].DecimalsDriver) && itm.Owner.Structure.Fields[field].DecimalsDriver.StartsWith(propertyName))
                    {
                        itm.SetValue(field, itm.GetValue(field));
                    }
                }
            });
        }

        private void SyncFields(string propertyName, object oldValue, object value)
        {
            // Looks for the first forward property whose target name Item1 equals propertyName,
            // compared case-sensitively. When none matches, FirstOrDefault yields a default pair
            // with a null Key, and nothing is sent.
            var item = this.Owner.ForwardProperties.FirstOrDefault(p => p.Value.Item1 == propertyName);

            if (!poSys.IsNull(item.Key))
            {
                // Re-announces the child's change under the forward name, so bindings on this
                // object refresh. No value is written here.
                this.Owner.SendPropertyChanged(this, item.Key, value, oldValue);
            }
        }

        public bool FieldIsModified(string propertyName)
        {
            // Only rows in the Modified state can report a change, so New and Unchanged rows
            // always return false.
            if (this.DataObjectState != poDataObjectState.Modified)
            {
                return false;
            }
            else
            {
                // Takes a semicolon-separated list and skips empty segments. "Name;Price;" returns
                // true when either Name or Price differs from its original value.
                foreach (string prop in propertyName.Split(';').ToList())
                {
                    if (!string.IsNullOrEmpty(prop))
                    {
                        if (!poSys.IsEquals(this.GetOriginalValue(prop), this.GetValue(prop)))
                        {
                            return true;
                        }

                    }
                }
                return false;
            }
        }

        public void SetValueEnum<T>(string propertyName, object value)
        {
            // Follows the same path as SetValue, where enum values are converted to Int16.
            this.SetValue(propertyName, value);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object GetDynamicValue(string propertyName)
        {
            // Hidden from IntelliSense; same result as GetValue.
            return this.GetValue(propertyName);


        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void SetDynamicValue(string propertyName, object value)
        {
            // Hidden from IntelliSense; same effect as SetValue.
            this.SetValue(propertyName, value);
        }

        public object GetValue(string propertyName)
        {
            // Returns null at design time, and also once IsDisposed reports true, such as after
            // Delete.
            if (poSys.RunTime == false)
            {
                return null;
            }

            if (IsDisposed())
                return null;
            // A forward property is read from the object the resolver returns, or gives null when
            // the resolver returns null.
            if (Owner.ForwardProperties.TryGetValue(propertyName, out Tuple<string, Func<poDataObject, poDataObject>> prop))
            {
                // el campo es un forward del padre:
                poDataObject objOwner = prop.Item2.Invoke(this);
                if (objOwner != null)
                {
                    return objOwner.GetValue(prop.Item1);
                }
                else
                {
                    return null;
                }

            }
            else 
            {
                // Outside the forward map, propertyName must be a key of Owner.Structure.Fields
                // once upper-cased. A Calc field is read from its CLR property by reflection, and
                // any other field from its row column.
                object oRet = null;

                // accede al campo
                if (Owner.Structure.Fields.TryGetValue(propertyName.ToUpper(), out poDataObjectFieldStructure field) && field.Kind == poSchemaDbFieldKind.Calc)
                {
                    oRet = this.GetType().GetProperty(propertyName).GetValue(this, null);
                }
                else
                {
                    // accede al campo
                    var fieldName = field.FieldName;
                    oRet = DataRow[fieldName];
                }
                // Any value poSys.IsNull reports as null is returned as plain null.
                if (poSys.IsNull(oRet))
                {
                    return null;
                }
                else
                {
                    return oRet;
                }
            }
        }

        public T GetValueEnum<T>(string propertyName)
        {
            System.Type enumType = null;

            // Accepts T as an enum or a Nullable<enum>, and takes the enum type from it.
            if (typeof(T).IsEnum)
            {
                enumType = typeof(T);
            }
            if (typeof(T).IsGenericType &&
                typeof(T).GetGenericTypeDefinition() == typeof(Nullable<>) &&
                System.Nullable.GetUnderlyingType(typeof(T)).IsEnum)
            {
                enumType = System.Nullable.GetUnderlyingType(typeof(T));
            }

            object val = this.GetValue(propertyName);
            if (poSys.IsNull(val))
            {
                // A null stored value gives default(T): null for a Nullable<enum>, or the zero
                // value for a plain enum.
                return default(T);
            }
            else
            {
                // The stored Int16 is turned into a member name and parsed back, so stored 2
                // becomes the member whose value is 2. If no member has that value, GetName
                // returns null and Parse throws.
                string valString = System.Enum.GetName(enumType, val);
                return (T)System.Enum.Parse(enumType, valString);
            }
        }


        public T GetValue<T>(string propertyName)
        {
            // A direct cast. Unboxing a stored value to a different value type throws
            // InvalidCastException, and a null result throws NullReferenceException when T is a
            // value type that is not nullable.
            return (T)this.GetValue(propertyName);
        }

        public T GetOriginalValue<T>(string propertyName)
        {
            return (T)this.GetOriginalValue(propertyName);
        }

        public object GetOriginalValue(string propertyName)
        {
            // Forward properties read the original value from the resolved object instead.
            if (this.Owner.ForwardProperties.TryGetValue(propertyName, out Tuple<string, Func<poDataObject, poDataObject>> prop))
            {
                // el campo es un forward del padre:
                poDataObject objOwner = prop.Item2.Invoke(this);
                if (objOwner != null)
                {
                    return objOwner.GetOriginalValue(prop.Item1);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // accede al campo
                var fieldName = this.Owner.Structure.Fields[propertyName.ToUpper()].FieldName;
                object oRet = null;
                // Rows with no Original version, such as newly added rows, yield null rather than
                // throwing.
                if (DataRow.HasVersion(DataRowVersion.Original))
                {
                    oRet = DataRow[fieldName, DataRowVersion.Original];
                }
                if (poSys.IsNull(oRet))
                {
                    return null;
                }
                else
                {
                    return oRet;
                }

            }
        }

        public T GetOriginalValueEnum<T>(string propertyName)
        {
            // An Added row has no original version, so its current value is returned instead.
            if (this.DataRow.RowState == DataRowState.Added)
            {
                return this.GetValueEnum<T>(propertyName);
            }


            System.Type enumType = null;

            if (typeof(T).IsEnum)
            {
                enumType = typeof(T);
            }
            if (typeof(T).IsGenericType &&
                typeof(T).GetGenericTypeDefinition() == typeof(Nullable<>) &&
                System.Nullable.GetUnderlyingType(typeof(T)).IsEnum)
            {
                enumType = System.Nullable.GetUnderlyingType(typeof(T));
            }

            // Decoded the same way as in GetValueEnum: null gives default(T), and otherwise the
            // number goes through the member name back to the enum.
            object val = this.GetOriginalValue(propertyName);
            if (poSys.IsNull(val))
            {
                return default(T);
            }
            else
            {
                string valString = System.Enum.GetName(enumType, val);
                return (T)System.Enum.Parse(enumType, valString);
            }
        }

        [System.ComponentModel.Bindable(false)]
        [System.ComponentModel.Browsable(false)]
        public object PrimaryKeyValue
        {
            get
            {
                // PrimaryKey lists database field names separated by ";". Each one is mapped
                // through DbFields to its property name and read with GetValue. For "ID;LINE" the
                // result is a two-element object[] in that order.
                string[] fields = this.Owner.Structure.PrimaryKey.Split(';');
                object[] oRet = new object[fields.Length];
                for (int i = 0, loopTo = fields.Length - 1; i <= loopTo; i++)
                    oRet[i] = this.GetValue(this.Owner.Structure.DbFields[fields[i].ToUpper()].RefPropertyName);
                return oRet;
            }
        }

        public bool IsEqualsPrimarykey(object args)
        {
            // The argument must be an object[], or the cast throws. Arrays of different lengths
            // never match, and otherwise the values are compared pairwise in key order with
            // poSys.IsEquals.
            object[] oValues = (object[])args;
            object[] localPrimarkyValues = (object[])this.PrimaryKeyValue;
            if (oValues.Length != localPrimarkyValues.Length)
                return false;
            for (int i = 0, loopTo = localPrimarkyValues.Length - 1; i <= loopTo; i++)
            {
                if (!poSys.IsEquals(localPrimarkyValues[i], oValues[i]))
                    return false;
            }
            return true;
        }

        public T GetDetailCollection<T>(string fieldName, string parentKeyField, string childTableName, string childKeyField) where T : poDataObjectsCollection
        {
            // Created on first request through poDataObjectsFactory, with this object as parent
            // and the field's ForeignName. Later requests return the cached collection, cast to T.
            if (!_children.ContainsKey(fieldName.ToUpper()))
            {
                _children[fieldName.ToUpper()] = poDataObjectsFactory.CreateChild(this.Owner.AppContext, typeof(T), this, this.Owner.Structure.Fields[fieldName.ToUpper()].ForeignName);
            }
            return (T)_children[fieldName.ToUpper()];
        }

        /// <summary>
        /// Empty hook that subclasses can override to adjust the schema table.
        /// </summary>
        protected internal virtual void UpdateSchemaDbTable(IpoAppContext appContext, Fenvovia.Libs.Base.Schema.poSchemaDbTable table)
        {
        }
        [System.ComponentModel.Bindable(false)]
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// Owner is this object data collection (poDataObjectsCollection)
        /// </summary>
        public poDataObjectsCollection Owner
        {
            get { return _Owner; }
            private set { _Owner = value; }
        }

        /// <summary>
        /// The real data row in the dataset
        /// </summary>
        [System.ComponentModel.Bindable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public System.Data.DataRow DataRow
        {
            get { return _DataRow; }
            private set { _DataRow = value; }
        }

        /// <summary>
        /// Taken from the owning collection, so it is only usable after SetInternal.
        /// </summary>
        protected IpoAppContext AppContext
        {
            get
            {
                return this.Owner.AppContext;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Estilos de nombcódigo", Justification = "<pendiente>")]
        internal void SetInternal(poDataObjectsCollection owner, DataRow DataRow)
        {
            // Binds this object to its collection and row; members that use Owner or DataRow rely
            // on this having run first.
            this.Owner = owner;
            this.DataRow = DataRow;
            // A row that is already Added or Modified counts as edited, so a later EndEdit commits
            // it.
            if (this.DataRow.RowState != DataRowState.Unchanged)
            {
                _EditFlag = true;
            }
            // Init runs after the binding, so overrides can already use Owner and DataRow.
            this.Init();
        }

        protected virtual void Init()
        {
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Estilos de nombcódigo", Justification = "<pendiente>")]
        public void CopyValues(List<string> propsToCopy, DataRow row)
        {
            // A null or empty list, or a null source row, copies nothing.
            if ((propsToCopy == null || propsToCopy.Count == 0) || row == null)
            {
                return;
            }

            foreach (var item in propsToCopy)
            {
                // Matches each name against a field's RefPropertyName, case-sensitively. Only
                // Normal and Virtual fields are copied, and only when the source row's table has a
                // column named RefFieldName.
                var field = this.Owner.Structure.Fields.FirstOrDefault(p => p.Value.RefPropertyName == item);
                if (field.Key != null && field.Value != null &&
                    (field.Value.Kind == poSchemaDbFieldKind.Normal || field.Value.Kind == poSchemaDbFieldKind.Virtual))
                {
                    if (row.Table.Columns.IndexOf(field.Value.RefFieldName) >= 0)
                    {
                        // Writes straight to the row, bypassing SetValue, so there is no trimming,
                        // rounding, dirty flag or notification.
                        DataRow[field.Value.RefFieldName] = row[field.Value.RefFieldName];
                    }
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Estilos de nombcódigo", Justification = "<pendiente>")]
        public void CopyAllValues(List<string> propsToExclude, DataRow row)
        {
            // Same rules as CopyValues, but applied to every field not excluded by
            // RefPropertyName. A null exclusion list excludes nothing, and row must not be null.
            foreach (var field in this.Owner.Structure.Fields)
            {
                if (propsToExclude == null || !propsToExclude.Contains(field.Value.RefPropertyName))
                {
                    if (field.Value.Kind == poSchemaDbFieldKind.Normal || field.Value.Kind == poSchemaDbFieldKind.Virtual)
                    {
                        if (row.Table.Columns.IndexOf(field.Value.RefFieldName) >= 0)
                        {
                            DataRow[field.Value.RefFieldName] = row[field.Value.RefFieldName];
                        }
                    }
                }
            }
        }
        #endregion

        #region Eventos y propiedades


        #region INotifyPropertyChanged Members
        /// <summary>
        /// SetValue and the related methods send changes through Owner.SendPropertyChanged rather
        /// than through this event.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Bindable(false)]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region IEditableObject Members
        public void BeginEdit()
        {
            // Edits on a deleted or detached object are ignored.
            if (IsDisposed())
                return;

            if (this._EditFlag == false)
            {
                // A row that is already changed is marked edited, so EndEdit will commit it.
                this._EditFlag = this.DataRow.RowState != DataRowState.Unchanged;
            }
            this.DataRow.BeginEdit();
        }

        public void CancelEdit()
        {
            // Discards the row's proposed values and clears the edit mark.
            this.DataRow.CancelEdit();
            this._EditFlag = false;
        }

        public void EndEdit()
        {
            // The row edit is committed only when something was marked as changed.
            if (this._EditFlag)
            {
                this.DataRow.EndEdit();
            }
        }

        /// <summary>
        /// Deletes the current data row from the Data row collection (but this object don't get destroyed).
        /// </summary>
        public void Delete()
        {
            // Deleting a second time is a no-op. The before-delete rules and event run first,
            // while the object is still readable.
            if (this._deleted)
            {
                return;
            }

            this.Owner.Logic.ExecuteRuleBeforeDelete(this);
            this.Owner.OnBeforeDelete(this);
            // The flag is set before the row is deleted and removed, so a Delete reached again
            // from those steps returns early.
            this._deleted = true;

            // DataRow.Delete marks an existing row as Deleted, and detaches an Added row outright.
            this.DataRow.Delete();
            this.Owner.Remove(this);

            // The after-delete rules and event run once the object counts as disposed, so GetValue
            // on it returns null by then.
            this.Owner.Logic.ExecuteRuleAfterDelete(this);
            this.Owner.OnAfterDelete(this);
        }

        internal void ___DestructorCode()
        {
        }

        /// <summary>
        /// It's true in this object has no more usage.
        /// </summary>
        internal bool IsDisposed()
        {
            // A row with none of the four versions holds no values at all.
            bool hasRows = this.DataRow.HasVersion(DataRowVersion.Current)
                || this.DataRow.HasVersion(DataRowVersion.Default)
                || this.DataRow.HasVersion(DataRowVersion.Original)
                || this.DataRow.HasVersion(DataRowVersion.Proposed);



            // True after Delete, when the row is in the Deleted state, or when the row has no
            // version.
            return this._deleted || this.DataRow.RowState == DataRowState.Deleted || !hasRows;
        }
        #endregion

        #region IDataError Members


        /// <summary>
        /// Obsolete.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            get
            {
                // Always null; errors are reported per column through the indexer.
                return null;
            }
        }

        /// <summary>
        /// "Check Normal
        /// "Check field with Rules
        /// "Check "Virtual" or "Normal" data-Type
        /// "Check Forward property-to-property
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Deleted objects and empty column names report no error.
                if (IsDisposed())
                    return null;
                if (string.IsNullOrEmpty(columnName))
                {
                    return null;
                }


                // A forward property reports the resolved object's error for the target name. When
                // the resolver returns null, the schema and rule checks below run under this
                // object's own name.
                if (this.Owner.ForwardProperties.ContainsKey(columnName))
                {
                    // Forward property-to-property

                    Tuple<string, Func<poDataObject, poDataObject>> propFunc = this.Owner.ForwardProperties[columnName];
                    poDataObject objOwner = propFunc.Item2(this);
                    if (objOwner != null)
                    {
                        string columnName2 = propFunc.Item1;
                        string s02_ErrInforForward = ((IDataErrorInfo)objOwner)[columnName2];
                        return s02_ErrInforForward;

                    }
                }

                poDataObjectFieldStructure field;
                // Schema checks run only for Normal and Virtual fields. Each later check runs only
                // while no earlier message exists, so the first schema message wins.
                bool exists = this.Owner.Structure.Fields.TryGetValue(columnName.ToUpper(), out field);
                string errorInfoForward = null;

                if (exists)
                {
                    var fieldName = field.FieldName;
                    var caption = this.Owner.GetPropertyCaption(columnName);
                    if (field.Kind == poSchemaDbFieldKind.Normal || field.Kind == poSchemaDbFieldKind.Virtual)
                    {
                        // Check "Virtual" or "Normal"

                        errorInfoForward = DataRow.GetColumnError(fieldName);
                        // A column that does not allow nulls reports a null-value message when it
                        // is empty and has no column error already set.
                        if (DataRow.Table.Columns[fieldName].AllowDBNull == false)
                        {
                            if (string.IsNullOrEmpty(errorInfoForward) && poSys.IsNull(this.DataRow[fieldName]))
                            {
                                errorInfoForward = string.Format(Properties.Resources.poDataObject_FieldNullValue, caption);
                            }
                        }

                        // The length check applies only to string columns with a positive
                        // MaxLength. With MaxLength 10, a 12-character value gets the too-large
                        // message.
                        if ((DataRow.Table.Columns[fieldName].MaxLength > 0))
                        {
                            if (string.IsNullOrEmpty(errorInfoForward))
                            {
                                if (DataRow.Table.Columns[fieldName].DataType == typeof(string))
                                {
                                    if (Convert.ToString(DataRow[fieldName]).Length > DataRow.Table.Columns[fieldName].MaxLength)
                                    {
                                        errorInfoForward = string.Format(Properties.Resources.poDataObject_TooLargeFieldValue, caption);
                                    }
                                }
                            }
                        }
                        // Minimum checks apply only to Int16 and Int32 columns (compared as
                        // Int32), Int64 and decimal; any other column type never fails. With
                        // MinValue 0 on an Int32 column, a value of -5 fails because
                        // -5.CompareTo(0) < 0.
                        if (field.MinValue != null)
                        {
                            if (string.IsNullOrEmpty(errorInfoForward))
                            {
                                if (!poSys.IsNull(this.DataRow[fieldName]))
                                {
                                    bool compareFail = false;

                                    if (DataRow.Table.Columns[fieldName].DataType == typeof(Int16) || DataRow.Table.Columns[fieldName].DataType == typeof(Int32))
                                    {
                                        var iMinValue = Convert.ToInt32(field.MinValue);
                                        var iValue = Convert.ToInt32(this.DataRow[fieldName]);
                                        compareFail = iValue.CompareTo(iMinValue) < 0;
                                    }
                                    else if (DataRow.Table.Columns[fieldName].DataType == typeof(Int64))
                                    {
                                        var l_iMinValue = Convert.ToInt64(field.MinValue);
                                        var l_iValue = Convert.ToInt64(this.DataRow[fieldName]);
                                        compareFail = l_iValue.CompareTo(l_iMinValue) < 0;
                                    }
                                    else if (DataRow.Table.Columns[fieldName].DataType == typeof(decimal))
                                    {
                                        var dMinValue = Convert.ToDecimal(field.MinValue);
                                        var dValue = Convert.ToDecimal(this.DataRow[fieldName]);
                                        compareFail = dValue.CompareTo(dMinValue) < 0;
                                    }

                                    if (compareFail)
                                    {
                                        errorInfoForward = string.Format(Properties.Resources.poDataObject_FieldMinValue, caption, field.MinValue.ToString());
                                    }
                                }
                            }
                        }
                        // The maximum check mirrors the minimum check, with the same type limits,
                        // and fails when the value compares greater than MaxValue.
                        if (field.MaxValue != null)
                        {
                            if (string.IsNullOrEmpty(errorInfoForward))
                            {
                                if (!poSys.IsNull(this.DataRow[fieldName]))
                                {
                                    bool compareFail = false;
                                    if (DataRow.Table.Columns[fieldName].DataType == typeof(Int16) || DataRow.Table.Columns[fieldName].DataType == typeof(Int32))
                                    {
                                        var iMaxValue = Convert.ToInt32(field.MaxValue);
                                        compareFail = Convert.ToInt32(this.DataRow[fieldName]).CompareTo(iMaxValue) > 0;
                                    }
                                    else if (DataRow.Table.Columns[fieldName].DataType == typeof(Int64))
                                    {
                                        var l_iMaxValue = Convert.ToInt64(field.MaxValue);
                                        compareFail = Convert.ToInt64(this.DataRow[fieldName]).CompareTo(l_iMaxValue) > 0;
                                    }
                                    else if (DataRow.Table.Columns[fieldName].DataType == typeof(decimal))
                                    {
                                        var dMaxValue = Convert.ToDecimal(field.MaxValue);
                                        compareFail = Convert.ToDecimal(this.DataRow[fieldName]).CompareTo(dMaxValue) > 0;
                                    }

                                    if (compareFail)
                                    {
                                        errorInfoForward = string.Format(Properties.Resources.poDataObject_FieldMaxValue, caption, field.MaxValue.ToString());
                                    }
                                }
                            }
                        }
                    }
                }

                // Rules are looked up per field in the collection's cache, keyed by upper-cased
                // name. On a miss, the rules whose PropertyName matches case-insensitively are
                // stored, including an empty array, so later calls skip the scan.
                if (!this.Owner.GetFieldRules().TryGetValue(columnName.ToUpper(), out poDataObjectFieldRuleBase[] rules))
                {
                    // "Check field with Rules
                    rules = this.Owner.Rules.Where(p => string.Compare(p.PropertyName, columnName, true) == 0).ToArray();
                    this.Owner.GetFieldRules()[columnName.ToUpper()] = rules;
                }


                // Each rule message is appended after any schema message, separated by a line
                // break.
                foreach (poDataObjectFieldRuleBase rule in rules)
                {
                    string res = rule.CheckField(this);
                    if (!string.IsNullOrEmpty(res))
                    {

                        if (!string.IsNullOrEmpty(errorInfoForward))
                        {
                            errorInfoForward += Environment.NewLine;
                        }
                        errorInfoForward += res;
                    }


                }
                // An empty result is reported as null, meaning no error.
                if (string.IsNullOrEmpty(errorInfoForward))
                {
                    errorInfoForward = null;
                }

                return errorInfoForward;
            }
        }
        #endregion

        #region ICustomTypeDescriptor
        System.ComponentModel.AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
        {
            // Each descriptor call passes noCustomTypeDesc as true, so TypeDescriptor reads the
            // type's own metadata instead of calling back into this implementation.
            return System.ComponentModel.TypeDescriptor.GetAttributes(this, true);
        }

        string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
        {
            return System.ComponentModel.TypeDescriptor.GetClassName(this, true);
        }

        string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
        {
            return System.ComponentModel.TypeDescriptor.GetComponentName(this, true);
        }

        System.ComponentModel.TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(this, true);
        }

        System.ComponentModel.EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
        {
            return System.ComponentModel.TypeDescriptor.GetDefaultEvent(this, true);
        }

        System.ComponentModel.PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }

        object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return System.ComponentModel.TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, attributes, true);
        }

        System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            return System.ComponentModel.TypeDescriptor.GetEvents(this, true);
        }

        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return GetPropertiesInternal(attributes);
        }

        System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
        {
            // Forwards to the overload that takes attributes, passing an empty attribute array.
            return ((System.ComponentModel.ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            return this;
        }

        private System.ComponentModel.PropertyDescriptorCollection GetPropertiesInternal(Attribute[] a)
        {
            return null;
        }
        #endregion


        #region IpoDataObjectLocator
        poDataObject IpoDataObjectLocator.DataObject
        {
            get
            {
                // Lets code that holds only the locator interface reach this object.
                return this;
            }
        }
        #endregion

        internal void InitAllReadOnlyOutPropInternal()
        {
            // Set the default values defined in the schema
            foreach (System.Data.DataColumn dc in this.DataRow.Table.Columns)
            {
                // Each column of the row's table that has a DbFields entry with a default value
                // gets that default, written straight to the row.
                if (this.Owner.Structure.DbFields.TryGetValue(dc.ColumnName.ToUpper(), out poDataObjectFieldStructure dbField))
                {
                    if (!poSys.IsNull(dbField.DefaultValue))
                    {
                        object valueToAssign = dbField.DefaultValue;
                        // String defaults starting with "@@" are tokens. Only "@@NewGuid" assigns
                        // a value, from poSys.SequentialGuid; any other token leaves the column
                        // untouched.
                        if (valueToAssign is string && ((string)valueToAssign).StartsWith("@@"))
                        {
                            switch ((string)valueToAssign)
                            {
                                case "@@NewGuid":
                                    this.DataRow[dc] = poSys.SequentialGuid();
                                    break;
                            }
                        }
                        else
                        {
                            this.DataRow[dc] = valueToAssign;
                        }
                    }
                }
            }

            // Set the parent row
            if (this.Owner.Parent != null)
            {
                // In a child collection, links the row to the parent object's row.
                this.DataRow.SetParentRow(this.Owner.Parent.DataRow);
            }
        }

        protected internal virtual void InitValues(IpoAppContext appContext)
        {
        }

        /// <summary>
        /// Chequea todas las reglas aplicables a los campos del reglon de datos
        /// </summary>
        public string CheckRules()
        {
            // Runs the column validation for every field and joins the messages with line breaks.
            // It returns null when no field reports an error.
            string oRet = null;

            // Procesar las reglas asociadas a campos
            foreach (System.Collections.Generic.KeyValuePair<string, poDataObjectFieldStructure> field in this.Owner.Structure.Fields)
            {
                // The indexer is evaluated twice for each field that reports, so its rules run
                // again for the appended text.
                if (((IDataErrorInfo)this)[field.Value.RefPropertyName] != null)
                {
                    if (!string.IsNullOrEmpty(oRet))
                    {
                        oRet += Environment.NewLine;
                    }
                    oRet += ((IDataErrorInfo)this)[field.Value.RefPropertyName];
                }
            }
            return oRet;
        }
        #endregion


        #region IpoDataObject
        /// <summary>
        /// Unlike IpoDataObjectLocator.DataObject, this explicit member throws on every read.
        /// </summary>
        poDataObject IpoDataObject.DataObject
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        #endregion

        /// <summary>
            /// Returns the concatenation of fields that represent a 'user-friendly' way to identify this data row.
            /// </summary>
        public virtual string GetSignature()
        {
            string oRet = string.Empty;
            // Needs the SignatureFields flag with a non-empty value; otherwise the result is an
            // empty string.
            if (this.Owner.Structure.Flags.ContainsKey(poDataObjectFlags.SignatureFields) && !string.IsNullOrEmpty(this.Owner.Structure.Flags[poDataObjectFlags.SignatureFields].ToString()))
            {
                // Property names are separated by ";" and null values are skipped. "Code;Name"
                // with values A1 and Widget gives "A1 - Widget", and with Code null it gives just
                // "Widget".
                List<string> signatureFields = this.Owner.Structure.Flags[poDataObjectFlags.SignatureFields].ToString().Split(';').ToList();
                for (int i = 0, loopTo = signatureFields.Count - 1; i <= loopTo; i++)
                {
                    var value = this.GetValue(signatureFields[i]);
                    if (!poSys.IsNull(value))
                    {
                        if (string.IsNullOrEmpty(oRet))
                            oRet = value.ToString();
                        else
                            oRet = oRet + " - " + value.ToString();
                    }
                }
            }
            return oRet;
        }

        /// <summary>
        /// Empty hook that subclasses can override to run after the object is added.
        /// </summary>
        protected internal virtual void AfterAdd(IpoAppContext AppContext)
        {
        }

        /// <summary>
        /// Empty hook that subclasses can override to run before the object is added.
        /// </summary>
        protected internal virtual void BeforeAdd(IpoAppContext AppContext)
        {
        }

        private bool __hasChanges(List<poDataObjectState> filter)
        {
            bool hasChanges = false;
            // A null or empty state filter always answers false.
            if (filter == null || filter.Count == 0)
            {
                return hasChanges;
            }

            List<System.Reflection.PropertyInfo> detailProps = new List<System.Reflection.PropertyInfo>();
            // Detail collections are found by reflection as public properties whose type derives
            // from poDataObjectsCollection.
            foreach (System.Reflection.PropertyInfo item in this.GetType().GetProperties())
            {
                if (item.PropertyType.IsSubclassOf(typeof(poDataObjectsCollection)))
                {
                    detailProps.Add(item);
                }
            }

            for (int i = 0; i < detailProps.Count; i++)
            {
                poDataObjectsCollection col = detailProps[i].GetValue(this, null) as poDataObjectsCollection;
                // Stops at the first collection that reports changes in the filtered states.
                hasChanges = col.HasChanges(filter);

                if (hasChanges)
                {
                    break;
                }

                // Recurses into each item only when the detail table is itself a parent in a
                // relation, so deeper levels are checked too.
                if (col.Storage.Data.Tables[col.Structure.TableName].ChildRelations.Count > 0)
                {
                    foreach (poDataObject p in col)
                    {
                        hasChanges = p.__hasChanges(filter);
                        if (hasChanges)
                        {
                            break;
                        }
                    }
                }
                if (hasChanges)
                {
                    break;
                }
            }

            return hasChanges;
        }

        /// <summary>
        /// Indica si la instancia de entidad actual posee detalles modificados o a insertar o eliminar físicamente.
        /// </summary>
        /// <returns></returns>
        public bool HasAnyChangesInDetails()
        {
            // Checks for details in any of the New, Modified or Deleted states.
            return this.__hasChanges(new List<poDataObjectState>() { poDataObjectState.New, poDataObjectState.Modified, poDataObjectState.Deleted });
        }

        /// <summary>
        /// Indica si la instancia de entidad actual posee detalles a insertar.
        /// </summary>
        /// <returns></returns>
        public bool HasNewRecordsInDetails()
        {
            return __hasChanges(new List<poDataObjectState>() { poDataObjectState.New });
        }

        /// <summary>
        /// Indica si la instancia de entidad actual posee detalles modificados.
        /// </summary>
        /// <returns></returns>
        public bool HasModifiedRecordsInDetails()
        {
            return __hasChanges(new List<poDataObjectState>() { poDataObjectState.Modified });
        }

        /// <summary>
        /// Indica si la instancia de entidad actual posee detalles eliminados físicamente.
        /// </summary>
        /// <returns></returns>
        public bool HasDeletedRecordsInDetails()
        {
            return __hasChanges(new List<poDataObjectState>() { poDataObjectState.Deleted });
        }
        public DataRow[] GetDeletedRows<L>() where L : poDataObject
        {
            return new DataRow[] { };
        }

        internal void BuildConstraints(IpoAppContext appContext, Fenvovia.Libs.Base.Schema.poSchemaDbTable table)
        {
            // Runs through poSys.ExtensionCall. Every poExtensionSchemaDbTable registered for this
            // application's domain key, this table's domain and name, and the
            // "Fenvovia.SchemaDbTable" point may alter the table, in list order.
            poSys.ExtensionCall(appContext, () =>
            {
                foreach (var extension in poExtensionsManager.Instance.GetList<poExtensionSchemaDbTable>(appContext.SchemaApplication.DomainKey, table.Domain, table.Name, "Fenvovia.SchemaDbTable", appContext))
                {
                    extension.UpdateTable(table);
                }
            });
        }
    }
}
