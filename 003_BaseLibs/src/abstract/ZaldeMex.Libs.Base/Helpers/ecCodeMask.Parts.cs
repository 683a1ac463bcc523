using Fenvovia.Libs.Base.Interfaces;
using EvriVex.Libs.Base.DataObjects;
using System.Collections.Generic;

namespace ZaldeMex.Libs.Base.Helpers
{
    public abstract partial class ecCodeMaskType
    {
        /// <summary>
        /// Τιμή του τμήματος για το αντικείμενο (μόνο τα τμήματα ερωτήματος έχουν)
        /// </summary>
        internal virtual string GetPartValue(IpoAppContext appContext, acDataObject dataObject)
        {
            return null;
        }
    }

    public partial class ecCodeMasksBase
    {
        /// <summary>
        /// Ειδική τιμή τμήματος που ορίζει ο πίνακας (π.χ. κατηγορία πελάτη); οι παράγωγες κλάσεις την παρέχουν
        /// </summary>
        protected virtual string GetSpecificPartCore(string part, string tableName, string fieldName, acDataObject dataObject, Dictionary<string, object> namedArgs)
        {
            return string.Empty;
        }
    }
}
