/*
 * Turns a flat DataTable whose column names read prefix.field into one dictionary per row, keyed
 * by field. Columns whose prefix matches the main table name, ignoring case, sit at the top level,
 * and each other prefix gets a nested dictionary. Null cells become empty strings.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fenvovia.Libs.Base.SqlOM.Extend
{
    public class poConverts
    {
        public static Dictionary<string, List<Dictionary<string, object>>> ToStructure(DataTable dt, string mainTable)
        {
            var result = new List<Dictionary<string, object>>();

            // Sorting by name keeps same-prefix columns adjacent, so the preKey check starts one
            // nested dictionary per prefix; e.g. Cust.Id, Order.Id, Cust.Name sorts to Cust.Id,
            // Cust.Name, Order.Id.
            var columns = dt.Columns.Cast<DataColumn>().OrderBy(x => x.ColumnName);
            for (var i = 0; i < dt.Rows.Count; i++)
            {
                var temp = new Dictionary<string, object>();
                var tempChid = new Dictionary<string, object>();
                var preKey = "";
                foreach (var col in columns)
                {
                    var pKey = col.ColumnName.Split('.')[0];
                    // A column name without a dot makes this index throw.
                    var key = col.ColumnName.Split('.')[1];
                    if (mainTable.ToUpper() == pKey.ToUpper())
                    {
                        temp[key] = dt.Rows[i].IsNull(col.ColumnName) ? string.Empty : dt.Rows[i][col.ColumnName];
                    }
                    else
                    {
                        if (pKey != preKey)
                        {
                            tempChid = new Dictionary<string, object>();
                        }
                        preKey = pKey;
                        tempChid[key] = dt.Rows[i].IsNull(col.ColumnName) ? string.Empty : dt.Rows[i][col.ColumnName];
                        temp[pKey] = tempChid;
                    }
                }
                result.Add(temp);
            }
            return new Dictionary<string, List<Dictionary<string, object>>> { { mainTable, result } };
        }
    }
}
