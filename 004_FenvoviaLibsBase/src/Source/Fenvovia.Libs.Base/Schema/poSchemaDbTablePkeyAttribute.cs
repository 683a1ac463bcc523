/*
 * Declares a primary key of a table class as one string of field names. AllowMultiple lets a class
 * carry several such declarations, and Inherited passes them to derived classes.
 */
using System;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Schema
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class poSchemaDbTablePkeyAttribute : Attribute
    {
        private string _fields;

        public string Fields
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _fields;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _fields = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poSchemaDbTablePkeyAttribute(string fields)
        {
            // The string is stored as given, without parsing or a null check.
            Fields = fields;
        }
    }
}
