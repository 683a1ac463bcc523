/*
 * Exposes the value of one linked poFilterProperty to data binding, ignoring the component
 * argument so every read and write goes straight to that property.
 */
using System;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Filters
{
    /// <summary>
    /// Provides access to a property of a filter using databinding
    /// </summary>
    partial class poFilterDataProperty : PropertyDescriptor
    {

        private poFilterProperty mLinkedProperty;

        public override Type PropertyType
        {
            get
            {
                // The type follows the current value on each call, so a null value reports object
                // and a string value reports String; bound editors may see the type change after a
                // set.
                if (this.mLinkedProperty.Value == null)
                {
                    return typeof(object);
                }
                else
                {
                    return this.mLinkedProperty.Value.GetType();
                }
            }
        }

        public override void SetValue(object component, object value)
        {
            this.mLinkedProperty.Value = value;
        }

        public override object GetValue(object component)
        {
            return this.mLinkedProperty.Value;
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type ComponentType
        {
            // Reports this descriptor's own type, not the type of the bound object.
            get { return this.GetType(); }
        }

        /// <summary>
        /// Reset is not offered, and ResetValue does nothing.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

    }
}
