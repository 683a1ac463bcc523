/*
 * Marks a class as a data collector schema item registered by domain and name. The three-argument
 * form also stores the KPI flag under "IsKPI".
 */
using System;


namespace Fenvovia.Libs.Base.DataCollector
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class poSchemaDataCollectorAttribute : Schema.poRegisterSchemaItemAttribute
    {
        public poSchemaDataCollectorAttribute(string domain, string name)
            : base(domain, name)
        {
        }
        public poSchemaDataCollectorAttribute(string domain, string name, bool enableKpi)
            : base(domain, name)
        {
            NamedArgs["IsKPI"] = enableKpi;
        }
        /// <summary>
        /// Adds nothing to the base initialization.
        /// </summary>
        protected override void Init(Schema.poSchemaItem item, Type t)
        {
            base.Init(item, t);
        }
    }
}
