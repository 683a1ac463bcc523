using System;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Filters
{
    partial class poFilterDataProperty
    {
        public poFilterDataProperty(poFilterProperty linkedProperty) : base(linkedProperty.Name, new Attribute[0])
        {
            this.mLinkedProperty = linkedProperty;
        }
    }
}
