/*
 * Registers a class as a table-info schema item from just a domain and a name, adding nothing to
 * the base registration attribute.
 */
using System;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Schema
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaDbTableInfoAttribute : poRegisterSchemaItemAttribute
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poSchemaDbTableInfoAttribute(string domain, string name)
            : base(domain, name)
        {
        }
    }
}
