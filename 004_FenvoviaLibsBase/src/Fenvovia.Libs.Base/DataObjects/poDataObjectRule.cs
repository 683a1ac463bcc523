/*
 * Field-level validation rules for a data object: each rule is bound to one property name and,
 * when checked, returns an error message or null if the value passes. The base class stores the
 * property name. One subclass reports a formatted "cannot be empty" message, using the property's
 * caption, when the value is null. The other runs a caller-supplied function.
 */
using System;

namespace Fenvovia.Libs.Base.DataObjects
{
    public abstract class poDataObjectFieldRuleBase
    {
        #region CTOR
        public poDataObjectFieldRuleBase(string propertyName)
        {
            PropertyName = propertyName;
        }
        #endregion

        #region Internal Methods
        protected internal abstract string CheckField(poDataObject dataObject);
        #endregion

        #region Public Properties
        public string PropertyName { get; private set; }
        #endregion
    }

    public class poDataObjectRuleNotAllowNull : poDataObjectFieldRuleBase
    {
        #region CTOR
        public poDataObjectRuleNotAllowNull(string propertyName) : base(propertyName)
        {
        }
        #endregion

        #region Internal Methods
        protected internal override string CheckField(poDataObject dataObject)
        {
            // The message is built from a resource format string filled with the property's
            // display caption from the owner, not its raw name.
            if (poSys.IsNull(dataObject.GetValue(PropertyName)))
            {
                return String.Format(Libs.GlobalResources.Resources.FieldCanNotBeEmpty, dataObject.Owner.GetPropertyCaption(PropertyName));    
            }

            return null;
        }
        #endregion
    }

    public class poDataObjectFieldRule : poDataObjectFieldRuleBase
    {
        #region Member Variables
        /// <summary>
        /// Optional check function; when it is not set, CheckField always reports no error.
        /// </summary>
        private Func<poDataObject, string> mRule;
        #endregion

        #region CTOR
        public poDataObjectFieldRule(string propertyName) : base(propertyName)
        {

        }

        public poDataObjectFieldRule(string propertyName, Func<poDataObject, string> rule) : base(propertyName)
        {
            mRule = rule;
        }
        #endregion

        #region Internal Methods
        protected internal override string CheckField(poDataObject dataObject)
        {
            if (mRule != null)
            {
                return mRule(dataObject);
            }

            return null;
        }
        #endregion
    }
}
