/*
 * Declares an attribute, allowed once per class and not inherited by subclasses, that passes a
 * domain and name straight to poRegisterSchemaItemAttribute.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Helpers;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Schema {
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaActionsStructureAttribute : poRegisterSchemaItemAttribute {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poSchemaActionsStructureAttribute(string domain, string name) : base(domain, name) {
        }
    }
}
