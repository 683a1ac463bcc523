using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Extensibility
{
    /// <summary>
    /// Registers a class as an extension of a domain (e.g. a logic class) for a kind (poExtensionKind) and the applications matching domainKey.
    /// poSchemaManager reads it while scanning assemblies and hands its item to poExtensionsManager.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class poExtensionAttribute : Attribute
    {
        static object _lock = new object();
        static int _autoID = 0;

        public Dictionary<string, object> NamedArgs;

        public poExtensionAttribute(string domainKey, string domain, string kind)
        {
            NamedArgs = new Dictionary<string, object>();

            DomainKey = domainKey;
            Domain = domain;
            Kind = kind;
        }

        /// <summary>
        /// Application domain keys the extension applies to, separated by ';' (a trailing * matches a prefix)
        /// </summary>
        public string DomainKey { get; set; }

        /// <summary>
        /// The extended domain (e.g. the type name of the extended class)
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// Kind of extension (poExtensionKind)
        /// </summary>
        public string Kind { get; set; }

        /// <summary>
        /// Optional name: only extensions of the same name are loaded for a named instance
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ID of the add-in (poSchemaAddIn.ID) whose licence covers the extension
        /// </summary>
        public string AddInID { get; set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public poExtensionItem ToExtenstionItem(Type t)
        {
            var item = new poExtensionItem();
            lock (_lock)
            {
                _autoID++;
                item.ID = _autoID.ToString("000000");
            }
            item.AttributeFullName = GetType().FullName;
            item.ClassFullName = t.FullName;
            item.AssemblyName = System.IO.Path.GetFileNameWithoutExtension(t.Assembly.Location);
            item.DomainKey = DomainKey;
            item.Domain = Domain;
            item.Name = Name;
            item.Kind = Kind;
            item.AddInID = AddInID;
            item.NamedArgs = NamedArgs;
            return item;
        }
    }
}
