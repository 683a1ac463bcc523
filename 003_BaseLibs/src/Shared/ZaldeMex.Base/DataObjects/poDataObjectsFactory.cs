/*
 * Sets up a read-only lookup over a code/name collection T of K objects. Init fills in the key,
 * display and sort fields, the columns and the cache key. It then creates an empty T only to read
 * its field structure, which tells it whether to use company, locked-kind, parent and inner-code
 * handling. SelectQuery reads those flags to build the query, so Init has to run first.
 * OpenEditForm opens the form named by the key alias.
 */
using Reeb.SqlOM;
using ZaldeMex.Libs.Base.DataObjects;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.SqlOM;
using System;

namespace ZaldeMex.Libs.Base.Schema
{
    /// <summary>
    /// Βάση για το συγκεκριμένο collection
    /// </summary>
    public class ecLookUpArrayCodeNameBase<T, K> : poDbTableLookUpArray
        where T : ecDataObjectsCollection<K>
        where K : ecDataObject
    {
        /// <summary>
        /// _keyAlias names the cache key and the edit form, while _realKey names the logical
        /// object, the table and the locked-kind list; they differ only when the two-argument
        /// constructor is used.
        /// </summary>
        private string _keyAlias = null;
        private string _realKey = null;

        private bool _checkActive = false;
        protected bool CheckActive { get { return this._checkActive; } set { this._checkActive = value; } }


        private bool _perCompany = false;
        public bool PerCompany { get { return this._perCompany; } set { this._perCompany = value; } }

        private bool _hasLockedKind = false;
        public bool LockedKind { get { return this._hasLockedKind; } set { this._hasLockedKind = value; } }

        private bool _isMasterForm = false;
        public bool IsMasterForm { get { return this._isMasterForm; } set { this._isMasterForm = value; } }

        private string _parentIDFieldName = null;
        public string ParentIDFieldName { get { return this._parentIDFieldName; } set { this._parentIDFieldName = value; } }

        private string _outlineFieldName = null;
        public string OutlineFieldName { get { return this._outlineFieldName; } set { this._outlineFieldName = value; } }


        public ecLookUpArrayCodeNameBase(string keyAlias)
        {
            this._keyAlias = keyAlias;
            // With one argument the alias also serves as the real key, so "Country" gives table
            // "ecCountry" and cache key "ZaldeMex.Country".
            this._realKey = keyAlias;
        }

        public ecLookUpArrayCodeNameBase(string keyAlias, string realKey)
        {
            this._keyAlias = keyAlias;
            this._realKey = realKey;
        }

        protected override void Init()
        {
            base.Init();

            this.CollectionType = typeof(T);

            this.LogicalObjectName = "ZaldeMex;" + this._realKey;
            this.KeyField = "ecID";
            this.DisplayField = "ecName";
            this.SortField = "ecName";
            this.AllowEdit = false;
            this.AllowQuickEdit = false;

            // Init always resets IsMasterForm, so only a value set after Init makes OpenEditForm
            // open new records.
            this.IsMasterForm = false;
            this.Columns.Add("ecCode");
            this.Columns.Add("ecName");

            // With a null or empty alias no cache key is assigned here, and the base's value is
            // kept.
            if (!string.IsNullOrEmpty(this._keyAlias))
            {
                this.CacheKey = "ZaldeMex." + this._keyAlias;
            }

            this.ParentField = "ecParentID";
            this.OutlineField = "ecInnerCode";


            // The collection's Fields are checked by upper-case keys, but for parent and inner
            // code the real FieldName is stored, because SelectQuery adds it as a column.
            var coll = poDataObjectsFactory.Create<T>(this.AppContext, null);
            if (coll.Structure.Fields.ContainsKey("COMPID"))
            {
                this.PerCompany = true;
            }
            if (coll.Structure.Fields.ContainsKey("LOCKEDKIND"))
            {
                LockedKind = true;
            }
            if (coll.Structure.Fields.ContainsKey("PARENTID"))
            {
                this.ParentIDFieldName = coll.Structure.Fields["PARENTID"].FieldName;
            }
            if (coll.Structure.Fields.ContainsKey("INNERCODE"))
            {
                this.OutlineFieldName = coll.Structure.Fields["INNERCODE"].FieldName;
            }

            // The LockedKind column is shown only when the collection has that field.
            if (this.LockedKind) { this.Columns.Add("LockedKind"); }
        }

        public override poSelectQuery SelectQuery()
        {
            // The table is "ec" plus the real key, aliased as the real key itself.
            poSelectQuery query = new poSelectQuery("ec" + this._realKey, this._realKey);

            query.AddColumns("ecID", "ecCode", "ecName");

            // Subclass columns come after ecID, ecCode and ecName and before the optional ones.
            SelectQueryExtraColumns(query);

            if (LockedKind)
            {
                // The ecLockedKind value is turned into a case column named LockedKind, keyed by
                // "ZaldeMex;ec" plus the real key.
                query.AddCaseColumn(AppContext,
                    SqlExpression.Field("ecLockedKind"), "ZaldeMex;ec" + _realKey + ";LockedKind", "LockedKind");
            }
            // These columns are present only when Init found PARENTID or INNERCODE.
            if (!poSys.IsNull(this.ParentIDFieldName))
            {
                query.AddColumns(this.ParentIDFieldName);
            }
            if (!poSys.IsNull(this.OutlineFieldName))
            {
                query.AddColumns(this.OutlineFieldName);
            }
            if (this.CheckActive)
            {
                // When a subclass sets CheckActive, only rows whose ecActive equals the parameter
                // value 1 are returned.
                query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("ecActive", query.BaseTable), query.ParameterValue(1), CompareOperator.Equal));
            }

            return query;
        }
        /// <summary>
        /// Empty hook that lets subclasses add more columns to the query.
        /// </summary>
        protected virtual void SelectQueryExtraColumns(poSelectQuery query)
        {

        }

        public override void OpenEditForm(object editValue)
        {
            var actions = AppContext.GetService<IpoActionsFactory>();
            var args = new poFormArgs();
            // In master mode an empty value opens a new record. Otherwise, and always when not in
            // master mode, the form locates the given value, even when it is null.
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

            actions.FormShow("ZaldeMex", this._keyAlias, args);
        }
    }
}
