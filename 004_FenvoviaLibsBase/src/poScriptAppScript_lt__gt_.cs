#region Using directives

using System;
using Fenvovia.Libs.Base.Script.AppScript;

#endregion

namespace Fenvovia.Libs.Base.Script.AppScript
{
	/// <summary>
	/// Predstavuje skript, pro ktery je pripravena tridia vlastniho contextu nutnou pro implementaci
	/// efektivni prace s promennymi predavanymi do skriptu.
	/// </summary>
	[Serializable]
	public class poScriptAppScriptScript : poScript<poScriptAppScriptContext>
	{
	}
}
