/*
 * Defines the serializable data that describe an app import: per-field default values and value
 * mappings, the stored import definition with its fields, setup, file, kind and script bytes, and
 * the execution parameters for a run. It also defines the attribute that registers an import class
 * under a domain and a name for the schema manager.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Interfaces;
using System.IO.Compression;
using Microsoft.JScript;

namespace Fenvovia.Libs.Base.AppImports
{
    /// <summary>
    /// Field import properties
    /// </summary>
    [Serializable]
    public class poAppImportFieldProperties
    {
        public string DefaultValue { get; set; }
        public List<poAppImportStMapping> Mappings { get; set; }

        public poAppImportFieldProperties()
        {
            // Mappings starts as an empty list, so callers can add entries without a null check.
            Mappings = new List<poAppImportStMapping>();
        }
    }

    /// <summary>
    /// Field mappings
    /// </summary>
    [Serializable]
    public class poAppImportStMapping
    {
        public int OrderID { get; set; }
        public string OrigValue { get; set; }
        public string NewValue { get; set; }
    }

    /// <summary>
    /// Stored definitions
    /// </summary>
    [Serializable]
    public class poAppImportStorage : System.Runtime.Serialization.IDeserializationCallback
    {
        public string AppImportID { get; set; }
        public List<poAppImportStField> Fields { get; set; }
        public poAppImportStSetup Setup { get; set; }
        public string FileName { get; set; }
        public poAppImportStKind? Kind { get; set; }
        public short OverrideScript { get; set; }
        public byte[] ScriptData { get; set; }
        public short? HasScriptAfter { get; set; }
        public byte[] ScriptDataAfter { get; set; }

        public poAppImportStorage()
        {
            Fields = new List<poAppImportStField>();
            Setup = new poAppImportStSetup();
            // New storage defaults to having no after-script; OnDeserialization restores the same
            // default.
            HasScriptAfter = 0;
        }

        /// <summary>
        /// Runs after the whole object graph has been deserialized; stored data that carries no
        /// HasScriptAfter value leaves it null, so it is set back to 0 to match newly created
        /// instances.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            if (poSys.IsNull(HasScriptAfter))
            {
                HasScriptAfter = 0;
            }
        }
    }

    /// <summary>
    /// Execution properties
    /// </summary>
    [Serializable]
    public class poAppImportExecution
    {
        public string ExcelFileName { get; set; }
        public string DbConnString { get; set; }
        public string ServerAddress { get; set; }
        public string APICode { get; set; }
        public string Service { get; set; }
        public string AppImportID { get; set; }
        public byte[] ScriptData { get; set; }
    }

    /// <summary>
    /// Schema annotation for App import classes
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class poSchemaAppImportAttribute : poRegisterSchemaItemAttribute
    {
        /// <summary>
        /// Domain and name are passed unchanged to the base registration attribute.
        /// </summary>
        public poSchemaAppImportAttribute(string domain, string name) : base(domain, name) { }

        protected override void Init(poSchemaItem item, Type t)
        {
            // Adds nothing beyond the base initialisation of the schema item.
            base.Init(item, t);
        }
    }
}
