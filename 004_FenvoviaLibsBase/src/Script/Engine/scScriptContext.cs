#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Reeb.SqlOM;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Script.Wrappers;
using Fenvovia.Libs.Base.Script.Engine;
using Fenvovia.Libs.Base.Script.FileProviders;
using Fenvovia.Libs.GlobalResources;
using Fenvovia.Libs.Base.SqlOM;
using Newtonsoft.Json;
using Fenvovia.Libs.Base.AppImports;
using Newtonsoft.Json.Linq;

#endregion

namespace Fenvovia.Libs.Base.Script.Engine
{
	/// <summary>
	/// Slouzi pro pristup k prostredi a metodam legislativy
	/// </summary>
	public class scScriptContext : scScriptObject
	{
		
		#region Fields

		Fenvovia.Libs.Base.Interfaces.IpoAppContext uiAppContext;
		poScript koScript;
		scDataObjectsFactory cDataObjects;
		scDictionary CallArgsStorage;
		#endregion
	
		#region Constructors

		/// <summary>
		/// Inicializuje script context
		/// </summary>
		/// <param name="variableKey">Jmeno promenne pro tento kontext pod kterou je publikovan ve skriptu</param>
		public scScriptContext(string variableKey) : base(variableKey)
		{
			CallArgs = new scDictionary();
		}
	
		#endregion

		protected internal override void Init(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext, string variableName, Dictionary<string, object> namedArgs)
		{
			base.Init(appContext, variableName, namedArgs);
			uiAppContext = appContext;
			this.DataObjects = new scDataObjectsFactory(appContext);

			if (namedArgs.ContainsKey("@@CallArgs"))
				CallArgs = namedArgs["@@CallArgs"] as scDictionary;
			else
				CallArgs = new scDictionary();

			koScript = (poScript)namedArgs["@@Script"];

		}


		/// <summary>
		/// Napise zpravu do lokalniho logu systemu
		/// </summary>
		/// <param name="message">Zprava pro log</param>
		public void WriteLog(string message)
		{
			poSys.WriteLog(poSysLogScale.Normal, message);
		}

		/// <summary>
		/// Zavola metodu nad konkretnim objektem. Metoda musi byt definovana v Auxiliary
		/// Pokud je metoda volana nad contextem studenta a zadosti o studium hleda se metora v auxiliary generalization,
		/// kde je definovano spolecne chovani pro niy. Pokud neni metoda nalezena ani zde hledaji se dalsi auxiliary,
		/// ktere student a zadost dedi
		/// </summary>
		/// <param name="domain"> Domena objektu</param>
		/// <param name="name">Nazev instance</param>
		/// <param name="methodName">Nazev metody</param>
		/// <param name="args">Proedavany agrumenty</param>
		/// <returns>Vraci NULL nebo navratovou hodnotu metody</returns>
		public object CallObjectMethod(string domain, string name, string methodName, params object[] args)
		{
			return uiAppContext.CallObjectMethod(domain, name, methodName, args);
		}


		/// <summary>
		/// Zavola server a metodu daneho objektu definovanou v legislative pro danou roli persony
		/// Dle persony je v serveru spustena konkretni metoda dedicna ci vlastni legislativy.
		/// </summary>
		/// <param name="domain">Domena objektu s metodou vlastni legislativy dle role persony</param>
		/// <param name="name">Nazev instance dle role persony - muze byt null - pokud se vola metoda</param>
		/// <param name="methodName">Nazev metody</param>
		/// <param name="args">Argumenty ktere jsou posilany volane metode na server</param>
		/// <returns>Vraci NULL nebo navratovou hodnotu metody</returns>
		public object CallObjectProxyMethod(string domain, string name, string methodName, params object[] args)
		{
			return uiAppContext.CallObjectProxyMethod(domain, name, methodName, args);
		}

		/// <summary>
		/// Metoda by mela byt spolecne pouzita na klientovi i na serveru
		/// </summary>
		/// <param name="resp"></param>
		/// <returns></returns>
		public object JsonDeserialize(string resp)
		{
			return poSys.JsonConvertDeserialize<object>(resp);
		}

		/// <summary>
		/// Serializuje data typovane pro strukturu
		/// </summary>
		/// <param name="graph"></param>
		/// <returns></returns>
		public string JsonSerialize(object graph)
		{
			return poSys.JsonConvertSerialize(graph);
		}

		/// <summary>
		/// Deserializuje data z binarniho pole do podoby objektu
		/// </summary>
		/// <param name="data"></param>
		/// <param name="compress"></param>
		/// <returns></returns>
		public object Deserialize(byte[] data, bool compress)
		{
			return poSys.Deserialize(data, compress);
		}

		/// <summary>
		/// Serializuje objekt do podoby binarniho pole
		/// </summary>
		/// <param name="graph"></param>
		/// <param name="compress"></param>
		/// <returns></returns>
		public byte[] Serialize(object graph, bool compress)
		{
			return poSys.Serialize(graph, compress);
		}

		/// <summary>
		/// Nedostupna property pro scripty
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool IsNullOrEmpty(object value)
		{
			if (value is Newtonsoft.Json.Linq.JToken)
			{
				Newtonsoft.Json.Linq.JToken jToken = value as Newtonsoft.Json.Linq.JToken;
				if (jToken == null)
					return true;
				
				if ((jToken.Type == JTokenType.Array && !jToken.HasValues) ||
					(jToken.Type == JTokenType.Object && !jToken.HasValues) ||
					(jToken.Type == JTokenType.String && jToken.ToString() == String.Empty) ||
					(jToken.Type == JTokenType.Date && jToken.ToString() == String.Empty) ||
					(jToken.Type == JTokenType.Guid && jToken.ToString() == String.Empty) ||
					(jToken.Type == JTokenType.Integer && jToken.ToString() == String.Empty) ||
					(jToken.Type == JTokenType.Float && jToken.ToString() == String.Empty) ||
					(jToken.Type == JTokenType.Boolean && jToken.ToString() == String.Empty) ||
					(jToken.Type == JTokenType.Null)
				)
					return true;
				
				return false;
			}

			return poSys.IsNull(value);

		}

