/*
 * Declares a keyed query: a script, named parameters and a connection, run for a DataSet or a
 * single value.
 */
using System;
using System.Collections.Generic;
using System.Data;

using ZaldeMex.DesktopApp.Classes;

namespace ZaldeMex.DesktopApp.Interfaces
{
    public interface IQuery
    {
        string Key { get; set; }
        string Script { get; set; }
        Dictionary<string, object> Params { get; set; }
        DbConnection Connection { get; set; }

        DataSet Execute();
        /// <summary>
        /// The struct constraint plus Nullable return lets the typed form report no value as null.
        /// </summary>
        Nullable<T> ExecuteScalar<T>() where T : struct;
        string ExecuteScalar();
    }
}
