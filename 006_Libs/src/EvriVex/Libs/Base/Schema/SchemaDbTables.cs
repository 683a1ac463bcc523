/*
 * Defines table metadata and lookup lists for code/name tables. acDbTableInfo adds designer hooks
 * that run after the base setup. acDbTableInfoArrayCodeName marks a table as a lookup array and
 * carries a nested lookup that queries table ac<key> for ID, code and name. That lookup also adds
 * locked-kind, parent and inner-code columns when the data-object structure has those fields.
 * acLookUpArrayCodeNameBase is a read-only standalone form of that lookup that can open a master
 * form on a new record. The tree variant only narrows the generic types to tree collections.
 */
using System;
using Fenvovia.Libs.Base;
using EvriVex.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.DataObjects;
using System.Data;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using EvriVex.Libs.Base.ModelObjects;
using Fenvovia.Libs.Base.Schema;

namespace EvriVex.Libs.Base.Schema
{
    public class acDbTableLookUpMaster : poDbTableLookUpMaster
    {
    } // acDbTableLookUpMaster

    /// <summary>
    /// Adds designer hooks. InitDesigner runs after the base Init and UpdateFieldDesigner runs
    /// after each base UpdateField, so overrides see the base settings already applied.
    /// </summary>
    public class acDbTableInfo : poDbTableInfo
    {
        protected override void Init()
        {
            base.Init();

            InitDesigner();
        }
        protected virtual void InitDesigner()
        {
        }

        protected override void UpdateField(poDbTableFieldInfo fld)
        {
            base.UpdateField(fld);

            UpdateFieldDesigner(fld);
        }
        protected virtual void UpdateFieldDesigner(poDbTableFieldInfo fld)
        {
        }
    } // acDbTableInfo

    public class acDbTableInfoMaster : acDbTableInfo
    {
    } // acDbTableInfoMaster


    /// <summary>
    /// Read-only lookup over a code/name table whose collection type T holds K items. The flags
    /// describing the table are derived in Init from T's field structure.
    /// </summary>
    public class acLookUpArrayCodeNameBase<T, K> : poDbTableLookUpArray
        where T : acDataObjectsCollection<K>
        where K : acDataObject
    {
        private string _KeyAlias;
        private string _RealKey;

        /// <summary>
        /// Protected, so only subclasses can switch on the acActive = 1 filter in SelectQuery.
        /// </summary>
        protected bool CheckActive { get; set; }
        public bool PerCompany { get; set; }
        public bool LockedKind { get; set; }
        /// <summary>
        /// Init resets this to false, so a value set before Init is lost. It decides whether
        /// OpenEditForm may open a blank record.
        /// </summary>
        public bool IsMasterForm { get; set; }

        public string ParentIDFieldName { get; set; }
        public string OutlineFieldName { get; set; }

        /// <summary>
        /// This single-argument form also uses the alias as the real key. Example with the
        /// two-argument form, ("ItemUnits", "Units"): the lookup queries table acUnits aliased
        /// Units, uses logical object EvriVex;Units, caches under EvriVex.ItemUnits and opens form
        /// ItemUnits.
        /// </summary>
        public acLookUpArrayCodeNameBase(string keyAlias)
            : base()
        {
            _KeyAlias = keyAlias;
            _RealKey = keyAlias;
        }
        public acLookUpArrayCodeNameBase(string keyAlias, string realKey)
            : base()
        {
            _KeyAlias = keyAlias;
            _RealKey = realKey;
        }

        /// <summary>
        /// Builds a throwaway collection only to read its field structure. The upper-case keys
        /// COMPID, LOCKEDKIND, PARENTID and INNERCODE set the flags and pick the actual parent and
        /// outline field names that SelectQuery adds. ParentField and OutlineField are set to fixed
        /// names either way. No cache key is set for an empty alias.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            CollectionType = typeof(T);

            LogicalObjectName = "EvriVex;" + _RealKey;

            KeyField = "acID";

            DisplayField = "acName";
            SortField = "acName";

            AllowEdit = false;
            AllowQuickEdit = false;
            IsMasterForm = false;

            Columns.Add("acCode");
            Columns.Add("acName");

            if (!string.IsNullOrEmpty(_KeyAlias))
                CacheKey = "EvriVex." + _KeyAlias;

            ParentField = "acParentID";
            OutlineField = "acInnerCode";

            T col;
            col = poDataObjectsFactory.Create<T>(AppContext);

            if (col.Structure.Fields.ContainsKey("COMPID"))
            {
                PerCompany = true;
            }

            if (col.Structure.Fields.ContainsKey("LOCKEDKIND"))
            {
                LockedKind = true;
            }

            if (col.Structure.Fields.ContainsKey("PARENTID"))
            {
                ParentIDFieldName = col.Structure.Fields["PARENTID"].FieldName;
            }
            if (col.Structure.Fields.ContainsKey("INNERCODE"))
            {
                OutlineFieldName = col.Structure.Fields["INNERCODE"].FieldName;
            }

            if (LockedKind)
            {
                Columns.Add("LockedKind");
            }
        }