		/// <summary>
		/// Ploche zaokrouhleni
		/// </summary>
		/// <param name="d"></param>
		/// <param name="precision"></param>
		/// <returns></returns>
		public decimal DecimalRound(decimal d, int precision)
		{
			Int16 i16Precision = 0;

			if (precision < 0)
				i16Precision = 0;
			else if (precision > Int16.MaxValue)
				i16Precision = Int16.MaxValue;
			else
				i16Precision = Convert.ToInt16(precision);
			
			return poSys.DecimalRound(d, i16Precision);
		}

		/// <summary>
		/// Manager pro pristup k datovym objektum
		/// </summary>
		public scDataObjectsFactory DataObjects
		{
			get { return cDataObjects; }
			private set { cDataObjects = value; }
		}

		/// <summary>
		/// ID prihlaseneho uzivatele
		/// </summary>
		public string UserID
		{
			get { return AppContext.Info.UserID; }
		}

        public string UserName
        {
            get { return AppContext.SystemParams.UserName; }
        }

		/// <summary>
		/// ID kontaktu prihlaseneho uzivatele
		/// </summary>
		public string ContactID
		{
			get { return AppContext.Info.ContactID; }
		}

		/// <summary>
		/// CustGroupID prihlaseneho uzivatele
		/// </summary>
		public string CustGroupID
		{
			get { return AppContext.Info.CustGroupID; }
		}

		/// <summary>
		/// Identifikuje zde se script vykonava v Operacni Pameti
		/// </summary>
		public bool IsServerContext
		{
			get { return AppContext.IsServer; }
		}

		public Fenvovia.Libs.Base.Interfaces.IpoAppContext GetAppContext()
		{
			return AppContext;
		}

		/// <summary>
		/// Seznam argumentu predanych do scriptu pri volani
		/// Z tohoto planu je mozne CallArgs priradit do jine promenne.
		/// </summary>
		public scDictionary CallArgs
		{
			get { return CallArgsStorage; }
			set { CallArgsStorage = value; }
		}

		public object GetConstant(string constName)
		{
			object retVal = null;
			poScriptConstant sConst = koScript.Constants.FirstOrDefault(p => String.Compare(p.Name, constName, true) == 0);
			if (sConst != null)
			{
				retVal = sConst.ConstText;
			}
			return retVal;
		}

		public object CallScript(string domain, string name, scDictionary args)
		{			
			poSelectQuery qSelect = new poSelectQuery("poAppScripts");
			qSelect.Columns.Add(new SelectColumn("*"));
			qSelect.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poDescription"), qSelect.ParameterValue(name), CompareOperator.Equal));
			if (!String.IsNullOrEmpty(domain))
				qSelect.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poDomain"), qSelect.ParameterValue(domain), CompareOperator.Equal));

			DataTable dtScript = AppContext.Db.SqlOmExecuteResultSet(qSelect).Tables[0];

			if (dtScript.Rows.Count != 1)
				throw new poException(poExceptionType.System, String.Format(poStrings.ScriptNotFound(), name));

			Dictionary<string, object> ndArgs = new Dictionary<string, object>();
			ndArgs["@@CallArgs"] = args;
			return AppContext.CallObjectMethod("Fenvovia", "AppScript", "Run", dtScript.Rows[0]["poData"], ndArgs);
		}

		public void DebugWrite(string message)
		{
			poSys.WriteLog(poSysLogScale.Script, message);
		}

		public object LookupGetKeyValue(string lookupProviderName, string fieldName, object fieldValue)
		{
			return poDbTableLookUpArray.GetKeyValue(AppContext, lookupProviderName, fieldName, fieldValue);
		}

		public string LookupGetDisplayValue(string lookupProviderName, object keyValue)
		{
			return poDbTableLookUpArray.GetDisplayValue(AppContext, lookupProviderName, keyValue);
                }

                /// <summary>
		/// Factory pro vytovreni provideru pro praci se souborama v textovem formatu.
		/// </summary>
		public scFileTextProvider CreateFileTextProvider()
		{
			return new scFileTextProvider();
		}

		/// <summary>
		/// Factory pro vytovreni provideru pro praci se souborama v XML formatu.
		/// </summary>
		public scFileXmlProvider CreateFileXmlProvider()
		{
			return new scFileXmlProvider();
		}

		/// <summary>
		/// Factory pro vytovreni provideru pro praci se souborama v excelovskem excelovskym formatu.
		/// </summary>
		public scFileExcelProvider CreateFileExcelProvider()
		{
			return new scFileExcelProvider();
		}

		/// <summary>
		/// Ziska hodnotu pomocnou domeny
		/// </summary>
		/// <param name="domain"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		public object GetMappingValue(string domain, object keyValue)
		{
			return poSys.GetMappingValue(AppContext, domain, keyValue);
		}

		/// <summary>
		/// Trygetmapping value - pokud nenajde klic nevrati vyjimku. Implicitne vraci null
		/// </summary>
		/// <param name="domain"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		public object TryGetMappingValue(string domain, object keyValue)
		{
			return poSys.TryGetMappingValue(AppContext, domain, keyValue);
		}

		public object TryGetMappingValueWithDefault(string domain, object keyValue, object defaultValue)
		{
			return poSys.TryGetMappingValueWithDefault(AppContext, domain, keyValue, defaultValue);
		}
	}
}
