/*
 * Marks a class as a schema item and turns that class into a poSchemaItem record. The constructor
 * stores domain and name both as properties and in the NamedArgs dictionary. CreateAndInit builds
 * a fresh item and hands it to the virtual Init, which assigns a sequential six-digit ID under a
 * static lock and copies the attribute type, the annotated type, its assembly name and the named
 * arguments onto the item. poSchemaApplicationAttribute is a subclass whose Init only calls the
 * base.
 */
using System;
using Fenvovia.Libs.Base.Extensibility;
using Newtonsoft.Json;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Schema
{

    
    /// <summary>
    /// ATTRIBUTI
    /// </summary>

    #region "Attributi"
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poRegisterSchemaItemAttribute : Attribute
    {
        /// <summary>
        /// Static, so one lock and one counter serve every instance of this attribute and its
        /// subclasses, and IDs stay unique across all items created in the process.
        /// </summary>
        static object _lock = new object();
        /// <summary>
        /// Starts at 0 and is incremented before use, so the first item gets "000001".
        /// </summary>
        static int _autoID = 0;

        /// <summary>
        /// Init reads Domain and Name from this dictionary, not from the properties, and passes
        /// this same instance on to the item.
        /// </summary>
        public Dictionary<string, object> NamedArgs;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public poRegisterSchemaItemAttribute(string domain, string name)
        {
            NamedArgs = new Dictionary<string, object>();

            // The values are kept twice; changing only the Domain or Name property after
            // construction does not reach items that Init fills.
            Name = name;
            Domain = domain;

            NamedArgs["Name"] = name;
            NamedArgs["Domain"] = domain;
        }

        /// <summary>
        /// Dominio per raggruppare tra loro Items dello schema
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// Nome univoco per dominio con il quale referenziare l'item dello schema
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Identifica la risorsa che resituisce localizzati i valori delle property Caption e Description
        /// </summary>
        public Type Resources { get; set; }

        /// <summary>
        /// Pairs a new item with the annotated type t; a subclass changes what gets filled by
        /// overriding Init.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal poSchemaItem CreateAndInit(Type t) 
        {
            var item = new poSchemaItem();
            Init(item, t);
            return item;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Init(poSchemaItem item, Type t)
        {
            lock (_lock)
            {
                // Increment and formatting happen inside the lock so two threads cannot take the
                // same number; the 42nd item gets "000042", and values above 999999 simply keep
                // all their digits.
                _autoID++;
                item.ID = _autoID.ToString("000000");
            }

            item.AttributeFullName = this.GetType().FullName;
            item.ClassFullName = t.FullName;
            // Keeps only the file name without folder or extension, so an assembly loaded from
            // bin/Foo.Bar.dll gives "Foo.Bar".
            item.AssemblyName = System.IO.Path.GetFileNameWithoutExtension(t.Assembly.Location) ;

            item.Domain = NamedArgs["Domain"].ToString();
            item.Name = NamedArgs["Name"].ToString();
            // The item shares the attribute's dictionary instance, so a later change made through
            // either one is seen by both.
            item.NamedArgs = NamedArgs;
        }

        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaApplicationAttribute : poRegisterSchemaItemAttribute
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public poSchemaApplicationAttribute(string domain, string name)
            : base( domain, name)
        {
        }


        /// <summary>
        /// Fills the item exactly as the base attribute does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
        }
    }
    #endregion //Attributi

}
