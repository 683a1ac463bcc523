#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Reeb.SqlOM;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Script.Engine;
using Fenvovia.Libs.Base.Script.Wrappers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.GlobalResources;
using Fenvovia.Libs.Base.Script.FileProviders;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.AppImports;
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Script.AppScript;
#endregion

namespace Fenvovia.Libs.Base.Script.ImportScript
{
	public class scImportScript : scAppScript
	{
		#region Fields

		Dictionary<string, object> flValues;
		List<Dictionary<string, object>> fatValues;
		poAppImportStorage objScenario;
		Dictionary<poAppImportRecUpdKind, List<string>> flIDs;

		#endregion

		#region Constructors

		/// <summary>
		/// Inicializuje nove instanci tridy scImportScript
		/// </summary>
		public scImportScript()
		{
		}

		#endregion

		#region Class Methods

		/// <summary>
		/// Inicializuje instanci skriptu
		/// </summary>
		/// <param name="appContext">Odkaz na aplikacni kontext</param>
		/// <param name="variableName">Jmeno promenne, ktera tato instance adresuje (napr. "cc$AppScript")</param>
		/// <param name="namedArgs">Pojmenovane argumenty instance</param>
		protected internal override void Init(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext, string variableName, Dictionary<string, object> namedArgs)
		{
			base.Init(appContext, variableName, namedArgs);
			if (namedArgs.ContainsKey("DicValues"))
				flValues = (Dictionary<string, object>)namedArgs["DicValues"];

			if (namedArgs.ContainsKey("BuffDicValues"))
				fatValues = (List<Dictionary<string, object>>)namedArgs["BuffDicValues"];

			if (namedArgs.ContainsKey("ImportScenario"))
				objScenario = (poAppImportStorage)namedArgs["ImportScenario"];

			if (namedArgs.ContainsKey("IDS"))
				flIDs = (Dictionary<poAppImportRecUpdKind, List<string>>)namedArgs["IDS"];
		}


		/// <summary>
		/// Vrati seznam pro jeden radek
		/// </summary>
		public Dictionary<string, object> GetDictionary()
		{
			return flValues;
		}

		/// <summary>
		/// Vrati celou data pro import.
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, object>[] GetBufferedDictionary()
		{
			return fatValues.ToArray();
		}

		/// <summary>
		/// Vrati scenar.
		/// </summary>
		/// <returns></returns>
		public poAppImportStorage GetScenario()
		{
			return objScenario;
		}


		#endregion


		#region Helpers


		protected void RecID_Inserted(string sID)
		{
			if (String.IsNullOrEmpty(sID) || flIDs == null)
				return;

			//Zapiseme pouze unikatni ID
			if (flIDs.ContainsKey(poAppImportRecUpdKind.Insert))
			{
				if (!flIDs[poAppImportRecUpdKind.Insert].Contains(sID))
				{
					flIDs[poAppImportRecUpdKind.Insert].Add(sID);
				}
			}
			else
			{
				flIDs.Add(poAppImportRecUpdKind.Insert, new List<string>(new string[] { sID }));
			}
		}


		protected void RecID_Updated(string sID)
		{
			if (String.IsNullOrEmpty(sID) || flIDs == null)
				return;

			//Zapiseme pouze unikatni ID
			if (flIDs.ContainsKey(poAppImportRecUpdKind.Update))
			{
				if (!flIDs[poAppImportRecUpdKind.Update].Contains(sID))
				{
					flIDs[poAppImportRecUpdKind.Update].Add(sID);
				}
			}
			else
			{
				flIDs.Add(poAppImportRecUpdKind.Update, new List<string>(new string[] { sID }));
			}
		}



		public object CheckRecordExists(string tableName, string keyFld, object value, string resFld)
		{
			return poSelectQuery.Select(AppContext, tableName, resFld, keyFld, value);
		}


		/// <summary>
		/// Vrati null pokud zaznam nenalezen
		/// Pokud existuje prave jeden zaznam, vrati hodnotu pole resField
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="whereFieldName"></param>
		/// <param name="whereFieldValue"></param>
		/// <param name="whereFieldName2"></param>
		/// <param name="whereFieldValue2"></param>
		/// <param name="resField"></param>
		/// <returns></returns>
		public object CheckSingleRecordExists(string tableName, string whereFieldName, object whereFieldValue, string whereFieldName2, object whereFieldValue2, string resField)
		{
			object result = null;

