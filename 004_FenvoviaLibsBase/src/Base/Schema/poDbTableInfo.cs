/*
 * Holds the UI-facing metadata for one database table and resolves per-field display settings from
 * the schema. The constructor reads domain and name from the poSchemaDbTableInfoAttribute on the
 * runtime type. The explicit IpoAppContextInit.Init call then stores the app context, loads the
 * schema table, runs the subclass Init hook, and merges lookup and master types registered by
 * extensions. GetField builds field info either by following a forward property into another
 * table's info or by reading this table's schema and its foreign keys, caching other tables' info
 * in a locked buffer. GetLookUp and GetMaster create registered types and let each extension
 * replace the result; all of these need Init to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.Extensibility;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Schema
{
    public class poDbTableInfo : IpoAppContextInit
    {
        /// <summary>
        /// Lookup name to type; filled by RegisterLookUp from subclasses and by extensions, and
        /// read by GetLookUp.
        /// </summary>
        Dictionary<string, Type> LookUpsBuffer;
        Dictionary<string, Type> MastersBuffer;
        /// <summary>
        /// Cache of other tables' info, keyed "domain;name" for forward properties or by foreign
        /// table name for foreign keys; shared across GetField calls and guarded by a lock on
        /// itself.
        /// </summary>
        Dictionary<string, poDbTableInfo> TableInfoBuffer;

        IpoAppContext AppContextBuffer;

        public poDbTableInfo()
        {
            this.LookUpsBuffer = new Dictionary<string, Type>();
            this.MastersBuffer = new Dictionary<string, Type>();
            this.TableInfoBuffer = new Dictionary<string, poDbTableInfo>();
            // Inherited attributes count here, so a subclass may rely on an ancestor's attribute;
            // if neither the type nor an ancestor has one, tmpAttrs[0] throws.
            poSchemaDbTableInfoAttribute[] tmpAttrs = this.GetType().GetCustomAttributes(typeof(poSchemaDbTableInfoAttribute), true) as poSchemaDbTableInfoAttribute[];
            this.Domain = tmpAttrs[0].Domain;
            this.Name = tmpAttrs[0].Name;
            // Other tables' GetField reads this to choose between LookUpEdit and LookUpMaster, so
            // a subclass may change it in Init.
            this.DataBehavior = poDbTableDataBehaviorKind.Normal;

            this.ForwardProperties = new Dictionary<string, Tuple<string, string, string>>();
        }

        protected IpoAppContext AppContext
        {
            get
            {
                return this.AppContextBuffer;
            }
            private set
            {
                AppContextBuffer = value;
            }
        }

        /// <summary>
        /// Maps a field name to (domain, table name, field name in that table); GetField answers
        /// such a field with the other table's field info.
        /// </summary>
        public Dictionary<string, Tuple<string, string,string>> ForwardProperties
        {
            get;
            set;
        }

        #region Properties

        public string Domain { get; set; }
        public string Name { get; set; }
        public poSchemaDbTable DbTable { get; set; }
        public string Caption { get; set; }
        public string RefCaption { get; set; }
        public string BusinessLogicObject { get; set; }


        #endregion
        /// <summary>
        /// Order matters: AppContext and DbTable must be set before the subclass Init and the
        /// extension registrations, since both may read them.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            this.AppContext = appContext;
            // Unlike the constructor, only an attribute declared directly on this class counts;
            // for Domain "Sales" and Name "xyOrders" the result is "Sales;Orders", and a Name
            // shorter than two characters makes Remove throw.
            poSchemaDbTableInfoAttribute[] tmpAttrs = this.GetType().GetCustomAttributes(typeof(poSchemaDbTableInfoAttribute), false) as poSchemaDbTableInfoAttribute[];
            if (tmpAttrs.Length != 0)
            {
                this.BusinessLogicObject = tmpAttrs[0].Domain + ";" + tmpAttrs[0].Name.Remove(0, 2);
            }

            this.DbTable = poSchemaManager.Instance.Get<poSchemaDbTableAttribute, poSchemaDbTable>(this.Domain, this.Name, this.AppContext);
            // The subclass registers here, before the extensions do, so an extension entry with
            // the same name overwrites the subclass's entry.
            this.Init();
            this.RegisterWithExtensions();
            this.RegisterMastersWithExtensions();
        }

        protected virtual void Init()
        {
        }

        public poDbTableFieldInfo GetField(string fieldName)
        {

            string realFieldName = fieldName;

            // A case-column name is mapped back to its base column by cutting off the suffix from
            // poSys.SqlCaseFieldConst().
            if (poSys.SQLIsCaseColumnName(fieldName))
                realFieldName = fieldName.Substring(0, fieldName.Length - poSys.SqlCaseFieldConst().Length);
                

            if (this.ForwardProperties.ContainsKey(realFieldName))
            {

                poDbTableInfo BufferTableInfo = null;

                lock (this.TableInfoBuffer)
                {
                    // Both a hit and a null result from the factory are cached, so the factory is
                    // asked at most once per key.
                    if (!this.TableInfoBuffer.ContainsKey(this.ForwardProperties[realFieldName].Item1 + ";" + this.ForwardProperties[realFieldName].Item2))
                    {
                        this.TableInfoBuffer[this.ForwardProperties[realFieldName].Item1 + ";" + this.ForwardProperties[realFieldName].Item2] =
                                        this.AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfo(this.ForwardProperties[realFieldName].Item1, this.ForwardProperties[realFieldName].Item2);
                    }
                    BufferTableInfo = this.TableInfoBuffer[this.ForwardProperties[realFieldName].Item1 + ";" + this.ForwardProperties[realFieldName].Item2];
                }

                // If the other table's info is null, the field falls through to this table's own
                // schema.
                if (BufferTableInfo != null)
                    return BufferTableInfo.GetField(this.ForwardProperties[realFieldName].Item3);
            }

            // Matching is case-insensitive.
            poSchemaDbTableField fld = this.DbTable.Fields.Find(p => string.Compare(p.Name, realFieldName, true) == 0);

            poDbTableFieldInfo ret = null;

            if (fld != null)
            {
                ret = new poDbTableFieldInfo(fld);
                // This tests the original fieldName, not realFieldName, and forces a plain
                // 120-character text editor with no provider.
                if (fieldName.EndsWith("CCase"))
                 {
                    ret.ControlType = poDbTableInfoControlType.EditText;
                    ret.FieldType = poSchemaDbFieldType.VarChar;
                    ret.ProviderName = null;
                    ret.Size = 120;
                    ret.Width = 180;
                }
            }

            if (ret != null)
            {
                // The key's Fields string must equal the field name as a whole, ignoring case; a
                // key whose Fields holds more than this one name does not match.
                poSchemaDbTableFKey fkey = this.DbTable.ForeignKeys.FirstOrDefault(p => string.Compare(p.Fields, ret.Name, true) == 0);

                if (fkey != null)
                {
                    poDbTableInfo tmpTableInfo = null;

                    lock (this.TableInfoBuffer)
                    {
                        if (!this.TableInfoBuffer.ContainsKey(fkey.ForeignTableName))
                        {
                            this.TableInfoBuffer[fkey.ForeignTableName] =
                                            this.AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfo(fkey.ForeignTableName);
                        }
                        tmpTableInfo = this.TableInfoBuffer[fkey.ForeignTableName];
                    }

                    if (tmpTableInfo != null)
                    {
                        // A LookUpArray table gives a LookUpEdit; a Normal table gives a
                        // LookUpMaster only if it has a "default" master; any other behavior
                        // leaves the control unchanged. ProviderName is "domain;name;default".
                        if (tmpTableInfo.DataBehavior == poDbTableDataBehaviorKind.LookUpArray)
                        {
                            ret.ControlType = poDbTableInfoControlType.LookUpEdit;
                            ret.ProviderName = tmpTableInfo.Domain + ";" + tmpTableInfo.Name + ";default";
                            if (string.IsNullOrEmpty(ret.Caption))
                                ret.Caption = tmpTableInfo.RefCaption;
                        }
                        else if (tmpTableInfo.DataBehavior == poDbTableDataBehaviorKind.Normal)
                        {
                            // GetMaster creates a new instance and runs the extensions on each
                            // call, so this check costs one object creation.
                            if (tmpTableInfo.GetMaster("default") != null)
                            {
                                ret.ControlType = poDbTableInfoControlType.LookUpMaster;
                                ret.ProviderName = tmpTableInfo.Domain + ";" + tmpTableInfo.Name + ";default";
                                if (string.IsNullOrEmpty(ret.Caption))
                                    ret.Caption = tmpTableInfo.RefCaption;
                            }
                        }
                    }
                }
                // Caption falls back in order: schema caption, then the referenced table's
                // RefCaption, then the field name.
                if (string.IsNullOrEmpty(ret.Caption))
                    ret.Caption = ret.Name;
                this.UpdateField(ret);
            }
            else
            {
                // A name missing from the schema still returns a placeholder VarChar field with an
                // Unknown control, so callers never get null.
                ret = new poDbTableFieldInfo() { Name = fieldName, FieldType = poSchemaDbFieldType.VarChar, Width = 150, Caption = fieldName,
                    DisplayInfo = new poSchemaDbTableFieldDisplayInfo()
                    {
                        ControlType = poDbTableInfoControlType.Unknown
                    }
                };
                this.UpdateField(ret);
            }
            // Every non-forwarded field, including placeholders, passes through the extensions
            // after UpdateField, so extensions have the last word.
            this.RegisterForExtension(ret);
            return ret;
        }

        
        void RegisterForExtension(poDbTableFieldInfo fld)
        {
            poSys.ExtensionCall(this.AppContext, () =>
            {
                foreach (poExtensionSchemaDbTable item in poExtensionsManager.Instance.GetList<poExtensionSchemaDbTable>(this.AppContext.SchemaApplication.DomainKey, this.Domain, this.Name, "Fenvovia.SchemaDbTable", this.AppContext))
                {
                    item.UpdateTableFieldInfo(fld);
                }
            });
        }

        void RegisterWithExtensions()
        {

            poSys.ExtensionCall(this.AppContext, () =>
            {
                foreach (poExtensionSchemaDbTable item in poExtensionsManager.Instance.GetList<poExtensionSchemaDbTable>(this.AppContext.SchemaApplication.DomainKey, this.Domain, this.Name, "Fenvovia.SchemaDbTable", this.AppContext))
                {
                    // Each extension fills its own dictionary, and the merge overwrites existing
                    // names, so a later extension beats an earlier one.
                    Dictionary<string, Type> LookUpBuffer = new Dictionary<string, Type>();
                    item.RegisterLookUps(LookUpBuffer);
                    foreach (KeyValuePair<string, Type> item2 in LookUpBuffer)
                    {
                        this.RegisterInternalLookUp(item2.Key, item2.Value);
                    }
                }
            });
        }

        void RegisterMastersWithExtensions()
        {

            poSys.ExtensionCall(this.AppContext, () =>
            {
                foreach (poExtensionSchemaDbTable item in poExtensionsManager.Instance.GetList<poExtensionSchemaDbTable>(this.AppContext.SchemaApplication.DomainKey, this.Domain, this.Name, "Fenvovia.SchemaDbTable", this.AppContext))
                {
                    Dictionary<string, Type> MastersBuffer = new Dictionary<string, Type>();
                    item.RegisterMasters(MastersBuffer);
                    foreach (KeyValuePair<string, Type> item2 in MastersBuffer)
                    {
                        this.RegisterInternalMaster(item2.Key, item2.Value);
                    }
                }
            });
        }

        protected virtual void UpdateField(poDbTableFieldInfo fld)
        {

        }


        /// <summary>
        /// Meant for subclasses in Init; the generic constraint limits these types to
        /// poDbTableLookUpArray, which the extension path does not check.
        /// </summary>
        protected void RegisterLookUp<T>(string name) where T : poDbTableLookUpArray
        {
            this.LookUpsBuffer[name] = typeof(T);
        }

        protected void RegisterMaster<T>(string name) where T : poDbTableLookUpMaster
        {
            this.MastersBuffer[name] = typeof(T);
        }


        private void RegisterInternalLookUp(string name, Type t)
        {
            this.LookUpsBuffer[name] = t;
        }

        private void RegisterInternalMaster(string name, Type t)
        {
            this.MastersBuffer[name] = t;
        }


      
        /// <summary>
        /// Returns null for an unregistered name; otherwise a new instance per call, passed through
        /// each extension in turn, each of which may replace it with its own result.
        /// </summary>
        public poDbTableLookUpArray GetLookUp(string name)
        {
            poDbTableLookUpArray Res = null;
            
            if (LookUpsBuffer.ContainsKey(name))
            {
                Res = poSys.Create<poDbTableLookUpArray>(this.LookUpsBuffer[name], this.AppContext);
                poSys.ExtensionCall(this.AppContext, () =>
                    {
                        foreach (poExtensionSchemaDbTable item in poExtensionsManager.Instance.GetList<poExtensionSchemaDbTable>(this.AppContext.SchemaApplication.DomainKey, this.Domain, this.Name, "Fenvovia.SchemaDbTable", this.AppContext))
                        {
                            Res = item.GetLookUp(this, name, Res);
                        }
                    });

            }
            return Res;

        }

        /// <summary>
        /// Same flow as GetLookUp, for master types.
        /// </summary>
        public poDbTableLookUpMaster GetMaster(string name)
        {
            poDbTableLookUpMaster Res = null;
            
            if (MastersBuffer.ContainsKey(name))
            {
                Res = poSys.Create<poDbTableLookUpMaster>(this.MastersBuffer[name], this.AppContext);
                    poSys.ExtensionCall(this.AppContext, () =>
                    {
                        foreach (poExtensionSchemaDbTable item in poExtensionsManager.Instance.GetList<poExtensionSchemaDbTable>(this.AppContext.SchemaApplication.DomainKey, this.Domain, this.Name, "Fenvovia.SchemaDbTable", this.AppContext))
                        {
                            Res = item.GetMaster(this, name, Res);
                        }
                    });
            }
            return Res;

        }


        public poDbTableDataBehaviorKind DataBehavior
        {
            get;
            set;
        }

    }
}
