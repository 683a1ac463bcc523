/*
 * Builds in-memory DataSets from custom object definitions, and caches definitions looked up
 * through the customization service. CreateDataSet turns each schema table into a DataTable and
 * applies semicolon-separated primary keys. It then attaches a dirty-tracking extension and adds
 * the declared parent/detail relations. Get, GetArrayByFormSlot and GetMasterByFormSlot share one
 * list of definition/key pairs, guarded by a single lock; a miss fills the list and Clear empties
 * it. GetOrderedTables sorts tables so that tables without a parent relation come before detail
 * tables. Init must supply the application context before CreateDataSet or any lookup is called.
 */
namespace Fenvovia.Libs.Base.CustomObjects {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Fenvovia.Libs.Base;
    using Fenvovia.Libs.Base.Customization;
    using Fenvovia.Libs.Base.Helpers;
    using Fenvovia.Libs.Base.Interfaces;
    using Fenvovia.Libs.Base.Schema;

    class poCustomObjectsHelper : IpoCustomObjectsHelper, IpoAppContextInit {
        private IpoAppContext _appContext;
        /// <summary>
        /// Cache of definitions paired with their object key; an entry is added only when a
        /// definition is found, and entries are removed only by Clear.
        /// </summary>
        private List<Tuple<poCustomizationCustomObjectData, string>> _cachedDataItems;
        private object _cacheLockObject;

        public poCustomObjectsHelper() {
            _cachedDataItems = new List<Tuple<poCustomizationCustomObjectData, string>>();
            _cacheLockObject = new object();
        }

        /// <summary>
        /// The context is passed on when DataTables are built, and the lookups cast it to
        /// IpoObjectServices to reach the customization service; a context that does not implement
        /// that interface makes those casts throw InvalidCastException.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext) { this._appContext = appContext; }

        public DataSet CreateDataSet(poCustomizationCustomObjectData customObject) {
            poCustomDataSetExtensions customExtension;
            // Overload for callers that do not need the dirty-tracking extension; the extension is
            // still created and hooked to the tables.
            return CreateDataSet(customObject, out customExtension);
        }

        public DataSet CreateDataSet(poCustomizationCustomObjectData customObject, out poCustomDataSetExtensions customExtension) {
            DataSet dataset = new DataSet("Data");

            foreach (poSchemaDbTable table in customObject.DbTables) {
                poSchemaDbTable.CreateDataTable(_appContext, dataset, table);

                // Key fields are split on ';' and each one is looked up by its upper-cased name,
                // so "id;lineNo" yields the columns ID and LINENO as a compound key.
                if (!string.IsNullOrEmpty(table.PKeyFields)) {
                    string[] pkeyFields = table.PKeyFields.Split(';');
                    List<DataColumn> pkeyColumns = new List<DataColumn>();

                    foreach (string pkeyField in pkeyFields)
                        pkeyColumns.Add(dataset.Tables[table.Name].Columns[pkeyField.ToUpper()]);

                    dataset.Tables[table.Name].PrimaryKey = pkeyColumns.ToArray();
                }
            }

            // Created only after every table exists, because its constructor hooks change events
            // on the tables present at that moment.
            customExtension = new poCustomDataSetExtensions(dataset, customObject);

            if (customObject.DbRelations != null) {
                foreach (poCustomizationCustomTableRelation rel in customObject.DbRelations) {
                    DataTable parentTable = dataset.Tables[rel.ParentTable];
                    DataTable detailTable = dataset.Tables[rel.DetailTable];

                    // A relation that names a missing table or column is skipped rather than
                    // failing the build.
                    if (parentTable != null && detailTable != null) {
                        DataColumn parentColumn = parentTable.Columns[rel.ParentField];
                        DataColumn detailColumn = detailTable.Columns[rel.DetailField];

                        if (parentColumn != null && detailColumn != null) {
                            // Example: parent Orders and detail Lines give the relation name
                            // ORDERS_LINES_REL.
                            string relationName = (parentTable.TableName + "_" + detailTable.TableName + "_Rel").ToUpper();
                            dataset.Relations.Add(relationName, parentColumn, detailColumn);
                        }
                    }
                }
            }

            return dataset;
        }

        private string GetCacheKey(poCustomizationCustomObjectData customObject) { return "Data." + customObject.Kind.ToString("00") + "." + customObject.FormSlot.ToString("00"); }

        public poCustomizationCustomObjectData Get(string objectKey) {
            lock (_cacheLockObject) {
                // On a miss the definition is fetched from the customization service; a null
                // result is returned without being cached, so the next call fetches again.
                if (_cachedDataItems.FirstOrDefault(p => p.Item2 == objectKey) == null) {
                    poCustomizationCustomObjectData data = ((IpoObjectServices)_appContext).GetService<IpoCustomization>().GetService<poCustomizationCustomObjects>().Get(objectKey);

                    if (data == null)
                        return null;

                    _cachedDataItems.Add(
                        new Tuple<poCustomizationCustomObjectData, string>(
                                data,
                                                                           objectKey
                           )
                    );
                }

                // This second search always finds the entry, because it was either already cached
                // or has just been added under the same key.
                return _cachedDataItems.FirstOrDefault(p => p.Item2 == objectKey).Item1;
            }
        }

