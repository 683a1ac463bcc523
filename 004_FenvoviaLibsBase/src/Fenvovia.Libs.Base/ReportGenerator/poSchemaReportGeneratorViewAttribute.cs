/*
 * Marks a class with a domain and name, handing both to the base registration attribute unchanged.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Schema;
using System;

namespace Fenvovia.Libs.Base.ReportGenerator
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class poSchemaReportGeneratorViewAttribute : poRegisterSchemaItemAttribute
    {
        public poSchemaReportGeneratorViewAttribute(string domain, string name) : base(domain, name) { }

        /// <summary>
        /// Adds nothing beyond the base Init, so items get the base setup.
        /// </summary>
        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
        }
    }
}
