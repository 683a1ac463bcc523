/*
 * Exposes a property of a wrapped data object through the System.ComponentModel PropertyDescriptor
 * API. The component passed in must implement IpoDataObjectLocator, and reads and writes go by
 * reflection to the property of the same name on its DataObject. Component and property types come
 * from the constructor, while the PropertyInfo objects are looked up on first use.
 */
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Fenvovia.Libs.Base.DataObjects.Descriptors
{
    internal class poInstanceDescriptor : PropertyDescriptor
    {
        private Type _componentType;
        private Type _propertyType;
        private bool _isCollection;

        private System.Reflection.PropertyInfo _getterProperty;
        private System.Reflection.PropertyInfo _setterProperty;

        public poInstanceDescriptor (Type componentType, Type propertyType, string name, Attribute[] attrs) : base(name, attrs)
        {
            _componentType = componentType;
            _propertyType = propertyType;
            _isCollection = propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(poDataObjectsCollection);
        }

        public override Type ComponentType
        {
            get
            {
                return _componentType;
            }
        }

        /// <summary>
        /// True only when the attributes given to the constructor include ReadOnly(true); SetValue
        /// does not check this itself.
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return Attributes.Matches(ReadOnlyAttribute.Yes);
            }
        }

        public override Type PropertyType
        {
            get
            {
                return _propertyType;
            }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// The PropertyInfo is found on the first data object read and then reused for every later
        /// call on this descriptor. Components that are not locators read as null.
        /// </summary>
        public override object GetValue(object component)
        {
            if (component is IpoDataObjectLocator)
            {
                var obj = ((IpoDataObjectLocator)component).DataObject;
                if (_getterProperty == null)
                {
                    _getterProperty = obj.GetType().GetProperty(Name);
                }
                return _getterProperty.GetValue(obj, null);
            }
            return null;
        }

        public override void ResetValue(object component)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unlike GetValue, a component that is not an IpoDataObjectLocator makes the cast throw
        /// InvalidCastException. The setter's PropertyInfo is cached separately from the getter's.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            var obj = ((IpoDataObjectLocator)component).DataObject;
            if (_setterProperty == null)
            {
                _setterProperty = obj.GetType().GetProperty(Name);
            }
            _setterProperty.SetValue(obj, value, null);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
