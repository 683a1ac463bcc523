/*
 * Wraps a DataSet built from a custom object definition and tracks whether it has been edited. The
 * constructor hooks the new-row, row-changed and column-changed events of each table in the set,
 * and each of these events sets IsDirty and raises DirtyChange. New rows also receive default
 * values from the matching schema table.
 */
namespace Fenvovia.Libs.Base.Customization {
    using System;
    using System.Data;
    using System.Linq;
    using Fenvovia.Libs.Base.Schema;

    public class poCustomDataSetExtensions {
        public poCustomDataSetExtensions(DataSet dataset, poCustomizationCustomObjectData customObject) {
            CustomDataSet = dataset;
            CustomObject = customObject;
            RegisterEventHandlers();
        }

        public DataSet CustomDataSet {
            get;
            private set;
        }

        /// <summary>
        /// Only ever set to true here; callers reset it through the public setter.
        /// </summary>
        public bool IsDirty {
            get;
            set;
        }

        public event Action DirtyChange;


        private void RaiseDirtyChange() {
            if (DirtyChange != null)
                DirtyChange();
        }

        /// <summary>
        /// Only tables present at construction are hooked, so tables added later are not tracked.
        /// </summary>
        private void RegisterEventHandlers() {
            foreach (DataTable table in CustomDataSet.Tables) {
                table.TableNewRow += new DataTableNewRowEventHandler(TableNewRow);
                table.RowChanged += new DataRowChangeEventHandler(RowChanged);
                table.ColumnChanged += new DataColumnChangeEventHandler(ColumnChanged);
            }
        }

        private void ColumnChanged(object sender, DataColumnChangeEventArgs e) {
            IsDirty = true;
            RaiseDirtyChange();
        }

        private void RowChanged(object sender, DataRowChangeEventArgs e) {
            IsDirty = true;
            RaiseDirtyChange();
        }

        private void TableNewRow(object sender, DataTableNewRowEventArgs e) {
            IsDirty = true;
            RaiseDirtyChange();

            // Table names are matched ignoring case.
            poSchemaDbTable table = CustomObject.DbTables.FirstOrDefault(p => string.Compare(p.Name, e.Row.Table.TableName, true) == 0);

            if (table == null)
                return;

            foreach (poSchemaDbTableField field in table.Fields) {
                if (!poSys.IsNull(field.DefaultValue)) {
                    // Only non-empty string defaults are applied, because a non-string default
                    // becomes null under the as-cast and is skipped. The "@@NewGuid" marker is
                    // replaced with a fresh sequential GUID; any other string is copied into the
                    // column named by the upper-cased field name.
                    if (!string.IsNullOrEmpty(field.DefaultValue as string)) {
                        if (poSys.Compare(field.DefaultValue, "@@NewGuid"))
                            e.Row[field.Name.ToUpper()] = poSys.SequentialGuid();
                        else
                            e.Row[field.Name.ToUpper()] = field.DefaultValue;
                    }
                }
            }
        }
        public poCustomizationCustomObjectData CustomObject {
            get;
            private set;
        }

    }
}
