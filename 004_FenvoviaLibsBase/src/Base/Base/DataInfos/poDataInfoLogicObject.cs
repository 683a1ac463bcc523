/*
 * Maps a data-info type T to database rows through DataSets and SQL object-model queries, using
 * the table, field, list, key and revision attributes declared on T. Reads start at GetDataPath,
 * which lists the tables by Order. mGetDataSet loads each table filtered by the record ID and
 * links the tables with DataRelations named "rel" + parent + child. mInfoFromDataSet and
 * mInfoDatasetToInfoList then fill T and its detail lists by reflection. Save, delete and copy
 * reuse the same DataSet shape: mMergeInfoToDataSet and mUpdateRowFromInfo write info values back
 * into rows, and mSaveDataSet turns row states into DELETE, UPDATE and INSERT statements. Errors
 * collect in a poActionLogger, and protected virtual hooks let subclasses step in at fixed points.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Reeb.SqlOM;
using Fenvovia.Libs.Base.Enums;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.SqlOM;
using System.Resources;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.DataInfos
{
    /// <summary>
    /// Server-side logic for one data-info type T. Public behaviour comes from the
    /// poObjectMethod-tagged s* methods and from the virtual hooks; all shared data (path, DataSet,
    /// logger) is passed between methods as arguments rather than kept in fields.
    /// </summary>
    public class poDataInfoLogicObject<T> : poDataInfoLogicObject where T : poDataInfo
    {
        #region Methods
        #region GetInfo
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual List<poDataInfoPath> GetDataPath()
        {
            List<poDataInfoPath> dataPath = new List<poDataInfoPath>();

            var arrAttrsTable = typeof(T).GetCustomAttributes(typeof(poDataInfoTableAttribute), true) as poDataInfoTableAttribute[];
            if (arrAttrsTable.Length > 0)
            {
                // The table name is upper-cased because mSaveDataSet looks tables up by
                // path.TableName.ToUpper() and builds relation names from these strings.
                dataPath.Add(new poDataInfoPath() { Order = 0, TableName = arrAttrsTable[0].TableName.ToUpper(), InfoType = typeof(T) });
            }

            return dataPath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("Get", poObjectMethodKind.Server, false)]
        protected T sGet(string ID)
        {
            return mGetInfo(ID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private T mGetInfo(string ID)
        {
            DataSet data = null;
            List<poDataInfoPath> dataPath = null;
            return mGetInfo(ID, out dataPath, out data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private T mGetInfo(string ID, out List<poDataInfoPath> dataPath, out DataSet data)
        {
            dataPath = GetDataPath();
            data = mGetDataSet(ID, dataPath);
            T info = mInfoFromDataSet(dataPath, data, false);
            if (info != null)
            {
                AfterGetInfo(info);
            }
            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataSet mGetDataSet(string ID, List<poDataInfoPath> dataPath)
        {
            // The main table's name decides below whether a detail table hangs directly off the
            // main record or needs a nested filter.
            string mainTb = dataPath.FirstOrDefault(p => p.Order == 0).TableName;

            DataSet data = new DataSet();

            // Keeps each table's query by name so deeper levels can embed their parent's filter. A
            // parent must therefore come earlier in Order than its children, or the dictionary
            // lookup for the parent fails.
            Dictionary<string, poSelectQuery> dictProcessed = new Dictionary<string, poSelectQuery>();

            foreach (poDataInfoPath f in dataPath.OrderBy(p => p.Order))
            {
                poSelectQuery qry = new poSelectQuery(f.TableName);
                qry.Columns.Add(new SelectColumn("*"));
                qry.Args.TableName = f.TableName;

                string tbKeyField = null;
                poDbTableInfo tableInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(f.TableName);
                if (tableInfo != null && !string.IsNullOrEmpty(tableInfo.DbTable.PKeyFields))
                {
                    // Only the first listed key column is used: for PKeyFields "ID;LINE" the key
                    // becomes "ID".
                    string[] arrPK = tableInfo.DbTable.PKeyFields.Split(new char[] { ';' });
                    if (arrPK.Length > 0) tbKeyField = arrPK[0].ToUpper();
                }

                if (string.IsNullOrEmpty(tbKeyField))
                {
                    return null;
                }

                if (!string.IsNullOrEmpty(ID))
                {
                    if (f.Order == 0)
                    {
                        // The main table is filtered on its own key; ProcessMainQuery may then
                        // adjust this query, and it is never called for detail tables.
                        qry.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(tbKeyField), qry.ParameterValue(ID), CompareOperator.Equal));
                        ProcessMainQuery(qry);
                    }
                    else
                    {
                        if (f.ParentTableName == mainTb)
                        {
                            // A direct child of the main table is filtered by comparing its
                            // DetailField with ID, so that field must hold the main record's key
                            // value.
                            qry.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(f.DetailField), qry.ParameterValue(ID), CompareOperator.Equal));
                        }
                        else
                        {
                            // A deeper table reuses its parent's already-filtered query as a
                            // correlated EXISTS subquery. For a path MAIN(0), ITEM(1), SUB(2) with
                            // SUB under ITEM, SUB keeps rows for which some ITEM row with
                            // ITEM.DetailField = ID has ITEM.ParentField equal to SUB.DetailField.
                            // The parent query object is changed here, after it has already filled
                            // its own table.
                            poSelectQuery qryParent = dictProcessed[f.ParentTableName];
                            qryParent.Columns.Clear();
                            qryParent.Columns.Add(new SelectColumn(f.ParentField));
                            qryParent.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(f.ParentField, qryParent.BaseTable), SqlExpression.Field(f.DetailField, qry.BaseTable), CompareOperator.Equal));
                            qry.WherePhrase.Terms.Add(WhereTerm.CreateExists(AppContext.Db.SqlOmRender.RenderSelect(qryParent)));
                            // The parent's parameter values, including the ID, are merged in so
                            // the rendered subquery's parameters resolve.
                            qry.Args.Merge(qryParent.Args);
                        }
                    }
                }
                else
                {
                    qry.Args.SchemaOnly = true;
                }

                // Dictionary.Add throws if the same table name appears twice in the path.
                dictProcessed.Add(f.TableName, qry);
                AppContext.Db.SqlOmFillDataSet(data, qry);
                // mSaveTable needs this primary key: it skips DELETE and UPDATE for tables that
                // have none and takes the WHERE values from it.
                data.Tables[f.TableName].PrimaryKey = new DataColumn[] {data.Tables[f.TableName].Columns[tbKeyField]};

                if (!string.IsNullOrEmpty(f.ParentTableName))
                {
                    // The relation name follows the pattern "rel" + parent + child;
                    // mUpdateRowFromInfo looks child rows up by the same pattern, so both must
                    // stay in step.
                    DataRelation rel = new DataRelation("rel" + f.ParentTableName + f.TableName, data.Tables[f.ParentTableName].Columns[f.ParentField], data.Tables[f.TableName].Columns[f.DetailField]);
                    data.Relations.Add(rel);
                }
            }

            // Constraint checking is switched off once every table is loaded, so later edits such
            // as new child rows or replaced keys are not checked against the relations'
            // constraints.
            data.EnforceConstraints = false;
            dictProcessed.Clear();
            dictProcessed = null;

            return data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void ProcessMainQuery(poSelectQuery qry)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private T mInfoFromDataSet(List<poDataInfoPath> dataPath, DataSet data, bool copy)
        {
            poDataInfoPath mainTb = dataPath[0];

            T MainInfo = Activator.CreateInstance(mainTb.InfoType) as T;
            // The instance is created before the row check, so the type needs a public
            // parameterless constructor even when nothing is found.
            if (MainInfo == null || data.Tables[(mainTb.TableName)].Rows.Count == 0) return null;
            if (copy) MainInfo.State = poDataInfoState.Added;

            //Setar atributo de controle de bloqueio do registro
            string revNumTable = null;
            string revNumMainInfoProperty = null;
            poDataInfoRevNumAttribute attrRevNum = typeof(T).GetCustomAttribute(typeof(poDataInfoRevNumAttribute), true) as poDataInfoRevNumAttribute;
            if (attrRevNum != null)
            {
                revNumTable = attrRevNum.DbField.ToUpper();
                revNumMainInfoProperty = attrRevNum.InfoProperty;
            }

            //Processar todos os campos (com atributo FieldAttribute) do registro principal (mainInfo)
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                //Atribui o campo de revisão, se o mesmo estiver mapeado
                if (!string.IsNullOrEmpty(revNumMainInfoProperty) && p.Name == revNumMainInfoProperty && !copy)
                {
                    // The revision property gets the raw value of the column named by the
                    // attribute's DbField, upper-cased.
                    p.SetValue(MainInfo, data.Tables[(mainTb.TableName)].Rows[0][revNumTable]);
                }

                //Processa atributo de field normal (com atributo poDataInfoFieldAttribute na propriedade da classe)
                var attribsF = p.GetCustomAttribute<poDataInfoFieldAttribute>(true);

                if (attribsF != null)
                {
                    if (poSys.IsNull(data.Tables[(mainTb.TableName)].Rows[0][attribsF.FieldName]))
                    {
                        p.SetValue(MainInfo, null);
                    }
                    else
                    {
                        // PropertyInfo.SetValue does no type conversion, so each property type
                        // must accept the CLR type of its column's values.
                        p.SetValue(MainInfo, data.Tables[(mainTb.TableName)].Rows[0][attribsF.FieldName]);
                    }
                }
                else
                {
                    //Processa atributos de listas de registros (detalhes)
                    poDataInfoListFieldAttribute attrsFL = p.GetCustomAttribute<poDataInfoListFieldAttribute>(true);

                    if (attrsFL != null)
                    {
                        // Picks the path entry whose parent, child table, parent field and detail
                        // field all match the list attribute, ignoring case.
                        poDataInfoPath tbItem = dataPath.FirstOrDefault(f =>
                            !string.IsNullOrEmpty(f.ParentTableName) 
                            && f.ParentTableName.Equals(mainTb.TableName, StringComparison.OrdinalIgnoreCase) 
                            && f.TableName.Equals(attrsFL.ChildTableName, StringComparison.OrdinalIgnoreCase) 
                            && f.ParentField.Equals(attrsFL.FieldName, StringComparison.OrdinalIgnoreCase) 
                            && f.DetailField.Equals(attrsFL.ChildFieldName, StringComparison.OrdinalIgnoreCase)
                        );

                        // No master filter is passed, so every row loaded into the child table
                        // becomes an item; at this level the query in mGetDataSet has already
                        // limited them to the current record.
                        var items = mInfoDatasetToInfoList(tbItem, data, dataPath, copy, null, null);
                        // The list property's type must be creatable with a parameterless
                        // constructor and must implement IList.
                        var val = Activator.CreateInstance(p.PropertyType) as System.Collections.IList;
                        foreach (object o in items) { val.Add(o); }
                        p.SetValue(MainInfo, val);
                    }
                }
            }

            return MainInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AfterGetInfo(T info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<object> mInfoDatasetToInfoList(poDataInfoPath tb, DataSet data, List<poDataInfoPath> dataPath, bool copy, object masterObject = null, string masterFieldName = null)
        {
            List<object> dataList = new List<object>();

            foreach (DataRow dr in data.Tables[tb.TableName].Rows)
            {
                object item = Activator.CreateInstance(tb.InfoType);

                if (item != null)
                {
                    if (copy)
                    {
                        item.GetType().GetProperty("State").SetValue(item, poDataInfoState.Added);
                    }

                    // Because && binds tighter than ||, this reads as "no master given" or "cell
                    // equals master". object.Equals compares the boxed values including their
                    // type, so an Int32 5 does not match an Int64 5.
                    if (poSys.IsNull(masterObject) && string.IsNullOrEmpty(masterFieldName) || object.Equals(masterObject, dr[masterFieldName]))
                    {
                        //Processa todos os campos (com atributo FieldAttribute) do registro principal (mainInfo)
                        foreach (PropertyInfo p in tb.InfoType.GetProperties())
                        {
                            //Processa atributo de field normal (com atributo poDataInfoFieldAttribute na propriedade da classe)
                            var attribsF = p.GetCustomAttribute<poDataInfoFieldAttribute>(true);

                            if (attribsF != null)
                            {
                                if (poSys.IsNull(dr[attribsF.FieldName]))
                                {
                                    p.SetValue(item, null);
                                }
                                else
                                {
                                    p.SetValue(item, dr[attribsF.FieldName]);
                                }
                            }
                            else
                            {
                                //Processa atributos de listas de registros (detalhes)
                                var attrsFL = p.GetCustomAttribute<poDataInfoListFieldAttribute>(true);

                                if (attrsFL != null)
                                {
                                    poDataInfoPath tbItem = dataPath.FirstOrDefault(f =>
                                        !string.IsNullOrEmpty(f.ParentTableName) 
                                        && f.ParentTableName.Equals(tb.TableName, StringComparison.OrdinalIgnoreCase) 
                                        && f.TableName.Equals(attrsFL.ChildTableName, StringComparison.OrdinalIgnoreCase) 
                                        && f.ParentField.Equals(attrsFL.FieldName, StringComparison.OrdinalIgnoreCase) 
                                        && f.DetailField.Equals(attrsFL.ChildFieldName, StringComparison.OrdinalIgnoreCase)
                                    );

                                    // The nested call receives this row's parent-field value and
                                    // the child's foreign-key column, so it keeps only the rows
                                    // that belong to this row.
                                    var masterObj = dr[attrsFL.FieldName];
                                    string masterFkField = attrsFL.ChildFieldName;

                                    var children = mInfoDatasetToInfoList(tbItem, data, dataPath, copy, masterObj, masterFkField);
                                    var val = Activator.CreateInstance(p.PropertyType) as System.Collections.IList;
                                    foreach (object o in children) { val.Add(o); }
                                    p.SetValue(item, val);
                                }
                            }
                        }

                        dataList.Add(item);
                    }
                }
            }

            return dataList;
        }
        #endregion
        #region llCopy
        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("Copy", poObjectMethodKind.Server, false)]
        protected T sCopy(string ID)
        {
            T info = null;
            info = mCopyInfo(ID);
            
            if (info != null)
            {
                AfterGetInfo(info);
            }
            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private T mCopyInfo(string ID)
        {
            List<poDataInfoPath> dataPath = GetDataPath();
            DataSet data = mGetDataSet(ID, dataPath);

            foreach (DataTable tb in data.Tables)
            {
                poSchemaDbTable tbInfo = null;
                poDbTableInfo tableInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(tb.TableName);
                if (tableInfo != null)
                {
                    tbInfo = tableInfo.DbTable;
                }

                // Columns to regenerate are chosen by that default value, not by the primary key
                // definition.
                List<poSchemaDbTableField> listPKeys = tbInfo.Fields.Where(p => !poSys.IsNull(p.DefaultValue) && Convert.ToString(p.DefaultValue) == "@@NewGuid").ToList();
                foreach (DataRow dr in tb.Rows)
                {
                    foreach (poSchemaDbTableField f in listPKeys)
                    {
                        // The old value is read before it is overwritten, because
                        // mUpdateCopyChildren finds deeper rows by it.
                        string oldId = Convert.ToString(dr[f.Name]);
                        string newId = poSys.SequentialGuid();
                        dr[f.Name] = newId;

                        foreach (DataRelation rel in tb.ChildRelations)
                        {
                            // Only relations with exactly one parent column and one child column,
                            // where the parent column is the regenerated field (compared ignoring
                            // case), are followed.
                            if (rel.ParentColumns.Length == 1 && rel.ParentColumns[0].ColumnName.ToUpper() == f.Name.ToUpper() && rel.ChildColumns.Length == 1)
                            {
                                string childColName = rel.ChildColumns[0].ColumnName;
                                foreach (DataRow drc in dr.GetChildRows(rel))
                                {
                                    drc[childColName] = dr[f.Name];
                                    drc.EndEdit();
                                }

                                // Tables below the direct child are fixed by value matching, since
                                // they are reached through other relations.
                                mUpdateCopyChildren(rel.ChildTable, childColName, oldId, newId);
                            }
                        }
                    }

                    dr.EndEdit();
                }
            }

            // Accepting the changes makes the regenerated values the rows' current and original
            // values, so nothing in this DataSet is left pending.
            data.AcceptChanges();

            T info = mInfoFromDataSet(dataPath, data, true);
            AfterCopyInfo(info);
            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mUpdateCopyChildren(DataTable tb, string childColName, string oldID, string newID)
        {
            if (tb.ChildRelations.Count == 0) return;

            foreach (DataRelation rel in tb.ChildRelations)
            {
                if (rel.ChildTable.Columns.IndexOf(childColName) >= 0)
                {
                    foreach (DataRow drc in rel.ChildTable.AsEnumerable().Where(p => poSys.IsEquals(Convert.ToString(p[childColName]), oldID)))
                    {
                        drc[childColName] = newID;
                        drc.EndEdit();
                    }
                }

                mUpdateCopyChildren(rel.ChildTable, childColName, oldID, newID);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AfterCopyInfo(T info)
        {
        }
        #endregion
        #region New
        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("New", poObjectMethodKind.Server, false)]
        protected T sNew()
        {
            T info = null;
            poDataInfoTableAttribute attr = typeof(T).GetCustomAttribute<poDataInfoTableAttribute>(true); //TableName attribute
            if (attr == null || string.IsNullOrEmpty(attr.TableName)) return null;
            poDbTableInfo tbInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(attr.TableName);
            if (tbInfo == null) return null;
            info = this.CreateInfoInstance<T>(null);
            if (info == null) return null;
            AfterNewInfo(info);
            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UT CreateInfoInstance<UT>(poEditViewInfo vi) where UT: poDataInfo
        {
            UT info = Activator.CreateInstance(typeof(UT)) as UT;
            if (info == null) return null;

            info.State = poDataInfoState.Added; //Sets the status to Added new (new)

            //Assigns the default values to edit fields
            if (vi == null)
            {
                vi = sGetEditViewInfo();
            }

            // A type with no edit-view entry comes back with only its State set.
            if (!vi.Fields.ContainsKey(typeof(UT).Name)) return info;

            foreach (poEditViewInfoField efi in vi.Fields[typeof(UT).Name])
            {
                object defaultValue = efi.DefaultValue;
                if (!poSys.IsNull(defaultValue))
                {
                    PropertyInfo p = info.GetType().GetProperty(efi.PropertyName); //Propriedade do objeto de edição que corresponde ao campo
                    if (defaultValue is string && ((string)defaultValue).StartsWith("@@"))
                    {
                        switch ((string)defaultValue)
                        {
                            case "@@NewGuid":
                                p.SetValue(info, poSys.SequentialGuid());
                                break;
                        }
                    }
                    else
                    {
                        p.SetValue(info, efi.DefaultValue);
                    }
                }
            }
            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private String mGetInfoUniqueId(poDataInfo info, poActionLogger logger)
        {
            string fieldKeyName = null;

            var attrsPk = info.GetType().GetCustomAttributes(typeof(poDataInfoPkeyAttribute), true) as poDataInfoPkeyAttribute[];

            if (attrsPk.Length > 0)
            {
                fieldKeyName = attrsPk[0].Field.ToUpper();
            }

            if (string.IsNullOrEmpty(fieldKeyName))
            {
                logger.AddError(string.Format(StrRes.poErrAddErrorPKeyDataInfoInfo, info.GetType().Name), null);
            }

            return fieldKeyName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AfterNewInfo(T mainInfo)
        {
        }
        #endregion
        #region Delete
        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("Delete", poObjectMethodKind.Server, true)]
        protected poActionLogger sDelete(string ID)
        {
            poActionLogger logger = new poActionLogger();
            poDataInfoTableAttribute attr = typeof(T).GetCustomAttribute<poDataInfoTableAttribute>(true); //TableName attribute
            if (attr == null || string.IsNullOrEmpty(attr.TableName))
            {
                logger.AddError("Invalid object", null);
                return logger;
            }

            DataSet data = null;
            List<poDataInfoPath> dataPath = null;
            var info = mGetInfo(ID, out dataPath, out data);
            // A missing record is logged as not found and logger.Validate is called before any row
            // is touched.
            if (info == null)
            {
                logger.AddError(StrRes.poErrRecNotFound, null);
                logger.Validate();
            }

            //Assinala o objeto principal para exclusão
            info.State = poDataInfoState.Deleted;

            //Soma as mensagens de validação com o que foi validado no objeto principal        
            DeleteValidations(info, logger);

            // Errors added by DeleteValidations are checked before any row is deleted.
            if (logger.HasErrors())
            {
                logger.Validate();
            }

             //Assinala todos o registros da árvore para a exclução
            DataRow mainRow = data.Tables[attr.TableName].Rows[0];
            mainRow.Delete();

            //Save
            mSaveDataSet(data, dataPath, logger);

            // AfterDelete runs after the database statements, with the DataSet as saved.
            AfterDelete(info, data, logger);

            if (logger.HasErrors())
            {
                logger.Validate();
            }

            return logger;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void DeleteValidations(T mainInfo, poActionLogger logger)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AfterDelete(T mainInfo, DataSet ds, poActionLogger logger)
        {
        }
        #endregion
        #region Delete Many
        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("DeleteMany", poObjectMethodKind.Server, false)]
        protected poActionLogger sDeleteMany(List<string> IDs)
        {
            poActionLogger logger = new poActionLogger();

            if (IDs == null || IDs.Count == 0) return logger;

            foreach (string id in IDs)
            {
                try
                {
                    logger.Merge(InvokeMethod<poActionLogger>("Delete", id));
                }
                catch (Exception ex)
                {
                    // The logger carried by the exception is used when GetFromException finds one;
                    // otherwise the base exception's message becomes the error.
                    poActionLogger logError = poActionLogger.GetFromException(ex);
                    if (logError != null)
                        logger.Merge(logError);
                    else
                        logger.AddError(ex.GetBaseException().Message, null);
                }
            }

            if (logger.HasErrors())
            {
                logger.Validate();
            }
            
            return logger;
        }
        #endregion
        #region Save
        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("Save", poObjectMethodKind.Server, true)]
        protected poActionLogger sSave(T mainInfo)
        {
            poActionLogger logger = new poActionLogger();
            
            //Rotina antes do save
            BeforeSave(mainInfo, logger);

            //Valida as propriedades do objeto
            ValidateProperties(mainInfo, logger);
            
            if (logger.HasErrors())
            {
                logger.Validate();
            }

            //Lista as tabelas que serão trabalhadas
            List<poDataInfoPath> dataPath = GetDataPath();
            
            //Busca o dataset correspondente ao registro e faz o merge com as informações a serem salvas
            DataSet ds = mMergeInfoToDataSet(mainInfo, dataPath, logger);

            if (logger.HasErrors())
            {
                logger.Validate();
            }

            //Validações do save
            SaveValidations(mainInfo, ds, logger);

            if (logger.HasErrors())
            {
                logger.Validate();
            }

            //Salva as alterações no banco de dados
            mSaveDataSet(ds, dataPath, logger);

            AfterSave(mainInfo, ds, logger);

            if (logger.HasErrors())
            {
                logger.Validate();
            }

            return logger;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void BeforeSave(T mainInfo, poActionLogger logger)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SaveValidations(T mainInfo, DataSet ds, poActionLogger logger)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AfterSave(T mainInfo, DataSet ds, poActionLogger logger)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateProperties(T mainInfo, poActionLogger logger)
        {
            _ValidateProperties(mainInfo, logger);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _ValidateProperties(poDataInfo info, poActionLogger logger)
        {
            poDataInfoTableAttribute attr = typeof(T).GetCustomAttribute<poDataInfoTableAttribute>(true); //TableName attribute
            if (attr == null || string.IsNullOrEmpty(attr.TableName)) return;
            
            poDbTableInfo tbInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(attr.TableName);
            if (tbInfo == null) return;

            //Campos
            foreach (PropertyInfo p in info.GetType().GetProperties())
            {
                //Processa atributo de field normal (com atributo poDataInfoFieldAttribute na propriedade da classe)
                var attribsF = p.GetCustomAttribute<poDataInfoFieldAttribute>(true);

                if (attribsF != null)
                {
                    //Valida de acordo com os atributos da classe/campo se este campo está preenchido
                    poDbTableFieldInfo ffi = tbInfo.GetField(attribsF.FieldName);

                    if (ffi != null)
                    {
                        object val = p.GetValue(info);
                        string caption = ffi.Caption;

                        //Checa se tem vazio em campo obrigatório
                        if (ffi.Required)
                        {
                            bool isNullVal = poSys.IsNull(val);
                            // A string of only spaces counts as empty, so "   " fails a required
                            // field.
                            if (isNullVal == false && val is string) isNullVal = string.IsNullOrEmpty(((string)val).Trim());

                            if (isNullVal)
                            {
                                logger.AddError(string.Format(StrRes.poErrValidationNotNull, caption), null);
                            }
                        }

                        //Checa se o tamanho máximo de uma string foi ultrapassado
                        if (ffi.Size > 0 && ffi.FieldType == poSchemaDbFieldType.VarChar && Convert.ToString(val).Length > ffi.Size)
                        {
                            logger.AddError(string.Format(StrRes.poErrValidationMaxStringSize, caption), null);
                        }

                        // HasErrors covers the whole logger, so an error on any earlier property
                        // also skips the range checks for this and every later property.
                        if (!logger.HasErrors())
                        {
                            //Checa se o valor excede o valor mínimo permitido
                            if (ffi.MinValue != null && !poSys.IsNull(val))
                            {
                                bool invalidVal = false;
                                string minValue = string.Empty;
                                // Only Int16, Int32, Int64 and Decimal columns get range checks;
                                // other types leave invalidVal false.
                                if (ffi.FieldType == poSchemaDbFieldType.Int16 || ffi.FieldType == poSchemaDbFieldType.Int32)
                                {
                                    // With MinValue "1" and a value of 0, 0 compares below 1 and
                                    // the error shows "1" as the limit.
                                    int min = Convert.ToInt32(ffi.MinValue);
                                    minValue = min.ToString();
                                    int val2 = Convert.ToInt32(val);
                                    invalidVal = val2.CompareTo(min) < 0;
                                }
                                else if (ffi.FieldType == poSchemaDbFieldType.Int64)
                                {
                                    long min = Convert.ToInt64(ffi.MinValue);
                                    minValue = min.ToString();
                                    long val2 = Convert.ToInt64(val);
                                    invalidVal = val2.CompareTo(min) < 0;
                                }
                                else if (ffi.FieldType == poSchemaDbFieldType.Decimal)
                                {
                                    decimal min = Convert.ToDecimal(ffi.MinValue);
                                    // Decimal limits are shown with "n2" formatting, so a limit of
                                    // 1000 is shown as 1,000.00 in a culture that uses those
                                    // separators.
                                    minValue = min.ToString("n2");
                                    decimal val2 = Convert.ToDecimal(val);
                                    invalidVal = val2.CompareTo(min) < 0;
                                }

                                if (invalidVal)
                                {
                                    logger.AddError(string.Format(StrRes.poErrValidationMinValue, caption, minValue), null);
                                }
                            }

                            //Checa se o valor excede o valor máximo permitido
                            if (!logger.HasErrors() && ffi.MaxValue != null && !poSys.IsNull(val))
                            {
                                bool invalidVal = false;
                                string maxValue = string.Empty;
                                if (ffi.FieldType == poSchemaDbFieldType.Int16 || ffi.FieldType == poSchemaDbFieldType.Int32)
                                {
                                    int max = Convert.ToInt32(ffi.MaxValue);
                                    maxValue = max.ToString();
                                    invalidVal = Convert.ToInt32(val).CompareTo(max) > 0;
                                }
                                else if (ffi.FieldType == poSchemaDbFieldType.Int64)
                                {
                                    long max = Convert.ToInt64(ffi.MaxValue);
                                    maxValue = max.ToString();
                                    invalidVal = Convert.ToInt64(val).CompareTo(max) > 0;
                                }
                                else if (ffi.FieldType == poSchemaDbFieldType.Decimal)
                                {
                                    decimal max = Convert.ToDecimal(ffi.MaxValue);
                                    maxValue = max.ToString("n2");
                                    invalidVal = Convert.ToDecimal(val).CompareTo(max) > 0;
                                }

                                if (invalidVal)
                                {
                                    logger.AddError(string.Format(StrRes.poErrValidationMaxValue, caption, maxValue), null);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataSet mMergeInfoToDataSet(T mainInfo, List<poDataInfoPath> dataPath, poActionLogger logger) //If there is more than one T is necessary to search the correct table/info
        {
            //Determina a chave do info na propriedade da classe
            string poKeyField = mGetInfoUniqueId(mainInfo, logger);
            if (string.IsNullOrEmpty(poKeyField)) return null;

            //Determina o campo de revisão
            string revNumTable = null;
            string revNumMainInfoProperty = null;
            poDataInfoRevNumAttribute attrRevNum = typeof(T).GetCustomAttribute(typeof(poDataInfoRevNumAttribute), true) as poDataInfoRevNumAttribute;
            if (attrRevNum != null)
            {
                revNumTable = attrRevNum.DbField.ToUpper();
                revNumMainInfoProperty = attrRevNum.InfoProperty;
            }

            //Busca o dataset correspondente ao info passado
            string mainKeyID = null;
            string mainKeyValue = Convert.ToString(mainInfo.GetType().GetProperty(poKeyField).GetValue(mainInfo));
            // The key property must also carry poDataInfoFieldAttribute, whose FieldName gives the
            // key's column.
            string mainKeyDBField = mainInfo.GetType().GetProperty(poKeyField).GetCustomAttribute<poDataInfoFieldAttribute>(true).FieldName;

            // An Added info leaves the ID null, so mGetDataSet runs schema-only and returns empty
            // tables to add the new row to.
            if (mainInfo.State != poDataInfoState.Added) mainKeyID = mainKeyValue;
            DataSet data = mGetDataSet(mainKeyID, dataPath); //Busca o dataset contendo estrutura dos dados e o registro já salvo (caso exista)
            data.EnforceConstraints = false;

            //Determina a tabela principal
            poDataInfoPath tbPath = dataPath.FirstOrDefault(p => p.Order == 0);
            string mainTableName = tbPath.TableName;
            DataTable mainTb = data.Tables[mainTableName];

            //Determina o DataRow
            DataRow row = null;
            if (mainInfo.State == poDataInfoState.Added) //Se for um elemento novo, cria o datarow no datatable
            {
                row = mainTb.NewRow();
                row[mainKeyDBField] = mainKeyValue;
                mainTb.Rows.Add(row);
            }
            else //Caso contrário, busca o datarow existente no datatable
            {
                // Zero rows, or more than one, are reported as record not found.
                if (mainTb.Rows.Count != 1)
                {
                    logger.AddError(StrRes.poErrRecNotFound, null);
                    logger.Validate();
                }

                row = mainTb.Rows[0];

                //Se necessário, verifica se o registro está marcado como bloqueado
                if (!string.IsNullOrEmpty(revNumTable))
                {
                    PropertyInfo revNumPropInfo = mainInfo.GetType().GetProperty(revNumMainInfoProperty);
                    if (revNumPropInfo != null)
                    {
                        // For an info read with revision 4 while the database row now holds 5, the
                        // values differ and the save is stopped with a revision error.
                        if (!poSys.IsEquals(row[revNumTable], revNumPropInfo.GetValue(mainInfo)))
                        {
                            logger.AddError(StrRes.poErrorObjectRevisionDifferentFromDB, null);
                            logger.Validate();
                        }
                    }
                }
            }
            
            //Marca a linha a ser apagada
            if (mainInfo.State == poDataInfoState.Deleted)
            {
                row.Delete();
                return data;
            }

            //Processa a propriedade principal
            mUpdateRowFromInfo(row, mainInfo, logger);

            return data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mUpdateRowFromInfo(DataRow r, poDataInfo info, poActionLogger logger)
        {
            //Campos da tabela principal - prenche os valores da tabela com os de Info Objects
            if (info.State == poDataInfoState.Added)
            {
                //Atribui os valores default da tabela ao novo registro
                string tableName  = r.Table.TableName;
                poDbTableInfo tbInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(tableName);
                if (tbInfo != null)
                {
                    foreach (poSchemaDbTableField f in tbInfo.DbTable.Fields)
                    {
                        object defaultValue = f.DefaultValue;
                        if (!poSys.IsNull(defaultValue) && !Convert.ToString(defaultValue).StartsWith("@@")) //Os defaults começados em @@ são de uso específico do infoObjects
                        {
                            r[f.Name] = f.DefaultValue;
                        }
                    }
                }
            }

            foreach (PropertyInfo p in info.GetType().GetProperties())
            {
                // A NoChange info skips its own fields but its lists are still walked, so changed
                // detail items under an unchanged parent are saved.
                if (info.State != poDataInfoState.NoChange)
                {
                    var attribs = p.GetCustomAttribute<poDataInfoFieldAttribute>(true);
                    if (attribs != null && !attribs.OnlyGet)
                    {
                        object val = p.GetValue(info);
                        if (val is string)
                        {
                            string tmpVal = (val as string);

                            // " AB " is stored as "AB", and an empty string is stored as DBNull.
                            if (string.IsNullOrEmpty(tmpVal))
                                val = null;
                            else
                                val = tmpVal.Trim();
                        }

                        if (poSys.IsNull(val)) val = DBNull.Value;
                        r[attribs.FieldName] = val;
                    }
                }

                //Campos das demais tabelas
                var attrsFL = p.GetCustomAttribute<poDataInfoListFieldAttribute>(true);

                if (attrsFL != null)
                {
                    //Busca o datatable correspondente ao datainfo relacionado como child e as linhas também
                    string rel = "rel" + r.Table.TableName + attrsFL.ChildTableName;
                    DataRow[] drsChild = r.GetChildRows(rel);
                    DataTable tbChild = r.Table.DataSet.Tables[attrsFL.ChildTableName];

                    //Processa os items
                    //Invoca o método para atualizar a linha com a lista por meio de recursividade
                    string detailPKField = null;
                    PropertyInfo pkProperty = null;
                    var items = p.GetValue(info) as System.Collections.IEnumerable;
                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            //Determina e armazena a chave unica do info
                            if (string.IsNullOrEmpty(detailPKField))
                            {
                                detailPKField = mGetInfoUniqueId(item as poDataInfo, logger);
                                // Without a key attribute the rest of the list is not processed;
                                // mGetInfoUniqueId has already logged the error.
                                if (string.IsNullOrEmpty(detailPKField)) break;
                                pkProperty = item.GetType().GetProperty(detailPKField);

                                //Checa se os atributos fazem ligação com algum campo da tabela
                                poDataInfoFieldAttribute attrDetailPK = pkProperty.GetCustomAttribute<poDataInfoFieldAttribute>(true);
                                if (attrDetailPK != null)
                                {
                                    // The key property's FieldName replaces the upper-cased
                                    // property name; without a field attribute that property name
                                    // is used as the column name.
                                    detailPKField = attrDetailPK.FieldName;
                                }
                            }

                            //Busca a linha do datatable correspondente
                            DataRow foundRow = drsChild.FirstOrDefault(p2 => p2.RowState != DataRowState.Detached && p2.RowState != DataRowState.Deleted && poSys.IsEquals(p2[detailPKField], pkProperty.GetValue(item)));

                            if (foundRow == null && ((poDataInfo)item).State == poDataInfoState.Added)
                            {
                                foundRow = tbChild.NewRow();
                                // The new child row takes the parent row's linked field value
                                // before the item's own values are copied in.
                                foundRow[attrsFL.ChildFieldName] = r[attrsFL.FieldName];
                                tbChild.Rows.Add(foundRow);
                                mUpdateRowFromInfo(foundRow, (poDataInfo)item, logger);
                            }
                            else if (foundRow != null && ((poDataInfo)item).State == poDataInfoState.Deleted)
                            {
                                foundRow.Delete();
                            }
                            else if (foundRow != null)
                            {
                                mUpdateRowFromInfo(foundRow, (poDataInfo)item, logger);
                            }
                        }
                    }
                }
            }

            //Aciona method nas classes estendidas que possam fazer alterações nos valores da linha de acordo com informações de split field, por exemplo
            AfterUpdateRowFromInfo(r, info, logger);

            // EndEdit is skipped for NoChange infos, whose own fields were not touched.
            if (info.State != poDataInfoState.NoChange) r.EndEdit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AfterUpdateRowFromInfo(DataRow r, poDataInfo info, poActionLogger logger)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mSaveDataSet(DataSet ds, List<poDataInfoPath> dataPath, poActionLogger logger)
        {
            try
            {
                if (ds.Relations.Count > 0)
                {
                    //Exclui de acordo com a ordem inversa, do último relacionamento até o principal
                    foreach (poDataInfoPath path in dataPath.OrderByDescending(p => p.Order))
                    {
                        // GetChanges returns null when a table has no rows in that state, and
                        // mSaveTable returns -1 for a null table.
                        DataTable tb = ds.Tables[path.TableName.ToUpper()].GetChanges(DataRowState.Deleted);
                        mSaveTable(tb, DataRowState.Deleted);
                        tb = ds.Tables[path.TableName.ToUpper()].GetChanges(DataRowState.Modified);
                        mSaveTable(tb, DataRowState.Modified);
                    }

                    //Salva as inserções e alterações de acordo com a ordem definida
                    //Salva data a data, tabela a tabela por meio dos comandos INSERT e UPDATE 
                    foreach (poDataInfoPath path in dataPath.OrderBy(p => p.Order))
                    {
                        DataTable tb = ds.Tables[path.TableName.ToUpper()].GetChanges(DataRowState.Added);
                        mSaveTable(tb, DataRowState.Added);
                    }
                }
                else
                {
                    AppContext.Db.SaveDataSet(ds);
                }
            }
            catch (SqlException e)
            {
                if (!mProcessSqlException(e, logger))
                {
                    throw e;
                }
            }

            if (logger.HasErrors())
            {
                logger.Validate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int mSaveTable(DataTable tb, DataRowState state)
        {
            if (tb == null) return -1;

            int result = 0;

            if (state == DataRowState.Deleted)
            {
                if (tb.PrimaryKey.Length == 0) return result;

                foreach (DataRow dr in tb.Rows)
                {
                    poDeleteQuery qry = new poDeleteQuery(tb.TableName);
                    var qryArgs = new poDbCommandArgs();
                    foreach (DataColumn keyF in tb.PrimaryKey)
                    {
                        // Deleted rows only expose their Original version, so the WHERE clause
                        // uses the stored key values.
                        qry.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(keyF.ColumnName.ToUpper()), qry.ParameterValue(dr[keyF, DataRowVersion.Original]), CompareOperator.Equal));
                    }

                    if (AppContext.Db.SqlOmExecuteNonQuery(qry) > 0)
                    {
                        result++;
                    }
                }
            }
            else if (state == DataRowState.Modified)
            {
                if (tb.PrimaryKey.Length == 0) return result;

                foreach (DataRow dr in tb.Rows)
                {
                    poUpdateQuery qry = new poUpdateQuery(tb.TableName);
                    var qryArgs = new poDbCommandArgs();
                    foreach (DataColumn c in tb.Columns)
                    {
                        //Adiciona as colunas modificadas - obtém dr[c] para ignorar valores default no DataRow
                        if (!poSys.IsEquals(dr[c], dr[c, DataRowVersion.Original]))
                        {
                            if (poSys.IsNull(dr[c]))
                            {
                                qry.Terms.Add(new UpdateTerm(c.ColumnName.ToUpper(), qry.ParameterValue(DBNull.Value)));
                            }
                            else
                            {
                                qry.Terms.Add(new UpdateTerm(c.ColumnName.ToUpper(), qry.ParameterValue(dr[c])));
                            }
                        }
                    }

                    //Adiciona os parâmetros do WHERE
                    foreach (DataColumn keyF in tb.PrimaryKey)
                    {
                        // The Original key is used so that a row whose key changed in memory is
                        // still found by the key stored in the database.
                        qry.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(keyF.ColumnName.ToUpper()), qry.ParameterValue(dr[keyF, DataRowVersion.Original]), CompareOperator.Equal));
                    }

                    //Executa o comando
                    if (qry.Terms.Count > 0 && AppContext.Db.SqlOmExecuteNonQuery(qry) > 0)
                    {
                        result++;
                    }
                }
            }
            else if (state == DataRowState.Added)
            {
                foreach (DataRow dr in tb.Rows)
                {
                    poInsertQuery qry = new poInsertQuery(tb.TableName);
                    foreach (DataColumn c in tb.Columns)
                    {
                        //Adiciona as colunas cujo valor seja diferente do valor default da coluna (nulo)
                        if (!poSys.IsNull(dr[c]))
                        {
                            qry.Terms.Add(new UpdateTerm(c.ColumnName.ToUpper(), qry.ParameterValue(dr[c])));
                        }
                    }

                    if (qry.Terms.Count > 0 && AppContext.Db.SqlOmExecuteNonQuery(qry) > 0)
                    {
                        result++;
                    }
                }
            }

            return result;
        }
        #region Process SqlException
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool mProcessSqlException(SqlException e, poActionLogger logger)
        {
            if (e == null) return false;

            string errMessage = null;
            string constCode = null;
            string tbName = null;
            string constraintFields = null;
            
            string[] msgWords = e.Message.ToUpper().Split(new string[] { " ", "\"", "'" }, StringSplitOptions.RemoveEmptyEntries);

            //Erros baseados no número de erro
            //Esses números são provenientes de: select * from sys.messages 
            if (e.Errors.Count > 0)
            {
                switch (e.Errors[0].Number)
                {
                    case 547: //The UPDATE statement conflicted with the FOREIGN KEY constraint "nome do codigo de exceção".
                        // For a constraint word "ORDERS_FKEY3", the table name becomes "ORDERS"
                        // (the text before the first underscore) and the foreign key ID is 3.
                        constCode = msgWords.FirstOrDefault(p => p.Contains("_FKEY"));

                        if (!string.IsNullOrEmpty(constCode))
                        {
                            tbName = constCode.Substring(0, constCode.IndexOf('_'));

                            //Busca a explicação para o erro de restrição SQL e monta a mensagem a ser exibida ao usuário
                            string fk_Fields;
                            string fk_Table;
                            constraintFields = mGetConstraintFields(tbName, constCode, out fk_Table, out fk_Fields);

                            // msgWords is already upper-case, so these comparisons find the plain
                            // words UPDATE and DELETE.
                            if (!string.IsNullOrEmpty(msgWords.FirstOrDefault(p => p.ToUpper() == "UPDATE")))
                            {
                                errMessage = string.Format(StrRes.poErrConstraintServerMsgUpdateParentKeyTable, fk_Table.ToUpper());
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(msgWords.FirstOrDefault(p => p.ToUpper() == "DELETE")))
                                {
                                    errMessage = GetForeignKeyErrorOnDelete(tbName); 
                                }    
                            }                           
                        }
                        break;

                    case 2627: //Violation of PRIMARY KEY constraint. Cannot insert duplicate key in object.
                        // A unique-index name is preferred; the primary-key name is used only when
                        // no "_UINX" word is present.
                        constCode = msgWords.FirstOrDefault(p => p.Contains("_UINX"));
                        if (string.IsNullOrEmpty(constCode)) constCode = msgWords.FirstOrDefault(p => p.Contains("_PKEY"));
                        tbName = constCode.Substring(0, constCode.IndexOf('_'));
                        constraintFields = mGetConstraintFields2(tbName, constCode);
                        // The message shows the constraint's field captions and the table name.
                        errMessage = string.Format(StrRes.poErrConstraintServerMsgDuplicateValue, constraintFields, tbName.ToUpper());
                        break;
                }
            }

            //Se a mensagem de erro foi formada, exibe a mensagem de erro
            if (!string.IsNullOrEmpty(errMessage))
            {
                logger.AddError(errMessage, null);
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual string GetForeignKeyErrorOnDelete(string fk_Table)
        {
            return string.Format(StrRes.poErrConstraintServerMsgDeleteParentKeyTable, fk_Table.ToUpper());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual string FormatConstraintFieldsForDisplay(string[] fields, poDbTableInfo tbInfo)
        {
            List<string> ldata = new List<string>();
            foreach (string s in fields)
            {
                poDbTableFieldInfo fi = tbInfo.GetField(s);
                ldata.Add(fi.Caption);
            }
            if (ldata == null || ldata.Count == 0) return string.Empty;
            return string.Join(", ", ldata);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string mGetConstraintFields2(string tableName, string constraintCode)
        {
            //Tenta recuperar o registro UNIQUE
            string returnValue = string.Empty;
            string[] fields = null;
            
            int id = -1;
            try
            {
                poSchemaDbTable tb = AppContext.GetService<IpoDbSchemaFactory>().GetDbTable(tableName);
                poDbTableInfo tbInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfo(tableName);

                //Trata a chave primária
                if (constraintCode.Contains("_PKEY"))
                {
                    fields = tb.PKeyFields.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                }

                //Trata índice único
                else if (constraintCode.Contains("_UINX"))
                {
                    id = Convert.ToInt32(constraintCode.Remove(0, constraintCode.IndexOf("_UINX") + 5));
                    poSchemaDbTableIndex index = tb.Indexes.FirstOrDefault(p => p.ID == id);
                    if (index != null)
                    {
                        fields = index.Fields.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                }

                if (fields != null)
                {
                    returnValue = FormatConstraintFieldsForDisplay(fields, tbInfo);
                }
            }
            catch
            {
            }

            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string mGetConstraintFields(string tableName, string constraintCode, out string foreignTable, out string foreignFields)
        {
            //Tenta recuperar a chave estrangeira
            string returnValue = string.Empty;
            string[] fields = null;
            string[] fields2 = null;
            
            int id = -1;
            foreignTable = null;
            foreignFields = string.Empty;
            try
            {
                poSchemaDbTable tb = AppContext.GetService<IpoDbSchemaFactory>().GetDbTable(tableName);
                poDbTableInfo tbInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfo(tableName);
                if (constraintCode.Contains("_FKEY"))
                {
                    id = Convert.ToInt32(constraintCode.Remove(0, constraintCode.IndexOf("_FKEY") + 5));

                    poSchemaDbTableFKey fk = tb.ForeignKeys.FirstOrDefault(p => p.ID == id);
                    if (fk != null)
                    {
                        fields = fk.Fields.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                        if (fields != null)
                        {
                            returnValue = FormatConstraintFieldsForDisplay(fields, tbInfo);
                        }

                        foreignTable = fk.ForeignTableName;
                        poDbTableInfo fkTbInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfo(fk.ForeignTableName);
                        fields2 = fk.ForeignFields.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                        if (fields2 != null)
                        {
                            foreignFields = FormatConstraintFieldsForDisplay(fields2, fkTbInfo);
                        }
                    }
                } 
            }
            catch
            {
            }

            return returnValue;
        }
        #endregion
        #region GetEditViewInfo
        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("GetEditViewInfo", poObjectMethodKind.Server, true)]
        protected poEditViewInfo sGetEditViewInfo()
        {
            poEditViewInfo vi = new poEditViewInfo();
            vi.HelpID = this.HelpID;

            Dictionary<string, List<poEditViewInfoField>> fields = new Dictionary<string, List<poEditViewInfoField>>();

            poDataInfoTableAttribute attrT = typeof(T).GetCustomAttribute<poDataInfoTableAttribute>(true);
            if (attrT == null || string.IsNullOrEmpty(attrT.TableName)) return vi;

            string tbN = attrT.TableName;
            GetTableInfo(vi.Fields, tbN, null);
            return vi; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("GetEditViewInfo_Old", poObjectMethodKind.Server, true)]
        protected Dictionary<string, List<poEditViewInfoField>> sGetEditViewInfo_Old()
        {
            Dictionary<string, List<poEditViewInfoField>> fields = new Dictionary<string, List<poEditViewInfoField>>();

            poDataInfoTableAttribute attrT = typeof(T).GetCustomAttribute<poDataInfoTableAttribute>(true);
            if (attrT == null || string.IsNullOrEmpty(attrT.TableName)) return fields;

            string tbN = attrT.TableName;
            GetTableInfo(fields, tbN, null);

            return fields;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetTableInfo(Dictionary<string, List<poEditViewInfoField>> fields, string tbName, Type info)
        {
            var tableInfo = AppContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(tbName);
            if (tableInfo == null) return;

            List<poEditViewInfoField> fldsVi = new List<poEditViewInfoField>();

            PropertyInfo[] props = null;
            if (info != null)
            {
                props = info.GetProperties();
            }
            else
            {
                props = typeof(T).GetProperties();
            }

            //Processa os campos internos
            foreach (PropertyInfo p in props)
            {
                var attrF = p.GetCustomAttribute<poDataInfoFieldAttribute>(true);

                if (attrF != null)
                {
                    string dbFieldName = attrF.FieldName;

                    poDbTableFieldInfo fi = tableInfo.GetField(dbFieldName);

                    if (fi != null)
                    {
                        poEditViewInfoField vi = new poEditViewInfoField();
                        vi.PropertyName = p.Name;
                        vi.Caption = fi.Caption;
                        vi.DefaultValue = fi.DefaultValue;
                        vi.MaxValue = fi.MaxValue;
                        vi.MinValue = fi.MinValue;
                        vi.Required = fi.Required;

                        // Only VarChar fields get a MaxLength; other types leave it unset.
                        if (fi.FieldType == poSchemaDbFieldType.VarChar)
                            vi.MaxLength = fi.Size;

                        if (fi.Flags != null && fi.Flags.ContainsKey(poDbTableFieldInfoFlags.HelpInfo))
                            vi.HelpID = Convert.ToString(fi.Flags[poDbTableFieldInfoFlags.HelpInfo]);

                        fldsVi.Add(vi); //Adiciona a informação do campo que está em processo e suas propriedades
                        // The hook is called with the type whose fields are being described, so
                        // overrides can tell detail types apart.
                        if (info != null)
                            AfterGetTableInfoField(info, vi);
                        else
                            AfterGetTableInfoField(typeof(T), vi);
                    }
                }
                else
                {
                    var attrsFL = p.GetCustomAttribute<poDataInfoListFieldAttribute>(true);

                    if (attrsFL != null)
                    {
                        string detailTableName = attrsFL.ChildTableName;

                        //First Generic type - Ex.: prop.PropertyType.GetGenericArguments()[0]
                        Type chrenType = p.PropertyType.GetGenericArguments()[0];
                        GetTableInfo(fields, detailTableName, chrenType);
                    }
                }
            }

            if (info != null)
            {
                fields[info.Name] = fldsVi; //Adiciona as informações dos campos secundários vinculados à tabela principal
            }
            else
            {
                fields[typeof(T).Name] = fldsVi; //Adiciona as informações dos campos secundários vinculados à tabela principal  
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AfterGetTableInfoField(Type infoType, poEditViewInfoField vi)
        {
        }
        #endregion
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("GetListData", poObjectMethodKind.Server, false)]
        protected virtual DataTable GetListData(poBrowserParameters parameters)
        {
            DataTable tb = new DataTable();
            return tb;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [poObjectMethod("GetListViewInfo", poObjectMethodKind.Server, false)]
        protected virtual poListViewInfo GetListViewInfo()
        {
            return new poListViewInfo() { HelpID = this.HelpID };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Dictionary<short, string> GetEnumList(Type enumType)
        {
            Dictionary<short, string> dictEnumItems = null;
            if (!enumType.IsEnum)
            {
                return dictEnumItems;
            }
                
            dictEnumItems = new Dictionary<short, string>();

            //Busca ResourceType
            var attrs = enumType.GetCustomAttribute<poLocalizedDescriptionAttribute>(true);
            if (attrs == null || attrs.ResourceType == null) return null;
            ResourceManager res = new ResourceManager(attrs.ResourceType);

            //Processa os resources de definição de enum e armazena os itens no dicionário
            foreach (object o in enumType.GetEnumValues())
            {
                //Formato do definição de text do enum: EnumName + '_' + EnumValue
                string resDescription = enumType.Name + "_" + Convert.ToInt16(o).ToString();
                // ResourceManager.GetString returns null for a missing key, which triggers the
                // fallback below.
                string enumText = res.GetString(resDescription);

                if (string.IsNullOrEmpty(enumText))
                {
                    enumText = o.ToString();
                }
                    
                dictEnumItems.Add(Convert.ToInt16(o), enumText);
            }

            return dictEnumItems;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected SelectColumn AddEnumColumn(FromTerm table, string fieldName, Type enumType, string alias)
        {            
            Dictionary<short, string> dictEnumItems = GetEnumList(enumType);

            //Cria o objeto SQLCase e o texto a ser exibido caso não tenha sido informado um alias
            CaseClause c = new CaseClause(System.Data.DbType.String);
            c.ElseValue = SqlExpression.Null();
            foreach (KeyValuePair<short, string> t in dictEnumItems)
            {
                WhereClause w = new WhereClause(WhereClauseRelationship.And);
                w.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName, table), SqlExpression.Number(t.Key), CompareOperator.Equal));
                c.Terms.Add(new CaseTerm(w, SqlExpression.Constant(SqlDataType.String, t.Value)));
            }

            string columnAlias = string.IsNullOrEmpty(alias) ? poSys.SqlCaseColumnName(fieldName) : alias;
            
            // The callback records the source table and field on the generated expression, through
            // SignTable and SignFieldName.
            Action<SqlExpression> handler = delegate(SqlExpression s2)
            {
                s2.SignTable = table;
                s2.SignFieldName = fieldName;
            };

            SelectColumn res = new SelectColumn(SqlExpression.Case(c, handler), columnAlias);

            return res;
        }
        #endregion
        #region Constructors
        #endregion
    }
}
