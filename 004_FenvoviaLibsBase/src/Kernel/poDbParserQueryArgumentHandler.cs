/*
 * Rewrites SQL text by replacing placeholders of the form @$AREA$NAME with generated command
 * parameters, then runs the query against the application database. Init must run first, because
 * the execute methods, the profile lookup and unhandled placeholder resolution all read
 * m_AppContext. Each execute or fill method passes a poSys.CloneObject of the arguments to
 * ParseSQLCommand, which appends one parameter per distinct placeholder. ParseSQLAndReplace
 * instead selects a database-specific section and writes resolved values into the text as
 * literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.ServiceModel;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.Kernel
{
    class poDbParserQueryArgumentHandler : IpoDbParser, IpoAppContextInit
    {
        private IpoAppContext m_AppContext;

        void IpoAppContextInit.Init(IpoAppContext a)
        {
            m_AppContext = a;
        }
        /// <summary>
        /// Parse SQL1() - List of available argments fot SQL commands
        /// </summary>
        /// <param name="sql">SQL Command</param>
        /// <returns>Rewrote SQL Command</returns>
        public string ParseSQLCommand(string sql, poDbCommandArgs cmdArgs, Action<poDbParserResolve> onResolve)
        {
            return ParseSQL(sql, cmdArgs, new Dictionary<string, Tuple<string, object>>(), onResolve, true);
        }
        /// <summary>
        /// Extended function
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="cmdArgs"></param>
        /// <param name="repeated"></param>
        /// <param name="onResolve"></param>
        /// <param name="callEvents"></param>
        /// <returns></returns>
        public string ParseSQL(string sql, poDbCommandArgs cmdArgs, Dictionary<string, Tuple<string, object>> repeated, Action<poDbParserResolve> onResolve, bool callEvents)
        {

            // The areas are handled in this fixed order, and for each one the loop repeats until
            // no placeholder of that area remains.
            string[] Areas = { "SYSTEM", "CONTEXT", "ZOOM", "SESSION" };
            for (int j = 0; j < Areas.Length; j++)
            {
                int beginIntex = -1;
                int endIntex = -1;
                do
                {
                    // The search runs on an upper-cased copy, so @$session$ matches too, and the
                    // index found is then applied to the original text.
                    beginIntex = sql.ToUpper().IndexOf("@$" + Areas[j] + "$");
                    if (beginIntex != -1)
                    {
                        endIntex = beginIntex + 1;
                        // The match extends over letters, digits and dollar signs, so in "x =
                        // @$CONTEXT$USER_ID" the underscore ends it and foundText is
                        // "@$CONTEXT$USER".
                        for (int i = beginIntex + 1; i < sql.Length; i++)
                        {
                            if (!char.IsLetterOrDigit(sql, i) && sql[i] != '$')
                                break;
                            endIntex = i;
                        }
                        string foundText = sql.Substring(beginIntex, endIntex - beginIntex + 1);
                        string paramName = poSys.UniqueString10();
                        object paramValue = null;
                        // A placeholder already seen in this call, or already in the dictionary
                        // the caller passed, reuses its parameter name and value, so it is
                        // resolved and added to cmdArgs only once.
                        if (repeated.ContainsKey(foundText))
                        {
                            paramName = repeated[foundText].Item1;
                            paramValue = repeated[foundText].Item2;
                        }
                        else
                        {
                            //Add to commands
                            var cmds = foundText.Split('$');
                            var r = new poDbParserResolve();
                            r.Type = Areas[j].ToUpper();
                            if (r.Type == "ZOOM")
                                r.Command = "";
                            // The last dollar-separated piece is the name: "@$SESSION$USERID"
                            // splits into "@", "SESSION" and "USERID", giving Command "USERID".
                            r.Command = cmds[cmds.Length - 1].ToUpper();
                            // The caller's onResolve runs first, and setting Handled skips the
                            // schema application's ParseQueryArgument. With callEvents false
                            // neither runs and Value stays null.
                            if (callEvents)
                            {
                                if (onResolve != null)
                                    onResolve(r);
                                if (!r.Handled)
                                    m_AppContext.SchemaApplication.ParseQueryArgument(r);
                            }
                            paramValue = r.Value;
                            cmdArgs.Add(new poDbCommandArg("@" + paramName, paramValue));
                            repeated[foundText] = new Tuple<string, object>(paramName, paramValue);
                        }
                        // Remove and then Insert at the same index swap the placeholder for the
                        // parameter reference, and the next search starts again from the beginning
                        // of the text.
                        sql = sql.Remove(beginIntex, endIntex - beginIntex + 1);
                        sql = sql.Insert(beginIntex, "@" + paramName);
                    }
                }
                while (beginIntex != -1);
            }
            return sql;
        }
        DataSet IpoDbParser.ExecuteResultSet(string sql, poDbCommandArgs cmdArgs, Action<poDbParserResolve> onResolve)
        {
            // ParseSQLCommand appends the generated parameters to the object that CloneObject
            // returned, and that same object is sent with the rewritten SQL.
            cmdArgs = poSys.CloneObject(cmdArgs);
            return m_AppContext.Db.ExecuteResultSet(ParseSQLCommand(sql, cmdArgs, onResolve), cmdArgs);
        }
        // TItle: ExecuteResultSet
        DataSet IpoDbParser.ExecuteResultSet(IpoDb db, string sql, poDbCommandArgs cmdArgs, Action<poDbParserResolve> onResolve)
        {
            cmdArgs = poSys.CloneObject(cmdArgs);
            // When poSys.IsNull reports db as null, the application's default database is used
            // instead.
            if (poSys.IsNull(db))
                return m_AppContext.Db.ExecuteResultSet(ParseSQLCommand(sql, cmdArgs, onResolve), cmdArgs);
            return db.ExecuteResultSet(ParseSQLCommand(sql, cmdArgs, onResolve), cmdArgs);
        }
        DataSet IpoDbParser.SqlOmExecuteResultSet(poSelectQuery q, Action<poDbParserResolve> onResolve)
        {
            // Outside a transaction the query is marked ReadUncommitted before rendering; inside
            // one, the flag keeps whatever value the caller set.
            if (!m_AppContext.Db.InTransaction)
                q.ReadUncommitted = true;
            string sql = m_AppContext.Db.SqlOmRender.RenderSelect(q);
            poDbCommandArgs cmdArgs = poSys.CloneObject(q.Args);
            return m_AppContext.Db.ExecuteResultSet(ParseSQLCommand(sql, cmdArgs, onResolve), cmdArgs);
        }
        // TItle: ParseSQL
        string IpoDbParser.ParseSQL(string sql, poDbCommandArgs cmdArgs, Action<poDbParserResolve> onResolve)
        {
            return ParseSQLCommand(sql, cmdArgs, onResolve);
        }
        //TItle: FillDataSet
        void IpoDbParser.FillDataSet(DataSet ds, string sql, poDbCommandArgs cmdArgs, Action<poDbParserResolve> onResolve)
        {
            cmdArgs = poSys.CloneObject(cmdArgs);
            m_AppContext.Db.FillDataSet(ds, ParseSQLCommand(sql, cmdArgs, onResolve), cmdArgs);
        }
        // TItle: ParseSQLAndReplace
        string IpoDbParser.ParseSQLAndReplace(string sql)
        {
            string sql2 = PrepareSQLProfile(sql);
            poDbCommandArgs cmdArgs = new poDbCommandArgs();
            cmdArgs.SchemaOnly = true;
            Dictionary<string, Tuple<string, object>> repeated = new Dictionary<string, Tuple<string, object>>();
            // PrepareSQLProfile returns null when no matching section exists, and that null is
            // then returned unchanged.
            if (!string.IsNullOrWhiteSpace(sql2))
            {
                sql2 = ParseSQL(sql2, cmdArgs, repeated, null, true);
                foreach (poDbCommandArg item in cmdArgs)
                {
                    // Strings and dates become quoted literals with embedded quotes doubled, so
                    // O'Brien is written as 'O''Brien'. Other values are inserted as
                    // Convert.ToString gives them.
                    if (item.Value is string || item.Value is DateTime)
                        sql2 = sql2.Replace(item.Name, "'" + Convert.ToString(item.Value).Replace("'", "''") + "'");
                    else
                        sql2 = sql2.Replace(item.Name, Convert.ToString(item.Value));
                }
            }
            return sql2;

        }

        // TItle: PrepareSQlProfile
        private string PrepareSQLProfile(string sql)
        {
            // Text without a #SQLQUERY marker is returned as it is, so plain SQL passes straight
            // through.
            if (poSys.IsNull(sql) ||
                !sql.Contains("#SQLQUERY"))
                return sql;
            // A section tagged with the current DbType is preferred over the #SQLQUERY ALL#
            // section, and the tag match ignores case.
            string tag = "#SQLQUERY " + m_AppContext.Db.DbType.ToString() + "#";
            int pos = sql.IndexOf(tag, StringComparison.InvariantCultureIgnoreCase);
            int pos2 = 0;
            if (pos == -1)
            {
                tag = "#SQLQUERY ALL#";
                pos = sql.IndexOf(tag, StringComparison.InvariantCultureIgnoreCase);
                if (pos == -1)
                    return null;
            }
            // The text from the end of the tag up to #SQLEND# is returned with its surrounding
            // spaces, and a missing end marker gives null.
            pos += tag.Length;
            sql = sql.Substring(pos);
            pos2 = sql.IndexOf("#SQLEND#", StringComparison.InvariantCultureIgnoreCase);
            if (pos2 == -1)
                return null;
            return sql.Substring(0, pos2);

        }
    }
}
