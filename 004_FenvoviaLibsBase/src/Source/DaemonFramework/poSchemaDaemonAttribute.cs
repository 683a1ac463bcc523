/*
 * A class-level attribute, at most one per class and not inherited, that passes a domain and name
 * to its schema-item base and also carries an add-in identifier.
 */
using System;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Schema;

namespace Fenvovia.Libs.Base.Daemons
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class poSchemaDaemonAttribute : poRegisterSchemaItemAttribute
    {

        public poSchemaDaemonAttribute(string domain, string name, string addInID)
            : base(domain, name)
        {
            AddInID = addInID;
        }

        protected override void Init(Schema.poSchemaItem item, Type t)
        {
            // Delegates wholly to the base; AddInID is not applied to the item here.
            base.Init(item, t);
        }

        private string fAddInID;
        public string AddInID
        {
            get { return fAddInID; }
            set { fAddInID = value; }
        }

    }
}
