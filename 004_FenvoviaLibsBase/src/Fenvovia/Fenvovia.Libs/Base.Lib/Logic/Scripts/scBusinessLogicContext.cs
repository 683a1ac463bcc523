/*
 * Defines the script context for business-logic scripts through a nested engine module. Init runs
 * the base initialisation first and then registers three script variables, each with an "sc$" name
 * and a type: the current method, the application script and the UI wrapper. UniqueID returns a
 * fixed GUID string for the module.
 */
using System.CodeDom;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Logic;
using Fenvovia.Libs.Base.Script;
using IpoUIContext = Fenvovia.Libs.Base.Script.Wrappers.scUI;

namespace Fenvovia.Libs.Base.Logic
{
    public class poScriptBusinessLogicContext : poScriptContext<poScriptBusinessLogicContext.EngineModule>
    {
        public class EngineModule : poScriptEngineModuleBase
        {
            #region Protected Overrides


            protected internal override string UniqueID
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return "{70605565-2B71-47EA-9890-6E87173BAF58}"; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void Init()
            {
                // The base Init runs before the three variables are added.
                base.Init();
                this.AddVariable("sc$Method", typeof(scMethod), "Current Method", "Method", "CurrentMethod");
                this.AddVariable("sc$AppScript", typeof(Script.AppScript.scAppScript), "Application Script", "Application Script");
                this.AddVariable("sc$UI", typeof(IpoUIContext), "UI", "UI");
            }


            #endregion
        }
    }
}
