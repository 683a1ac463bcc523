/*
 * Subclasses poObject without adding members, declaring only a public parameterless constructor.
 */
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base
{
    public class acObject : poObject
    {
        #region Constructors

        public acObject()
        {
            // Nothing to do.
        }

        #endregion
    }
}
