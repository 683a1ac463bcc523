/*
 * Class attribute that registers a scheduler action under a domain and name; all its behaviour
 * comes from the base attribute.
 */
using Fenvovia.Libs.Base.Schema;
using System;

namespace Fenvovia.Libs.Base.Scheduler
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class poSchemaSchedulerTaskActionAttribute : poRegisterSchemaItemAttribute
    {
        public poSchemaSchedulerTaskActionAttribute(string domain, string name)
            : base(domain, name)
        {
        }

        protected override void Init(poSchemaItem item, Type t)
        {
            base.Init(item, t);
        }
    }
}
