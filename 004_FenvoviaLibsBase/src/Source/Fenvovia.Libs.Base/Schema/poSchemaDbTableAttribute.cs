/*
 * Marks a class as a database table schema item, passing a domain and a name to the base
 * registration attribute and adding a physical flag and a short name. When the base registration
 * calls Init, the two extra values are written into the named-argument map and the item is given a
 * semicolon-separated creation entry that names poSchemaDbTable.
 */
using System;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Schema
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaDbTableAttribute : poRegisterSchemaItemAttribute
    {
        private bool _physical;

        private string _shortName;

        public bool Physical
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _physical;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _physical = value;
            }
        }

        public string ShortName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _shortName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _shortName = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poSchemaDbTableAttribute(string domain, string name, string shortName)
            : base(domain, name)
        {
            // Physical starts as true because the constructor has no parameter for it, so an
            // attribute usage that wants false must set it as a named argument, which runs after
            // the constructor.
            Physical = true;
            ShortName = shortName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
            base.NamedArgs["Physical"] = Physical;
            base.NamedArgs["ShortName"] = ShortName;
            item.CreateInstance = "Fenvovia.Libs.Base;Fenvovia.Libs.Base.Schema.poSchemaDbTable;CreateInstance";
        }
    }
}
