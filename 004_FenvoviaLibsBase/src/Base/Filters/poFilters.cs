/*
 * Defines a set of filters over database tables and turns the values entered for them into a WHERE
 * clause for a select query. Filter items are registered through AddFilters, AddQueryFilters,
 * RegisterFilter or RegisterCustomFilter. Each item is added to FilterModel, receives one or more
 * named value properties in FilterData through AddFilterData, and is placed into a group. Values
 * are read and written by property names of the form table_field plus a suffix (_MS, _EQ, _GE,
 * _LE). GetFilterData gathers the values that are set, and ApplyQueryFilters turns them into SqlOM
 * terms joined with AND. The Tables list, the group list and FilterData are shared state that
 * these methods build up step by step, so registration has to happen before values are set or
 * applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Reeb.SqlOM;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Schema;
using System.Data;
using Fenvovia.Libs.Config;
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Filters
{
    /// <summary>
    /// Holds filter definitions, their groups and their current values. FilterModel keeps the
    /// items, FilterData keeps one property per item and comparison kind, and Groups orders items
    /// for display.
    /// </summary>
    public class poFilters
    {
        public poFilters()
        {
            // The group list starts with the default group "$GrpEmpty$". internalAddFilterToGroup
            // falls back to it when no group name is given, and RegisterGroup inserts new groups
            // in front of the last entry.
            groups_source = new List<poFilterGroup>()
            {
                new poFilterGroup() { Name = "$GrpEmpty$"}
            };
            this.Tables = new List<poFilterTable>();
            this.FilterModel = new poDataCollectorFilterModel();
            this.FilterData = new poFilterData();
        }
               
        /// <summary>
        /// Forwards subscriptions to FilterData's event. FilterData is set in the constructor and
        /// has a private setter, so the target always exists.
        /// </summary>
        public event Action<string, object> InitializeFilter
        {
            add { this.FilterData.InitializeFilter += value; }
            remove { this.FilterData.InitializeFilter -= value; }
        }

        protected virtual void Init()
        {
        }
       
        /// <summary>
        /// Creates a named value property in FilterData. The item and the kind travel with it, and
        /// GetFilterData later reads them back from the property's Tag and Kind.
        /// </summary>
        internal void AddProperty(string name, poDataCollectorFilterModelItem item, poFilterKind kind)
        {
            this.FilterData.AddProperty(name, item, kind);
        }

        /// <summary>
        /// Decides which value properties an item gets, based on its behavior, control type and
        /// NoMultiCheck flag. For example, an item with TableName "T", FieldName "Price", control
        /// CalcEdit and no flag gets "T_Price_EQ", "T_Price_GE" and "T_Price_LE". A null item is
        /// ignored.
        /// </summary>
        protected void AddFilterData(poDataCollectorFilterModelItem item)
        {
            if (item == null)
                return;
            // Multi-check is on by default. It is turned off only when the NoMultiCheck flag is
            // present and converts to true.
            bool multiCheck = true;
            if (item.Flags.ContainsKey(poFilterItemFlags.NoMultiCheck))
            {
                if (Convert.ToBoolean(item.Flags[poFilterItemFlags.NoMultiCheck]))
                    multiCheck = false;
            }
            // Custom items are keyed by Name alone, with no table prefix, and get exactly one
            // property. RegisterCustomFilter sets NoMultiCheck, so such items normally end up with
            // "Name_EQ".
            if (item.Behavior == poFilterItemBehavior.Custom)
            {
                AddProperty(item.Name + (multiCheck ? "_MS" : "_EQ"), item, poFilterKind.Equal);               
                return;
            }
            // GetFilterValue, SetFilterValue, SetFilterClause and GetPropertyName rebuild this
            // same "table_field" key. Any change to the format has to be made in all of them.
            string key = string.Format("{0}_{1}", item.TableName, item.FieldName);

            switch (item.ControlType)
            {                
                case poDbTableInfoControlType.EditText:
                case poDbTableInfoControlType.CalcEdit:
                case poDbTableInfoControlType.DateTime:
                case poDbTableInfoControlType.SpinEdit:
                    // Only EditText with multi-check swaps the single-value property for an "_MS"
                    // In property. The numeric and date editors keep "_EQ", and all four control
                    // types also get the GE and LE range properties.
                    if (item.ControlType == poDbTableInfoControlType.EditText & multiCheck == true)
                    {
                        AddProperty(key + "_MS", item, poFilterKind.In);
                    }
                    else
                    {
                        AddProperty(key + "_EQ", item, poFilterKind.Equal);
                    }
                    AddProperty(key + "_GE", item, poFilterKind.GreaterEqual);
                    AddProperty(key + "_LE", item, poFilterKind.LessEqual);
                    break;
                // Yes/no style controls only get an equality property and no range properties.
                case poDbTableInfoControlType.CheckBox:
                case poDbTableInfoControlType.DefaultYesNo:
                case poDbTableInfoControlType.UnknownYesNo:
                    AddProperty(key + "_EQ", item, poFilterKind.Equal);
                    break;
                // Lookup controls get either a multi-select In property or a single Equal
                // property, never range properties.
                case poDbTableInfoControlType.LookUpEdit:
                case poDbTableInfoControlType.LookUpTreeEdit:
                case poDbTableInfoControlType.LookUpMaster:                    
                    if (multiCheck == true)
                        AddProperty(key + "_MS", item, poFilterKind.In);
                    else
                        AddProperty(key + "_EQ", item, poFilterKind.Equal);
                    break;
                // An image combo gets a property only when multi-check is off. With multi-check on
                // it gets none, though it still sits in the model and its group.
                case poDbTableInfoControlType.ImageComboBoxEdit:
                    if (multiCheck == false)
                        AddProperty(key + "_EQ", item, poFilterKind.Equal);
                    break;
                // Memo fields and any control type not listed get no value property, so they can
                // never contribute to a query.
                case poDbTableInfoControlType.MemoEdit:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Add filters to group
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="domain"></param>
        /// <param name="tableName"></param>
        /// <param name="alias"></param>
        /// <param name="fieldInfos"></param>
        public void AddFilters(IpoAppContext appContext, string domain, 
            string tableName, string alias,
            List<poDbTableFieldInfo> fieldInfos)
        {
            // Ensures a table entry exists for this domain and alias before its fields are
            // registered.
            poFilterTable table = this.FindTable(domain, tableName, alias);
            foreach (var fieldInfo in fieldInfos)
            {                
                // Each field becomes a Default item whose property keys are built from TableName
                // and FieldName.
                poDataCollectorFilterModelItem item = new poDataCollectorFilterModelItem();
                item.Behavior = poFilterItemBehavior.Default;
                item.Name = fieldInfo.Name;
                item.Caption = fieldInfo.Caption;
                item.FieldType = fieldInfo.FieldType;
                // An NA control type is treated as EditText. Without this the item would fall into
                // AddFilterData's default branch and get no properties.
                item.ControlType = fieldInfo.ControlType == poDbTableInfoControlType.NA ? poDbTableInfoControlType.EditText : fieldInfo.ControlType;
                item.Width = fieldInfo.Width;
                // With an alias, the item's TableName is the alias, so generated SQL and property
                // keys refer to the aliased table.
                item.TableName = string.IsNullOrEmpty(alias) ? tableName : alias;
                item.FieldName = fieldInfo.Name;
                // useAlias is false and the group name is null, so the item goes into the default
                // group.
                this.RegisterFilter(domain, alias, item, false, null);
            }
        }

        /// <summary>
        /// Builds filters from the columns of an existing select query and skips any that are not
        /// in the cached schema. excludeFields is matched case-insensitively against the column's
        /// field name, or against its alias when no field name is resolved.
        /// </summary>
        public void AddQueryFilters(IpoAppContext appContext, poSelectQuery query, List<string> excludeFields = null)
        {
            string tableName = null;
            string prefix = null;
            foreach (var column in query.Columns.OfType<SelectColumn>().ToList())
            {                
                // GetInfo fills tableName and prefix by reference. prefix serves as the field name
                // looked up in the schema.
                column.GetInfo(query, ref tableName, ref prefix);
                if (string.IsNullOrEmpty(prefix))
                    prefix = column.ColumnAlias;
                if (excludeFields != null)
                {
                    if (excludeFields.Contains(prefix, StringComparer.OrdinalIgnoreCase))
                        continue;
                }
                // Columns whose table is missing from the schema cache are skipped, as are tables
                // that do not have the field.
                poDbTableInfo dbTableInfo = appContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(tableName);
                if (dbTableInfo != null)
                {
                    // The table entry is matched by the schema domain and the column's table
                    // alias.
                    var filterTable = this.FindTable(dbTableInfo.Domain, dbTableInfo.Name, column.GetTableAlias());
                    poDbTableFieldInfo fieldInfo = dbTableInfo.GetField(prefix);
                    if (fieldInfo != null)
                    {
                        var filterItem = new poDataCollectorFilterModelItem();
                        // An empty alias falls back to the resolved table name, so the SQL field
                        // reference uses whichever name the query knows.
                        filterItem.TableName = string.IsNullOrEmpty(filterTable.Alias) ? tableName : filterTable.Alias;
                        filterItem.FieldName = fieldInfo.Name;
                        filterItem.Caption = fieldInfo.Caption;
                        filterItem.FieldKind = poFilterFieldKindEnum.Field;
                        filterItem.FieldType = fieldInfo.FieldType;
                        // An NA control type becomes EditText, as in AddFilters, so the field
                        // still receives value properties.
                        filterItem.ControlType = fieldInfo.ControlType == poDbTableInfoControlType.NA ? poDbTableInfoControlType.EditText : fieldInfo.ControlType;
                        filterItem.ProviderName = fieldInfo.ProviderName;
                        filterItem.Width = fieldInfo.Width;
                        // The item takes the field's Flags, which can carry per-field clause
                        // settings read later by ApplyQueryFilters. VarChar fields additionally
                        // record their size under VarCharSize.
                        filterItem.Flags = fieldInfo.Flags;
                        if (fieldInfo.FieldType == poSchemaDbFieldType.VarChar)
                            filterItem.Flags.Add(poFilterItemFlags.VarCharSize, fieldInfo.Size);
                        // A new GUID is used as the item name, so items are told apart by name
                        // even for the same field. Property keys are still built from TableName
                        // and FieldName.
                        filterItem.Name = Guid.NewGuid().ToString();
                        filterItem.Behavior = poFilterItemBehavior.Default;
                        // Here only a null alias falls back to the table name, whereas the
                        // TableName assignment above also treats an empty alias as missing.
                        this.RegisterFilter(filterTable.Domain, filterTable.Alias ?? tableName, filterItem, false, null);
                    }//field info
                }//table info
            }//foreach            
        }//AddQueryFilters

        /// <summary>
        /// Applies the values of all non-custom filters, plus FilterData's advanced filter text and
        /// arguments, to the query.
        /// </summary>
        public void ApplyQueryFilters(IpoAppContext appContext, poSelectQuery query)
        {
            ApplyQueryFilters(appContext, this.GetFilterData(false), query, this.FilterData.AdvancedFilters);
        }

        /// <summary>
        /// Maps a filter kind to the flag key under which a poFilterClause for that kind may be
        /// stored in an item's Flags. Equal and In share the Equal key, GreaterEqual maps to
        /// Greater and LessEqual maps to Less. None and any other value fall back to Equal.
        /// </summary>
        private static poFilterItemCtrlEnum ctrlTypeFromPoFilterKind(poFilterKind kind)
        {
            switch (kind)
            {
                case poFilterKind.None:
                    break;
                case poFilterKind.Equal:
                case poFilterKind.In:
                    return poFilterItemCtrlEnum.Equal;
                case poFilterKind.GreaterEqual:
                    return poFilterItemCtrlEnum.Greater;                    
                case poFilterKind.LessEqual:
                    return poFilterItemCtrlEnum.Less;                    
                default:
                    break;
            }
            return poFilterItemCtrlEnum.Equal;
        }

        /// <summary>
        /// Turns a map of item, kind and value into SQL conditions. Every term goes into one AND
        /// clause, except In values, which add their own OR or AND subclause. The clause type comes
        /// from the item's flag for that kind when one is set. Otherwise it comes from defaults. A
        /// clause type that does not fit the kind adds no term at all, so a value can be silently
        /// dropped.
        /// </summary>
        public static void ApplyQueryFilters(IpoAppContext appContext, Dictionary<poDataCollectorFilterModelItem, Dictionary<poFilterKind, object>> filterValues, poSelectQuery query, 
            Tuple<string, Dictionary<string, object>> advancedFilters = null)
        {            
            WhereClause whereClause = new WhereClause(WhereClauseRelationship.AND);
            foreach (var fv in filterValues)
            {
                foreach (var filter in fv.Value)
                {
                    poClauseType? clauseType = null;
                    object flagValue;
                    // Looks up the per-field clause, if any, stored under the flag key for this
                    // kind.
                    fv.Key.Flags.TryGetValue(ctrlTypeFromPoFilterKind(filter.Key), out flagValue);
                    // Items marked SuggestDateRange ignore their Equal value, so only the GE and
                    // LE bounds filter them.
                    if (fv.Key.Flags.ContainsKey(poFilterItemFlags.SuggestDateRange) && filter.Key == poFilterKind.Equal)
                        continue;
                    // A flag value that is not a poFilterClause counts as no setting, and the
                    // default clause is used instead.
                    var clauseProvider = flagValue as poFilterClause;
                    // pierwszenstwo ma ustawienie filtra per pole z kolektora
                    if (clauseProvider != null && clauseProvider.Current != poClauseType.NA)
                    {
                        clauseType = clauseProvider.Current;
                    }
                    else
                    {
                        // Defaults: a string Equal value becomes Contains, any other Equal value
                        // becomes Equals, and GE, LE and In become GreaterOrEqual, LessOrEqual and
                        // AnyOf. For example, "abc" on an Equal property becomes a
                        // case-insensitive LIKE built by DbFixStringToLike.
                        clauseType = poClauseType.Equals;
                        switch (filter.Key)
                        {
                            case poFilterKind.Equal:
                                if (filter.Value is string)
                                {
                                    clauseType = poClauseType.Contains;
                                }
                                break;
                            case poFilterKind.GreaterEqual:
                                clauseType = poClauseType.GreaterOrEqual;
                                break;
                            case poFilterKind.LessEqual:
                                clauseType = poClauseType.LessOrEqual;
                                break;
                            case poFilterKind.In:
                                clauseType = poClauseType.AnyOf;
                                break;
                        }
                    }
                    object val = filter.Value;
                    if (clauseType != null)
                    {
                        // The kind selects which clause types are honoured. For example, a Like
                        // clause stored for a GreaterEqual value falls through and adds nothing.
                        switch (filter.Key)
                        {
                            case poFilterKind.Equal:
                                // IsNull and IsNotNull ignore the value. This is why GetFilterData
                                // passes empty values through when one of these clauses is set.
                                if (clauseType == poClauseType.IsNull)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateIsNull(SqlExpression.Field(fv.Key.FieldName, FromTerm.Table(fv.Key.TableName))));
                                }
                                else if (clauseType == poClauseType.IsNotNull)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateIsNotNull(SqlExpression.Field(fv.Key.FieldName, FromTerm.Table(fv.Key.TableName))));
                                }

                                else if (clauseType == poClauseType.Equals)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                        FromTerm.Table(fv.Key.TableName)), query.ParameterValue(val),
                                        CompareOperator.Equal));
                                }
                                else if (clauseType == poClauseType.DoesNotEqual)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                        FromTerm.Table(fv.Key.TableName)), query.ParameterValue(val),
                                        CompareOperator.NotEqual));
                                }
                                else if (clauseType == poClauseType.Like)
                                {
                                    // The pattern clauses only apply to string values. A
                                    // non-string value with Like, NotLike, Contains,
                                    // DoesNotContain, BeginsWith or EndsWith adds no term.
                                    string valStr = filter.Value as string;
                                    if (valStr != null)
                                    {
                                        // Like passes the user's own wildcards through
                                        // DbFixWildcards, while Contains, BeginsWith and EndsWith
                                        // build their pattern with DbFixStringToLike.
                                        whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                     FromTerm.Table(fv.Key.TableName)), query.ParameterValue(poSys.DbFixWildcards(valStr)),
                                                     CompareOperator.CaseInsensitiveLike));
                                        break;
                                    }
                                }
                                else if (clauseType == poClauseType.NotLike)
                                {
                                    string valStr = filter.Value as string;
                                    if (valStr != null)
                                    {
                                        whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                     FromTerm.Table(fv.Key.TableName)), query.ParameterValue(poSys.DbFixWildcards(valStr)),
                                                     CompareOperator.CaseInsensitiveNotLike));
                                        break;
                                    }
                                }
                                else if (clauseType == poClauseType.Contains)
                                {
                                    string valStr = filter.Value as string;
                                    if (valStr != null)
                                    {
                                        whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                     FromTerm.Table(fv.Key.TableName)), query.ParameterValue(poSys.DbFixStringToLike(valStr)),
                                                     CompareOperator.CaseInsensitiveLike));
                                        break;
                                    }
                                }
                                else if (clauseType == poClauseType.DoesNotContain)
                                {
                                    string valStr = filter.Value as string;
                                    if (valStr != null)
                                    {
                                        whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                     FromTerm.Table(fv.Key.TableName)), query.ParameterValue(poSys.DbFixStringToLike(valStr)),
                                                     CompareOperator.CaseInsensitiveNotLike));
                                        break;
                                    }
                                }
                                else if (clauseType == poClauseType.BeginsWith)
                                {
                                    string valStr = filter.Value as string;
                                    if (valStr != null)
                                    {
                                        // BeginsWith and EndsWith differ from Contains only in the
                                        // mode argument passed to DbFixStringToLike.
                                        whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                     FromTerm.Table(fv.Key.TableName)), query.ParameterValue(poSys.DbFixStringToLike(valStr, 2)),
                                                     CompareOperator.CaseInsensitiveLike));
                                        break;
                                    }
                                }
                                else if (clauseType == poClauseType.EndsWith)
                                {
                                    string valStr = filter.Value as string;
                                    if (valStr != null)
                                    {
                                        whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                     FromTerm.Table(fv.Key.TableName)), query.ParameterValue(poSys.DbFixStringToLike(valStr, 3)),
                                                     CompareOperator.CaseInsensitiveLike));
                                        break;
                                    }
                                }
                                break;
                            // GreaterEqual values support either an inclusive or a strict
                            // comparison, chosen by the clause. Any other clause adds nothing.
                            case poFilterKind.GreaterEqual:
                                if (clauseType == poClauseType.GreaterOrEqual)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName, 
                                        FromTerm.Table(fv.Key.TableName)), query.ParameterValue(val), 
                                        CompareOperator.GreaterOrEqual));
                                    break;
                                }
                                else if (clauseType == poClauseType.Greater)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName, 
                                        FromTerm.Table(fv.Key.TableName)), query.ParameterValue(val), 
                                        CompareOperator.Greater));
                                    break;
                                }
                                break;
                            // LessEqual mirrors the GreaterEqual branch, with an inclusive or a
                            // strict comparison.
                            case poFilterKind.LessEqual:
                                if (clauseType == poClauseType.LessOrEqual)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName, 
                                        FromTerm.Table(fv.Key.TableName)), query.ParameterValue(val), 
                                        CompareOperator.LessOrEqual));
                                    break;
                                }
                                else if (clauseType == poClauseType.Less)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName, 
                                        FromTerm.Table(fv.Key.TableName)), query.ParameterValue(val), 
                                        CompareOperator.Less));
                                    break;
                                }
                                break;
                            // Multi-select values are a single string with entries separated by
                            // ';'. They can also be tested for null regardless of the entries.
                            case poFilterKind.In:
                                if (clauseType == poClauseType.IsNull)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateIsNull(SqlExpression.Field(fv.Key.FieldName, FromTerm.Table(fv.Key.TableName))));
                                }
                                else if (clauseType == poClauseType.IsNotNull)
                                {
                                    whereClause.Terms.Add(WhereTerm.CreateIsNotNull(SqlExpression.Field(fv.Key.FieldName, FromTerm.Table(fv.Key.TableName))));
                                }

                                else if (clauseType == poClauseType.AnyOf)
                                {
                                    // AnyOf splits the value on ';', trims each part and ORs one
                                    // comparison per part. For example, "A; B" gives field = 'A'
                                    // OR field = 'B'. A trailing ';' yields an extra comparison
                                    // against an empty string.
                                    WhereClause localWhereClause = new WhereClause(WhereClauseRelationship.OR);
                                    foreach (var v in Convert.ToString(val).Split(';').Select(x => x.Trim()).ToArray())
                                    {
                                        // Tree lookups compare each part with a case-insensitive
                                        // LIKE pattern from DbFixStringToLike instead of plain
                                        // equality.
                                        if (fv.Key.ControlType != poDbTableInfoControlType.LookUpTreeEdit)
                                        {
                                            localWhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                FromTerm.Table(fv.Key.TableName)), query.ParameterValue(v), 
                                                CompareOperator.Equal));
                                        } 
                                        else
                                        {
                                            localWhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                FromTerm.Table(fv.Key.TableName)), query.ParameterValue(poSys.DbFixStringToLike(v)), 
                                                CompareOperator.CaseInsensitiveLike));
                                        }                                        
                                    }
                                    // The OR group is nested as a subclause, so it stays combined
                                    // with AND against the other filters.
                                    whereClause.SubClauses.Add(localWhereClause);
                                }
                                else if (clauseType == poClauseType.NoneOf)
                                {
                                    // NoneOf is the negation of AnyOf: an AND of not-equal, or NOT
                                    // LIKE for tree lookups, over the same ';' split parts.
                                    WhereClause localWhereClause = new WhereClause(WhereClauseRelationship.AND);
                                    foreach (var v in Convert.ToString(val).Split(';').Select(x => x.Trim()).ToArray())
                                    {
                                        if (fv.Key.ControlType != poDbTableInfoControlType.LookUpTreeEdit)
                                        {
                                            localWhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                                FromTerm.Table(fv.Key.TableName)), query.ParameterValue(v), 
                                                CompareOperator.NotEqual));
                                        }
                                        else 
                                        {
                                            localWhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fv.Key.FieldName,
                                               FromTerm.Table(fv.Key.TableName)), query.ParameterValue(poSys.DbFixStringToLike(v)), 
                                               CompareOperator.CaseInsensitiveNotLike));
                                        }
                                    }
                                    whereClause.SubClauses.Add(localWhereClause);
                                }
                                break;
                        }
                    }
                }
            }
            // The combined AND clause is appended as a subclause of the query's where phrase, even
            // when no term was added to it.
            if (whereClause != null)
                query.WherePhrase.SubClauses.Add(whereClause);

            // Advanced filters are raw SQL appended as a single term. Their named values are added
            // to query.Args so the parameters used in the text resolve, which means Item2 must be
            // non-null whenever the tuple is given.
            if (advancedFilters != null)
            {
                query.WherePhrase.Terms.Add(WhereTerm.Raw(advancedFilters.Item1));
                query.Args.AddRange(advancedFilters.Item2.Select(x => new poDbCommandArg(x.Key, x.Value)));
            }
        }//ApplyQueryFilters
        
        /// <summary>
        /// Looks up a table entry by domain, case-insensitively, and by the alias argument matched
        /// against either the stored TableName or the stored Alias. The tableName argument is only
        /// used when a new entry is created. A null alias matches no entry, so each such call
        /// appends a new table.
        /// </summary>
        protected poFilterTable FindTable(string domain, string tableName, string alias)
        {
            var table = Tables.Find(p => p.Domain.Equals(domain, StringComparison.OrdinalIgnoreCase) &&
            (p.TableName.Equals(alias, StringComparison.OrdinalIgnoreCase) || 
            (!string.IsNullOrEmpty(p.Alias) && p.Alias.Equals(alias, StringComparison.OrdinalIgnoreCase))));
            if (table == null)
            {
                table = new poFilterTable()
                {
                    Domain = domain,
                    TableName = tableName,
                    Alias = alias,                    
                };
                this.Tables.Add(table);
            }
            return table;
        }

        /// <summary>
        /// Backing list for Groups. Its last entry is the default group added by the constructor.
        /// </summary>
        private List<poFilterGroup> groups_source = null;

        public List<poFilterTable> Tables { get; private set; }

        public poDataCollectorFilterModel FilterModel { get; private set; }

        public poFilterData FilterData { get; private set; }

        /// <summary>
        /// Returns the live list, so changes made by callers affect where RegisterGroup inserts.
        /// </summary>
        public List<poFilterGroup> Groups
        {
            get
            {
                return this.groups_source;
            }
        }

        /// <summary>
        /// Returns the group with this exact, case-sensitive name, or creates it. An existing group
        /// keeps its original caption. A new group is inserted before the current last entry, which
        /// keeps the default group at the end.
        /// </summary>
        public poFilterGroup RegisterGroup(string name, string caption)
        {
            poFilterGroup group = this.groups_source.Find(x => x.Name == name);
            if (group == null)
            {
                group = new poFilterGroup()
                {
                    Name = name,
                    Caption = caption,
                };
                Groups.Insert(Groups.Count - 1, group);
            }
            return group;
        }

        /// <summary>
        /// Registers an item in three steps: model, value properties, group. A null item is
        /// ignored.
        /// </summary>
        public void RegisterFilter(string domain, string alias, poDataCollectorFilterModelItem filterItem, bool useAlias = false, string groupName = null)
        {
            if (filterItem == null)
                return;
            FilterModel.AddItem(alias, filterItem);
            // The alias overwrites TableName before AddFilterData runs, so the property keys and
            // the SQL field reference both use the alias.
            if (useAlias)
                filterItem.TableName = alias;
            this.AddFilterData(filterItem);
            internalAddFilterToGroup(groupName, filterItem);
        }
             
        /// <summary>
        /// Reads groupName as either "name" or "name;caption". A plain name only finds an existing
        /// group, and the item is left ungrouped if none matches. "name;caption" creates the group
        /// when needed, while three or more parts leave the item ungrouped. For example, "Main;Main
        /// data" creates or reuses group "Main".
        /// </summary>
        void internalAddFilterToGroup(string groupName, poDataCollectorFilterModelItem filterItem)
        {
            string[] parts = (groupName ?? "$GrpEmpty$").Split(';');
            poFilterGroup group = null;

            if (parts.Count() == 1)
                group = Groups.FirstOrDefault(x => x.Name == parts[0]);

            if (parts.Count() == 2)
                group = RegisterGroup(parts[0], parts[1]);
               
            if (group != null)
                group.FilterItems.Add(filterItem);
        }

        /// <summary>
        /// Builds the item from the context, a table field name and a callback through the item's
        /// own constructor, then registers it like any other item.
        /// </summary>
        public void RegisterFilter(IpoAppContext appContext, string domain, string alias, string tableFieldName,
            Action<poDataCollectorFilterModelItem> callback, bool useAlias = false, string groupName = null)
        {
            var filterItem = new poDataCollectorFilterModelItem(appContext, tableFieldName, callback);
            RegisterFilter(domain, alias, filterItem, useAlias, groupName);
        }

        /// <summary>
        /// Registers a filter that is not bound to a table column. It has Custom behavior, a null
        /// TableName and an empty alias in the model, and NoMultiCheck is set, so by default it
        /// gets one property named filterName + "_EQ". GetFilterData leaves it out unless
        /// allFilters is true, so it never reaches ApplyQueryFilters through the instance overload.
        /// </summary>
        public void RegisterCustomFilter(string filterName,
            poSchemaDbFieldType filterType, poDbTableInfoControlType ctrlType, 
            string caption, int width,
            Action<poDataCollectorFilterModelItem> callBack, string groupName = null)
        {
            
            poDataCollectorFilterModelItem item = new poDataCollectorFilterModelItem();
            item.Behavior = poFilterItemBehavior.Custom;
            item.Flags[poFilterItemFlags.NoMultiCheck] = true;
            item.Name = filterName;
            item.Caption = caption;
            item.FieldType = filterType;
            item.ControlType = ctrlType;
            item.Width = width;
            item.TableName = null;
            item.FieldName = filterName;
            string alias = string.Empty;
            FilterModel.AddItem(alias, item);
            // The callback runs before AddFilterData, so changes it makes to Name, ControlType or
            // flags decide the property created. For example, clearing NoMultiCheck yields
            // filterName + "_MS".
            if (callBack != null)
                callBack(item);
            this.AddFilterData(item);
            internalAddFilterToGroup(groupName, item);
        }

        /// <summary>
        /// Casts the stored value directly. A type mismatch throws InvalidCastException, and a null
        /// value with a value type T throws NullReferenceException.
        /// </summary>
        public T GetFilterValue<T>(string name)
        {
            return (T)FilterData.GetDynamicValue(name);
        }

        public object GetFilterValue(string name)
        {
            return FilterData.GetDynamicValue(name);
        }

        /// <summary>
        /// Rebuilds the property key from table, field and kind. For example, ("T", "Price",
        /// GreaterEqual) reads "T_Price_GE". An empty table name uses the field name alone, as
        /// custom filters do. Null is returned for None or when no such property was created.
        /// </summary>
        public object GetFilterValue(string tableName, string fieldName, poFilterKind kind)
        {
            object val = null;
            poFilterProperty property = null;
            var key = string.IsNullOrEmpty(tableName) ? fieldName : string.Format("{0}_{1}", tableName, fieldName);
            switch (kind)
            {
                case poFilterKind.None:
                    break;
                case poFilterKind.In:
                    property = FilterData.GetPropertyByName(key + "_MS");
                    break;
                case poFilterKind.Equal:
                    property = FilterData.GetPropertyByName(key + "_EQ");
                    break;

                case poFilterKind.GreaterEqual:
                    property = FilterData.GetPropertyByName(key + "_GE");
                    break;

                case poFilterKind.LessEqual:
                    property = FilterData.GetPropertyByName(key + "_LE");
                    break;
                default:
                    break;
            }
            if (property != null)
            {
                val = FilterData.GetDynamicValue(property.Name);
            }
            return val;
        }

        /// <summary>
        /// Custom filters are keyed by their name without a table prefix, so a null table name
        /// gives the right key.
        /// </summary>
        public object GetCustomFilterValue(string name, poFilterKind kind)
        {
            return GetFilterValue(null, name, kind);
        }

        public object GetFilterValue(poDataCollectorFilterModelItem filterItem, poFilterKind kind)
        {
            return GetFilterValue(filterItem.TableName, filterItem.FieldName, kind);
        }

        /// <summary>
        /// Sets a value by full property name, such as "T_Price_EQ", bypassing the key construction
        /// below.
        /// </summary>
        public void SetFilterValue(string name, object value)
        {
            FilterData.SetDynamicValue(name, value);
        }

        /// <summary>
        /// Uses the same key rules as GetFilterValue. When the property does not exist, for example
        /// because the control type created no property for that kind, the value is silently not
        /// stored.
        /// </summary>
        public void SetFilterValue(string tableName, string fieldName, poFilterKind kind, object value)
        {
            poFilterProperty property = null;
            var key = string.IsNullOrEmpty(tableName) ? fieldName : string.Format("{0}_{1}", tableName, fieldName);
            switch (kind)
            {
                case poFilterKind.None:
                    break;
                case poFilterKind.In:
                    property = FilterData.GetPropertyByName(key + "_MS");
                    break;
                case poFilterKind.Equal:
                    property = FilterData.GetPropertyByName(key + "_EQ");
                    break;

                case poFilterKind.GreaterEqual:
                    property = FilterData.GetPropertyByName(key + "_GE");
                    break;

                case poFilterKind.LessEqual:
                    property = FilterData.GetPropertyByName(key + "_LE");
                    break;
                default:
                    break;
            }
            if (property != null)
            {
                FilterData.SetDynamicValue(property.Name, value);
            }
        }

        public void SetFilterValue(poDataCollectorFilterModelItem filterItem, poFilterKind kind, object value)
        {
            SetFilterValue(filterItem.TableName, filterItem.FieldName, kind, value);
        }

        /// <summary>
        /// Copies the clause stored in filterItem's Flags for this kind onto the item held in the
        /// property's Tag, where ApplyQueryFilters and GetFilterData look for it.
        /// </summary>
        public void SetFilterClause(poDataCollectorFilterModelItem filterItem, poFilterKind kind)
        {
            poFilterProperty property = null;
            var key = string.IsNullOrEmpty(filterItem.TableName) ? filterItem.FieldName : string.Format("{0}_{1}", filterItem.TableName, filterItem.FieldName);
            switch (kind)
            {
                case poFilterKind.None:
                    break;
                case poFilterKind.In:
                    property = FilterData.GetPropertyByName(key + "_MS");
                    break;
                case poFilterKind.Equal:
                    property = FilterData.GetPropertyByName(key + "_EQ");
                    break;

                case poFilterKind.GreaterEqual:
                    property = FilterData.GetPropertyByName(key + "_GE");
                    break;

                case poFilterKind.LessEqual:
                    property = FilterData.GetPropertyByName(key + "_LE");
                    break;
                default:
                    break;
            }
            // No property for this kind means there is nothing to attach the clause to.
            if (property == null)
                return;
            object filterFlagValue;
            filterItem.Flags.TryGetValue(ctrlTypeFromPoFilterKind(property.Kind), out filterFlagValue);
            // An empty value keeps its clause only when the clause is IsNull or IsNotNull, the
            // only clauses that work without a value.
            if (poSys.IsNull(property.Value))
            {
                if (filterFlagValue == null || (filterFlagValue as poFilterClause).Current == poClauseType.NA || //brak filtra
                    !((filterFlagValue as poFilterClause).Current.IsIn(poClauseType.IsNull, poClauseType.IsNotNull))) // filtr nie jest okresleny jako IsNull/IsNotNull                    
                {                    
                    return;
                }
            }
            (property.Tag as poDataCollectorFilterModelItem).Flags[ctrlTypeFromPoFilterKind(property.Kind)] = filterFlagValue;
        }

        /// <summary>
        /// Collects the current values as item, then kind, then value, ready for ApplyQueryFilters.
        /// Custom items are skipped unless allFilters is true, and excludeCondition can drop
        /// further items. A property is included when its value is set, or when its clause is
        /// IsNull or IsNotNull. For example, an empty "T_Price_EQ" with an IsNull clause still
        /// yields an entry with a null value.
        /// </summary>
        public Dictionary<poDataCollectorFilterModelItem, Dictionary<poFilterKind, object>> GetFilterData(bool allFilters = false, Func<poDataCollectorFilterModelItem, bool> excludeCondition = null)
        {
            var result = new Dictionary<poDataCollectorFilterModelItem, Dictionary<poFilterKind, object>>();
            // FilterData.Properties is enumerated as DictionaryEntry. Each entry's value is a
            // poFilterProperty whose Tag is the item that created it.
            foreach (DictionaryEntry item in FilterData.Properties)
            {
                poFilterProperty pr = item.Value as poFilterProperty;
                poDataCollectorFilterModelItem dm = pr.Tag as poDataCollectorFilterModelItem;
                if (!allFilters && dm.Behavior == poFilterItemBehavior.Custom)
                    continue;
                if (excludeCondition != null)
                    if (excludeCondition(dm))
                        continue;
                object filterFlagValue;
                dm.Flags.TryGetValue(ctrlTypeFromPoFilterKind(pr.Kind), out filterFlagValue);
                // sprawdzenie IsNull/IsNotNull
                if (!poSys.IsNull(pr.Value) ||
                    (filterFlagValue != null && 
                    ((filterFlagValue as poFilterClause).Current != poClauseType.NA) && 
                    (filterFlagValue as poFilterClause).Current.IsIn(poClauseType.IsNull, poClauseType.IsNotNull) //sprawdz czy filtr ma byc if is null lub is not null
                    )
                    )
                {
                    Dictionary<poFilterKind, object> kindValues = null;
                    if (!result.ContainsKey(pr.Tag as poDataCollectorFilterModelItem))
                    {
                        kindValues = new Dictionary<poFilterKind, object>();
                        result.Add((pr.Tag as poDataCollectorFilterModelItem), kindValues);
                    }
                    else
                    {
                        kindValues = result[(pr.Tag as poDataCollectorFilterModelItem)];
                    }
                    // If two properties map to the same item and kind, the one enumerated later
                    // overwrites the earlier value.
                    if (!kindValues.ContainsKey(pr.Kind))
                    {
                        kindValues.Add(pr.Kind, pr.Value);
                    }
                    else
                    {
                        kindValues[pr.Kind] = pr.Value;
                    }
                }
            }            
            return result;
        }

        /// <summary>
        /// Returns the property name an item uses for a control code. 1 gives the single-value
        /// property ("_MS" or "_EQ"), 2 gives "_GE" and 3 gives "_LE". Any other code returns the
        /// bare key. Custom items use their Name as the key.
        /// </summary>
        public string GetPropertyName(poDataCollectorFilterModelItem filterItem, short ctrType)
        {
            bool multiCheck = true;
            if (filterItem.Flags.ContainsKey(poFilterItemFlags.NoMultiCheck))
            {
                if (Convert.ToBoolean(filterItem.Flags[poFilterItemFlags.NoMultiCheck]))
                    multiCheck = false;
            }
            string key = filterItem.Behavior == poFilterItemBehavior.Custom ? filterItem.Name : string.Format("{0}_{1}", filterItem.TableName, filterItem.FieldName);
            switch (ctrType)
            {
                 
                // Code 1 gives "_MS" when multi-check is on, unless the item is a Default item
                // with a CalcEdit, DateTime or SpinEdit control. For example, a multi-check
                // EditText item on table "T", field "Name" gives "T_Name_MS", and a SpinEdit item
                // gives "T_Name_EQ".
                case 1:
                    if (multiCheck && (filterItem.Behavior == poFilterItemBehavior.Custom ||
                        !(filterItem.ControlType == poDbTableInfoControlType.CalcEdit ||
                          filterItem.ControlType == poDbTableInfoControlType.DateTime ||
                          filterItem.ControlType == poDbTableInfoControlType.SpinEdit)))
                    {
                        key += "_MS";
                    }
                    else
                    {
                        key += "_EQ";
                    }
                    break;
                case 2:
                    key += "_GE";
                    break;
                case 3:
                    key += "_LE";
                    break;
            }
            return key;
        }
    }
}
