using System;
using System.Data;

namespace Fenvovia.Libs.Base.DataObjects
{
    public partial class poDataObject
    {
        /// <summary>
        /// The data row was read from or saved to the database.
        /// </summary>
        public bool ExistsInBackend()
        {
            return this.DataRow.HasVersion(DataRowVersion.Original);
        }

        /// <summary>
        /// Checks the rules added to the owner collection at run time (e.g. by customization); throws when one fails.
        /// </summary>
        internal void CheckRuntimeRuleInternal()
        {
            string errors = null;
            foreach (poDataObjectFieldRuleBase rule in this.Owner.Rules)
            {
                string res = rule.CheckField(this);
                if (!string.IsNullOrEmpty(res))
                {
                    if (!string.IsNullOrEmpty(errors))
                    {
                        errors += Environment.NewLine;
                    }
                    errors += res;
                }
            }

            if (!string.IsNullOrEmpty(errors))
            {
                throw new poException(poExceptionType.System, errors);
            }
        }
    }
}
