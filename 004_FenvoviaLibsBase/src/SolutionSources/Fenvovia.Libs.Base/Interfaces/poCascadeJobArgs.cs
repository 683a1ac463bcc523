using System;
using System.Data;

namespace Fenvovia.Libs.Base.Interfaces
{
    public class poCascadeJobArgs
    {
        /// <summary>
        /// Delegate for validating the tables of a cascade delete before the objects are deleted.
        /// </summary>
        /// <param name="tables">The tables whose records are to be deleted.</param>
        /// <param name="acctionLogger">The logger of the cascade actions.</param>
        public delegate void ValidateBeforeDelete(string[] tables, poActionLogger acctionLogger);

        public string Tablename { get; set; }
        public int Depth { get; set; }
        public string ID { get; set; }
        public DataTable VirtualRelationships;
        public poActionLogger ActionLogger { get; set; }
        public ValidateBeforeDelete FuncValidateBeforeDelete;

    }
}
