/*
 * Turns a user-written formula into script source and hands out script contexts for running it.
 * Assigning Expression rewrites it at once into Code. Each bracketed field name is replaced by
 * text from an overridable hook, known function names are renamed to their sc$ library calls, and
 * formula operators are rewritten into their JavaScript forms. GetContext, GetExtItems and
 * GetExtSnippets all get their context from the abstract CreateContextInstance factory, which the
 * generic poScript<T> implements by constructing T. After deserialization, OnDeserialization puts
 * empty lists in place of missing Elements and Constants.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Web.Compilation;

namespace Fenvovia.Libs.Base.Script {
    /// <summary>
    /// Serialized by fields: the private expression field and Code are stored separately, so
    /// deserialization restores Code as it was saved without running the Expression setter or
    /// UpdateCode.
    /// </summary>
    [Serializable]
    public abstract class poScript : IDeserializationCallback {
        /// <summary>
        /// Sets the defaults a new script starts with; only Elements gets an empty list here,
        /// Constants is not assigned.
        /// </summary>
        public poScript() {
            Kind = poScriptKind.JScript;
            Version = 1;
            ScriptType = poScriptType.Formula;
            EntryPoint = "main";
            Elements = new List<poScriptElement>();
        }

        public poScriptKind Kind { get; set; }
        public poScriptType ScriptType { get; set; }
        public int Version { get; set; }
        /// <summary>
        /// Holds the generated script text. The Expression setter overwrites it, and assigning Code
        /// directly afterwards replaces the generated text until Expression is set again.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Every assignment recomputes Code, even when the same text is assigned again; null or
        /// whitespace gives an empty Code.
        /// </summary>
        public string Expression {
            get { return expression; }
            set {
                expression = value;
                UpdateCode(expression);
            }
        }

        public string EntryPoint { get; set; }
        public List<poScriptElement> Elements { get; set; }
        public List<poScriptConstant> Constants { get; set; }

        private string expression;

        /// <summary>
        /// Replaces bracketed field tokens, then translates the result. Each pass takes the first
        /// '[' and the next ']' after it, so "[a[b]" yields the field "a[b". Replace swaps every
        /// copy of a token in one pass, and the search restarts at index 0 because the text has
        /// changed. An unmatched '[' ends the loop and stays in the text. Example with the default
        /// hook: "[Qty] * [Price] &gt; [Qty]" becomes "Qty * Price &gt; Qty".
        /// </summary>
        private void UpdateCode(string expressionText) {
            if (string.IsNullOrWhiteSpace(expressionText)) {
                Code = string.Empty;
                return;
            }
            string text = expressionText;
            int start = text.IndexOf("[", 0);
            while (start > -1) {
                int end = text.IndexOf("]", start);
                if (end < 0)
                    break;
                string token = text.Substring(start, end - start + 1);
                string field = token.Remove(0, 1);
                field = field.Remove(field.Length - 1, 1);
                text = text.Replace(token, GetJavascriptCodeForExpressionField(field));
                start = text.IndexOf("[", 0);
            }
            Code = TranslateToJavascript(text);
        }

        /// <summary>
        /// Hook for subclasses to turn a field name, given without its brackets, into script text;
        /// the default returns the name unchanged.
        /// </summary>
        protected virtual string GetJavascriptCodeForExpressionField(string field) {
            return field;
        }

        private string TranslateToJavascript(string text) {
            Dictionary<string, string> mappings = GetFunctionMappings();
            string code = text;
            // Longer names are applied first. The pattern only matches a name directly followed by
            // '(' and not preceded by a word character, '$' or '.'. This keeps already renamed
            // calls such as sc$String.Replace( from being matched again by Replace, and leaves
            // names inside longer identifiers alone. Matching is case-sensitive, and "Abs (x)"
            // with a space is not renamed.
            foreach (var mapping in mappings.OrderByDescending(o => o.Key.Length)) {
                string pattern = string.Format(@"(?<![\w$.]){0}(?=\()", Regex.Escape(mapping.Key));
                // A MatchEvaluator inserts the replacement literally, so the '$' in the sc$ names
                // is not read as a substitution token.
                code = Regex.Replace(code, pattern, m => mapping.Value);
            }

            // The order matters: every '=' is doubled first, then the doubled '>==' and '<==' are
            // turned back. Example: "a >= 1 And b <> 2 Or c = 3" becomes "a >= 1 && b != 2 || c ==
            // 3". Or and And are only rewritten when they have a space on each side and are in
            // exactly this case.
            return code.Replace("=", "==").Replace(">==", ">=").Replace("<==", "<=").Replace("<>", "!=").Replace(" Or ", " || ").Replace(" And ", " && ");
        }

        /// <summary>
        /// Builds a new table on each call that maps formula function names to sc$ library calls.
        /// Keys must stay unique, because the collection initializer calls Add, which throws
        /// ArgumentException on a duplicate.
        /// </summary>
        private Dictionary<string, string> GetFunctionMappings() {
            return new Dictionary<string, string> {
                {
                    "Abs",
                    "sc$Math.Abs"
                }, {
                    "Acos",
                    "sc$Math.Acos"
                }, {
                    "Asin",
                    "sc$Math.Asin"
                }, {
                    "Atn",
                    "sc$Math.Atn"
                }, {
                    "Atn2",
                    "sc$Math.Atn2"
                }, {
                    "Ceiling",
                    "sc$Math.Ceiling"
                }, {
                    "Cos",
                    "sc$Math.Cos"
                }, {
                    "Exp",
                    "sc$Math.Exp"
                }, {
                    "Floor",
                    "sc$Math.Floor"
                }, {
                    "Log",
                    "sc$Math.Log"
                }, {
                    "Max",
                    "sc$Math.Max"
                }, {
                    "Min",
                    "sc$Math.Min"
                }, {
                    "Power",
                    "sc$Math.Power"
                }, {
                    "Rnd",
                    "sc$Math.Rnd"
                }, {
                    "Round",
                    "sc$Math.Round"
                }, {
                    "Sin",
                    "sc$Math.Sin"
                }, {
                    "Sqr",
                    "sc$Math.Sqr"
                }, {
                    "Tan",
                    "sc$Math.Tan"
                }, {
                    "ToDecimal",
                    "sc$Math.ToDecimal"
                }, {
                    "ToDouble",
                    "sc$Math.ToDouble"
                }, {
                    "ToFloat",
                    "sc$Math.ToFloat"
                }, {
                    "ToInt",
                    "sc$Math.ToInt"
                }, {
                    "ToLong",
                    "sc$Math.ToLong"
                }, {
                    "Ascii",
                    "sc$String.Ascii"
                }, {
                    "Char",
                    "sc$String.Char"
                }, {
                    "CharIndex",
                    "sc$String.CharIndex"
                }, {
                    "Concat",
                    "sc$String.Concat"
                }, {
                    "Contains",
                    "sc$String.Contains"
                }, {
                    "EndsWith",
                    "sc$String.EndsWith"
                }, {
                    "Insert",
                    "sc$String.Insert"
                }, {
                    "Len",
                    "sc$String.Len"
                }, {
                    "Lower",
                    "sc$String.Lower"
                }, {
                    "PadLeft",
                    "sc$String.PadLeft"
                }, {
                    "PadRight",
                    "sc$String.PadRight"
                }, {
                    "Remove",
                    "sc$String.Remove"
                }, {
                    "Replace",
                    "sc$String.Replace"
                }, {
                    "Reverse",
                    "sc$String.Reverse"
                }, {
                    "StartsWith",
                    "sc$String.StartsWith"
                }, {
                    "Substring",
                    "sc$String.Substring"
                }, {
                    "ToStr",
                    "sc$String.ToStr"
                }, {
                    "Trim",
                    "sc$String.Trim"
                }, {
                    "Upper",
                    "sc$String.Upper"
                }, {
                    "Iif",
                    "sc$Logical.Iif"
                }, {
                    "IsNull",
                    "sc$Logical.IsNull"
                }, {
                    "IsNullOrEmpty",
                    "sc$Logical.IsNullOrEmpty"
                }, {
                    "AddDays",
                    "sc$DateTime.AddDays"
                }, {
                    "AddHours",
                    "sc$DateTime.AddHours"
                }, {
                    "AddMilliSeconds",
                    "sc$DateTime.AddMilliSeconds"
                }, {
                    "AddMinutes",
                    "sc$DateTime.AddMinutes"
                }, {
                    "AddMonths",
                    "sc$DateTime.AddMonths"
                }, {
                    "AddSeconds",
                    "sc$DateTime.AddSeconds"
                }, {
                    "AddTicks",
                    "sc$DateTime.AddTicks"
                }, {
                    "AddTimeSpan",
                    "sc$DateTime.AddTimeSpan"
                }, {
                    "AddYears",
                    "sc$DateTime.AddYears"
                }, {
                    "DateDiffDay",
                    "sc$DateTime.DateDiffDay"
                }, {
                    "DateDiffHour",
                    "sc$DateTime.DateDiffHour"
                }, {
                    "DateDiffMilliSecond",
                    "sc$DateTime.DateDiffMilliSecond"
                }, {
                    "DateDiffMinute",
                    "sc$DateTime.DateDiffMinute"
                }, {
                    "DateDiffMonth",
                    "sc$DateTime.DateDiffMonth"
                }, {
                    "DateDiffSecond",
                    "sc$DateTime.DateDiffSecond"
                }, {
                    "DateDiffTick",
                    "sc$DateTime.DateDiffTick"
                }, {
                    "DateDiffYear",
                    "sc$DateTime.DateDiffYear"
                }, {
                    "GetDate",
                    "sc$DateTime.GetDate"
                }, {
                    "GetDay",
                    "sc$DateTime.GetDay"
                }, {
                    "GetDayOfWeek",
                    "sc$DateTime.GetDayOfWeek"
                }, {
                    "GetDayOfYear",
                    "sc$DateTime.GetDayOfYear"
                }, {
                    "GetHour",
                    "sc$DateTime.GetHour"
                }, {
                    "GetMilliSecond",
                    "sc$DateTime.GetMilliSecond"
                }, {
                    "GetMinute",
                    "sc$DateTime.GetMinute"
                }, {
                    "GetMonth",
                    "sc$DateTime.GetMonth"
                }, {
                    "GetSecond",
                    "sc$DateTime.GetSecond"
                }, {
                    "GetTimeOfDay",
                    "sc$DateTime.GetTimeOfDay"
                }, {
                    "GetYear",
                    "sc$DateTime.GetYear"
                }, {
                    "IsThisMonth",
                    "sc$DateTime.IsThisMonth"
                }, {
                    "IsThisWeek",
                    "sc$DateTime.IsThisWeek"
                }, {
                    "IsThisYear",
                    "sc$DateTime.IsThisYear"
                }, {
                    "LocalDateTimeDayAfterTomorrow",
                    "sc$DateTime.LocalDateTimeDayAfterTomorrow"
                }, {
                    "LocalDateTimeLastWeek",
                    "sc$DateTime.LocalDateTimeLastWeek"
                }, {
                    "LocalDateTimeNextMonth",
                    "sc$DateTime.LocalDateTimeNextMonth"
                }, {
                    "LocalDateTimeNextWeek",
                    "sc$DateTime.LocalDateTimeNextWeek"
                }, {
                    "LocalDateTimeNextYear",
                    "sc$DateTime.LocalDateTimeNextYear"
                }, {
                    "LocalDateTimeNow",
                    "sc$DateTime.LocalDateTimeNow"
                }, {
                    "LocalDateTimeThisMonth",
                    "sc$DateTime.LocalDateTimeThisMonth"
                }, {
                    "LocalDateTimeThisWeek",
                    "sc$DateTime.LocalDateTimeThisWeek"
                }, {
                    "LocalDateTimeThisYear",
                    "sc$DateTime.LocalDateTimeThisYear"
                }, {
                    "LocalDateTimeToday",
                    "sc$DateTime.LocalDateTimeToday"
                }, {
                    "LocalDateTimeTomorrow",
                    "sc$DateTime.LocalDateTimeTomorrow"
                }, {
                    "LocalDateTimeTwoWeeksAway",
                    "sc$DateTime.LocalDateTimeTwoWeeksAway"
                }, {
                    "LocalDateTimeYesterday",
                    "sc$DateTime.LocalDateTimeYesterday"
                }, {
                    "Now",
                    "sc$DateTime.Now"
                }, {
                    "Today",
                    "sc$DateTime.Today"
                }, {
                    "UtcNow",
                    "sc$DateTime.UtcNow"
                }
            };
        }

        /// <summary>
        /// Lists the formula function names that TranslateToJavascript renames, as a fresh list on
        /// each read.
        /// </summary>
        public List<string> MappingFunctions {
            get { return GetFunctionMappings().Select(kvp => kvp.Key).ToList(); }
        }

        /// <summary>
        /// Creates a context from the factory and initializes it with this script and the app
        /// context. The context is disposable and is returned undisposed, so the caller owns it.
        /// </summary>
        public poScriptContext GetContext(IpoAppContext appContext) {
            poScriptContext context = CreateContextInstance();
            context.Initialize(this, appContext);
            return context;
        }

        /// <summary>
        /// Uses a temporary, uninitialized context only to reach the engine module for appContext.
        /// The context is disposed before the caller gets the returned list.
        /// </summary>
        public List<poScriptEngineModuleBase.scExtItem> GetExtItems(IpoAppContext appContext) {
            using (poScriptContext context = CreateContextInstance())
                return context.GetEngineModule(appContext).GetExtItems();
        }

        /// <summary>
        /// Follows the same pattern as GetExtItems but reads the module's snippet list.
        /// </summary>
        public List<poScriptEngineModuleBase.scSnippetItem> GetExtSnippets(IpoAppContext appContext) {
            using (poScriptContext context = CreateContextInstance())
                return context.GetEngineModule(appContext).GetExtSnippets();
        }

        /// <summary>
        /// Factory behind every context-producing method; GetExtItems and GetExtSnippets dispose
        /// whatever it returns.
        /// </summary>
        protected abstract poScriptContext CreateContextInstance();

        /// <summary>
        /// Runs after the whole object graph is deserialized and replaces a null Elements or
        /// Constants with an empty list, so later code can enumerate both without null checks.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender) {
            if (Elements == null) Elements = new List<poScriptElement>();
            if (Constants == null) Constants = new List<poScriptConstant>();
        }
    }

    /// <summary>
    /// Fixes the context type at compile time. Activator.CreateInstance&lt;T&gt; needs T to have a
    /// public parameterless constructor, and because the constraint lacks new(), a missing one only
    /// shows up as an exception at run time.
    /// </summary>
    [Serializable]
    public class poScript<T> : poScript where T : poScriptContext {
        protected override poScriptContext CreateContextInstance() {
            return Activator.CreateInstance<T>();
        }
    }
}
