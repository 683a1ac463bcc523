/*
 * Builds the data structures that a script element's parameters need at run time: a one-row
 * DataTable holding the input values, a schema field description for each parameter, and a
 * read-only results table schema. A parameter's control type selects both the DataTable column
 * type and the schema field type, so the two switch statements must be changed together when a
 * control type is added. GetResultsTable calls GetParameterFieldInfo once per parameter. Lookup
 * parameters also carry provider and display settings taken from an optional custom filter item.
 */
using Fenvovia.Libs.Base.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Script {
	public class poScriptElementParser {
		private Base.Interfaces.IpoAppContext m_AppContext;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poScriptElementParser(Base.Interfaces.IpoAppContext appContext) {
			m_AppContext = appContext;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable GetElementParameters(poScriptElement element, Dictionary<string, Object> inArgs) {
			// The table is attached to a DataSet because constraint checking can be switched off
			// only through the DataSet; a standalone DataTable does not offer that switch.
			DataSet ds = new DataSet();
			DataTable parametersTable = new DataTable(element.Name);
			ds.Tables.Add(parametersTable);
			ds.EnforceConstraints = false;

			// LINQ OrderBy is stable, so parameters with equal Order keep their list order, and
			// the columns follow that order.
			foreach (poScriptParameter parameter in element.Parameters.OrderBy(p => p.Order)) {
				// The parameter name becomes the column name; a second parameter with the same
				// name would make Columns.Add throw DuplicateNameException.
				DataColumn col = new DataColumn(parameter.Name);
				col.Caption = parameter.Caption;

				// Maps each control to a CLR type. For example, CalcEdit becomes decimal, the
				// check box and yes/no controls become short, and all lookup controls become
				// string.
				switch (parameter.ControlType) {
					case poDbTableInfoControlType.EditText:
					case poDbTableInfoControlType.MemoEdit:
						col.DataType = typeof(string);
						break;
					case poDbTableInfoControlType.CalcEdit:
						col.DataType = typeof(decimal);
						break;
					case poDbTableInfoControlType.DateTime:
						col.DataType = typeof(DateTime);
						break;
					case poDbTableInfoControlType.CheckBox:
					case poDbTableInfoControlType.DefaultYesNo:
					case poDbTableInfoControlType.UnknownYesNo:
						col.DataType = typeof(short);
						break;
					case poDbTableInfoControlType.SpinEdit:
						col.DataType = typeof(int);
						break;
					case poDbTableInfoControlType.LookUpEdit:
					case poDbTableInfoControlType.LookUpTreeEdit:
					case poDbTableInfoControlType.LookUpMaster:
						col.DataType = typeof(string);
						break;
					default:
						// Any control type that is not listed skips the parameter completely, so
						// it gets no column and its inArgs value is dropped.
						continue;
				}
				col.AllowDBNull = true;
				// Only the exact value 1 makes the column non-nullable; every other value leaves
				// nulls allowed.
				if (parameter.Required == 1) {
					col.AllowDBNull = false;
				}
				parametersTable.Columns.Add(col);
			}

			DataRow row = parametersTable.NewRow();
			foreach(var pair in inArgs) {
				if (parametersTable.Columns.IndexOf(pair.Key) >= 0) {
					// DataRow converts the value to the column's type, and a value that cannot be
					// stored as that type makes this assignment throw.
					row[pair.Key] = pair.Value;
				}
			}
			parametersTable.Rows.Add(row);
			return parametersTable;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poDbTableFieldInfo GetParameterFieldInfo(poScriptParameter param) {
			poDbTableFieldInfo f = new poDbTableFieldInfo();
			f.Caption = param.Caption;
			f.ControlType = param.ControlType;

			switch (param.ControlType) {
				case poDbTableInfoControlType.EditText:
				case poDbTableInfoControlType.MemoEdit:
					f.FieldType = poSchemaDbFieldType.VarChar;
					// Text parameters are given a fixed size of 500.
					f.Size = 500;
					break;
				case poDbTableInfoControlType.CalcEdit:
					f.FieldType = poSchemaDbFieldType.Decimal;
					break;
				case poDbTableInfoControlType.DateTime:
					f.FieldType = poSchemaDbFieldType.DateTime;
					break;
				case poDbTableInfoControlType.CheckBox:
				case poDbTableInfoControlType.DefaultYesNo:
				case poDbTableInfoControlType.UnknownYesNo:
					f.FieldType = poSchemaDbFieldType.Int16;
					break;
				case poDbTableInfoControlType.SpinEdit:
					f.FieldType = poSchemaDbFieldType.Int32;
					break;
				case poDbTableInfoControlType.LookUpEdit:
				case poDbTableInfoControlType.LookUpTreeEdit:
				case poDbTableInfoControlType.LookUpMaster:
					// With a custom filter item, its display settings are copied. A lookup filter
					// definition then turns the field into a user lookup that shows the
					// definition's columns, each 75 wide, queries its SQL and uses its display and
					// return values. Without a custom filter item, the field falls back to
					// UseApplProvider = 1.
					if (param.CustomFilterItem != null) {
						f.DisplayInfo.UseApplProvider = param.CustomFilterItem.UseApplProvider;
						f.DisplayInfo.Caption = param.CustomFilterItem.Caption;
						if (param.CustomFilterItem.ControlType.HasValue) {
							f.DisplayInfo.ControlType = param.CustomFilterItem.ControlType.Value;
						}

						if (param.CustomFilterItem.LookupFilterDefinition != null) {
							List<poSchemaDbTableProviderColumnInfo> Columns = new List<poSchemaDbTableProviderColumnInfo>();

							foreach (poScriptCustomLookupFilterColumns c in param.CustomFilterItem.LookupFilterDefinition.LookupColumns) {
								Columns.Add(new poSchemaDbTableProviderColumnInfo() { Caption = c.Caption, Name = c.Name, Width = 75 });
							}

							// The whole definition object is stored under the IsUserLookUp flag,
							// so readers of that flag get the definition itself rather than a
							// boolean.
							f.Flags[poFilterItemFlags.IsUserLookUp] = param.CustomFilterItem.LookupFilterDefinition;
							f.DisplayInfo.ProviderColumns = Columns;
							f.DisplayInfo.ProviderDisplayField = param.CustomFilterItem.LookupFilterDefinition.DisplayValue;
							// This clears only the display provider name; the field's own
							// ProviderName is set from the parameter below.
							f.DisplayInfo.ProviderName = null;
							f.DisplayInfo.ProviderReturnField = param.CustomFilterItem.LookupFilterDefinition.ReturnValue;
							f.DisplayInfo.ProviderSQL = param.CustomFilterItem.LookupFilterDefinition.SQL;
						}
					} else {
						f.DisplayInfo.UseApplProvider = 1;
					}
					// A single-select lookup holds a Guid. MultiSelect == 1 changes the type to
					// VarChar, so that several selections are kept as text.
					f.FieldType = poSchemaDbFieldType.Guid;
					f.ProviderName = param.ProviderName;

					if (param.MultiSelect == 1) {
						f.FieldType = poSchemaDbFieldType.VarChar;
					}
					break;
			}
			f.Name = param.Name;
			return f;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public poSchemaDbTable GetResultsTable(poScriptElement element) {
			poSchemaDbTable t = new poSchemaDbTable();
			t.Name = "Results";
			t.VisibleMode = poSchemaDbTableVisibleMode.GridReadOnly;

			foreach (poScriptParameter param in element.Parameters) {
				poDbTableFieldInfo f = GetParameterFieldInfo(param);
				t.Fields.Add(f);
			}
			return t;
		}
	}
}
