/*
 * Adds parameter binding to DeleteQuery: every value passed to ParameterValue is stored in Args,
 * and the returned parameter expression refers to it through whatever AddValue returns.
 */
using Fenvovia.Libs.Base.Interfaces;
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.SqlOM
{
    public class poDeleteQuery : DeleteQuery
    {
        poDbCommandArgs _args;

        public poDbCommandArgs Args { get => _args; set => _args = value; }

        /// <summary>
        /// Both constructors create a fresh Args, so parameters are never shared between query
        /// instances.
        /// </summary>
        public poDeleteQuery()
        {
            Args = new poDbCommandArgs();
        }

        public poDeleteQuery(string tableName) : base(tableName)
        {
            Args = new poDbCommandArgs();
        }

        public SqlExpression ParameterValue(object value)
        {
            // add parameter
            return SqlExpression.Parameter(this.Args.AddValue(value));
        }
    }
}
