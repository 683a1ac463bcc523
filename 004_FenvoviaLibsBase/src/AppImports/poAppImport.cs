/*
 * Defines the abstract base for an application import: a list of importable fields plus tables of
 * lookup and enum values that supply choices for them. The context calls the explicit
 * IpoAppContextInit.Init, which stores AppContext, seeds 36 free fields, runs the subclass's
 * virtual Init and then fills any blank FieldGroup. A subclass declares its own columns inside
 * that Init through the AddFieldFromTable and AddEnumFieldFromTable overloads. Each overload
 * funnels into one full version that reads the table schema and table info from the schema factory
 * service. That service is reached through AppContext, so it must already be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.AppImports
{
    //*****************************************************************************
    ///<summary>
    ///   classe base para importações da aplicação
    ///   deve ser definida e registrada pelo componetes que precisarão delas
    ///   usada por poAppContextConstructor para criar a definição das importações
    ///</summary>
    //*******************************************************************************
    public abstract class poAppImport : Fenvovia.Libs.Base.Interfaces.IpoAppContextInit
    {
        //****************************************************************************
        private string _Domain = null;

        ///<summary>
        ///  obtem o domain do objeto extrai 
        ///  do atributo poSchemaAppImportAttribute
        ///</summary> 
        public string Domain
        {
            // Reads the Domain lazily from the first poSchemaAppImportAttribute declared on the
            // runtime subclass; inherit is false, so attributes on base classes are ignored. The
            // value is cached only once it is non-empty. Without the attribute, or with an empty
            // Domain on it, the reflection lookup runs again on every get, and null or empty is
            // returned.
            get
            {
                if (string.IsNullOrEmpty(_Domain))
                {
                    poSchemaAppImportAttribute[] attr = this.GetType().GetCustomAttributes(typeof(poSchemaAppImportAttribute), false) as poSchemaAppImportAttribute[];
                    if (attr.Length > 0)
                    {
                        // With several attributes present, the first entry in the returned array
                        // supplies the value.
                        _Domain = attr[0].Domain;
                    }
                }
                return _Domain;
            }
        }

        //****************************************************************************

        ///<summary>
        ///   id único da importação
        ///</summary> 
        public abstract string ID { get; }

        //*******************************************************************************
        ///<summary>
        ///   Obtém a lista de tuplas da tabela referente ao tipo do objeto
        ///</summary> 
        public abstract List<Tuple<string, string>> GetObjItems(string objType);

        //*******************************************************************************
        ///<summary>
        ///   Obtém o script do objeto a partir do item que deve estar na tabela indicada, ou do
        ///   resourse compilado no assembly
        ///</summary> 
        public abstract string GetScript();

        //*************************************************
        private Fenvovia.Libs.Base.Interfaces.IpoAppContext _AppContext;/// <summary>
        /// referencia ao contexto usado na criação da aplicação
        /// </summary>
        public Fenvovia.Libs.Base.Interfaces.IpoAppContext AppContext
        {
            get
            {
                return _AppContext;
            }
            // The setter is private, so only the explicit Init can assign the context. Subclasses
            // read it, and so do the Add helpers and the lookup and enum readers further down.
            private set
            {
                _AppContext = value;
            }
        }

        //******************************************************************************************
        void Fenvovia.Libs.Base.Interfaces.IpoAppContextInit.Init(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext)
        {
            // The context is stored first because the Add helpers, which a subclass may call from
            // the virtual Init below, fetch IpoDbSchemaFactory through AppContext. Calling them
            // before this assignment would dereference a null context.
            this.AppContext = appContext;

            // This is only a default. The subclass Init runs after it and can overwrite it, since
            // the Description setter is public.
            this.Description = "Import";

            //fixos
            this.Fields = new List<poAppImportField>();
            // Availability starts true before the subclass Init runs. Because the setter is
            // protected, the subclass can switch it off there and outside code can only read it.
            this.IsAvailable = true; //quem ativa a importação é ela

            // Nine passes add four free fields each, 36 in all. They are added before any subclass
            // field, so they head the Fields list in text, date, decimal, integer order for each
            // number. The number is 1-based and two-digit: i = 0 gives FreeTextField01,
            // FreeDateField01, FreeDecimalField01 and FreeIntegerField01, and i = 8 gives the 09
            // names. Each gets BasicOrder 100 and the free-fields group, and only the text ones
            // carry a size, 255.
            for (int i = 0; i < 9; i++)
            {
                //campo livre texto
                this.Fields.Add(new poAppImportField()
                {
                    FieldName = "FreeTextField" + (i + 1).ToString("00"),
                    FieldType = Fenvovia.Libs.Base.Schema.poSchemaDbFieldType.VarChar,
                    Size = 255,
                    Description = string.Format(AppStrings.ImportTexts.FreeTextFieldFormat(), (i + 1).ToString("00")),
                    BasicOrder = 100,
                    FieldGroup = AppStrings.ImportTexts.FreeFieldsGroup(),
                });
                //campo livre data
                this.Fields.Add(new poAppImportField()
                {
                    FieldName = "FreeDateField" + (i + 1).ToString("00"),
                    FieldType = Fenvovia.Libs.Base.Schema.poSchemaDbFieldType.DateTime,
                    Description = string.Format(AppStrings.ImportTexts.FreeDateFieldFormat(), (i + 1).ToString("00")),
                    BasicOrder = 100,
                    FieldGroup = AppStrings.ImportTexts.FreeFieldsGroup(),
                });
                //campo livre decimal
                this.Fields.Add(new poAppImportField()
                {
                    FieldName = "FreeDecimalField" + (i + 1).ToString("00"),
                    FieldType = Fenvovia.Libs.Base.Schema.poSchemaDbFieldType.Decimal,
                    Description = string.Format(AppStrings.ImportTexts.FreeDecimalFieldFormat(), (i + 1).ToString("00")),
                    BasicOrder = 100,
                    FieldGroup = AppStrings.ImportTexts.FreeFieldsGroup(),
                });
                //campo livre integral
                this.Fields.Add(new poAppImportField()
                {
                    FieldName = "FreeIntegerField" + (i + 1).ToString("00"),
                    FieldType = Fenvovia.Libs.Base.Schema.poSchemaDbFieldType.Int32,
                    Description = string.Format(AppStrings.ImportTexts.FreeIntegerFieldFormat(), (i + 1).ToString("00")),
                    BasicOrder = 100,
                    FieldGroup = AppStrings.ImportTexts.FreeFieldsGroup(),
                });
            }

            //virtuais
            this.Init();

            //garante que tudo tenha valor
            for (int i = 0; i < this.Fields.Count; i++)
            {
                // This sweep runs after the subclass Init, so it also reaches fields added there
                // with a null or empty group. That includes every field added through an Add
                // overload that passes no fieldGroup. Those fields land in the main group, while
                // fields that already have a group keep it.
                if (string.IsNullOrEmpty(this.Fields[i].FieldGroup))
                {
                    this.Fields[i].FieldGroup = AppStrings.ImportTexts.MainFieldsGroup();
                }
            }

        }

        ///<summary>
        ///  Descrição do objeto de importação
        ///</summary> 
        public string Description
        {
            get;
            set;
        }

        ///<summary>
        ///  Se informa se o objeto de importação está disponível no momento
        ///  pode ser reescrito em Intit() para refletir isto
        ///</summary> 
        public bool IsAvailable
        {
            get;
            // Protected, so only this class and its subclasses can change availability after Init
            // has set it.
            protected set;
        }

        ///<summary>
        ///  Nome da importação para dar nome ao menu respectivo na UI
        ///  se não informado assume o valor de Description
        ///</summary> 
        public string MenuName
        {
            get;
            set;
        }

        ///<summary>
        ///   chamada na inicialização do objeto para preencher 
        ///   o nome das colunas
        ///</summary> 
        protected virtual void Init()
        {
        }


        ///<summary>
        ///  Campos importáveis
        ///</summary> 
        public List<poAppImportField> Fields
        {
            get;
            // The list is created inside Init, so it is null until the context has initialized the
            // import. The private setter stops callers from replacing the list, but they can still
            // add, remove or change its items.
            private set;
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo de enumeração
        ///</summary> 
        public void AddEnumFieldFromTable(string tableName, string internalFieldName, string importFieldName, string customDescription, EnumType enumKind)
        {
            // Passes customDescription in the tenth slot and null everywhere else. With no prefix,
            // the description becomes exactly customDescription, and the field gets no lookup
            // table, enum name, group or domain.
            AddEnumFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                null, //descriptionPrefix,
                null, //descriptionSuffix,
                enumKind,
                null, //lookupTableName,
                null, //enumName,
                null, //fieldGroup,
                customDescription,
                null); //LookupDomain
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo de enumeração
        ///</summary> 
        public void AddEnumFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, EnumType enumKind)
        {
            // Leaves customDescription null. The caption from table info, or the internal field
            // name when there is none, therefore follows the given prefix.
            AddEnumFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                enumKind,
                null, //lookupTableName,
                null, //enumName,
                null, //fieldGroup,
                null, //customDescription,
                null); //LookupDomain
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo de enumeração
        ///</summary> 
        public void AddEnumFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, EnumType enumKind, string fieldGroup)
        {
            // Same as the prefix and suffix form, but carries a group. A non-empty group keeps the
            // post-Init sweep from moving this field to the main group.
            AddEnumFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                enumKind,
                null, //lookupTableName,
                null, //enumName,
                fieldGroup,
                null, //customDescription,
                null); //LookupDomain
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo de enumeração
        ///</summary> 
        public void AddEnumFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, EnumType enumKind, string lookupTableName, string enumName)
        {
            // Adds an explicit lookup table and enum name. They are stored on the field as
            // LookupTableName and LookupFieldName, and GetEnumValues takes the enum name back for
            // the Simple kind.
            AddEnumFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                enumKind,
                lookupTableName,
                enumName,
                null, //fieldGroup,
                null, //customDescription,
                null); //LookupDomain
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo de enumeração
        ///</summary> 
        public void AddEnumFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, EnumType enumKind, string lookupTableName, string enumName, string fieldGroup)
        {
            // Adds the group on top of the lookup table and enum name. Only customDescription and
            // lookupDomain stay null.
            AddEnumFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                enumKind,
                lookupTableName,
                enumName,
                fieldGroup,
                null, //customDescription,
                null); //LookupDomain
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo de enumeração baseado em uma tabela
        ///  tableName: a tabela do campo
        ///  internalFieldName: o nome do campo na tabela
        ///  importFieldName: o nome do campo na importação (OPTIONAL)
        ///  descriptionPrefix: o prefixo das descrições
        ///  descriptionSuffix: sufixo da descrição que será adicionado ao final (pode ser nulo)
        ///  lookupTableName: tabela de lookup para popular a enum, se não fornecida o lookup é pego pelos atributos de field na tabela principal
        ///  enumName: o nome campo para formar o lookup na tabela de lookup     
        /// </summary> 
        public void AddEnumFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, EnumType enumKind, string lookupTableName, string enumName, string fieldGroup, string customDescription,
            string lookupDomain)
        {
            //locals
            string desc = null; ;

            // Both the schema table and its info come from the factory's cache by table name. The
            // schema table supplies the field's type, size and decimals driver, and the table info
            // supplies only the caption used in the description.
            Fenvovia.Libs.Base.Schema.poSchemaDbTable table = this.AppContext.GetService<Fenvovia.Libs.Base.Interfaces.IpoDbSchemaFactory>().GetDbTableFromCache(tableName);
            Fenvovia.Libs.Base.Schema.poDbTableInfo tableInfo = this.AppContext.GetService<Fenvovia.Libs.Base.Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(tableName);

            // The match ignores case, so internalFieldName "CODE" finds a schema field "Code".
            // importFieldName then defaults to the schema's spelling "Code", while
            // InternalFieldName keeps the caller's "CODE".
            Fenvovia.Libs.Base.Schema.poSchemaDbTableField field = table.Fields.FirstOrDefault(p => (string.Compare(p.Name, internalFieldName, true) == 0));

            if (field != null)
            {
                // The import name is defaulted only on this path, where the schema field exists.
                if (poSys.IsNull(importFieldName))
                {
                    importFieldName = field.Name;
                }

                // Records whether a caption from table info was used, so the fallback below runs
                // only when none was found.
                bool temDescInfo = false;

                // Table info is optional. Without it, or without an entry for this field, the
                // description is built from the internal name or customDescription instead.
                if (!poSys.IsNull(tableInfo))
                {
                    //pega o field info (pode ser que não exista pois os campos de infor de tabela só se aplicam a campos mais comuns)
                    Fenvovia.Libs.Base.Schema.poDbTableFieldInfo fieldInfo = tableInfo.GetField(internalFieldName);

                    if (fieldInfo != null)
                    {
                        // A non-null customDescription beats the caption even when it is an empty
                        // string, because this tests != null rather than poSys.IsNull.
                        desc = (customDescription != null ? customDescription : fieldInfo.Caption);

                        if (poSys.IsNull(descriptionPrefix))
                        {
                            descriptionPrefix = desc;
                        }
                        else
                        {
                            // Joins with " - ": prefix "Customer" and caption "Status" give
                            // "Customer - Status", while no prefix gives just "Status".
                            descriptionPrefix = descriptionPrefix + " - " + desc;
                        }
                        temDescInfo = true;
                    }
                }

                // Reached when there is no table info or no entry for the field. The internal name
                // then stands in for the caption.
                if (!temDescInfo)
                {
                    desc = (customDescription != null ? customDescription : internalFieldName);

                    if (poSys.IsNull(descriptionPrefix))
                    {
                        descriptionPrefix = desc;
                    }
                    else
                    {
                        descriptionPrefix = descriptionPrefix + " - " + desc;
                    }
                }

                string fieldDesc = descriptionPrefix;
                if (!poSys.IsNull(descriptionSuffix))
                {
                    // The suffix goes in parentheses: prefix "Customer", caption "Status" and
                    // suffix "code" give "Customer - Status (code)".
                    fieldDesc = string.Format("{0} ({1})", descriptionPrefix, descriptionSuffix);
                }


                //coloca
                this.Fields.Add(new poAppImportField()
                {
                    FieldName = importFieldName,
                    InternalFieldName = internalFieldName,
                    FieldType = field.FieldType,
                    DecimalsDriver = field.DecimalsDriver,

                    Size = field.Size,
                    Description = fieldDesc,

                    LookupDomain = lookupDomain,
                    LookupTableName = lookupTableName,
                    LookupFieldName = enumName,
                    TableName = tableName,
                    IsEnum = true,
                    EnumKind = enumKind,
                    FieldGroup = fieldGroup,
                });
            }
            else
            {
                //inseriu assim mesmo se bobo

                desc = (customDescription != null ? customDescription : internalFieldName);

                // Here the column is absent from the schema, yet the field is still added. Its
                // description follows the same prefix and suffix rules, using customDescription or
                // the internal name. importFieldName is left exactly as passed, so a null one
                // stays null.
                if (poSys.IsNull(descriptionPrefix))
                {
                    descriptionPrefix = desc;
                }
                else
                {
                    descriptionPrefix = descriptionPrefix + " - " + desc;
                }

                string fieldDesc = descriptionPrefix;
                if (!poSys.IsNull(descriptionSuffix))
                {
                    fieldDesc = string.Format("{0} ({1})", descriptionPrefix, descriptionSuffix);
                }

                // With no schema column to copy from, an enum field gets Int16 with no size or
                // decimals driver. The lookup, enum kind, domain and group are stored just as on
                // the found path.
                this.Fields.Add(new poAppImportField()
                {
                    FieldName = importFieldName,
                    InternalFieldName = internalFieldName,
                    FieldType = Fenvovia.Libs.Base.Schema.poSchemaDbFieldType.Int16,
                    Description = fieldDesc,

                    LookupDomain = lookupDomain,
                    LookupTableName = lookupTableName,
                    LookupFieldName = enumName,
                    TableName = tableName,
                    IsEnum = true,
                    EnumKind = enumKind,
                    FieldGroup = fieldGroup,
                });
            }
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo normal baseado em uma tabela
        ///</summary> 
        public void AddFieldFromTable(string tableName, string internalFieldName, string importFieldName, string customDescription)
        {
            // Thirteen arguments bind to the overload that ends with lookupDomain and
            // lookupMultiSelect, and that overload forwards with isTimeField false. Of the
            // optional values, only customDescription is set.
            AddFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                null, null, //descriptionPrefix, descriptionSuffix
                null, null, null, //LookupTableName, lookupFieldName, lookupResultField
                null, null, //LookupVersion, FieldGroup
                customDescription,
                null, //LookupDomain
                false);
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo normal baseado em uma tabela
        /// </summary> 
        public void AddFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix)
        {
            // Twelve arguments also bind to the thirteen-parameter overload, with
            // lookupMultiSelect taking its default of false.
            AddFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                null, null, null, //LookupTableName, lookupFieldName, lookupResultField
                null, null, null, //LookupVersion, FieldGroup, customDescription
                null); //LookupDomain
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo normal baseado em uma tabela
        /// </summary> 
        public void AddFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, string fieldGroup)
        {
            // Same as the previous form, but fieldGroup sits in the tenth slot, so this field
            // keeps its own group after Init.
            AddFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                null, null, null, //LookupTableName, lookupFieldName, lookupResultField
                null, fieldGroup, null, //LookupVersion, FieldGroup, customDescription
                null); //LookupDomain
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo normal baseado em uma tabela
        /// </summary> 
        public void AddFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, string lookupTableName, string lookupFieldName, string lookupResultField, bool lookupMultiSelect = false)
        {
            // Sets the lookup table, field and result field and passes the multi-select flag
            // through. The version, group, custom description and domain stay null.
            AddFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                lookupTableName,
                lookupFieldName,
                lookupResultField,
                null, // lookupVersion
                null, //fieldGroup,
                null, //customDescription,
                null, //LookupDomain
                lookupMultiSelect);
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo normal baseado em uma tabela
        /// </summary> 
        public void AddFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, string lookupTableName, string lookupFieldName, string lookupResultField,
            string lookupVersion, bool lookupMultiSelect = false)
        {
            // Adds the lookup version to the previous form. Group, custom description and domain
            // stay null.
            AddFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                lookupTableName,
                lookupFieldName,
                lookupResultField,
                lookupVersion,
                null, //fieldGroup,
                null, //customDescription,
                null, //LookupDomain
                lookupMultiSelect);
        }


        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo normal baseado em uma tabela
        /// </summary> 
        public void AddFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, string lookupTableName, string lookupFieldName, string lookupResultField, string lookupVersion,
            string fieldGroup, bool lookupMultiSelect = false)
        {
            // Adds the group to the versioned lookup form, leaving only customDescription and
            // lookupDomain null.
            AddFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                lookupTableName,
                lookupFieldName,
                lookupResultField,
                lookupVersion,
                fieldGroup,
                null, //customDescription,
                null, //LookupDomain
                lookupMultiSelect);
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo normal baseado em uma tabela
        /// </summary> 
        public void AddFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, string lookupTableName, string lookupFieldName, string lookupResultField, string lookupVersion,
            string fieldGroup, string customDescription, string lookupDomain, bool lookupMultiSelect = false)
        {
            // Every shorter AddFieldFromTable overload reaches the full version through here,
            // always with isTimeField false. A time field can be declared only by calling the
            // fourteen-parameter overload directly.
            AddFieldFromTable(tableName,
                internalFieldName,
                importFieldName,
                descriptionPrefix,
                descriptionSuffix,
                lookupTableName,
                lookupFieldName,
                lookupResultField,
                lookupVersion,
                fieldGroup,
                customDescription,
                lookupDomain,
                lookupMultiSelect,
                false);
        }

        //*****************************************************************************
        ///<summary>
        ///  Adiciona um campo normal baseado em uma tabela
        ///  tableName: a tabela do campo
        ///  internalFieldName: o nome do campo na tabela
        ///  importFieldName: o nome do campo na importação (OPTIONAL)
        ///  descriptionPrefix: o prefixo das descrições
        ///  lookupTableName: tabela de lookup para popular a enum, se não fornecida o lookup é pego pelos atributos de field na tabela principal
        ///  lookupFieldName: o nome campo para formar o lookup na tabela de lookup     
        /// </summary> 
        public void AddFieldFromTable(string tableName, string internalFieldName, string importFieldName, string descriptionPrefix,
            string descriptionSuffix, string lookupTableName, string lookupFieldName, string lookupResultField, string lookupVersion,
            string fieldGroup, string customDescription, string lookupDomain, bool lookupMultiSelect, bool isTimeField = false)
        {

            string desc;

            // Resolves the table, the case-insensitive field match and the description exactly as
            // AddEnumFieldFromTable does. The differences lie in the lookup settings stored on the
            // field and in the defaults used when the column is unknown.
            Fenvovia.Libs.Base.Schema.poSchemaDbTable table = this.AppContext.GetService<Fenvovia.Libs.Base.Interfaces.IpoDbSchemaFactory>().GetDbTableFromCache(tableName);
            Fenvovia.Libs.Base.Schema.poDbTableInfo tableInfo = this.AppContext.GetService<Fenvovia.Libs.Base.Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(tableName);

            Fenvovia.Libs.Base.Schema.poSchemaDbTableField field = table.Fields.FirstOrDefault(p => (string.Compare(p.Name, internalFieldName, true) == 0));

            if (field != null)
            {
                if (poSys.IsNull(importFieldName))
                {
                    importFieldName = field.Name;
                }

                // Becomes true only when table info has an entry for the field, which skips the
                // internal-name fallback.
                bool temDescInfo = false;

                if (!poSys.IsNull(tableInfo))
                {
                    //pega o field info (pode ser que não exista pois os campos de infor de tabela só se aplicam a campos mais comuns)
                    Fenvovia.Libs.Base.Schema.poDbTableFieldInfo fieldInfo = tableInfo.GetField(internalFieldName);

                    if (fieldInfo != null)
                    {
                        // When a custom text is given, prefix "Order" with customDescription
                        // "Total" gives "Order - Total" whatever the caption says.
                        desc = (customDescription != null ? customDescription : fieldInfo.Caption);

                        if (poSys.IsNull(descriptionPrefix))
                        {
                            descriptionPrefix = desc;
                        }
                        else
                        {
                            descriptionPrefix = descriptionPrefix + " - " + desc;
                        }
                        temDescInfo = true;
                    }
                }


                // Without a caption and without a custom text, prefix null and internalFieldName
                // "Amount" give plain "Amount".
                if (!temDescInfo)
                {
                    desc = (customDescription != null ? customDescription : internalFieldName);

                    if (poSys.IsNull(descriptionPrefix))
                    {
                        descriptionPrefix = desc;
                    }
                    else
                    {
                        descriptionPrefix = descriptionPrefix + " - " + desc;
                    }
                }




                string fieldDesc = descriptionPrefix;
                if (!poSys.IsNull(descriptionSuffix))
                {
                    // With no suffix, fieldDesc stays the joined prefix, so no empty parentheses
                    // are ever added.
                    fieldDesc = string.Format("{0} ({1})", descriptionPrefix, descriptionSuffix);
                }


                //coloca
                this.Fields.Add(new poAppImportField()
                {
                    FieldName = importFieldName,
                    InternalFieldName = internalFieldName,
                    FieldType = field.FieldType,
                    DecimalsDriver = field.DecimalsDriver,

                    Size = field.Size,
                    Description = fieldDesc,

                    LookupDomain = lookupDomain,
                    LookupTableName = lookupTableName,
                    LookupFieldName = lookupFieldName,
                    TableName = tableName,
                    IsEnum = false,
                    LookupResultField = lookupResultField,
                    LookupVersion = lookupVersion,
                    FieldGroup = fieldGroup,
                    LookupMultiSelect = lookupMultiSelect,
                    IsTimeField = isTimeField
                });
            }
            else
            {
                //inseriu assim mesmo se bobo

                desc = (customDescription != null ? customDescription : internalFieldName);

                // Here the column is unknown to the schema, and the field is described from
                // customDescription or the internal name with the same joining rules.
                // importFieldName is not defaulted on this path.
                if (poSys.IsNull(descriptionPrefix))
                {
                    descriptionPrefix = desc;
                }
                else
                {
                    descriptionPrefix = descriptionPrefix + " - " + desc;
                }

                string fieldDesc = descriptionPrefix;
                if (!poSys.IsNull(descriptionSuffix))
                {
                    fieldDesc = string.Format("{0} ({1})", descriptionPrefix, descriptionSuffix);
                }

                // A field without a schema column is typed VarChar of size 512 with no decimals
                // driver, so its values are carried as text. The lookup, version, multi-select,
                // domain, group and time settings are kept as passed.
                this.Fields.Add(new poAppImportField()
                {
                    FieldName = importFieldName,
                    InternalFieldName = internalFieldName,
                    FieldType = Fenvovia.Libs.Base.Schema.poSchemaDbFieldType.VarChar,
                    DecimalsDriver = null,
                    Size = 512,
                    Description = fieldDesc,

                    LookupDomain = lookupDomain,
                    LookupTableName = lookupTableName,
                    LookupFieldName = lookupFieldName,
                    TableName = tableName,
                    IsEnum = false,
                    LookupResultField = lookupResultField,
                    LookupVersion = lookupVersion,
                    FieldGroup = fieldGroup,
                    LookupMultiSelect = lookupMultiSelect,
                    IsTimeField = isTimeField
                });
            }
        }

        //*****************************************************************************
        ///<summary>
        ///  Obtém os valores de lookup indicados
        ///</summary> 
        public System.Data.DataTable GetLookupValues(string domain, string lookupTableName, string lookupFieldName, string version)
        {
            // Returns a one-column copy of lookupFieldName from the lookup data, or null in any
            // other case. That covers data that is null, data with no rows, and any exception
            // inside the try, such as a lookupFieldName that matches no column.
            System.Data.DataTable result = null;

            //protegido pois pode não achar
            try
            {
                // Fetches the lookup rows for the given domain, table and version through the
                // static GetData, passing this import's context.
                DataTable lookupTable = Schema.poDbTableLookUpArray.GetData(this.AppContext, domain, lookupTableName, version);
                if (lookupTable != null && lookupTable.Rows.Count > 0)
                {
                    result = new DataTable();
                    // The new column keeps the source column's name and data type, so callers can
                    // index the result by the same name they asked for.
                    result.Columns.Add(lookupTable.Columns[lookupFieldName].ColumnName, lookupTable.Columns[lookupFieldName].DataType);

                    DataRow row = null;
                    for (int i = 0; i < lookupTable.Rows.Count; i++)
                    {
                        row = result.NewRow();
                        // Rows are copied one value each in source order, and duplicate values are
                        // kept.
                        row[0] = lookupTable.Rows[i][lookupTable.Columns[lookupFieldName].ColumnName];
                        result.Rows.Add(row);
                    }
                }
            }
            catch
            {
            }

            // Null means no values were found. A table with zero rows is never returned, because
            // an empty source leaves result null.
            return result;
        }

        //*****************************************************************************
        ///<summary>
        ///  Obtém os valores de enum indicados
        ///</summary> 
        public System.Data.DataTable GetEnumValues(EnumType enumKind, string tableName, string enumName)
        {
            // Builds a table of values and descriptions for the requested enum kind. The fixed
            // kinds use int Value and string Description columns. An enumKind the switch does not
            // handle, or any exception, leaves the result null.
            System.Data.DataTable result = null;
            DataRow row = null;

            //protegido pois pode não achar
            try
            {
                switch (enumKind)
                {
                    case EnumType.Simple:
                        // For Simple, the lookup named enumName on the table's cached info decides
                        // the values. If the table info is missing, the call throws inside the
                        // try, which also yields null.
                        Schema.poDbTableLookUpArray lookup = this.AppContext.GetService<Fenvovia.Libs.Base.Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(tableName).GetLookUp(enumName);

                        // Only a lookup flagged as an enum definition produces a table here. Any
                        // other lookup, or none at all, leaves result null.
                        if (lookup != null && lookup.EnumDefinition)
                        {
                            result = lookup.GetEnum();
                        }
                        break;
                    case EnumType.YesNo:
                        // Two fixed rows, 0 for No and 1 for Yes, with the texts taken from
                        // AppStrings.
                        result = new System.Data.DataTable();
                        result.Columns.Add("Value", typeof(int));
                        result.Columns.Add("Description", typeof(string));

                        //não
                        row = result.NewRow();
                        row[0] = (int)0;
                        row[1] = AppStrings.ImportTexts.No();
                        result.Rows.Add(row);
                        //Sim 
                        row = result.NewRow();
                        row[0] = (int)1;
                        row[1] = AppStrings.ImportTexts.Yes();
                        result.Rows.Add(row);

                        break;
                    case EnumType.UnknownYesNo:
                        // Adds -1 as an unknown state ahead of 0 and 1, giving three rows in
                        // ascending value order.
                        result = new System.Data.DataTable();
                        result.Columns.Add("Value", typeof(int));
                        result.Columns.Add("Description", typeof(string));

                        //não sei 
                        row = result.NewRow();
                        row[0] = (int)-1;
                        row[1] = AppStrings.ImportTexts.Unknown();
                        result.Rows.Add(row);

                        //não
                        row = result.NewRow();
                        row[0] = (int)0;
                        row[1] = AppStrings.ImportTexts.No();
                        result.Rows.Add(row);

                        //Sim 
                        row = result.NewRow();
                        row[0] = (int)1;
                        row[1] = AppStrings.ImportTexts.Yes();
                        result.Rows.Add(row);
                        break;
                    case EnumType.DefaultYesNo:
                        // Uses the same three values as UnknownYesNo, but -1 is labelled as the
                        // default choice instead of unknown.
                        result = new System.Data.DataTable();
                        result.Columns.Add("Value", typeof(int));
                        result.Columns.Add("Description", typeof(string));

                        //Padrão
                        row = result.NewRow();
                        row[0] = (int)-1;
                        row[1] = AppStrings.ImportTexts.Default();
                        result.Rows.Add(row);

                        //não
                        row = result.NewRow();
                        row[0] = (int)0;
                        row[1] = AppStrings.ImportTexts.No();
                        result.Rows.Add(row);

                        //Sim 
                        row = result.NewRow();
                        row[0] = (int)1;
                        row[1] = AppStrings.ImportTexts.Yes();
                        result.Rows.Add(row);
                        break;
                }
            }
            catch
            {
            }

            // Callers must check for null, which covers unhandled kinds, non-enum lookups and
            // failures alike.
            return result;
        }

        //****************************************************************



    }
}
