/*
 * Declares the setup object and class attributes used to register schema actions.
 * poTouchActionSetup holds a named-argument dictionary that starts empty. The module and package
 * attributes cast each constructor argument to Enum and keep the results as Flags.
 * poSchemaActionAttribute registers a class under a domain and name through its base attribute. It
 * also records in the item's named arguments whether the class is, or derives from, a type named
 * poTouchAction.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.GlobalResources;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Schema
{
    [Serializable]
    public class poTouchActionSetup
    {
        private Dictionary<string, object> _NamedArgs;

        public poTouchActionSetup()
        {
            NamedArgs = new Dictionary<string, object>();
        }

        public Dictionary<string, object> NamedArgs 
        { 
            get { return _NamedArgs; } 
            set { _NamedArgs = value; } 
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaActionModuleAttribute : Attribute
    {
        private Enum[] _Flags;

        public poSchemaActionModuleAttribute(params object[] flags)
        {
            var flgList = new List<Enum>();
            // Each argument must be an enum value, otherwise the cast throws InvalidCastException
            // when the attribute is constructed.
            foreach (var flagValue in flags)
                flgList.Add((Enum)flagValue);
            Flags = flgList.ToArray();
        }

        public Enum[] Flags
        {
            get { return _Flags; }
            set { _Flags = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaActionPackageAttribute : Attribute
    {
        private Enum[] _Flags;

        public poSchemaActionPackageAttribute(params object[] flags)
        {
            var flgList = new List<Enum>();
            foreach (var flagValue in flags)
                flgList.Add((Enum)flagValue);
            Flags = flgList.ToArray();
        }

        public Enum[] Flags
        {
            get { return _Flags; }
            set { _Flags = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaActionAttribute : poRegisterSchemaItemAttribute
    {   


        public poSchemaActionAttribute(string domain, string name) :
            base(domain, name)
        {
        }

        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
            item.NamedArgs["IsTouch"] = false;
            // The loop compares only simple type names along the whole base chain, so a
            // poTouchAction in any namespace counts. Classes that don't match keep the false set
            // just above.
            for (Type tt = t; tt != null; tt = tt.BaseType)
            {
                if (tt.Name == "poTouchAction")
                {
                    item.NamedArgs["IsTouch"] = true;
                }
            }
        }
    }
}
