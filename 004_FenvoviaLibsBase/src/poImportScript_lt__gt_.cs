#region Using directives

using System;
using Fenvovia.Libs.Base.Script.ImportScript;

#endregion

namespace Fenvovia.Libs.Base.Script.ImportScript
{
	/// <summary>
	/// Predstavuje skript, pro ktery je pripravena tridia vlastniho contextu nutnou pro implementaci
	/// efektivni prace s promennymi predavanymi do skriptu.
	/// </summary>
	[Serializable]
	public class poImportScript : poScript<poImportScriptContext>
	{
	}
}
