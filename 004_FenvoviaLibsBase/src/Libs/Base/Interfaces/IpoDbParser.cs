/*
 * A SQL parser contract for text with poDbCommandArgs. It can parse to a string, parse and
 * replace, or execute and fill DataSets, mostly with a poDbParserResolve callback. One
 * ExecuteResultSet overload takes an explicit IpoDb. Both attributes name
 * poDbParserQueryArgumentHandler.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.SqlOM;
using System;
using System.Collections.Generic;
using System.Data;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(Kernel.poDbParserQueryArgumentHandler))]
    [poServiceObjectServer("Fenvovia", typeof(Kernel.poDbParserQueryArgumentHandler))]
    public interface IpoDbParser
    {
        /// <summary>
        /// resolve defaults to null only on the two ExecuteResultSet overloads. Every other method
        /// that takes it requires it.
        /// </summary>
        DataSet ExecuteResultSet(string text, poDbCommandArgs args, Action<poDbParserResolve> resolve = null);
        DataSet ExecuteResultSet(IpoDb db, string text, poDbCommandArgs args, Action<poDbParserResolve> resolve = null);
        DataSet SqlOmExecuteResultSet(poSelectQuery selectQuery, Action<poDbParserResolve> resolve);
        string ParseSQL(string text, poDbCommandArgs args, Action<poDbParserResolve> resolve);
        /// <summary>
        /// This overload also takes a dictionary from string names to string and object pairs
        /// holding arguments that are already resolved, plus a resolveValue flag.
        /// </summary>
        string ParseSQL(string text, poDbCommandArgs args, Dictionary<string, Tuple<string, object>> resolvedArgs, Action<poDbParserResolve> resolve, bool resolveValue);
        string ParseSQLAndReplace(string text);
        void FillDataSet(DataSet dataSet, string text, poDbCommandArgs args, Action<poDbParserResolve> resolve);
    }
}
