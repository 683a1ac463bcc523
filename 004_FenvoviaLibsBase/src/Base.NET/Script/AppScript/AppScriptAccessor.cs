/*
 * Defines a script context whose nested engine module, during initialization, registers two script
 * variables typed as scAppScript and scAppScriptFormParameters and then calls RegisterUIVariables.
 */
using Reeb.SqlOM;
using System.Security.Cryptography;

namespace Fenvovia.Libs.Base.Script.AppScript
{
    public class poScriptAppScriptContext : poScriptContext<poScriptAppScriptContext.EngineModule>
    {
        public poScriptAppScriptContext()
        { }

        public class EngineModule : poScriptEngineModuleBase
        {
            /// <summary>
            /// Returns the same constant string on every access.
            /// </summary>
            protected internal override string UniqueID
            {
                get { return "{3D9AFABB-39A1-4325-BC32-653E12C0C5AA}"; }
            }


            protected override void Init()
            {
                base.Init();

                AddVariable("sc$AppScript", typeof(scAppScript), "Application Script", "Application Script", null);
                AddVariable("sc$FormParams", typeof(scAppScriptFormParameters), "Current Form Parameters", "Current Form Parameters", null);

                // Runs after the base initialization and after both variables above have been
                // added.
                RegisterUIVariables();
            }
        }
    }
}
