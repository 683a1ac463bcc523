/*
 * Server-side base class for hybrid scripts: it extends scAppScript with an argument exchange with
 * the calling desktop script and with helper methods that scripts call. Init takes the caller's
 * input and output dictionaries from the named arguments. InArgs reads the input dictionary and
 * OutArgs writes into the output one, so Init must run before either is used. The record lookups
 * build a poSelectQuery and run it through AppContext.Db. CallHybridScript and TranslateResource
 * forward work through AppContext.CallObjectMethod. ParallelExecution spreads one object method
 * over worker threads, each with its own cloned context.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Newtonsoft.Json.Linq;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Script.AppScript;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.Hybrid
{

    public class scHybridServerScript : scAppScript
    {


        /// <summary>
        /// Set from the "InputBuffer" named argument. It stays null when Init finds no such key,
        /// and then InArgs returns null.
        /// </summary>
        Dictionary<string, object> _InArgs;

        /// <summary>
        /// Set from "OutputBuffer". A cast only changes the reference type, so this is the caller's
        /// own dictionary, and values written through OutArgs are visible to the caller afterwards.
        /// </summary>
        Dictionary<string, object> _OutArgs;


        /// <summary>
        /// Passed to the resource lookup in TranslateResource along with each key.
        /// </summary>
        string _HybridScriptID;
        public string HybridScriptID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _HybridScriptID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _HybridScriptID = value; }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void Init(IpoAppContext appContext, string variableName, Dictionary<string, object> namedArgs)
        {
            base.Init(appContext, variableName, namedArgs);

            // Both buffers are optional. A value under either key that is not a Dictionary<string,
            // object> makes the cast throw InvalidCastException.
            if(namedArgs.ContainsKey("InputBuffer"))
            {
                _InArgs = (Dictionary<string, object>)namedArgs["InputBuffer"];
            }

            if(namedArgs.ContainsKey("OutputBuffer"))
            {
                _OutArgs = (Dictionary<string, object>)namedArgs["OutputBuffer"];
            }
        }

        /// <summary>
        /// Gets the arguments passed by calling a Desktop app Script
        /// </summary>
        public Dictionary<string, object> InArgs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _InArgs; }
        }


        /// <summary>
        /// Sets a value to be returned to the desktop app Script when the Script returns.
        /// <para>Redefine a return value with the same key to overwrite an existing value.</para>
        /// </summary>
        /// <param name="key">The name of the return value</param>
        /// <param name="value">The value to be assigned to the return value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OutArgs(string key, object value)
        {
            // Indexer assignment adds a new key or overwrites an existing one. It requires an
            // OutputBuffer from Init, because _OutArgs is otherwise null.
            _OutArgs[key] = value;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string FindRecord(String tableName, String[] filterFields, Object[] filterValues, String returnField)
        {
            // Stays null unless the query returns exactly one row, so both no match and several
            // matches give null.
            string result = null;

            // A null or empty returnField falls back to the "poID" column, which is both selected
            // and read back.
            string field = String.IsNullOrEmpty(returnField) ? "poID" : returnField;
            poSelectQuery q = new poSelectQuery(tableName);
            q.AddColumns(field);

            // Fields and values are paired by index. Fields without a matching value are skipped,
            // and values beyond the last field are ignored.
            if (filterFields != null && filterFields.Length > 0 && filterValues != null && filterValues.Length > 0)
            {
                for (int i = 0; i < filterFields.Length; i++)
                {
                    if (filterValues.Length >= i + 1)
                    {
                        // A null or DBNull value becomes an IS NULL test. Any other value is
                        // converted to a trimmed string and compared for equality as a query
                        // parameter. For example, fields {"Code","Parent"} with values {" A1 ",
                        // null} add Code = 'A1' and Parent IS NULL.
                        if (filterValues[i] != null && filterValues[i] != DBNull.Value)
                        {
                            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field(filterFields[i]), q.ParameterValue(Convert.ToString(filterValues[i]).Trim()), Reeb.SqlOM.CompareOperator.Equal));
                        }
                        else
                        {
                            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateIsNull(Reeb.SqlOM.SqlExpression.Field(filterFields[i])));
                        }
                    }
                }
            }

            // Only the first table of the result set is read.
            DataTable dt = this.AppContext.Db.SqlOmExecuteResultSet(q).Tables[0];
            if (dt != null && dt.Rows.Count == 1)
            {
                result = Convert.ToString(dt.Rows[0][field]);
            }

            return result;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] FindMultipleRecords(String tableName, String[] filterFields, Object[] filterValues, String returnField)
        {
            // A null return, not an empty array, means no rows matched.
            string[] result = null;

            string field = String.IsNullOrEmpty(returnField) ? "poID" : returnField;
            poSelectQuery q = new poSelectQuery(tableName);
            q.AddColumns(field);

            if (filterFields != null && filterFields.Length > 0 && filterValues != null && filterValues.Length > 0)
            {
                for (int i = 0; i < filterFields.Length; i++)
                {
                    // Same pairing and null handling as FindRecord, written as one combined
                    // condition plus an else-if on the length check.
                    if (filterValues.Length >= i + 1 && filterValues[i] != null && filterValues[i] != DBNull.Value)
                    {
                        q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field(filterFields[i]), q.ParameterValue(Convert.ToString(filterValues[i]).Trim()), Reeb.SqlOM.CompareOperator.Equal));
                    }
                    else if (filterValues.Length >= i + 1)
                    {
                        q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateIsNull(Reeb.SqlOM.SqlExpression.Field(filterFields[i])));
                    }
                }
            }

            DataTable dt = this.AppContext.Db.SqlOmExecuteResultSet(q).Tables[0];
            if (dt != null && dt.Rows.Count > 0)
            {
                result = new string[dt.Rows.Count];
                // Values keep the row order of the result table.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    result[i] = Convert.ToString(dt.Rows[i][field]);
                }
            }

            return result;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ConvertToSoundex(string searchField)
        {
            return poSoundex.ConvertSqlLike(AppContext, searchField);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public decimal ConvertToDecimalOrZero(object val)
        {
            // Null input, as judged by poSys.IsNull, and input that fails conversion both give 0.
            // For example, "12.5" gives 12.5, while "abc" makes Convert.ToDecimal throw and the
            // catch leaves 0.
            decimal ret = 0;
            try
            {
                if (!poSys.IsNull(val)) ret = Convert.ToDecimal(val);
            }
            catch
            {
            }
            return ret;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public decimal DecimalRound(decimal value, short decimals)
        {
            // Midpoints round away from zero, so 2.345 at two decimals gives 2.35 and -2.345 gives
            // -2.35, where the default rounding would give 2.34. decimals must lie between 0 and
            // 28, or Math.Round throws.
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsNullOrEmpty(Object value)
        {
            // JSON tokens get their own emptiness rules, and every other value is judged by
            // poSys.IsNull.
            JToken varJToken = value as JToken;
            if (varJToken != null)
            {
                switch (varJToken.Type)
                {
                    case JTokenType.Null:
                        {
                            return true;
                        }

                    // Arrays and objects count as empty only with no children. For example, [] and
                    // {} give true, but {"a":1} gives false.
                    case JTokenType.Array:
                        {
                            if (!varJToken.HasValues)
                            {
                                return true;
                            }
                            break;
                        }

                    case JTokenType.Object:
                        {
                            if (!varJToken.HasValues)
                            {
                                return true;
                            }
                            break;
                        }

                    // For scalar tokens, emptiness means an empty text form. A JSON string ""
                    // therefore gives true.
                    case JTokenType.String:
                        {
                            if (varJToken.ToString() == string.Empty)
                            {
                                return true;
                            }
                            break;
                        }

                    case JTokenType.Boolean:
                        {
                            if (varJToken.ToString() == string.Empty)
                            {
                                return true;
                            }
                            break;
                        }

                    case JTokenType.Integer:
                        {
                            if (varJToken.ToString() == string.Empty)
                            {
                                return true;
                            }
                            break;
                        }

                    case JTokenType.Float:
                        {
                            if (varJToken.ToString() == string.Empty)
                            {
                                return true;
                            }
                            break;
                        }

                    case JTokenType.Date:
                        {
                            if (varJToken.ToString() == string.Empty)
                            {
                                return true;
                            }
                            break;
                        }

                    case JTokenType.Guid:
                        {
                            if (varJToken.ToString() == string.Empty)
                            {
                                return true;
                            }
                            break;
                        }

                }

                // Token types with no case above, and listed types whose test did not match, are
                // reported as not empty.
                return false;
            }
            else
            {
                return poSys.IsNull(value);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEmptyGuid(String guid)
        {
            // An exact, case-sensitive string comparison with the empty Guid in its default
            // hyphenated form. Braced or hyphen-free spellings of the same value return false.
            return guid == Guid.Empty.ToString();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetLookupArrayData(String provider)
        {
            return poDbTableLookUpArray.GetData(AppContext, provider);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsJToken(object value)
        {
            // Lets a script test a value before calling ConvertToJToken.
            return value is JToken;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public JToken ConvertToJToken(object value)
        {
            // A direct cast: a non-JToken value throws InvalidCastException, and null passes
            // through as null.
            return (JToken)value;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DebugCheck(string message)
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ConvertImageToWebFormat(byte[] imageData)
        {
            // Null or zero-length input is returned unchanged, without conversion.
            if (imageData == null || imageData.Length == 0) return imageData;
            using (MemoryStream ms = new MemoryStream())
            {
                // The bytes are copied into a stream and rewound so the converter reads from the
                // first byte. The stream is disposed once the conversion returns.
                ms.Write(imageData, 0, imageData.Length);
                ms.Position = 0;
                return poSys.ConvertImageToWebFormat(ms);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TranslateResource(String resourceKey)
        {
            // Every "@@" is stripped from the key before lookup, so "@@Title@@" is looked up as
            // "Title". The lookup also receives HybridScriptID. A null key throws at Replace.
            return AppContext.CallObjectMethod<string>("Fenvovia", "HybridResources", "sTranslateResource", HybridScriptID, resourceKey.Replace("@@", ""));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CallHybridScript(String operationUpID, Dictionary<string, object> argsObj)
        {
            // Debug applies only when InArgs has no "HybridMode" entry. If the entry is present
            // but does not parse, Enum.TryParse leaves the enum's zero value, not Debug. Parsing
            // is case-sensitive and also accepts numeric strings.
            poHybridMode currentHybridMode = poHybridMode.Debug;
            object varHybridMode = null;
            if (this.InArgs.TryGetValue("HybridMode", out varHybridMode))
            {
                Enum.TryParse(varHybridMode.ToString(), out currentHybridMode);
            }

            string argsJsonObj = null;
            // Arguments are sent as JSON, or as null when argsObj is null.
            if (!poSys.IsNull(argsObj))
            {
                argsJsonObj = poSys.JsonSerializeObject(argsObj);
            }

            return AppContext.CallObjectMethod<string>("Fenvovia", "HybridServerScripts", "RunOperationScript", operationUpID, argsJsonObj, currentHybridMode);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<object> ParallelExecution(string domain, string logic, string method, int threads, List<object> inputArguments)
        {
            List<object> lstResults = new List<object>();
            // Null or empty input returns an empty list without starting any thread.
            if (inputArguments == null || inputArguments.Count == 0) return lstResults;

            List<ManualResetEvent> lstResetEvent = new List<ManualResetEvent>();
            // Each worker has one event, which the worker sets when it finishes. The caller blocks
            // on all of these events below.
            for (int i = 0; i < threads; i++)
            {
                lstResetEvent.Add(new ManualResetEvent(false));
            }
            object xLock = new object();
            Exception threadEx = null;
            long breakProc = 0;
            // Workers take from the bag in no guaranteed order. Results are therefore appended in
            // completion order, not input order. For example, with threads = 3 and 10 inputs,
            // three workers keep pulling until the bag is empty.
            ConcurrentBag<object> bagInputArguments = new ConcurrentBag<object>(inputArguments);
            for (int i = 0; i < threads; i++)
            {
                // Each worker receives a clone of AppContext, so workers do not share the caller's
                // context. The clone is disposed in the finally block when the worker ends.
                poSys.ThreadRun((x) =>
                {
                    IpoAppContext threadAppContext = (x as object[])[0] as IpoAppContext;
                    ManualResetEvent resetEvent = (x as object[])[1] as ManualResetEvent;
                    string threadDomain = (x as object[])[2] as string;
                    string threadLogic = (x as object[])[3] as string;
                    string threadMethod = (x as object[])[4] as string;
                    try
                    {
                        object inputArgs;
                        // The take happens before the stop check. After a failure elsewhere, a
                        // worker may take one more item and drop it without calling the method.
                        while (bagInputArguments.TryTake(out inputArgs) && Interlocked.Read(ref breakProc) == 0)
                        {
                            object threadRes = threadAppContext.CallObjectMethod<object>(threadDomain, threadLogic, threadMethod, inputArgs);
                            // List<object> is not thread-safe, so every append runs under the
                            // shared lock.
                            lock (xLock)
                            {
                                lstResults.Add(threadRes);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        poSys.SilentException(ex);
                        // Setting breakProc makes the other workers stop at their next loop check.
                        // Under the lock, only the first exception is kept.
                        Interlocked.Exchange(ref breakProc, 1);
                        lock (xLock)
                        {
                            if (poSys.IsNull(threadEx)) threadEx = ex;
                        }
                    }
                    finally
                    {
                        poSys.SafeDispose(threadAppContext);
                    }
                    // Reached after both success and failure, because the catch handles every
                    // exception.
                    resetEvent.Set();
                }, new object[] { this.AppContext.Clone(), lstResetEvent[i], domain, logic, method });
            }
            WaitHandle[] waits = lstResetEvent.ToArray();
            poSys.WaitAll(waits);
            // The events are disposed only after every worker has signalled them.
            for (int i = lstResetEvent.Count - 1; i >= 0; i--)
            {
                ManualResetEvent ev = lstResetEvent[i];
                lstResetEvent.Remove(ev);
                ev.Dispose();
            }
            // After a failure, the collected results are discarded. The caller gets a poException
            // that carries the root message of the first exception.
            if (threadEx != null) throw new poException(poExceptionType.Application, poException.GetRootMessage(threadEx));
            return lstResults;
        }


        /// <summary>
        /// Creates a string with the passed arguments formated together using {<c>index</c>} formatting. 
        /// </summary>
        /// <param name="delimiterChar">Delimiter char to be used in the formated string</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Format(string delimiterChar, params object[] args)
        {
            // A null delimiter or null args returns null. An empty args array builds an empty
            // format and returns an empty string.
            if (poSys.IsNull(delimiterChar) || args == null) return null;
            string format = String.Empty;
            for (int i = 0; i < args.Length; i++)
            {
                // A delimiter goes before every placeholder except the first. For example, ";"
                // with (1, "a", true) builds "{0};{1};{2}" and returns "1;a;True".
                if (!String.IsNullOrEmpty(format))
                {
                    format += delimiterChar;
                }
                format += "{" + i.ToString() + "}";
            }
            // The delimiter becomes part of the format string, so a delimiter containing '{' or
            // '}' can make String.Format throw FormatException.
            return String.Format(format, args);
        }
    }
}