        /// <summary>
        /// Columns follow a fixed order: ID, code, name, any subclass extras, then the optional
        /// locked-kind, parent and inner-code columns, with the active filter added last. Locked
        /// kind becomes a case column built from acLockedKind with the key
        /// EvriVex;ac&lt;RealKey&gt;;LockedKind and is named LockedKind, matching the column added
        /// in Init.
        /// </summary>
        public override poSelectQuery SelectQuery()
        {
            poSelectQuery query;

            query = new poSelectQuery("ac" + _RealKey, _RealKey);

            query.AddColumns("acID",
                "acCode", "acName");

            SelectQueryExtraColumns(query);

            // *************** LOCKEDKIND
            if (LockedKind)
            {
                query.AddCaseColumn(AppContext, SqlExpression.Field("acLockedKind"), "EvriVex;ac" + _RealKey + ";LockedKind", "LockedKind");
            }

            if (!poSys.IsNull(ParentIDFieldName))
            {
                query.AddColumns(ParentIDFieldName);
            }
            if (!poSys.IsNull(OutlineFieldName))
            {
                query.AddColumns(OutlineFieldName);
            }

            // CheckActive
            if (CheckActive)
            {
                query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acActive", query.BaseTable),
                                query.ParameterValue(1),
                                CompareOperator.Equal));
            }

            return query;
        }

        /// <summary>
        /// Hook for subclasses to add columns after ID, code and name.
        /// </summary>
        protected virtual void SelectQueryExtraColumns(poSelectQuery query)
        {
        }

        /// <summary>
        /// A master form opens a new record when the edit value is null and locates the record
        /// otherwise; every other lookup always locates. The form is chosen by the key alias, not
        /// by the real key.
        /// </summary>
        public override void OpenEditForm(object editValue)
        {
            IpoActionsFactory factory = AppContext.GetService<IpoActionsFactory>();

            poFormArgs args = new poFormArgs();

            if (IsMasterForm)
            {
                if (poSys.IsNull(editValue))
                {
                    args.OpenMode = poFormOpenMode.NewRecord;
                }
                else
                {
                    args.OpenMode = poFormOpenMode.LocateRecord;
                    args.EditValue = editValue;
                }
            }
            else
            {
                args.OpenMode = poFormOpenMode.LocateRecord;
                args.EditValue = editValue;
            }

            factory.FormShow("EvriVex", _KeyAlias, args);
        }
    }

    /// <summary>
    /// Table metadata for a code/name array. Init marks it as a LookUpArray and applies the
    /// captions passed to the constructor.
    /// </summary>
    public class acDbTableInfoArrayCodeName<T, K> : acDbTableInfo
        where T : acDataObjectsArrayCodeNameCollection<K>
        where K : acDataObjectArrayCodeName
    {
        private string _KeyAlias;
        private string _Caption;
        private string _RefCaption;


        /// <summary>
        /// Builds the same query as acLookUpArrayCodeNameBase but allows edit and quick edit. It
        /// always caches under EvriVex.&lt;alias&gt; and has no master-form mode.
        /// </summary>
        protected class LookUpArrayCodeName : poDbTableLookUpArray
        {
            private string _KeyAlias;
            private string _RealKey;

            protected bool CheckActive { get; set; }
            public bool PerCompany { get; set; }
            public bool LockedKind { get; set; }

            public string ParentIDFieldName { get; set; }
            public string OutlineFieldName { get; set; }

            public LookUpArrayCodeName(string keyAlias)
                : base()
            {
                _KeyAlias = keyAlias;
                _RealKey = keyAlias;
            }
            public LookUpArrayCodeName(string keyAlias, string realKey)
                : base()
            {
                _KeyAlias = keyAlias;
                _RealKey = realKey;
            }

            protected override void Init()
            {
                base.Init();

                CollectionType = typeof(T);

                LogicalObjectName = "EvriVex;" + _RealKey;

                KeyField = "acID";

                DisplayField = "acName";
                SortField = "acName";
                AllowEdit = true;
                AllowQuickEdit = true;

                Columns.Add("acCode");
                Columns.Add("acName");

                CacheKey = "EvriVex." + _KeyAlias;

                ParentField = "acParentID";
                OutlineField = "acInnerCode";

                T col;
                col = poDataObjectsFactory.Create<T>(AppContext);

                if (col.Structure.Fields.ContainsKey("COMPID"))
                {
                    PerCompany = true;
                }

                if (col.Structure.Fields.ContainsKey("LOCKEDKIND"))
                {
                    LockedKind = true;
                }

                if (col.Structure.Fields.ContainsKey("PARENTID"))
                {
                    ParentIDFieldName = col.Structure.Fields["PARENTID"].FieldName;
                }
                if (col.Structure.Fields.ContainsKey("INNERCODE"))
                {
                    OutlineFieldName = col.Structure.Fields["INNERCODE"].FieldName;
                }

                if (LockedKind)
                {
                    Columns.Add("LockedKind");
                }
            }


            /// <summary>
            /// Same column order and filters as acLookUpArrayCodeNameBase.SelectQuery, reading from
            /// table ac&lt;RealKey&gt;.
            /// </summary>
            public override poSelectQuery SelectQuery()
            {
                poSelectQuery query;

                query = new poSelectQuery("ac" + _RealKey, _RealKey);

                query.AddColumns("acID",
                    "acCode", "acName");

                SelectQueryExtraColumns(query);

                // *************** LOCKEDKIND
                if (LockedKind)
                {
                    query.AddCaseColumn(AppContext, SqlExpression.Field("acLockedKind"), "EvriVex;ac" + _RealKey + ";LockedKind", "LockedKind");
                }

                if (!poSys.IsNull(ParentIDFieldName))
                {
                    query.AddColumns(ParentIDFieldName);
                }
                if (!poSys.IsNull(OutlineFieldName))
                {
                    query.AddColumns(OutlineFieldName);
                }

                // CheckActive
                if (CheckActive)
                {
                    query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acActive", query.BaseTable),
                                    query.ParameterValue(1),
                                    CompareOperator.Equal));
                }

                return query;
            }

            protected virtual void SelectQueryExtraColumns(poSelectQuery query)
            {
            }

            /// <summary>
            /// Always opens the alias's form in locate mode, even for a null value.
            /// </summary>
            public override void OpenEditForm(object editValue)
            {
                IpoActionsFactory factory = AppContext.GetService<IpoActionsFactory>();

                poFormArgs args = new poFormArgs();

                args.OpenMode = poFormOpenMode.LocateRecord;
                args.EditValue = editValue;

                factory.FormShow("EvriVex", _KeyAlias, args);
            }

            /// <summary>
            /// Adds one item named from the typed value and saves it by passing the collection's
            /// storage to the object named by the key alias. The id is taken from the item created
            /// by New before Save runs. The method returns true whenever Save does not throw.
            /// </summary>
            public override bool QuickInsert(object value, out object id)
            {
                T col;
                K item;
                col = poDataObjectsFactory.Create<T>(AppContext);
                item = col.New();
                item.Name = System.Convert.ToString(value);
                col.Add(item);
                id = item.ID; 

                using (IpoObject obj = AppContext.CreateObject("EvriVex", _KeyAlias))
                {
                    obj.InvokeMethod("Save", col.Storage, null);
                }

                return true;
            }

        }

        /// <summary>
        /// The captions are held until Init, which applies them after the base setup.
        /// </summary>
        public acDbTableInfoArrayCodeName(string keyAlias, string caption, string refCaption)
            : base()
        {
            _KeyAlias = keyAlias;
            _Caption = caption;
            _RefCaption = refCaption;
        }

        protected override void Init()
        {
            base.Init();

            Caption = _Caption;
            RefCaption = _RefCaption;

            DataBehavior = poDbTableDataBehaviorKind.LookUpArray;
        }
        protected override void UpdateField(poDbTableFieldInfo fld)
        {

            base.UpdateField(fld);
        }
    }

    /// <summary>
    /// Behaves like the array variant; the constraints only require tree collections and tree
    /// items.
    /// </summary>
    public class acDbTableInfoTreeCodeName<T, K> : acDbTableInfoArrayCodeName<T, K>
        where T : acDataObjectsTreeCodeNameCollection<K>
        where K : acDataObjectTreeCodeName
    {
        public acDbTableInfoTreeCodeName(string keyAlias, string caption, string refCaption)
            : base(keyAlias, caption, refCaption)
        {
        }

    }

}
