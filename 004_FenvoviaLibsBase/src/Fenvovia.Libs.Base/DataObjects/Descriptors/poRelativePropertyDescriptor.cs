/*
 * Property descriptor that routes reads and writes, by the descriptor's Name, through the data
 * object's own GetValue and SetValue methods rather than through reflection, for components that
 * implement IpoDataObjectLocator.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.DataObjects.Descriptors
{
    internal class poRelativePropertyDescriptor : PropertyDescriptor
    {
        private Type _componentType;
        private Type _propertyType;

        public poRelativePropertyDescriptor (Type componentType, Type propertyType, string name, Attribute[] attrs) : base(name, attrs)
        {
            _componentType = componentType;
            _propertyType = propertyType;
        }
        #region PropertyDescriptor
        public override Type ComponentType
        {
            get
            {
                return _componentType;
            }
        }

        /// <summary>
        /// True only when a ReadOnly(true) attribute is among those passed to the constructor.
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
        /// A component that is not a locator yields null instead of throwing.
        /// </summary>
        public override object GetValue(object component)
        {
            if (component is IpoDataObjectLocator)
            {
                return ((IpoDataObjectLocator)component).DataObject.GetValue(Name);
            }
            return null;
        }

        public override void ResetValue(object component)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The direct cast means a component that is not a locator throws InvalidCastException
        /// here, rather than being ignored as in GetValue.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            ((IpoDataObjectLocator)component).DataObject.SetValue(Name, value);
        }

        /// <summary>
        /// Returns true for every component, so the value is never treated as left at its default.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}
