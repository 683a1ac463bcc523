/*
 * Adds parameter binding to UpdateQuery: each value given to ParameterValue is stored in Args and
 * is referenced by the returned parameter expression.
 */
using Fenvovia.Libs.Base.Interfaces;
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.SqlOM
{
    public class poUpdateQuery : UpdateQuery
    {
        poDbCommandArgs _args;

        public poDbCommandArgs Args { get => _args; set => _args = value; }

        /// <summary>
        /// Each instance gets its own Args, so parameters from one update never leak into another.
        /// </summary>
        public poUpdateQuery()
        {
            Args = new poDbCommandArgs();
        }

        public poUpdateQuery(string tableName) : base(tableName)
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
