using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvovia.Libs.Base.Schema.Factories
{
    /// <summary>
    /// Lists and resolves the database tables declared in the schema, scoped to the current
    /// application. Init must run before any other member, because every method reads the stored
    /// context.
    /// </summary>
    internal class poSchemaDbTablesFactory : Fenvovia.Libs.Base.Interfaces.IpoSchemaDbTablesFactory, Fenvovia.Libs.Base.Interfaces.IpoAppContextInit
    {
        private Fenvovia.Libs.Base.Interfaces.IpoAppContext ipoAppContext;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetTableNames(bool all)
        {
            // Every item that carries the table attribute, across all domains. The domain filter
            // below narrows this to the current application.
            List<Fenvovia.Libs.Base.Schema.poSchemaItem> tables = Fenvovia.Libs.Base.Schema.poSchemaManager.Instance.SchemaGetItems<Fenvovia.Libs.Base.Schema.poSchemaDbTableAttribute>();

            // The application entry is looked up in the "Global" domain by the current application
            // name, with no context passed. Its Domains list decides which tables are visible.
            // Calling this before Init fails here, because ipoAppContext is still null.
            Fenvovia.Libs.Base.Schema.poSchemaApplication schemaApp = Fenvovia.Libs.Base.Schema.poSchemaManager.Instance.Get<Fenvovia.Libs.Base.Schema.poSchemaApplicationAttribute, Fenvovia.Libs.Base.Schema.poSchemaApplication>("Global", ipoAppContext.Info.ApplicationName, (Fenvovia.Libs.Base.Interfaces.IpoAppContext)null);

            List<string> toRet = new List<string>();

            // The output keeps the order of the schema item list. The result is an empty array,
            // never null, when nothing matches.
            foreach (Fenvovia.Libs.Base.Schema.poSchemaItem item in tables)
            {
                // When all is true the check short-circuits, so "Physical" is never read.
                // Otherwise every item must carry a boolean "Physical" named argument, or the cast
                // fails.
                if (all || (((bool)item.NamedArgs["Physical"])))
                {
                    // A table whose domain is not registered for this application is skipped, even
                    // if it is physical.
                    if (schemaApp.Domains.Contains(item.Domain))
                    {
                        // The key format is "Domain;Name", for example "Sales;Orders".
                        // GetTable(string) splits this format back into its two parts.
                        toRet.Add(item.Domain + ";" + item.Name);
                    }
                }
            }

            return toRet.ToArray();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Fenvovia.Libs.Base.Schema.poSchemaDbTable GetTable(string pTableName)
        {
            // This reverses the "Domain;Name" key built by GetTableNames. A name without ';'
            // yields a single part, and tableParts[1] then throws IndexOutOfRangeException. With
            // more than one ';', anything after the second segment is ignored. For example,
            // "A;B;C" resolves domain "A" and table "B".
            string[] tableParts = pTableName.Split(';');

            return GetTable(tableParts[0], tableParts[1]);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Fenvovia.Libs.Base.Schema.poSchemaDbTable GetTable(string pDomain, string pTableName)
        {
            // Unlike the application lookup in GetTableNames, this passes the stored context
            // through to the schema manager. Init must therefore have run first.
            return Fenvovia.Libs.Base.Schema.poSchemaManager.Instance.Get<Fenvovia.Libs.Base.Schema.poSchemaDbTableAttribute, Fenvovia.Libs.Base.Schema.poSchemaDbTable>(pDomain, pTableName, ipoAppContext);
        }

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through
        /// IpoAppContextInit and not on the class directly. It replaces any previously stored
        /// context.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Fenvovia.Libs.Base.Interfaces.IpoAppContextInit.Init(Fenvovia.Libs.Base.Interfaces.IpoAppContext pAppDomain)
        {
            ipoAppContext = pAppDomain;
        }
    }
}

namespace Fenvovia.Libs.Base.Schema
{
    /// <summary>
    /// AllowMultiple lets one class declare several table references, each told apart by its ID.
    /// With Inherited set, classes derived from an annotated class also report these references to
    /// inheritance-aware lookups.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class poSchemaDbTableRefTableAttribute : Attribute
    {
        private int BackFieldID;
        private string BackFieldFields;
        private string BackFieldForeignTableName;
        private string BackFieldForeignFields;

        /// <summary>
        /// Initializes a new instance of the <see cref="poSchemaDbTableRefTableAttribute"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="fields">The fields.</param>
        /// <param name="foreignTableName">The foreign table name.</param>
        /// <param name="foreignFields">The foreign fields.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public poSchemaDbTableRefTableAttribute(int id, string fields, string foreignTableName, string foreignFields)
        {
            ID = id;
            Fields = fields;
            ForeignFields = foreignFields;
            ForeignTableName = foreignTableName;
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public int ID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldID = value;
            }
        }

        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        /// <value>
        /// The fields.
        /// </value>
        public string Fields
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldFields;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldFields = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the foreign table.
        /// </summary>
        /// <value>
        /// The name of the foreign table.
        /// </value>
        public string ForeignTableName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldForeignTableName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldForeignTableName = value;
            }
        }

        /// <summary>
        /// Gets or sets the foreign fields.
        /// </summary>
        /// <value>
        /// The foreign fields.
        /// </value>
        public string ForeignFields
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldForeignFields;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldForeignFields = value;
            }
        }
    }

    /// <summary>
    /// One class can declare several indexes, each with its own ID. Derived classes see them as
    /// well, because Inherited is set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class poSchemaDbTableIndexAttribute : Attribute
    {
        private int BackFieldID;
        private string BackFieldFields;
        private bool BackFieldUnique;

        /// <summary>
        /// Initializes a new instance of the <see cref="poSchemaDbTableIndexAttribute"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="fields">The fields.</param>
        /// <param name="unique">if set to <c>true</c> [unique].</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public poSchemaDbTableIndexAttribute(int id, string fields, bool unique)
        {
            ID = id;
            Fields = fields;
            Unique = unique;
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public int ID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldID = value;
            }
        }

        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        /// <value>
        /// The fields.
        /// </value>
        public string Fields
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldFields;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldFields = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="poSchemaDbTableIndexAttribute"/> is unique.
        /// </summary>
        /// <value>
        ///   <c>true</c> if unique; otherwise, <c>false</c>.
        /// </value>
        public bool Unique
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldUnique;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldUnique = value;
            }
        }
    }

    /// <summary>
    /// At most one field definition per property. Inherited is set, so overriding properties still
    /// report the base definition to inheritance-aware lookups.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class poSchemaDbTableFieldAttribute : Attribute
    {
        private poSchemaDbFieldKind BackFieldKind;
        private poSchemaDbFieldType BackFieldFieldType;
        private string BackFieldName;
        private int BackFieldSize;
        private bool BackFieldRequired;
        private object BackFieldDefaultValue;
        private bool BackFieldBindable;
        private object BackFieldMinValue;
        private object BackFieldMaxValue;
        private string BackFieldForwardTableName;
        private string BackFieldForwardFieldName;
        private string BackFieldDecimalsDriver;

        /// <summary>
        /// Initializes a new instance of the <see cref="poSchemaDbTableFieldAttribute"/> class.
        /// </summary>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="kind">The kind.</param>
        /// <param name="name">The name.</param>
        /// <param name="required">if set to <c>true</c> [required].</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public poSchemaDbTableFieldAttribute(poSchemaDbFieldType fieldType, poSchemaDbFieldKind kind, string name, bool required)
        {
            Name = name;
            Kind = kind;
            Required = required;
            FieldType = fieldType;
            // Both constructors make a field bindable by default. Only an explicit named argument
            // Bindable = false turns it off.
            Bindable = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="poSchemaDbTableFieldAttribute"/> class.
        /// </summary>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="kind">The kind.</param>
        /// <param name="name">The name.</param>
        /// <param name="required">if set to <c>true</c> [required].</param>
        /// <param name="size">The size.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public poSchemaDbTableFieldAttribute(poSchemaDbFieldType fieldType, poSchemaDbFieldKind kind, string name, bool required, int size)
        {
            Name = name;
            Kind = kind;
            Required = required;
            Size = size;
            FieldType = fieldType;
            Bindable = true;
        }

        /// <summary>
        /// Gets or sets the kind.
        /// </summary>
        /// <value>
        /// The kind.
        /// </value>
        public poSchemaDbFieldKind Kind
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldKind;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldKind = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the field.
        /// </summary>
        /// <value>
        /// The type of the field.
        /// </value>
        public poSchemaDbFieldType FieldType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldFieldType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldFieldType = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldName = value;
            }
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public int Size
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldSize;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldSize = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="poSchemaDbTableFieldAttribute"/> is required.
        /// </summary>
        /// <value>
        ///   <c>true</c> if required; otherwise, <c>false</c>.
        /// </value>
        public bool Required
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldRequired;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldRequired = value;
            }
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public object DefaultValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldDefaultValue;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldDefaultValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="poSchemaDbTableFieldAttribute"/> is bindable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if bindable; otherwise, <c>false</c>.
        /// </value>
        public bool Bindable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldBindable;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldBindable = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        public object MinValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldMinValue;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldMinValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        public object MaxValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldMaxValue;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldMaxValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the forward table.
        /// </summary>
        /// <value>
        /// The name of the forward table.
        /// </value>
        public string ForwardTableName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldForwardTableName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldForwardTableName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the forward field.
        /// </summary>
        /// <value>
        /// The name of the forward field.
        /// </value>
        public string ForwardFieldName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldForwardFieldName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldForwardFieldName = value;
            }
        }

        /// <summary>
        /// Gets or sets the decimals driver.
        /// </summary>
        /// <value>
        /// The decimals driver.
        /// </value>
        public string DecimalsDriver
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldDecimalsDriver;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldDecimalsDriver = value;
            }
        }
    }

    /// <summary>
    /// Marks a property as a collection of child rows: one per property, and inherited by
    /// overriding properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class poSchemaDbTableCollectionFieldAttribute : Attribute
    {
        private string BackFieldFieldName;
        private string BackFieldChildTableName;
        private string BackFieldChildFields;

        /// <summary>
        /// Initializes a new instance of the <see cref="poSchemaDbTableCollectionFieldAttribute"/> class.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="childTableName">Name of the child table.</param>
        /// <param name="childFields">The child fields.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public poSchemaDbTableCollectionFieldAttribute(string fieldName, string childTableName, string childFields)
        {
            FieldName = fieldName;
            ChildTableName = childTableName;
            ChildFields = childFields;
        }

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        public string FieldName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldFieldName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldFieldName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the child table.
        /// </summary>
        /// <value>
        /// The name of the child table.
        /// </value>
        public string ChildTableName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldChildTableName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldChildTableName = value;
            }
        }

        /// <summary>
        /// Gets or sets the child fields.
        /// </summary>
        /// <value>
        /// The child fields.
        /// </value>
        public string ChildFields
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return BackFieldChildFields;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                BackFieldChildFields = value;
            }
        }
    }
}
