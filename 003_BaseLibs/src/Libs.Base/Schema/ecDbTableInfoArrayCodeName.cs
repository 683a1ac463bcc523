/*
 * Describes a lookup-array table of code and name records. The outer class sets its captions and
 * marks it as LookUpArray data. The nested LookUpArrayCodeName drives the lookup itself. Its Init
 * sets the key, display, sort, parent and outline fields, then checks a new collection of T for
 * the optional COMPID, LOCKEDKIND, PARENTID and INNERCODE fields. SelectQuery builds its query
 * from what Init found, so it relies on Init having run. OpenEditForm and QuickInsert reach the
 * form and the logic object registered under the key name.
 */
using System;
using Fenvovia.Libs.Base.Schema;
using Reeb.SqlOM;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Interfaces;
using ZaldeMex.Libs.Base.DataObjects;
using System.Runtime.CompilerServices;

namespace ZaldeMex.Libs.Base.Schema
{
    public class ecDbTableInfoArrayCodeName<T, K> : ecDbTableInfo
        where T : ecDataObjectsArrayCodeNameCollection<K>
        where K : ecDataObjectArrayCodeName
    {
        #region Properties
        private string fKeyAlias;
        private string fCaption;
        private string fRefCaption;
        #endregion

        #region Constructor / Initialization
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ecDbTableInfoArrayCodeName(string keyAlias, string caption, string refCaption)
            : base()
        {
            fKeyAlias = keyAlias;
            fCaption = caption;
            fRefCaption = refCaption;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            base.Init();
            Caption = fCaption;
            RefCaption = fRefCaption;
            DataBehavior = poDbTableDataBehaviorKind.LookUpArray;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void UpdateField(poDbTableFieldInfo fld)
        {
            base.UpdateField(fld);
        }
        #endregion

        #region Lookups
        /// <summary>
        /// Keeps two names. fKeyName is used for the cache key, the form and the logic object, and
        /// fRealKey for the table and the logical object name. The one-argument constructor makes
        /// both names the same.
        /// </summary>
        protected class LookUpArrayCodeName : poDbTableLookUpArray
        {
            private string fKeyName;
            private string fRealKey;

            /// <summary>
            /// Off by default, and only derived lookups can switch it on because the setter is
            /// protected.
            /// </summary>
            private bool fCheckActive = false;

            protected bool CheckActive
            {
                get { return fCheckActive; }
                set { fCheckActive = value; }
            }

            private bool fPerCompany = false;

            public bool PerCompany
            {
                get { return fPerCompany; }
                set { fPerCompany = value; }
            }

            private bool fLockedKind = false;

            public bool LockedKind
            {
                get { return fLockedKind; }
                set { fLockedKind = value; }
            }

            private string fParentIDFieldName;

            public string ParentIDFieldName
            {
                get { return fParentIDFieldName; }
                set { fParentIDFieldName = value; }
            }

            private string fOutlineFieldName;

            public string OutlineFieldName
            {
                get { return fOutlineFieldName; }
                set { fOutlineFieldName = value; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LookUpArrayCodeName(string keyAlias) : base()
            {
                fKeyName = keyAlias;
                fRealKey = keyAlias;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LookUpArrayCodeName(string keyAlias, string realKey) : base()
            {
                fKeyName = keyAlias;
                fRealKey = realKey;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void Init()
            {
                base.Init();
                CollectionType = typeof(T);
                LogicalObjectName = "ZaldeMex;" + fRealKey;
                KeyField = "ecID";
                DisplayField = "ecName";
                SortField = "ecName";
                AllowEdit = true;
                AllowQuickEdit = true;
                Columns.Add("ecCode");
                Columns.Add("ecName");
                // The cache key follows fKeyName rather than fRealKey, so two aliases over the
                // same table keep separate caches.
                CacheKey = "ZaldeMex." + fKeyName;
                ParentField = "ecParentID";
                OutlineField = "ecInnerCode";
                // This collection is created only to read its structure. When a field is missing,
                // the matching flag stays false or the name stays null.
                T col = poDataObjectsFactory.Create<T>(AppContext);
                if (col.Structure.Fields.ContainsKey("COMPID")) PerCompany = true;
                if (col.Structure.Fields.ContainsKey("LOCKEDKIND")) LockedKind = true;
                // The real column name comes from the structure instead of being assumed.
                if (col.Structure.Fields.ContainsKey("PARENTID"))
                    ParentIDFieldName = col.Structure.Fields["PARENTID"].FieldName;
                if (col.Structure.Fields.ContainsKey("INNERCODE"))
                    OutlineFieldName = col.Structure.Fields["INNERCODE"].FieldName;
                if (LockedKind)
                {
                    // Adds the display column under the same alias that SelectQuery gives the
                    // ecLockedKind case column.
                    Columns.Add("LockedKind");
                }
            }

            #region Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override poSelectQuery SelectQuery()
            {
                // The table is "ec" plus fRealKey and is aliased by fRealKey, so a real key of
                // "Units" selects from ecUnits as Units.
                var query = new poSelectQuery("ec" + fRealKey, fRealKey);
                query.AddColumns("ecID", "ecCode", "ecName");
                // Subclass extra columns are added after ID, code and name but before the lock,
                // parent and outline columns.
                SelectQueryExtraColumns(query);
                if (LockedKind)
                {
                    query.AddCaseColumn(AppContext, SqlExpression.Field("ecLockedKind"), "ZaldeMex;ec" + fRealKey + ";LockedKind", "LockedKind");
                }
                // A null name means Init found no such field in the structure, so the column is
                // left out.
                if (!poSys.IsNull(ParentIDFieldName))
                {
                    query.AddColumns(ParentIDFieldName);
                }
                if (!poSys.IsNull(OutlineFieldName))
                {
                    query.AddColumns(OutlineFieldName);
                }
                if (CheckActive)
                    query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecActive", query.BaseTable), query.ParameterValue(1), CompareOperator.Equal));
                return query;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected virtual void SelectQueryExtraColumns(poSelectQuery query)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void OpenEditForm(object editValue)
            {
                // Opens the form in LocateRecord mode with the given value, so the form looks up
                // that record.
                AppContext.GetService<IpoActionsFactory>().FormShow("ZaldeMex", fKeyName, new poFormArgs() { OpenMode = poFormOpenMode.LocateRecord, EditValue = editValue });
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool QuickInsert(object value, out object id)
            {
                // A new collection holds only the quick-inserted record, and its name comes from
                // the typed value.
                T col = poDataObjectsFactory.Create<T>(AppContext);
                K obj = col.New();
                obj.Name = Convert.ToString(value);
                col.Add(obj);
                // The ID is read before the save runs, so the caller receives whatever ID the new
                // object holds at this point.
                id = obj.ID;
                using (IpoObject formLogic = AppContext.CreateObject("ZaldeMex", fKeyName))
                {
                    // The collection's storage is saved through the "Save" method of the logic
                    // object created for fKeyName. The using block disposes that object
                    // afterwards.
                    formLogic.InvokeMethod("Save", col.Storage, null);
                }
                // Returns true whenever Save returns without throwing, whatever InvokeMethod
                // returned.
                return true;
            }
            #endregion
        }
        #endregion
    }
}
