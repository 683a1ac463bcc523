/*
 * Defines attributes that attach metadata to methods and classes: a name, kind and
 * transactional/no-logging flags for object methods, a description for business methods, and a
 * schema-object tag passed to the schema registration base. Form and presenter method attributes
 * are object-method attributes with the kind fixed to Client. Alongside these sit a small
 * per-thread context holding a client IP and extension helpers for exception text and empty
 * DataTable copies.
 */
using System;
using System.Collections.Concurrent;


using Newtonsoft.Json;
using Fenvovia.Libs.Base.Schema;

using System.Data;
using Fenvovia.Libs.Config;
using Reeb.SqlOM;
using Newtonsoft.Json.Converters;


namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// Fenvovia Object Method attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class poObjectMethodAttribute : Attribute
    {
        private string _name;
        private poObjectMethodKind _kind;
        private bool _transactional;
        private bool _nologging;

        /// <summary>
        /// Transactional defaults to false; NoLogging has no constructor parameter, so it can only
        /// be set as a named property in the attribute usage.
        /// </summary>
        public poObjectMethodAttribute(string name, poObjectMethodKind kind, bool transactional = false)
        {
            Name = name;
            Kind = kind;
            Transactional = transactional;
        }

        public string Name { get => _name; set => _name = value; }
        public poObjectMethodKind Kind { get => _kind; set => _kind = value; }
        public bool Transactional { get => _transactional; set => _transactional = value; }
        public bool NoLogging { get => _nologging; set => _nologging = value; }
    }


    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class poBusinessMethodAttribute : Attribute
    {
        private string _descr;
        public string Description { get => _descr; set => _descr = value; }

        public poBusinessMethodAttribute(string descr)
        {

            this.Description = descr;
        }

    }

    /// <summary>
    /// Fenvovia Object Method attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class poFormMethodAttribute : poObjectMethodAttribute
    {
        /// <summary>
        /// Kind is always Client and Transactional false here, leaving only Name to the caller,
        /// though Transactional and NoLogging can still be set as named properties.
        /// </summary>
        public poFormMethodAttribute(string name) : base(name, poObjectMethodKind.Client, false)
        {
            
        }
    }


    /// <summary>
    /// Fenvovia Object Method attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class poPresenterMethodAttribute : poObjectMethodAttribute
    {
        public poPresenterMethodAttribute(string name) : base(name, poObjectMethodKind.Client, false)
        {

        }
    }



    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class poSchemaObjectAttribute : poRegisterSchemaItemAttribute
    {

        public poSchemaObjectAttribute(string domain, string name) : base(domain, name)
        {

        }

        /// <summary>
        /// Only delegates to the base, so schema registration behaves exactly as in
        /// poRegisterSchemaItemAttribute.
        /// </summary>
        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);         
        }
    }

    public class poThreadContext
    {
        private string _clientip;

        /// <summary>
        /// Internal, so instances can be created only inside this assembly.
        /// </summary>
        internal poThreadContext()
        {
            

        }




        public string ClientIP { get => _clientip; set => _clientip = value; }
    }


    public static class poExtensionMethods
    {
        /// <summary>
        /// Walks the InnerException chain outermost first, numbering from 1; an exception wrapping
        /// one inner gives "Exception 1", outer message, "Exception 2", inner message, each on its
        /// own line. ex is read before any null check, so a null receiver throws.
        /// </summary>
        public static string GetAllMessages(this Exception ex)
        {
            string s = "";
            int i = 0;
            do
            {
                s += "Exception " + (++i) + Environment.NewLine + ex.Message + Environment.NewLine;
                ex = ex.InnerException;
            } while (ex != null);

            return s;
        }

        /// <summary>
        /// Same walk as GetAllMessages but collects stack traces; an exception that was never
        /// thrown has a null trace, which concatenates as empty text.
        /// </summary>
        public static string GetAllStackTrace(this Exception ex)
        {
            string s = "";
            int i = 0;
            do
            {
                s += "Exception " + (++i) + Environment.NewLine + ex.StackTrace + Environment.NewLine;
                ex = ex.InnerException;
            } while (ex != null);

            return s;
        }

        /// <summary>
        /// Returns an empty table with no columns or rows, copying only Locale and CaseSensitive so
        /// string comparisons match the source table.
        /// </summary>
        public static DataTable NewDataTable(this DataTable dt)
        {
            return new DataTable()
            {
                Locale = dt.Locale,
                CaseSensitive = dt.CaseSensitive
            };
        }


    }
}
