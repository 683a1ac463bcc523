/*
 * Abstract export source. Callers read field definitions through Fields and rows through NextRow,
 * and both forward to protected methods that each subclass implements.
 */
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    public abstract class poExportParser
    {

        #region [ API ]
        protected abstract poParserRow GetNextRow();

        public poParserRow NextRow()
        {
            return GetNextRow();
        }

        protected abstract List<poImportExportField> GetFields();

        public List<poImportExportField> Fields()
        {
            return GetFields();
        }
        #endregion
    }
}
