/*
 * Defines a lookup for a report filter: base SQL, the columns to show, the column whose value is
 * returned, the column that is displayed, and nested filters. GetQuery wraps the SQL as a subquery
 * aliased by Name and selects the lookup columns. It adds the return and display columns when the
 * list lacks them. GetLookupTableSchemaColumns runs the same SQL for schema only to list its
 * column names. Copy rebuilds both lists, and OnDeserialization fills in a default column width
 * after loading.
 */
using dds2eYY6XeLotWE327;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base;
using Reeb.SqlOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
namespace Fenvovia.Libs.Base.Helpers {
	#pragma warning disable 1591

	/// <summary>
	/// Business report column lookup filter definition
	/// </summary>
    [Serializable]
    public class poCustomReportLookupFilterDefinition : IDeserializationCallback
    {

        /// <summary>
        /// Both lists start empty rather than null, so GetQuery and Copy can iterate them on a
        /// fresh instance.
        /// </summary>
        public poCustomReportLookupFilterDefinition()
        {
            this.LookupColumns = new List<poCustomReportLookupFilterColumns>();
            this.LookupFilters = new List<poCustomReportFilterItem>();
        }

        #region Public properties


        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
		public string Name { get {
			return _name;} 
		set { _name = value; } }

		private string _name;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is master.
        /// </summary>
        /// <value>
        /// <c>1</c> if this instance is master; otherwise, <c>0</c>.
        /// </value>
		public short IsMaster { get {
			// Compared only against 1 in GetQuery, where it caps the lookup at 200 rows; any other
			// value leaves the row count open.
			return _isMaster;} 
		set { _isMaster = value; } }

		private short _isMaster;
        /// <summary>
        /// Gets or sets the return value.
        /// </summary>
        /// <value>
        /// The return value.
        /// </value>
        public string ReturnValue { get {
			return _returnValue;} 
		set { _returnValue = value; } }

		private string _returnValue;

        /// <summary>
        /// Gets or sets the display value.
        /// </summary>
        /// <value>
        /// The display value.
        /// </value>
        public string DisplayValue { get {
			return _displayValue;} 
		set { _displayValue = value; } }

		private string _displayValue;

        /// <summary>
        /// Gets or sets the SQL.
        /// </summary>
        /// <value>
        /// The SQL.
        /// </value>
        public string SQL { get {
			// Raw SQL text that GetQuery uses as a subquery and GetLookupTableSchemaColumns runs
			// directly.
			return _sql;} 
		set { _sql = value; } }

		private string _sql;
        /// <summary>
        /// Gets or sets the lookup columns.
        /// </summary>
        /// <value>
        /// The lookup filter columns.
        /// </value>
        public List<poCustomReportLookupFilterColumns> LookupColumns { get {
			return _lookupColumns;} 
		set { _lookupColumns = value; } }

		private List<poCustomReportLookupFilterColumns> _lookupColumns;

        /// <summary>
        /// Gets or sets the lookup filters.
        /// </summary>
        /// <value>
        /// The lookup filters.
        /// </value>
        public List<poCustomReportFilterItem> LookupFilters { get {
			return _lookupFilters;} 
		set { _lookupFilters = value; } }

