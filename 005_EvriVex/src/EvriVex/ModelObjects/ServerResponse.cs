/*
 * Carries a response as status, error text, a benchmark number, a meta dictionary, an error code
 * and a Result string holding JSON. TResult converts Result to and from T through the JSON helper.
 * It stores a failure message in tResultError instead of throwing. Code reads a number from the
 * first Error line whose first three trimmed characters parse as an integer. Members marked
 * ScriptIgnore are left out when JavaScriptSerializer serializes the object.
 */
using EvriVex.Helpers.Classic;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;

namespace EvriVex.ModelObjects
{
    public class ServerResponse<T>
    {
        public string Status { get; set; }

        public string Result { get; set; }

        public string Error { get; set; }

        public double Benchmark { get; set; }

        public Dictionary<string, Object> Meta { get; set; }

        public Nullable<int> ErrorCode { get; set; }

        /// <summary>
        /// Example: Error "x" + NewLine + "  404 Not Found" skips "x" as too short and returns 404.
        /// A null Error throws inside the try, so the result is null.
        /// </summary>
        [ScriptIgnore]
        public Nullable<int> Code
        {
            get
            {
                try
                {
                    String[] Line = Error.Split(new String[] { Environment.NewLine }, StringSplitOptions.None);
                    for (Int32 i = 0; i < Line.Length; i++)
                        if (Line[i].Trim().Length >= 3)
                        {
                            Int32 c;
                            if (Int32.TryParse(Line[i].Trim().Substring(0, 3), out c))
                                return c;
                        }
                }
                catch { }
                return null;
            }
        }

        /// <summary>
        /// Starts empty and keeps the last conversion failure message, because a later successful
        /// conversion does not clear it.
        /// </summary>
        [ScriptIgnore]
        private String tResultError = "";

        [ScriptIgnore]
        public T TResult
        {
            get
            {
                try
                {
                    return JSON.FromJSON<T>(Result);
                }
                catch (Exception e)
                {
                    tResultError = e.Message;
                    return default(T);
                }
            }
            // If serialization fails, Result falls back to "{}" so it still holds valid JSON.
            set
            {
                try
                {
                    Result = JSON.ToJSON(value);
                }
                catch (Exception e)
                {
                    tResultError = e.Message;
                    Result = "{}";
                }
            }
        }

        [ScriptIgnore]
        public string TResultError
        {
            get
            {
                return tResultError;
            }
        }
    }
}
