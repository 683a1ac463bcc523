/*
 * Describes one foreign key of a table class: an ID, the local field list, the referenced table
 * name and that table's field list. AllowMultiple lets one class carry several of these, one per
 * key, and Inherited lets derived classes see them as well. The attribute only holds the values;
 * nothing here links it to the registration path used by the table attributes.
 */
using System;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Schema
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class poSchemaDbTableFKeyAttribute : Attribute
    {
        private int _id;

        private string _fields;

        private string _foreignTableName;

        private string _foreignFields;

        public int ID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _id = value;
            }
        }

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

        public string ForeignTableName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _foreignTableName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _foreignTableName = value;
            }
        }

        public string ForeignFields
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _foreignFields;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _foreignFields = value;
            }
        }

        /// <summary>
        /// Each argument is stored exactly as given, with no null, empty or format check, so the
        /// field strings keep whatever separator the caller wrote.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poSchemaDbTableFKeyAttribute(int id, string fields, string foreignTableName, string foreignFields)
        {
            ID = id;
            Fields = fields;
            // The assignments run in a different order from the parameters, but each setter writes
            // only its own field, so the order changes nothing.
            ForeignFields = foreignFields;
            ForeignTableName = foreignTableName;
        }
    }
}