		private List<poCustomReportFilterItem> _lookupFilters;
        #endregion
		/// <summary>
        /// Gets the query.
        /// </summary>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public poSelectQuery GetQuery()
        {
            poSelectQuery ReportQuery = new poSelectQuery();
            if (this.IsMaster == 1)
                ReportQuery.Top = 200;


            // The subquery alias is Name, so Name must be usable as a table alias in the generated
            // SQL.
            FromTerm subQ = FromTerm.SubQuery(this.SQL, this.Name);
            ReportQuery.FromClause.BaseTable = subQ;

            int FoundReturn = 0;
            int FoundDisplay = 0;

            // Columns are selected in list order. A column is flagged when its name matches
            // ReturnValue or DisplayValue exactly, including case.
            foreach (poCustomReportLookupFilterColumns lookupColumn in this.LookupColumns)
            {
                ReportQuery.Columns.Add(new SelectColumn(lookupColumn.Name));

                if (lookupColumn.Name == this.ReturnValue)
                    FoundReturn = 1;

                if (lookupColumn.Name == this.DisplayValue)
                    FoundDisplay = 1;
            }


            // The return and display columns are appended only when missing. For example, with
            // columns [Id, Code], ReturnValue "Id" and DisplayValue "Descr", the query selects Id,
            // Code, Descr.
            if (FoundReturn == 0)
                ReportQuery.Columns.Add(new SelectColumn(this.ReturnValue));

            if (FoundDisplay == 0)
                ReportQuery.Columns.Add(new SelectColumn(this.DisplayValue));

            return ReportQuery;
        }
        /// <summary>
        /// Gets the lookup table schema columns.
        /// </summary>
        /// <param name="appContext">The app context.</param>
        /// <param name="lookupDefinitionName">Name of the lookup definition.</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public List<poCustomReportSchemaColumn> GetLookupTableSchemaColumns(IpoAppContext appContext, string lookupDefinitionName, out poActionLogger actionLogger)
        {
            // A new logger is created on every call, so callers see only this call's warnings.
            actionLogger = new poActionLogger();

            List<poCustomReportSchemaColumn> lookupTableColumns = new List<poCustomReportSchemaColumn>();

            try
            {
                // Null or empty SQL gives an empty list and no warning.
                if (!string.IsNullOrEmpty(this.SQL))
                {

                    IpoDbParser arDbParser = appContext.GetService<IpoDbParser>();


                    string sql = this.SQL;

                    poDbCommandArgs cmdArgs = new poDbCommandArgs();
                    // SchemaOnly asks the parser for column metadata, so the lookup rows are not
                    // fetched. Only the first result table is read.
                    cmdArgs.SchemaOnly = true;

                    DataSet myTempDs = arDbParser.ExecuteResultSet(sql, cmdArgs);

                    foreach (DataColumn myColumn in myTempDs.Tables[0].Columns)
                    {
                        poCustomReportSchemaColumn schemaColumn = new poCustomReportSchemaColumn();
                        schemaColumn.Name = myColumn.ColumnName;
                        lookupTableColumns.Add(schemaColumn);
                    }
                }


            }
            catch
            {
                string msg = rFYNeNNy4CmJctMO3o.CTAEK6Qluq();
                actionLogger.AddWarning(msg, lookupDefinitionName);
            }

            return lookupTableColumns;

        }

        /// <summary>
        /// Returns a separate definition. Each lookup column is rebuilt from its Name, Caption and
        /// Width, and each filter is duplicated through its own Copy, so editing the copy's lists
        /// leaves this instance's lists untouched.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public poCustomReportLookupFilterDefinition Copy()
        {

            poCustomReportLookupFilterDefinition myDefinition = new poCustomReportLookupFilterDefinition();
            myDefinition.Name = this.Name;
            myDefinition.IsMaster = this.IsMaster;
            myDefinition.DisplayValue = this.DisplayValue;
            myDefinition.ReturnValue = this.ReturnValue;
            myDefinition.SQL = this.SQL;

            foreach (poCustomReportLookupFilterColumns col in this.LookupColumns)
            {
                poCustomReportLookupFilterColumns myLookupFilterColumn = new poCustomReportLookupFilterColumns();
                myLookupFilterColumn.Name = col.Name;
                myLookupFilterColumn.Caption = col.Caption;
                myLookupFilterColumn.Width = col.Width;
                myDefinition.LookupColumns.Add(myLookupFilterColumn);
            }

            foreach (poCustomReportFilterItem filter in this.LookupFilters)
            {
                myDefinition.LookupFilters.Add(filter.Copy());
            }


            return myDefinition;

        }

        /// <summary>
        /// Runs after the object graph is deserialized. It gives a width of 120 to every lookup
        /// column stored without one, so code reading Width after loading finds a value. A null
        /// list is skipped.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]public void OnDeserialization(object sender)
        {

            if (this.LookupColumns != null)
            {
                for (int i = 0; i < this.LookupColumns.Count; i++)
                {

                    poCustomReportLookupFilterColumns column = this.LookupColumns[i];

                    if (!column.Width.HasValue)
                        column.Width = 120;
                }
            }
        }

    }

}
