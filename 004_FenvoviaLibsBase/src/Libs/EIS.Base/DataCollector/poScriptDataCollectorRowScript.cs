/*
 * Defines a serializable row script typed to its own context, whose nested engine module registers
 * the two variables, sc$Row for the current data row and sc$Filters for the report filters, that
 * such scripts can use.
 */
using System;
using Fenvovia.Libs.Base.Script;
using System.Windows.Markup;

namespace Fenvovia.Libs.Base.DataCollector
{
    [Serializable()]
    public class poScriptDataCollectorRowScript : poScript<poScriptDataCollectorRowContext>
    {

    }
    public class poScriptDataCollectorRowContext : poScriptContext<poScriptDataCollectorRowContext.EngineModule>
    {
        // Script Engine Module
        public class EngineModule : poScriptEngineModuleBase
        {
            // Unique ID
            protected internal override string UniqueID
            {
                get
                {
                    // The identifier is a fixed braced GUID string, so every call returns the same
                    // value.
                    return "{" + "1481F7C3-B87C-4465-86A5-33391726DADB" + "}";
                }
            }

            // Initialization
            protected override void Init()
            {
                // The base initialization runs before the two variables below are added.
                base.Init();

                // Add Variables
                AddVariable("sc$Row", typeof(Script.Wrappers.scDataRow), "Current DataRow", "DataRow", "CurrentRow");
                AddVariable("sc$Filters", typeof(Script.Wrappers.scReportFiltes), "Report Filters", "Filters", "ReportFilters");
            }
        }
    }
}
