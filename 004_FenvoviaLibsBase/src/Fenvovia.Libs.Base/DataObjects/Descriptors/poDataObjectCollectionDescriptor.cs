/*
 * Property descriptor for collection members: it reads the poDataObjectsCollection through the
 * base reflection lookup and returns its BaseView instead, so binding sees the view rather than
 * the collection.
 */
using Fenvovia.Libs.Base.DataObjects;
using System;

namespace Fenvovia.Libs.Base.DataObjects.Descriptors
{
    internal class poDataObjectCollectionDescriptor : poInstanceDescriptor
    {
        public poDataObjectCollectionDescriptor (Type componentType, Type propertyType, string name, Attribute[] attrs) : base(componentType, propertyType, name, attrs)
        {
        }

        public override object GetValue(object component)
        {
            var dataObjectCollection = (poDataObjectsCollection)base.GetValue(component);
            return dataObjectCollection.BaseView;
        }
    }
}
