/*
 * Registers a script engine module for import scripts; when it initializes, it publishes
 * scImportScript under the script variable "sc$ImportScript" and then registers the UI variables.
 */
#region Using directives

using System;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Script.Engine;
using Fenvovia.Libs.Base.Script.Wrappers;

#endregion

namespace Fenvovia.Libs.Base.Script.ImportScript
{
	/// <summary>
	/// Kontext scriptu.
	/// </summary>
	public class poImportScriptContext : poScriptContext<poImportScriptContext.EngineModule>
	{
		/// <summary>
		/// Modul scriptoveho enginu agendy.
		/// </summary>
		public class EngineModule : poScriptEngineModuleBase
		{
			protected internal override String UniqueID => "AE75EB86-2A13-4497-9D3B-50BC845C9E27";

			protected override void Init()
			{
				base.Init();
				// Scripts refer to the import helpers by this exact name, so renaming it breaks
				// any script that uses it.
				AddVariable("sc$ImportScript", typeof(scImportScript), "Import Script", "Import Script");
				RegisterUIVariables();
			}
		}
	}
}