        public poCustomizationCustomObjectData GetArrayByFormSlot(short formSlot, out string objectKey) {
            lock (_cacheLockObject) {
                // Searches the cache first for a kind-1 definition in this form slot; on a miss,
                // each listed object is loaded in turn and the first match is cached with its key.
                Tuple<poCustomizationCustomObjectData, string> cod = _cachedDataItems.FirstOrDefault(p => p.Item1.Kind == 1 && p.Item1.FormSlot == formSlot);

                if (cod == null) {
                    poCustomizationCustomObjects coList = ((IpoObjectServices)_appContext).GetService<IpoCustomization>().GetService<poCustomizationCustomObjects>();

                    foreach (poCustomizationListItem co in coList.GetList()) {
                        poCustomizationCustomObjectData codd = coList.Get(co.ObjectKey);

                        if (codd == null)
                            break;

                        if (codd.Kind == 1 && codd.FormSlot == formSlot) {
                            cod = new Tuple<poCustomizationCustomObjectData, string>(codd, co.ObjectKey);
                            _cachedDataItems.Add(cod);
                            break;
                        }
                    }
                }

                // objectKey is assigned on every path, and it is null when nothing matched.
                if (cod == null) {
                    objectKey = null;
                    return null;
                }

                objectKey = cod.Item2;
                return cod.Item1;
            }
        }

        public poCustomizationCustomObjectData GetMasterByFormSlot(short formSlot, out string objectKey) {
            lock (_cacheLockObject) {
                // Same lookup as GetArrayByFormSlot but for kind 2; both methods share the cache,
                // and each one filters by its own kind.
                Tuple<poCustomizationCustomObjectData, string> cod = _cachedDataItems.FirstOrDefault(p => p.Item1.Kind == 2 && p.Item1.FormSlot == formSlot);

                if (cod == null) {
                    poCustomizationCustomObjects coList = ((IpoObjectServices)_appContext).GetService<IpoCustomization>().GetService<poCustomizationCustomObjects>();

                    foreach (poCustomizationListItem co in coList.GetList()) {
                        poCustomizationCustomObjectData codd = coList.Get(co.ObjectKey);

                        if (codd == null)
                            break;

                        if (codd.Kind == 2 && codd.FormSlot == formSlot) {
                            cod = new Tuple<poCustomizationCustomObjectData, string>(codd, co.ObjectKey);
                            _cachedDataItems.Add(cod);
                            break;
                        }
                    }
                }

                if (cod == null) {
                    objectKey = null;
                    return null;
                }

                objectKey = cod.Item2;
                return cod.Item1;
            }
        }

        /// <summary>
        /// Returns null for any kind other than 1 or 2; formSlot is padded to two digits, so kind 2
        /// with slot 5 gives CustomObjectMaster05.
        /// </summary>
        public string GetObjectLogicName(short kind, short formSlot) {
            string result = null;

            if (kind == 1)
                result = "CustomObjectArray" + formSlot.ToString("00");
            else if (kind == 2)
                result = "CustomObjectMaster" + formSlot.ToString("00");

            return result;
        }

        public void Clear() {
            // Emptying the cache makes later lookups reload their definitions from the
            // customization service.
            lock (_cacheLockObject)
                _cachedDataItems.Clear();
        }

        /// <summary>
        /// LINQ ordering is stable, so tables that the comparer ranks equal keep their DbTables
        /// order; descending reverses the comparer results but not the order among ties.
        /// </summary>
        public List<poSchemaDbTable> GetOrderedTables(poCustomizationCustomObjectData customObject, bool ascending) {
            TableRelationComparer comparer = new TableRelationComparer(customObject);

            if (ascending)
                return customObject.DbTables.OrderBy(p => p, comparer).ToList();
            else
                return customObject.DbTables.OrderByDescending(p => p, comparer).ToList();
        }

        public short GetMaxFormSlot() { return 29; }

        /// <summary>
        /// Ranks the tables of one custom object by their place in its parent/detail relations.
        /// </summary>
        class TableRelationComparer : IComparer<poSchemaDbTable> {
            private poCustomizationCustomObjectData _customObjectRef;

            public TableRelationComparer(poCustomizationCustomObjectData customObject) { _customObjectRef = customObject; }

            // Compare method to define the sorting logic
            public int Compare(poSchemaDbTable x, poSchemaDbTable y) {
                // With no relations every pair ranks equal, which leaves the original table order.
                if (_customObjectRef.DbRelations == null || _customObjectRef.DbRelations.Count == 0)
                    return 0;

                // Each lookup takes the first relation in which the table is the detail; a table
                // with several parents is ranked by that first parent only.
                poCustomizationCustomTableRelation xParent = _customObjectRef.DbRelations.FirstOrDefault(p => p.DetailTable == x.Name);
                poCustomizationCustomTableRelation yParent = _customObjectRef.DbRelations.FirstOrDefault(p => p.DetailTable == y.Name);

                // A table with no parent sorts before a table that has one, and two parentless
                // tables tie.
                if (xParent == null) {
                    if (yParent == null)
                        return 0;
                    else
                        return -1;
                } else if (yParent == null)
                    return 1;

                // Siblings under the same parent tie. Otherwise x follows y (1) when y is x's
                // parent, x precedes y (-1) when x is y's parent, and any other pair falls back to
                // DbTables index order. Example: with Orders→Lines and Lines→Notes, comparing
                // Notes to Lines returns 1.
                if (String.Compare(xParent.ParentTable, yParent.ParentTable) == 0) {
                    return 0;
                } else {
                    if (String.Compare(xParent.ParentTable, yParent.DetailTable) == 0)
                        return 1;
                    else if (String.Compare(xParent.DetailTable, yParent.ParentTable) == 0)
                        return -1;
                    else
                        return _customObjectRef.DbTables.IndexOf(x).CompareTo(_customObjectRef.DbTables.IndexOf(y));
                }
            }
        }
    }
}
