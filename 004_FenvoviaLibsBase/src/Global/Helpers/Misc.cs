/*
 * Holds serializable definitions for script-defined lookup filters and the column metadata they
 * produce. A lookup definition wraps a raw SQL text, builds a select query that uses it as a named
 * subquery, reads its column names by running it schema-only, and can deep-copy itself. Failures
 * while reading the schema are reported as a localized warning through an action logger rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Column metadata for a lookup table; the schema reader in this file fills in only Name.
    /// </summary>
    public class poScriptCustomSchemaColumn
    {
        public string Name { get; set; }
        public Fenvovia.Libs.Base.Schema.poSchemaDbFieldType FieldType { get; set; }
        public int Width { get; set; }
        public string Caption { get; set; }
        public Fenvovia.Libs.Base.Schema.poDbTableInfoControlType ControlType { get; set; }
        public string Provider { get; set; }
        public short Decimals { get; set; }
        public string DateFormat { get; set; }
        public int? MaxLength { get; set; }
    }

    [Serializable]
    public class poScriptCustomLookupFilterColumns
    {
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    [Serializable]
    public class poScriptCustomLookupFilterDefinition
    {
        public string Name { get; set; }
        /// <summary>
        /// Compared against 1: a value of 1 caps the query at 200 rows, any other value leaves it
        /// unlimited.
        /// </summary>
        public short IsMaster { get; set; }
        public string ReturnValue { get; set; }
        public string DisplayValue { get; set; }
        public string SQL { get; set; }
        public List<poScriptCustomLookupFilterColumns> LookupColumns { get; set; }
        public List<poScriptCustomFilterItem> LookupFilters { get; set; }

        public poScriptCustomLookupFilterDefinition()
        {
            LookupColumns = new List<poScriptCustomLookupFilterColumns>();
            LookupFilters = new List<poScriptCustomFilterItem>();
        }

        /// <summary>
        /// Wraps SQL as a subquery aliased by Name and selects the listed lookup columns, then
        /// appends ReturnValue and DisplayValue if the list lacks them. For example, columns Code
        /// and Name with ReturnValue "Id" and DisplayValue "Name" select Code, Name, Id.
        /// </summary>
        public Fenvovia.Libs.Base.SqlOM.poSelectQuery GetQuery()
        {
            Fenvovia.Libs.Base.SqlOM.poSelectQuery result = new Fenvovia.Libs.Base.SqlOM.poSelectQuery();

            if (IsMaster == 1)
                result.Top = 200;

            Reeb.SqlOM.FromTerm t = Reeb.SqlOM.FromTerm.SubQuery(this.SQL, this.Name);
            result.FromClause.BaseTable = t;

            var ReturnExist = 0;
            var DisplayExist = 0;

            foreach (var col in this.LookupColumns)
            {
                result.Columns.Add(new Reeb.SqlOM.SelectColumn(col.Name));
                // Plain string equality, so the match is case-sensitive and "id" does not count as
                // "Id".
                if (col.Name == this.ReturnValue)
                    ReturnExist = 1;
                if (col.Name == this.DisplayValue)
                    DisplayExist = 1;
            }
            if (ReturnExist == 0)
                result.Columns.Add(new Reeb.SqlOM.SelectColumn(this.ReturnValue));
            if (DisplayExist == 0)
                result.Columns.Add(new Reeb.SqlOM.SelectColumn(this.DisplayValue));

            return result;
        }

        /// <summary>
        /// The out logger is created on every call, so callers always get a non-null logger even on
        /// success.
        /// </summary>
        public List<poScriptCustomSchemaColumn> GetLookupTableSchemaColumns(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext, string lookupDefinitionName, out Fenvovia.Libs.Base.poActionLogger actionLogger)
        {
            actionLogger = new Fenvovia.Libs.Base.poActionLogger();
            List<poScriptCustomSchemaColumn> result = new List<poScriptCustomSchemaColumn>();
            try
            {
                // An empty SQL yields an empty list and no warning.
                if (!string.IsNullOrEmpty(this.SQL))
                {
                    Fenvovia.Libs.Base.Interfaces.IpoDbParser db = ((Fenvovia.Libs.Base.Interfaces.IpoObjectServices)appContext).GetService<Fenvovia.Libs.Base.Interfaces.IpoDbParser>();
                    var strSql = this.SQL;
                    Fenvovia.Libs.Base.Interfaces.poDbCommandArgs dbArgs = new Fenvovia.Libs.Base.Interfaces.poDbCommandArgs();
                    // Schema-only execution fetches the column layout without reading data rows.
                    dbArgs.SchemaOnly = true;
                    var ds = db.ExecuteResultSet(strSql, dbArgs);
                    foreach (DataColumn column in ds.Tables[0].Columns)
                    {
                        poScriptCustomSchemaColumn c = new poScriptCustomSchemaColumn();
                        c.Name = column.ColumnName;
                        result.Add(c);
                    }
                }
            }
            catch
            {
                var msg = Fenvovia.Libs.Base.Localization.poResourceMgr.appLibraryResourceMgr().GetString("String90");
                actionLogger.AddWarning(msg, lookupDefinitionName);
            }

            return result;
        }
        /// <summary>
        /// Columns are copied into new objects and each filter through its own Copy, so editing the
        /// copy's lists leaves this definition unchanged.
        /// </summary>
        public poScriptCustomLookupFilterDefinition Copy()
        {
            poScriptCustomLookupFilterDefinition c = new poScriptCustomLookupFilterDefinition();
            c.Name = this.Name;
            c.IsMaster = this.IsMaster;
            c.DisplayValue = this.DisplayValue;
            c.ReturnValue = this.ReturnValue;
            c.SQL = this.SQL;
            foreach(poScriptCustomLookupFilterColumns column in this.LookupColumns)
                c.LookupColumns.Add(new poScriptCustomLookupFilterColumns() { Name = column.Name, Caption = column.Caption});
            foreach (poScriptCustomFilterItem filter in this.LookupFilters)
                c.LookupFilters.Add(filter.Copy());
            return c;
        }
    }


}
