/*
 * Holds a user-defined report: its flags, audit fields, access rights and a
 * poCustomReportDefinition of tables, columns and sort, group and filter items. Validation runs
 * through the IDataErrorInfo indexer, which CheckIsValid calls for each public read/write property
 * before it checks each nested item. The schema helpers take a table's SQL and rewrite the
 * placeholder tokens (user parts, numbered parameters, form parameters) into real parameters bound
 * to DBNull. They then ask the app context to run "GetQuerySchema" and turn the returned
 * DataColumns into schema columns with display widths. Copy builds a new instance with a fresh ID,
 * cloned data and new access-right IDs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using System.ComponentModel.DataAnnotations;
using Fenvovia.Libs.Base.Schema;
using System.Data;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace Fenvovia.Libs.Base.Helpers
{
    //---------------------------------------------------
    // Custom report info
    //---------------------------------------------------

    [Serializable]
    public class poCustomReportInfo : IDataErrorInfo
    {
        /// <summary>
        /// Backing field for Description, so the setter can also push the value into the report
        /// template title.
        /// </summary>
        private string _description;

        public string ID { get; set; }
        public string Module { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Setting Description copies the value into Data.ReportTemplate.Title when both exist.
        /// Replacing Data later does not re-sync the title; it follows only when Description is
        /// assigned again.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                if (this.Data != null && this.Data.ReportTemplate != null)
                {
                    this.Data.ReportTemplate.Title = _description;
                }
            }
        }
        public string Group { get; set; }
        /// <summary>
        /// Output-kind flags are Int16 values with 0 meaning off. CheckIsValid needs at least one
        /// of the five to be non-zero, and the constructor turns IsGrid on.
        /// </summary>
        public Int16 IsGrid { get; set; }
        public Int16 IsPivot { get; set; }
        public Int16 IsReport { get; set; }
        public Int16 IsKPI { get; set; }
        public Int16 IsExport { get; set; }
        public Nullable<DateTime> CreationDate { get; set; }
        public Nullable<DateTime> UpdateDate { get; set; }
        public string CreationUsrsID { get; set; }
        public string UpdateUsrsID { get; set; }
        public string MenuItemCaption { get; set; }
        public string MenuItemPath { get; set; }
        public poCustomReportDefinition Data { get; set; }
        /// <summary>
        /// Defaults to 1 in the constructor, and Copy forces it back to 1 whatever the source held.
        /// </summary>
        public Int16 UserHasRight { get; set; }
        public List<poCustomReportAccessRight> AccessRights { get; set; }
        public Int16 IsDefault { get; set; }
        /// <summary>
        /// Starts as an empty list. Copy does not carry it over, so a copy keeps the empty list
        /// from the constructor.
        /// </summary>
        public List<string> SessionAutoCompleteParams { get; set; }

        /// <summary>
        /// Every collection is created here so that validation and Copy can iterate them without
        /// null checks. ID gets a new sequential GUID on each construction, copies included.
        /// </summary>
        public poCustomReportInfo()
        {
            this.ID = poSys.SequentialGuid();
            this.IsGrid = 1;
            this.UserHasRight = 1;
            this.IsDefault = 0;
            this.Data = new poCustomReportDefinition();
            this.AccessRights = new List<poCustomReportAccessRight>();
            this.SessionAutoCompleteParams = new List<string>();
        }

        /// <summary>
        /// Always null, so no object-level error is reported through this interface; all messages
        /// come from the per-property indexer.
        /// </summary>
        string IDataErrorInfo.Error { get { return null; } }

        /// <summary>
        /// Returns an empty string when the property is valid or when the name is not one of
        /// Module, Name or Data. For Data, later checks overwrite errMsg, so only the last failing
        /// check is reported. Example: two root tables plus a table with no columns yields only the
        /// "columns empty" message.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                string errMsg = string.Empty;
                switch (columnName)
                {
                    case "Module":
                        if (string.IsNullOrEmpty(this.Module))
                        {
                            // The Module message is formatted with the raw property name, while
                            // Name and Data use localized labels.
                            errMsg = string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsNoneValue, columnName);
                        }
                        break;

                    case "Name":
                        if (string.IsNullOrEmpty(this.Name))
                        {
                            errMsg = string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsNoneValue, Fenvovia.Libs.Base.Localization.Translator.Name);
                        }
                        break;

                    // Checks run in order. A null Data or an empty table list stops at once, while
                    // the root-table, alias and column checks can all run and overwrite one
                    // another.
                    case "Data":
                        if (this.Data == null)
                        {
                            errMsg = string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsNoneValue, Fenvovia.Libs.Base.Localization.Translator.SysData);
                            break;
                        }
                        if (this.Data.Tables.Count == 0)
                        {
                            errMsg = Fenvovia.Libs.Base.Localization.Translator.CustomReportsTablesEmpty;
                            break;
                        }

                        // A root table is one with an empty ParentTableID, and more than one is
                        // rejected. Zero roots passes this check; the duplicate-alias check runs
                        // only when there are not several roots.
                        if (this.Data.Tables.FindAll(p => string.IsNullOrEmpty(p.ParentTableID)).Count > 1)
                        {
                            errMsg = Fenvovia.Libs.Base.Localization.Translator.CustomReportsParentTables;
                        }
                        else
                        {
                            // Tables are grouped by Name, which acts as the alias. When several
                            // names repeat, the message names the last duplicate group found.
                            var tablesAliases = this.Data.Tables.GroupBy(p => p.Name).ToList();
                            foreach (var tableAlias in tablesAliases)
                            {
                                if (tableAlias.Count() > 1)
                                {
                                    errMsg = string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsAliasTableUnique, tableAlias.Key);
                                }
                            }
                        }

                        // Lists every table whose ID is not the TableID of any column. Example:
                        // tables A and B with columns only from A gives the message for "B".
                        var tableIDsInColumns = this.Data.Columns.Select(m => m.TableID).Distinct().ToList();
                        var tablesNotInColumns = this.Data.Tables.FindAll(p => !(tableIDsInColumns.Contains(p.ID)));
                        if (tablesNotInColumns != null && tablesNotInColumns.Count > 0)
                        {
                            string sTableNotColumn = string.Join(", ", tablesNotInColumns.Select(m => m.Name).ToList());
                            errMsg = string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsColumsEmptyForTables, sTableNotColumn);
                        }

                        break;
                }
                return errMsg;
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when nothing fails; otherwise one message per line.
        /// Reflection picks every public instance property that can be read and written and passes
        /// its name to the indexer, though only Module, Name and Data produce messages.
        /// </summary>
        public string CheckIsValid()
        {
            string errMsg = null;

            PropertyInfo[] arrPropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo oPropertyInfo in arrPropertyInfos)
            {
                if (oPropertyInfo.CanWrite && oPropertyInfo.CanRead)
                {
                    string propName = oPropertyInfo.Name;
                    string validationResult = ((IDataErrorInfo)this)[propName];
                    if (!string.IsNullOrEmpty(validationResult))
                    {
                        errMsg += validationResult + Environment.NewLine;
                    }
                }
            }

            // A report must be at least one of grid, pivot, report, KPI or export.
            if ((this.IsGrid == 0) && (this.IsPivot == 0) && (this.IsReport == 0) && (this.IsKPI == 0) && (this.IsExport == 0))
            {
                errMsg += Fenvovia.Libs.Base.Localization.Translator.CustomReportsReportNotSet + Environment.NewLine;
            }

            // Nested items are checked in display order (SortNumber for tables, Order for the
            // rest), so messages appear in that order. Each message gets a localized suffix naming
            // the table, column or order number. SortInfo, GroupInfo and FilterInfo must be
            // non-null here.
            if (this.Data != null)
            {
                foreach (poCustomReportTable c in this.Data.Tables.OrderBy(p => p.SortNumber))
                {
                    string sTableCheck = c.CheckIsValid();
                    if (!string.IsNullOrEmpty(sTableCheck))
                    {
                        errMsg += sTableCheck + string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsClassContent, c.Name) + Environment.NewLine;
                    }
                }

                foreach (poCustomReportColumn col in this.Data.Columns.OrderBy(p => p.Order))
                {
                    string sColCheck = col.CheckIsValid();
                    if (!string.IsNullOrEmpty(sColCheck))
                    {
                        errMsg += sColCheck + string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsColumnContent, col.Name) + Environment.NewLine;
                    }
                    // A column's hyperlink is validated only when one is set, and its message gets
                    // its own suffix.
                    if (!poSys.IsNull(col.HyperLink))
                    {
                        sColCheck = col.HyperLink.CheckIsValid();
                        if (!string.IsNullOrEmpty(sColCheck))
                        {
                            errMsg += sColCheck + string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsColumnHyperlink, col.Name) + Environment.NewLine;
                        }
                    }
                }

                foreach (poCustomReportSortItem si in this.Data.SortInfo.OrderBy(p => p.Order))
                {
                    string sSiCheck = si.CheckIsValid();
                    if (!string.IsNullOrEmpty(sSiCheck))
                    {
                        errMsg += sSiCheck + string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsSortContent, si.Order) + Environment.NewLine;
                    }
                }

                foreach (poCustomReportGroupItem gi in this.Data.GroupInfo.OrderBy(p => p.Order))
                {
                    string sGiCheck = gi.CheckIsValid();
                    if (!string.IsNullOrEmpty(sGiCheck))
                    {
                        errMsg += sGiCheck + string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsGroupContent, gi.Order) + Environment.NewLine;
                    }
                }

                foreach (poCustomReportFilterItem fi in this.Data.FilterInfo.OrderBy(p => p.Order))
                {
                    string sFiCheck = fi.CheckIsValid();
                    if (!string.IsNullOrEmpty(sFiCheck))
                    {
                        errMsg += sFiCheck + string.Format(Fenvovia.Libs.Base.Localization.Translator.CustomReportsFilterContent, fi.Order) + Environment.NewLine;
                    }
                }
            }

            return errMsg;
        }

        /// <summary>
        /// Returns the SQL of the table with the given ID, or an empty string when none matches.
        /// Data must be non-null.
        /// </summary>
        public string GetTableSchemaQuery(string tblID)
        {
            string sSql = string.Empty;
            var ttbl = this.Data.Tables.Find(p => p.ID == tblID);
            if (ttbl != null)
            {
                sSql = ttbl.SQL;
            }
            return sSql;
        }

        /// <summary>
        /// A null or empty ID returns an empty string before any search; otherwise it returns the
        /// first matching table's Name, or empty when none matches.
        /// </summary>
        public string GetTableName(string tblID)
        {
            string sName = string.Empty;
            if (string.IsNullOrEmpty(tblID))
            {
                return sName;
            }
            var ttbl = this.Data.Tables.Find(p => p.ID == tblID);
            if (ttbl != null)
            {
                sName = ttbl.Name;
            }
            return sName;
        }

        /// <summary>
        /// Looks up a column by Name, not Caption, and returns the first match's Caption, or an
        /// empty string.
        /// </summary>
        public string GetColumnCaption(string colName)
        {
            string sName = string.Empty;
            if (string.IsNullOrEmpty(colName))
            {
                return sName;
            }
            var column = this.Data.Columns.Find(p => p.Name == colName);
            if (column != null)
            {
                sName = column.Caption;
            }
            return sName;
        }

        /// <summary>
        /// Resolves the table's SQL, rewrites it through GetSqlSchemaString, then asks the
        /// "CustomReports" object to run GetQuerySchema with the report's DBType, ConnectionString,
        /// the rewritten SQL and the filled args. Any exception is swallowed and the columns built
        /// so far are returned, so the result may be empty or partial.
        /// </summary>
        public List<poCustomReportSchemaColumn> GetTableSchemaColumns(IpoAppContext appContext, string tblID)
        {
            List<poCustomReportSchemaColumn> resCols = new List<poCustomReportSchemaColumn>();
            try
            {
                string sSql = GetTableSchemaQuery(tblID);

                Dictionary<string, Tuple<string, object>> resArgs;
                poDbCommandArgs args = new poDbCommandArgs();
                // Must run before the remote call: it marks args as schema-only and adds a DBNull
                // parameter for each placeholder the rewritten SQL now names.
                sSql = GetSqlSchemaString(appContext, sSql, args, out resArgs);

                if (!string.IsNullOrEmpty(sSql))
                {
                    DataSet ds = appContext.CallObjectMethod<DataSet>("Fenvovia", "CustomReports", "GetQuerySchema", new object[] { this.Data.DBType, this.Data.ConnectionString, sSql, args });
                    // Only the first table of the returned DataSet is read.
                    foreach (DataColumn dc in ds.Tables[0].Columns)
                    {
                        poCustomReportSchemaColumn col = new poCustomReportSchemaColumn();
                        //--
                        col.Name = dc.ColumnName;
                        // Non-string columns keep width 80. Strings map by MaxLength: up to 50
                        // gives 120, up to 120 gives 240, and longer values use the length itself.
                        // Examples: 100 gives 240 and 500 gives 500; an unset DataColumn.MaxLength
                        // of -1 gives 120.
                        col.Width = 80;
                        if (dc.DataType == typeof(string))
                        {
                            col.FieldType = poSchemaDbFieldType.VarChar;
                            if (dc.MaxLength <= 50)
                            {
                                col.Width = 120;
                            }
                            else if (dc.MaxLength <= 120)
                            {
                                col.Width = 240;
                            }
                            else
                            {
                                col.Width = dc.MaxLength;
                            }
                            col.MaxLength = dc.MaxLength;
                        }
                        else if (dc.DataType == typeof(Int16))
                        {
                            col.FieldType = poSchemaDbFieldType.Int16;
                        }
                        else if (dc.DataType == typeof(Int32))
                        {
                            col.FieldType = poSchemaDbFieldType.Int32;
                        }
                        else if (dc.DataType == typeof(Int64))
                        {
                            col.FieldType = poSchemaDbFieldType.Int64;
                        }
                        else if (dc.DataType == typeof(decimal))
                        {
                            col.FieldType = poSchemaDbFieldType.Decimal;
                            // Decimal columns always start with zero decimals, since the
                            // DataColumn carries no scale.
                            col.Decimals = 0;
                        }
                        else if (dc.DataType == typeof(DateTime))
                        {
                            col.FieldType = poSchemaDbFieldType.DateTime;
                        }
                        else if (dc.DataType == typeof(byte[]))
                        {
                            col.FieldType = poSchemaDbFieldType.Blob;
                        }

                        // Types not listed above are still added, with the default FieldType and
                        // width 80.
                        resCols.Add(col);
                    }
                }
            }
            catch
            {

            }
            return resCols;
        }


        /// <summary>
        /// Takes raw SQL instead of a table ID and does no placeholder rewriting, passing null args
        /// to GetQuerySchema. Unlike the table variant, it does not copy MaxLength for strings and
        /// it drops binary columns. Exceptions are swallowed the same way.
        /// </summary>
        public List<poCustomReportSchemaColumn> GetQuerySchemaColumns(IpoAppContext appContext, string sql)
        {
            List<poCustomReportSchemaColumn> resCols = new List<poCustomReportSchemaColumn>();
            try
            {
                if (!string.IsNullOrEmpty(sql))
                {
                    var ds = appContext.CallObjectMethod<DataSet>("Fenvovia", "CustomReports", "GetQuerySchema", new object[] { this.Data.DBType, this.Data.ConnectionString, sql, null });
                    foreach (DataColumn dc in ds.Tables[0].Columns)
                    {
                        poCustomReportSchemaColumn col = new poCustomReportSchemaColumn();
                        //--
                        col.Name = dc.ColumnName;
                        col.Width = 80;
                        if (dc.DataType == typeof(string))
                        {
                            col.FieldType = poSchemaDbFieldType.VarChar;
                            if (dc.MaxLength <= 50)
                            {
                                col.Width = 120;
                            }
                            else if (dc.MaxLength <= 120)
                            {
                                col.Width = 240;
                            }
                            else
                            {
                                col.Width = dc.MaxLength;
                            }
                        }
                        else if (dc.DataType == typeof(Int16))
                        {
                            col.FieldType = poSchemaDbFieldType.Int16;
                        }
                        else if (dc.DataType == typeof(Int32))
                        {
                            col.FieldType = poSchemaDbFieldType.Int32;
                        }
                        else if (dc.DataType == typeof(Int64))
                        {
                            col.FieldType = poSchemaDbFieldType.Int64;
                        }
                        else if (dc.DataType == typeof(decimal))
                        {
                            col.FieldType = poSchemaDbFieldType.Decimal;
                            col.Decimals = 0;
                        }
                        else if (dc.DataType == typeof(DateTime))
                        {
                            col.FieldType = poSchemaDbFieldType.DateTime;
                        }
                        else if (dc.DataType == typeof(byte[]))
                        {
                            col.FieldType = poSchemaDbFieldType.Blob;
                            // Skips the Add, so byte[] columns never appear in the result.
                            continue;
                        }

                        resCols.Add(col);
                    }
                }
            }
            catch
            {

            }
            return resCols;
        }

        public static string GetSqlSchemaString(IpoAppContext appContext, string sSql, poDbCommandArgs args, out Dictionary<string, Tuple<string, object>> resArgs)
        {
            args.SchemaOnly = true;
            string res = sSql;
            var userParts = GetUserParts();

            resArgs = new Dictionary<string, Tuple<string, object>>();
            if (!string.IsNullOrWhiteSpace(res))
            {
                // resArgs is passed only to the parser; the later steps here pass null, so nothing
                // else is recorded in it.
                res = appContext.GetService<IpoDbParser>().ParseSQL(res, args, resArgs, null, false);

                foreach (var userPart in userParts)
                {
                    // Replace removes every occurrence of the token. No token is a substring of
                    // another: "@$UserPart1$" does not occur inside "@$WUserPart1$" because of the
                    // "W".
                    if (res.Contains(userPart.Item2))
                    {
                        res = res.Replace(userPart.Item2, "");
                    }
                    
                }

                var userParameters = GetUserParameters();

                foreach (var userParameter in userParameters)
                {
                    // Each token is handled once because Replace clears all its occurrences, so
                    // args gets one entry per distinct parameter. The zero-padded names keep
                    // "@$Parameter01$" from matching inside "@$Parameter10$".
                    if (res.Contains(userParameter))
                    {
                        string userParametrName = GetUserParameterName(userParameter);
                        res = res.Replace(userParameter, userParametrName);

                        args.Add(userParametrName, DBNull.Value);
                    }
                }

                // Form parameters are handled last, and null is passed so they are not recorded in
                // resArgs.
                res = UpdateFormQueryParameters(res, args, null);
            }
            return res;
        }

        

        public static string GetSqlSchemaStringForUI(IpoAppContext appContext, string sSql, poDbCommandArgs args, out Dictionary<string, Tuple<string, object>> resArgs)
        {
            string res = sSql;
            var userParts = GetUserParts();

            resArgs = new Dictionary<string, Tuple<string, object>>();
            if (!string.IsNullOrWhiteSpace(res))
            {
                res = appContext.GetService<IpoDbParser>().ParseSQL(res, args, resArgs, null, false);

                foreach (var userPart in userParts)
                {
                    if (res.Contains(userPart.Item2))
                    {
                        string userPartParam = poSys.UniqueString10();
                        string userPartParamFull = "@" + userPartParam;
                        string strVal = null;
                        if (userPart.Item2.StartsWith("@$W"))
                        {
                            strVal = "Where " + userPartParamFull + " = 1";
                        }
                        else
                        {
                            strVal = "And " + userPartParamFull + " = 1";
                        }
                        res = res.Replace(userPart.Item2, strVal);

                        args.Add(userPartParamFull, DBNull.Value);
                        // resArgs maps the original token to the bare parameter name and the
                        // clause that replaced it, so the caller can later swap in real content.
                        resArgs[userPart.Item2] = new Tuple<string, object>(userPartParam, strVal);
                    }
                }

                var userParameters = GetUserParameters();

                foreach (var userParameter in userParameters)
                {
                    if (res.Contains(userParameter))
                    {
                        string userParametrName = GetUserParameterName(userParameter);
                        res = res.Replace(userParameter, userParametrName);

                        args.Add(userParametrName, DBNull.Value);
                        // Example entry: "@$Parameter03$" maps to ("Parameter03", "@Parameter03").
                        resArgs[userParameter] = new Tuple<string, object>(userParametrName.Replace("@", ""), userParametrName);
                    }
                }

                // Unlike the schema variant, resArgs is passed so the form parameters are recorded
                // too.
                res = UpdateFormQueryParameters(res, args, resArgs);
            }
            return res;
        }

        /// <summary>
        /// Builds six tokens of the form "@$" + enum name + "$", with each plain part followed by
        /// its W variant: UserPart1, WUserPart1, up to part 3. The W variants are the ones the UI
        /// variant turns into a Where clause.
        /// </summary>
        public static List<Tuple<poCustomReportUserPartEnum, string>> GetUserParts()
        {
            List<Tuple<poCustomReportUserPartEnum, string>> res = new List<Tuple<poCustomReportUserPartEnum, string>>();
            //--
            Tuple<poCustomReportUserPartEnum, string> userPart = null;
            //--
            userPart = new Tuple<poCustomReportUserPartEnum, string>(poCustomReportUserPartEnum.UserPart1, "@$" + poCustomReportUserPartEnum.UserPart1.ToString() + "$");
            res.Add(userPart);
            userPart = new Tuple<poCustomReportUserPartEnum, string>(poCustomReportUserPartEnum.WUserPart1, "@$" + poCustomReportUserPartEnum.WUserPart1.ToString() + "$");
            res.Add(userPart);
            //--
            userPart = new Tuple<poCustomReportUserPartEnum, string>(poCustomReportUserPartEnum.UserPart2, "@$" + poCustomReportUserPartEnum.UserPart2.ToString() + "$");
            res.Add(userPart);
            userPart = new Tuple<poCustomReportUserPartEnum, string>(poCustomReportUserPartEnum.WUserPart2, "@$" + poCustomReportUserPartEnum.WUserPart2.ToString() + "$");
            res.Add(userPart);
            //--
            userPart = new Tuple<poCustomReportUserPartEnum, string>(poCustomReportUserPartEnum.UserPart3, "@$" + poCustomReportUserPartEnum.UserPart3.ToString() + "$");
            res.Add(userPart);
            userPart = new Tuple<poCustomReportUserPartEnum, string>(poCustomReportUserPartEnum.WUserPart3, "@$" + poCustomReportUserPartEnum.WUserPart3.ToString() + "$");
            res.Add(userPart);
            //--
            return res;
        }

        /// <summary>
        /// True only when the text equals one of the six user-part tokens exactly.
        /// </summary>
        public static bool IsUserPartFilter(string filterTable)
        {
            bool isUserPart = GetUserParts().FirstOrDefault(p => p.Item2 == filterTable) != null;
            return isUserPart;
        }

        /// <summary>
        /// Ten tokens "@$UserParameter1$" to "@$UserParameter10$", without zero padding. These
        /// differ from the "@$ParameterNN$" tokens that the rewrite methods here replace.
        /// </summary>
        public static List<string> GetUserArguments()
        {
            List<string> res = new List<string>()
            {
                "@$UserParameter1$",
                "@$UserParameter2$",
                "@$UserParameter3$",
                "@$UserParameter4$",
                "@$UserParameter5$",
                "@$UserParameter6$",
                "@$UserParameter7$",
                "@$UserParameter8$",
                "@$UserParameter9$",
                "@$UserParameter10$"
            };
            return res;
        }

        /// <summary>
        /// A single fixed token; IsUserParameterFilter compares against it by plain equality.
        /// </summary>
        public static string GetTableUserParameter()
        {
            return "@$Parameter$";
        }

        public static bool IsUserParameterFilter(string filterTable)
        {
            return filterTable == GetTableUserParameter();
        }

        /// <summary>
        /// Ten tokens padded to two digits: "@$Parameter01$" to "@$Parameter10$".
        /// </summary>
        public static List<string> GetUserParameters()
        {
            List<string> res = new List<string>();
            //--
            for (int i = 1; i <= 10; i++)
            {
                res.Add($"@$Parameter{i.ToString("00")}$");
            }
            //--
            return res;
        }

        public static string GetUserParameterName(string sUserParam)
        {
            return sUserParam.Replace("$", "");
        }

        public static string GetFormParamPrefix()
        {
            return "FormParam_";
        }

        /// <summary>
        /// Repeatedly finds the first "@$FormParam_" token, whose end is the next "$" after the
        /// prefix. It replaces all occurrences with the $-free name, adds a DBNull arg and records
        /// the mapping when resArgs is given. The loop ends because each pass removes every copy of
        /// that prefix-bearing token. Each prefix needs a closing "$" later in the string, or the
        /// index is -1 and Substring throws.
        /// </summary>
        public static string UpdateFormQueryParameters(string sql, poDbCommandArgs args, Dictionary<string, Tuple<string, object>> resArgs)
        {
            string res = sql;
            //--
            if (poSys.IsNull(args))
            {
                // A null args is replaced by a local instance, so parameters added in that case
                // stay invisible to the caller.
                args = new poDbCommandArgs();
            }
            //--
            string paramPrefix = "@$" + GetFormParamPrefix();

            bool bExit = false;
            do
            {
                int indexForSubStr = res.IndexOf(paramPrefix);
                if (indexForSubStr < 0)  //--- not found
                {
                    bExit = true;
                    break;
                }
                int index = res.IndexOf("$", indexForSubStr + paramPrefix.Length); //--end index
                string sParamToReplace = res.Substring(indexForSubStr, index - indexForSubStr + 1);
                string sNewParam = GetUserParameterName(sParamToReplace);
                res = res.Replace(sParamToReplace, sNewParam);

                args.Add(sNewParam, DBNull.Value);

                if (resArgs != null)
                {
                    // Example: "@$FormParam_Date$" maps to ("FormParam_Date", "@FormParam_Date").
                    resArgs[sParamToReplace] = new Tuple<string, object>(sNewParam.Replace("@", ""), sNewParam);
                }

            }
            while (!bExit);

            return res;
        }

        public poCustomReportInfo Copy()
        {
            poCustomReportInfo crInfo = new poCustomReportInfo();

            crInfo.Module = this.Module;
            crInfo.Name = this.Name + " <Copy>";
            crInfo.Description = this.Description;
            crInfo.Group = this.Group;
            crInfo.IsGrid = this.IsGrid;
            crInfo.IsPivot = this.IsPivot;
            crInfo.IsReport = this.IsReport;
            crInfo.IsKPI = this.IsKPI;
            crInfo.IsExport = this.IsExport;
            crInfo.Group = this.Group;
            crInfo.Group = this.Group;
            crInfo.MenuItemCaption = this.MenuItemCaption;
            // Description is set while Data is still the constructor's default, and Data is then
            // replaced by a clone of the source. The copy's template title is therefore the cloned
            // one. Audit dates and user IDs, IsDefault and SessionAutoCompleteParams are not
            // carried over, and the name gets a " <Copy>" suffix.
            crInfo.MenuItemPath = this.MenuItemPath;
            //--
            crInfo.Data = poSys.CloneObject(this.Data);
            //--
            crInfo.UserHasRight = (Int16)1;
            //--
            foreach (poCustomReportAccessRight ar in this.AccessRights)
            {
                // Each access right is rebuilt with a new sequential ID while keeping its Type,
                // group and user, so the copy shares no access-right IDs with the source.
                crInfo.AccessRights.Add(new poCustomReportAccessRight()
                {
                    ID = poSys.SequentialGuid(),
                    Type = ar.Type,
                    UsgrID = ar.UsgrID,
                    UsrsID = ar.UsrsID
                });
            }

            return crInfo;
        }

    }

}
