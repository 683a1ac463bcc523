/*
 * Marks a class, once and not for subclasses, with a domain and name that are handed unchanged to
 * the base schema registration attribute.
 */
using System;

namespace Fenvovia.Libs.Base.Schema
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaAppServiceAttribute : poRegisterSchemaItemAttribute
    {
        public poSchemaAppServiceAttribute(string domain, string name)
            : base(domain, name)
        {

        }

        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
        }
    }
}