			poSelectQuery query = new poSelectQuery(tableName);
			query.AddColumns(new string[] { resField });
			query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(whereFieldName), query.ParameterValue(whereFieldValue), CompareOperator.Equal));
			query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(whereFieldName2), query.ParameterValue(whereFieldValue2), CompareOperator.Equal));

			DataTable dt = AppContext.Db.SqlOmExecuteResultSet(query).Tables[0];
			if (dt != null && dt.Rows.Count == 1)
			{
				result = dt.Rows[0][resField];
			}

			return result;
		}



		public object CheckSingleRecordExists(string tableName, string keyFld, object value, string resFld)
		{
			object[] objs = poSelectQuery.Select(AppContext, tableName, new string[] { resFld }, keyFld, value);
			if (objs != null)
				return objs[0];
			return null;
		}

		/// <summary>
		/// Pomocna funkce pro update decimalove prop v dataobjektu z decimal/string
		/// </summary>
		/// <param name="obj"> Persistovatelna trida</param>
		/// <param name="propName">Nazev propertky, ktera se ma nastavit</param>
		/// <param name="value">Hodnota ktera se prida v textove podobe (muze byt i null)</param>
		public void UpdateDecimalValue(poDataObject obj, string propName, string value)
		{
			if (poSys.IsNull(value))
			{
				obj.SetValue(propName, null);
				return;
			}

			decimal newValue;

			//prevedeme value na decimal
			if (decimal.TryParse(value, out newValue))
			{
				obj.SetValue(propName, newValue);
			}
			else
				throw new poException(poExceptionType.Application, String.Format(poStrings.InvalidValueFormat(), propName, value));
		}

		/// <summary>
		/// Pomocna funkce pro update Int16 prop v dataobjektu z Int16/string
		/// </summary>
		/// <param name="obj"> Persistovatelna trida</param>
		/// <param name="propName">Nazev propertky, ktera se ma nastavit</param>
		/// <param name="value">Hodnota ktera se prida v textove podobe (muze byt i null)</param>
		public void UpdateInt16Value(poDataObject obj, string propName, string value)
		{
			if (poSys.IsNull(value))
			{
				obj.SetValue(propName, null);
				return;
			}

			Int16 newValue;

			//prevedeme value na Int16
			if (Int16.TryParse(value, out newValue))
			{
				obj.SetValue(propName, newValue);
			}
			else
				throw new poException(poExceptionType.Application, String.Format(poStrings.InvalidValueFormat(), propName, value));
		}

		/// <summary>
		/// Pomocna funkce pro update Int32  prop v dataobjektu z Int32/string
		/// </summary>
		/// <param name="obj"> Persistovatelna trida</param>
		/// <param name="propName">Nazev propertky, ktera se ma nastavit</param>
		/// <param name="value">Hodnota ktera se prida v textove podobe (muze byt i null)</param>
		public void UpdateInt32Value(poDataObject obj, string propName, string value)
		{
			if (poSys.IsNull(value))
			{
				obj.SetValue(propName, null);
				return;
			}

			Int32 newValue;

			//prevedeme value na Int32
			if (Int32.TryParse(value, out newValue))
			{
				obj.SetValue(propName, newValue);
			}
			else
				throw new poException(poExceptionType.Application, String.Format(poStrings.InvalidValueFormat(), propName, value));
		}



		public string AppendLoggerWarnings(poActionLogger logger, string sWarnings)
		{
			string sData = sWarnings;
			if (logger.HasWarnings())
			{
				var lst = logger.GetWarnings();

				if (String.IsNullOrEmpty(sData))
				{
					sData = lst[0].MessageSignature;
				}
				else
				{
					sData = sData + ", " + lst[0].MessageSignature;
				}

				for (int i = 1; i < lst.Count; i++)
				{
					sData = sData + ", " + lst[i].MessageSignature;
				}
			}


			if (String.IsNullOrEmpty(sData))
			{
				return null;
			}
			return sData;
		}


		public List<string> AfterImport_GetInsertedIDs()
		{
			if (flIDs != null && flIDs.ContainsKey(poAppImportRecUpdKind.Insert))
			{
				return flIDs[poAppImportRecUpdKind.Insert];
			}
			else
			{
				return new List<string>();
			}
		}

		public List<string> AfterImport_GetUpdatedIDs()
		{
			if (flIDs != null && flIDs.ContainsKey(poAppImportRecUpdKind.Update))
			{
				return flIDs[poAppImportRecUpdKind.Update];
			}
			else
			{
				return new List<string>();
			}
		}
		#endregion


	}
}
