/*
 * Flattens a master-detail DataSet into one DataTable by left-joining its first table with every
 * table reachable through child relations. The result schema is built first from all those tables.
 * That step records, in a shared alias map, the result column name given to each (table name,
 * upper-cased column name) pair. Each relation chain is then walked, joining the accumulated
 * result with the next child table on the relation's key columns. A key-generator method turns up
 * to four key values into a comparable tuple for those joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Fenvovia.Libs.Base.AppExports
{

    /// <summary>
    /// Holds only the alias map of the last merge; each merge call replaces it, so a caller must
    /// read it before merging again.
    /// </summary>
    public class poMasterDetailTableMerger
    {
        #region Propriétés
        /// <summary>
        /// Key is (source table name, upper-cased source column name); value is the column name in
        /// the merged table. Null until the first merge of a non-empty DataSet.
        /// </summary>
        private Dictionary<Tuple<string, string>, string> _ColAliases;
        public Dictionary<Tuple<string, string>, string> ColAliases
        {
            get { return _ColAliases; }
        }
        #endregion

        #region Méthodes publiques
        /// <summary>
        /// Returns null for a null or empty DataSet. With preserveTypes false, bool columns, and
        /// non-string columns listed in colOptions for their table, become string columns. Those
        /// keep their source type in ExtendedProperties["DataType"].
        /// </summary>
        public DataTable MergeMasterDetailTables(DataSet ds, List<poAppExpColumnOptions> colOptions, bool preserveTypes)
        {
            if (ds == null || ds.Tables == null || ds.Tables.Count == 0) return null;
            // Reset on every call so aliases from a previous DataSet never carry into this merge.
            _ColAliases = new Dictionary<Tuple<string, string>, string>();
            List<List<Tuple<string, DataRelation>>> rel_chains = new List<List<Tuple<string, DataRelation>>>();
            DataTable result_tbl = new DataTable();
            // The result table gets its own DataSet; the first table of the input set is treated
            // as the master.
            DataSet result_ds = new DataSet();
            result_ds.Tables.Add(result_tbl);
            DataTable maintbl = ds.Tables[0];
            // Builds columns for the master and, recursively, for every descendant table before
            // any row is added, so each later join writes into a finished schema.
            _MergeMasterDetailTables_FillResTable(maintbl, _ColAliases, colOptions, preserveTypes, result_tbl);
            if (maintbl.ChildRelations != null && maintbl.ChildRelations.Count > 0)
            {
                foreach (DataRelation dr in maintbl.ChildRelations)
                {
                    // One chain per direct child relation of the master. Its first entry is
                    // master→child, followed by every relation below that child in depth-first
                    // order, e.g. master→A, A→A1, A1→A1x, A→A2.
                    List<Tuple<string, DataRelation>> chain = new List<Tuple<string, DataRelation>>();
                    chain.Add(Tuple.Create(maintbl.TableName, dr));
                    _MergeMasterDetailTables_RecursAppendChildren(dr.ChildTable, chain);
                    rel_chains.Add(chain);
                }
                DataTable n_res_tbl = null;
                DataTable n_nest_pTable = null;
                DataTable n_nest_cTable = null;
                DataColumn[] pCols = null;
                string[] pColNames = null;
                DataColumn[] cCols = null;
                string[] cColNames = null;
                foreach (var rels in rel_chains)
                {
                    for (int i = 0; i < rels.Count; i++)
                    {
                        // Each step writes into an empty copy of the current result schema.
                        n_res_tbl = result_tbl.Clone();
                        DataRelation dr = rels[i].Item2;
                        n_nest_pTable = dr.ParentTable;
                        n_nest_cTable = dr.ChildTable;
                        pCols = dr.ParentColumns;
                        cCols = dr.ChildColumns;

                        // The first relation joins the source master table itself, so its key
                        // columns are addressed by their original names.
                        if (i == 0)
                        {
                            #region École primaire (on ajoute le parent)
                            pColNames = new string[pCols.Length];
                            for (int k = 0; k < pCols.Length; k++)
                            {
                                pColNames[k] = pCols[k].ColumnName;
                            }
                            cColNames = new string[cCols.Length];
                            for (int k = 0; k < cCols.Length; k++)
                            {
                                cColNames[k] = cCols[k].ColumnName;
                            }
                            _MergeMasterDetailTables_MergeTables(n_res_tbl, n_nest_pTable, pColNames, n_nest_cTable, cColNames, _ColAliases, _MergeMasterDetailTables_CreateKeyGenFunc);
                            // The result table has no primary key, so Merge appends these joined
                            // rows to any rows already produced by earlier chains.
                            result_tbl.Merge(n_res_tbl);
                            #endregion
                        }
                        else
                        {
                            #region Secondaire (le parent est déjà dans le résultat)
                            // Later relations join against the accumulated result, whose columns
                            // carry alias names, so both parent and child key names are translated
                            // through the alias map.
                            pColNames = new string[pCols.Length];
                            for (int k = 0; k < pCols.Length; k++)
                            {
                                pColNames[k] = _ColAliases[Tuple.Create(n_nest_pTable.TableName, pCols[k].ColumnName.ToUpper())];
                            }
                            cColNames = new string[cCols.Length];
                            for (int k = 0; k < cCols.Length; k++)
                            {
                                cColNames[k] = _ColAliases[Tuple.Create(n_nest_cTable.TableName, cCols[k].ColumnName.ToUpper())];
                            }
                            // Left join: each row already in the result is repeated once per
                            // matching child row, or kept once with DBNull child values when
                            // nothing matches.
                            _MergeMasterDetailTables_MergeTables(n_res_tbl, result_tbl, pColNames, n_nest_cTable, cColNames, _ColAliases, _MergeMasterDetailTables_CreateKeyGenFunc);
                            // The joined copy replaces the result, so the next relation in the
                            // chain joins against it.
                            result_tbl = n_res_tbl;
                            #endregion
                        }
                    }
                }
            }
            else if (preserveTypes)  // Pas ou plus de sous-élément, on peut retourner la table :)
            {
                // With no child relations and types preserved, the input master table instance is
                // returned instead of the built result table.
                result_tbl = maintbl;
            }
            else
            {
                // With no child relations, the master rows are copied into the result table, whose
                // schema may hold string-converted columns.
                foreach (DataRow row in maintbl.Rows)
                {
                    result_tbl.ImportRow(row);
                }
            }
            return result_tbl;
        }
        #endregion

        #region Méthodes privées
        /// <summary>
        /// Adds one result column per column of tbl, then recurses into its child tables. The guard
        /// below skips a table whose name already appears in the alias map, so a table reached
        /// twice through relations adds its columns only once.
        /// </summary>
        private void _MergeMasterDetailTables_FillResTable(
            DataTable tbl,
            Dictionary<Tuple<string, string>, string> cAliases,
            List<poAppExpColumnOptions> colOptions,
            bool preserveTypes,
            DataTable res_tbl)
        {
            // I1 : Une colonne aliasée ssi
            //      1. Une colonne a déjà cet identifiant
            if (cAliases.Keys.FirstOrDefault(ca => ca.Item1 == tbl.TableName) == null)
            {
                // Upper-cased names of this table's columns listed in colOptions; left null when
                // types are preserved.
                List<string> safePowerColumnDataTypes = null;
                if (!preserveTypes)
                {
                    safePowerColumnDataTypes = colOptions
                                                    .Where(co => co.TableName == tbl.TableName)
                                                    .Select(co => co.ColumnName.ToUpper())
                                                    .ToList();
                }

                #region Champs
                foreach (DataColumn col in tbl.Columns)
                {
                    var resColumn = new DataColumn();
                    // Result names are upper-cased. A name already taken by an earlier table gets
                    // the table name as a prefix, e.g. ID of table Orders becomes Orders_ID when
                    // the master already has ID.
                    if (res_tbl.Columns.Contains(col.ColumnName.ToUpper()))
                    {
                        resColumn.ColumnName = tbl.TableName + "_" + col.ColumnName.ToUpper();
                        resColumn.Caption = tbl.TableName + "_" + col.Caption;
                    }
                    else
                    {
                        resColumn.ColumnName = col.ColumnName.ToUpper();
                        resColumn.Caption = col.Caption;
                    }
                    // Recorded whether or not a prefix was applied, so the joins can find every
                    // source column by table and name.
                    cAliases.Add(Tuple.Create(tbl.TableName, col.ColumnName.ToUpper()), resColumn.ColumnName);
                    if (preserveTypes)
                    {
                        resColumn.DataType = col.DataType;
                    }
                    else
                    {
                        // Booleans are converted to strings whenever types are not preserved, even
                        // if colOptions does not list them. The original type stays in the
                        // extended property so consumers can tell the column was converted.
                        if (col.DataType == typeof(bool))  // Conversion automatique. Pas propre mais tant pis
                        {
                            resColumn.DataType = typeof(string);
                            resColumn.ExtendedProperties["DataType"] = col.DataType;
                        }
                        else if (col.DataType != typeof(string) &&
                                    (
                                     safePowerColumnDataTypes != null && safePowerColumnDataTypes.Contains(col.ColumnName.ToUpper())
                                    )
                                )
                        {
                            // Same conversion for columns listed in colOptions; string columns
                            // need none.
                            resColumn.DataType = typeof(string);
                            resColumn.ExtendedProperties["DataType"] = col.DataType;
                        }
                        else
                        {
                            resColumn.DataType = col.DataType;
                        }
                    }
                    // The expression text is copied unchanged, so it is evaluated against the
                    // result table's column names, which differ from the source names where a
                    // prefix was added.
                    resColumn.Expression = col.Expression;
                    res_tbl.Columns.Add(resColumn);
                }
                #endregion
                #region Sous tables
                foreach (DataRelation rel in tbl.ChildRelations)
                {
                    _MergeMasterDetailTables_FillResTable(rel.ChildTable, cAliases, colOptions, preserveTypes, res_tbl);
                }
                #endregion
            }
        }

        /// <summary>
        /// Appends every relation under tbl in depth-first order, each tagged with its parent
        /// table's name. The list is flat, so sibling branches follow one another in the same
        /// chain.
        /// </summary>
        private void _MergeMasterDetailTables_RecursAppendChildren(DataTable tbl, List<Tuple<string, DataRelation>> chain)
        {
            foreach (DataRelation rel in tbl.ChildRelations)
            {
                chain.Add(Tuple.Create(tbl.TableName, rel));
                _MergeMasterDetailTables_RecursAppendChildren(rel.ChildTable, chain);
            }
        }
            
        /// <summary>
        /// Key values are boxed into a four-item tuple whose Equals compares item by item. Two rows
        /// match when all key values are equal, e.g. (5, "A", null, null) on both sides. DBNull
        /// keys match each other, but equal numbers of different boxed types, such as int 5 and
        /// long 5, do not.
        /// </summary>
        private Tuple<dynamic, dynamic, dynamic, dynamic> _MergeMasterDetailTables_CreateKeyGenFunc(DataRow row, string[] cols)
        {
            switch(cols.Length)
            {
                case 0:
                    return Tuple.Create<dynamic, dynamic, dynamic, dynamic>(null, null, null, null);
                case 1:
                    return Tuple.Create<dynamic, dynamic, dynamic, dynamic>(row[cols[0]], null, null, null);
                case 2:
                    return Tuple.Create<dynamic, dynamic, dynamic, dynamic>(row[cols[0]], row[cols[1]], null, null);
                case 3:
                    return Tuple.Create<dynamic, dynamic, dynamic, dynamic>(row[cols[0]], row[cols[1]], row[cols[2]], null);
                case 4:
                    return Tuple.Create<dynamic, dynamic, dynamic, dynamic>(row[cols[0]], row[cols[1]], row[cols[2]], row[cols[3]]);
                // Relations with more than four key columns fall back to the all-null key, as with
                // zero columns, so every row on one side matches every row on the other.
                default:
                    return Tuple.Create<dynamic, dynamic, dynamic, dynamic>(null, null, null, null);
            }
        }
        #endregion

        /// <summary>
        /// Keeps every table1 row even without a match in table2. Each output row is filled column
        /// by column, translating source columns through the alias map.
        /// </summary>
        private void _MergeMasterDetailTables_MergeTables<T>(
                                            DataTable resTable,
                                            DataTable table1,
                                            string[] parentCols,
                                            DataTable table2,
                                            string[] childCols,
                                            Dictionary<Tuple<string, string>, string> cAliases,
                                            Func<DataRow, string[], T> keygen)
        {
            // A group join followed by DefaultIfEmpty gives a left outer join: row2 is null for a
            // table1 row with no matching child.
            var querry = from row1 in table1.AsEnumerable()
                         join row2 in table2.AsEnumerable() on keygen(row1, parentCols) equals keygen(row2, childCols) into lj
                         from row2 in lj.DefaultIfEmpty()
                         select new
                         {
                             row1 = row1,
                             row2 = row2
                         };

            // Initialise les valeurs nulles pour éviter d'instancier un objet à
            // chaque itération de la boucle plus tard
            object[] nulltable1 = new object[table1.Columns.Count];
            for (int i = 0; i < table1.Columns.Count; i++)
            {
                nulltable1[i] = DBNull.Value;
            }
            // These shared DBNull arrays supply the values of a missing row; they are only read,
            // never written.
            object[] nulltable2 = new object[table2.Columns.Count];
            for (int i = 0; i < table2.Columns.Count; i++)
            {
                nulltable2[i] = DBNull.Value;
            }

            foreach (var r in querry)
            {
                object[] result_array1 = r.row1 == null ? nulltable1 : r.row1.ItemArray;
                // A missing child row contributes DBNull to every child column of the output row.
                object[] result_array2 = r.row2 == null ? nulltable2 : r.row2.ItemArray;

                DataRow resRow = resTable.NewRow();
                DataColumn c = null;
                for (int i = 0; i < table1.Columns.Count; i++)
                {
                    c = table1.Columns[i];
                    var t11 = Tuple.Create(table1.TableName, c.ColumnName.ToUpper());
                    // Columns with an alias are written under it. Columns without an alias entry
                    // are written under their own name, which must already exist in resTable.
                    if (cAliases.ContainsKey(t11))
                    {
                        resRow[cAliases[t11]] = result_array1[i];
                    }
                    else
                    {
                        resRow[c.ColumnName] = result_array1[i];
                    }
                }
                for (int i = 0; i < table2.Columns.Count; i++)
                {
                    c = table2.Columns[i];
                    var t12 = Tuple.Create(table2.TableName, c.ColumnName.ToUpper());
                    if (cAliases.ContainsKey(t12))
                    {
                        resRow[cAliases[t12]] = result_array2[i];
                    }
                    else
                    {
                        resRow[c.ColumnName] = result_array2[i];
                    }
                }
                // Rows are added one at a time, so a parent with several matching children appears
                // once per match.
                resTable.Rows.Add(resRow);
            }
        }
    }
}
