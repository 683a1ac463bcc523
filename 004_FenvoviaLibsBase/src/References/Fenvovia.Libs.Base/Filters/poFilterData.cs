/*
 * Exposes a named set of filter values both as a dynamic object and as a custom type descriptor.
 * Dynamic member access, the string indexer and descriptor-based binding all read and write the
 * same poFilterProperty entries, held in a poFilterPropertyBag that is created with this object as
 * its owner. A filter must be registered with AddProperty before it can be read or set. The
 * InitializeFilter event is raised for each filter on request, from ClearFilters, or from
 * AddProperty when AutoInitializeFilters is set. PropertyChanged is raised only while change
 * events are enabled, and they are enabled after construction.
 */
#pragma warning disable CS1591

namespace Fenvovia.Libs.Base.Filters
{
    using Fenvovia.Libs.Base.DataCollector;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public sealed class poFilterData : DynamicObject, ICustomTypeDescriptor, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds a pair of a string and named values. ClearFilters resets it to null along with the
        /// filter values.
        /// </summary>
        public Tuple<string, Dictionary<string, object>> AdvancedFilters { get; set; } = null;

        /// <summary>
        /// When true, AddProperty raises InitializeFilter right after registering a filter. The
        /// constructor sets it to false.
        /// </summary>
        public bool AutoInitializeFilters { get; set; }

        /// <summary>
        /// Created once in the constructor with this object as owner. Every lookup in this class
        /// goes through its Properties table.
        /// </summary>
        private readonly poFilterPropertyBag mspoFilterPropertyBag;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override IEnumerable<string> GetDynamicMemberNames()
        {
            // Returns a snapshot list of the registered filter names. Their order follows the
            // Hashtable and is not defined.
            return this.mspoFilterPropertyBag.Properties.Keys.Cast<String>().ToList();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {

            // Only registered names bind. Returning false for any other name makes the dynamic
            // binder report a failure, unlike the indexer, which gives null.
            if (mspoFilterPropertyBag.Properties.Contains(binder.Name))
            {
                result = this.GetDynamicValue(binder.Name);

                return true;
            }
            result = null;
            return false;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {

            // Writes to unregistered names are refused rather than creating a filter. Filters are
            // only added through AddProperty.
            if (mspoFilterPropertyBag.Properties.Contains(binder.Name))
            {
                this.SetDynamicValue(binder.Name, value);
                return true;
            }
            return false;
        }

        public Hashtable Properties
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this.mspoFilterPropertyBag.Properties; }
        }

        /// <summary>
        /// Unlike dynamic access, an unknown name does not fail here. A get returns null and a set
        /// is silently ignored.
        /// </summary>
        public object this[string Name]
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get { return this.GetDynamicValue(Name); }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set { this.SetDynamicValue(Name, value); }
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public poFilterData()
        {
            // Change events start enabled, so PropertyChanged can fire as soon as a handler is
            // attached.
            this.IsChangeEventEnabled = true;
            this.AutoInitializeFilters = false;
            mspoFilterPropertyBag = new poFilterPropertyBag(this);
        }

        /// <summary>
        /// Set the value of a filter without a filter view (invisible), also not visible in a poFilter overview .
        /// </summary>
        /// <param name="propName">The name of the filter</param>
        /// <param name="tag">Usually the actual name of the control.</param>
        /// <param name="kind">The type of the fitler.  see: poFilterKind</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void AddProperty(string propName, object tag, poFilterKind kind)
        {
            // The bag ignores a name that already exists, so a duplicate call keeps the old
            // property and its value. A new filter starts with a null value.
            this.mspoFilterPropertyBag.AddProperty(propName, null, tag, kind);

            // This runs even for a duplicate name, so InitializeFilter can fire again for an
            // existing filter.
            if (this.AutoInitializeFilters == true)
            {
                this.RaiseInitializeFilter(propName, tag);
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object  GetDynamicValue(string propName)
        {
            // Returns null both for an unknown name and for a registered filter whose value is
            // null. Callers cannot tell these cases apart from the result.
            poFilterProperty oProp = this.GetPropertyByName(propName);
            if (oProp != null)
            {
                return oProp.Value;
            }

            return null;

        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void SetDynamicValue(string propName,object value)
        {
            poFilterProperty oProp = this.GetPropertyByName(propName);
            if (oProp != null)
            {
                oProp.Value = value;
            }

            return;

        }



        /// <summary>
        /// Sets every filter value to null and then, unless doInitialize is false, raises
        /// InitializeFilter for each one in turn with its name and tag.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ClearFilters(bool doInitialize = true)
        {
            foreach (DictionaryEntry de in this.Properties)
            {
                (de.Value as poFilterProperty).Value = null;
                if (doInitialize == true)
                {
                    RaiseInitializeFilter((de.Value as poFilterProperty).Name, (de.Value as poFilterProperty).Tag);
                }
            }

            // Advanced filters are dropped whether or not initialization was requested.
            this.AdvancedFilters = null;

        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void InitializeFilters()
        {
            // Leaves values untouched and only asks subscribers to initialize each registered
            // filter, in Hashtable order.
            foreach (DictionaryEntry de in this.Properties)
            {
                RaiseInitializeFilter((de.Value as poFilterProperty).Name, (de.Value as poFilterProperty).Tag);
            }
        }



        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public poFilterProperty GetPropertyByName(string name)
        {
            if (this.Properties.Contains(name))
            {
                return (poFilterProperty)this.Properties[name];
            }

            return null;
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void EnableChangeEvents()
        {
            this.IsChangeEventEnabled = true;
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DisableChangeEvents()
        {
            this.IsChangeEventEnabled = false;
        }



        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PropertyDescriptor GetDefaultProperty()
        {
            // No default property is reported, so descriptor consumers get none to select first.
            return null;
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Builds one poFilterDataProperty per registered filter and ignores the attributes
            // argument. For example, with filters "Name" and "Date", the result holds two
            // descriptors, whatever attributes are passed.
            var psc = new ArrayList();
            foreach (string key in this.mspoFilterPropertyBag.Properties.Keys)
            {

                psc.Add(new poFilterDataProperty(this.GetPropertyByName(key)));

            }


            return new PropertyDescriptorCollection((PropertyDescriptor[])psc.ToArray(typeof(PropertyDescriptor)));
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PropertyDescriptorCollection GetProperties()
        {
            // Goes through the interface so that both overloads return the same set of
            // descriptors.
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // This object is the component for every descriptor, since the values live in its own
            // bag.
            return this;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void RaisePropertyChanged(string propertyName)
        {
            // While events are disabled a change is not queued, so it is never reported, even
            // after EnableChangeEvents.
            if (PropertyChanged != null && IsChangeEventEnabled)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        public event Action<string, object> InitializeFilter;
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void RaiseInitializeFilter(string propName, object tag)
        {
            // With no subscriber the request is simply dropped, so filters keep whatever values
            // they have.
            if (InitializeFilter != null)
            {
                InitializeFilter(propName,tag);
            }
        }
        /// <summary>
        /// Set by the constructor and by EnableChangeEvents and DisableChangeEvents, and read only
        /// by RaisePropertyChanged.
        /// </summary>
        private bool IsChangeEventEnabled;
    }
}
#pragma warning restore CS1591
