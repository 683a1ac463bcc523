#region Using directives

using System.Collections.Generic;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Script.Engine;
using Fenvovia.Libs.Base.Script.Wrappers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.GlobalResources;
using Fenvovia.Libs.Base.Script.ImportScript;

#endregion

namespace Fenvovia.Libs.Base.Script.AppScript
{
	/// <summary>
	/// Predstavuje instanci skriptu.
	/// </summary>
	public class scAppScript : scScriptObject
	{
		protected poScript _Script;
        #region Constructors

		/// <summary>
		/// Inicializuje nove instanci tridy scAppScript
		/// </summary>
		public scAppScript() : base(null)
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
			_Script = (poScript)namedArgs["@@Script"];
		}


		#endregion

	}

	/// <summary>
	/// Parameters used by form in metod run
	/// </summary>
	public class scAppScriptFormParameters : scScriptObject
	{
		IpoForm iForm;
		scForm sForm;
		scMethodParameters oParameters;

		#region Constructors

		/// <summary>
		/// Inicializuje nove instanci tridy scAppScriptFormParameters
		/// </summary>
		public scAppScriptFormParameters() : base(null)
		{
		}

		#endregion

		#region Class Methods

		/// <summary>
		/// Inicializuje instanci scenare
		/// </summary>
		/// <param name="appContext">Odkaz na aplikacni kontext</param>
		/// <param name="variableName">Jmeno promenne, ktera tato instance adresuje (napr. "cc$AppScript")</param>
		/// <param name="namedArgs">Pojmenovane argumenty instance</param>
		protected internal override void Init(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext, string variableName, Dictionary<string, object> namedArgs)
		{
			base.Init(appContext, variableName, namedArgs);

			Parameters = new scMethodParameters(namedArgs);
		}


		#endregion

		public scMethodParameters Parameters
		{
			get { return oParameters; }
			private set { oParameters = value; }
		}

		public object BrowserRecords
		{
			get
			{
				return Parameters["##BrowserRecords"];
			}
		}

		public object FormCollection
		{
			get
			{
				return Parameters["##FormCollection"];
			}
		}

		public object FormCustomObjectData
		{
			get
			{
				return Parameters["##FormCustomObjectData"];
			}
		}

		public object FormType
		{
			get
			{
				return Parameters["##FormType"];
			}
		}


		public scForm Form
		{
			get
			{
				if (iForm == null)
				{
					iForm = Parameters["##Form"] as IpoForm;
					sForm = new scForm(iForm);
				}

				return sForm;
			}
		}

		public object MasterID
		{
			get
			{
				return Parameters["##MasterID"];
			}
		}
	}
}
