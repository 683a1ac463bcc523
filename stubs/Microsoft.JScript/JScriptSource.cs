// Stand-in for the JScript .NET compiler (Microsoft.JScript): reading JScript .NET text, with the help of Jint's parser.
// Script text keeps its lines and columns: what is not JavaScript (imports, class headers, type annotations) is blanked out.
using System;
using System.Text;
using System.Text.RegularExpressions;
using Jint.Parser;

namespace Microsoft.JScript
{
    internal static class JScriptSource
    {
        private const string TypeName = @":\s*[\w$.]+(\s*\[\s*\])*";
        private static readonly Regex FunctionHead = new Regex(@"\bfunction\b\s*[\w$]*\s*\(");
        private static readonly Regex VarType = new Regex(@"\bvar\s+[\w$]+\s*(?<type>" + TypeName + ")");
        private static readonly Regex ParamType = new Regex(TypeName);
        private static readonly Regex ReturnType = new Regex(@"\G\s*(?<type>" + TypeName + ")");

        /// <summary>The text with the contents of string literals and comments blanked, so that patterns only meet code</summary>
        internal static string Mask(string text)
        {
            StringBuilder mask = new StringBuilder(text);
            int i = 0;
            while (i < text.Length)
            {
                int end = SkipLiteral(text, i);
                if (end > i)
                {
                    Blank(mask, i + 1, end - i - 2);
                    i = end;
                }
                else
                    i++;
            }
            return mask.ToString();
        }

        /// <summary>Index after the string literal or comment that starts at i, or i</summary>
        private static int SkipLiteral(string text, int i)
        {
            char c = text[i];
            if (c == '"' || c == '\'')
            {
                int j = i + 1;
                while (j < text.Length && text[j] != c && text[j] != '\n')
                    j += text[j] == '\\' ? 2 : 1;
                return Math.Min(j + 1, text.Length);
            }
            if (c == '/' && i + 1 < text.Length && text[i + 1] == '/')
            {
                int j = text.IndexOf('\n', i);
                return j < 0 ? text.Length : j;
            }
            if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
            {
                int j = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                return j < 0 ? text.Length : j + 2;
            }
            return i;
        }

        /// <summary>Index of the bracket closing the one at open, in masked text, or -1</summary>
        internal static int FindClose(string mask, int open)
        {
            char o = mask[open];
            char c = o == '(' ? ')' : o == '[' ? ']' : '}';
            int depth = 0;
            for (int i = open; i < mask.Length; i++)
            {
                if (mask[i] == o)
                    depth++;
                else if (mask[i] == c && --depth == 0)
                    return i;
            }
            return -1;
        }

        internal static void Blank(StringBuilder text, int start, int length)
        {
            for (int i = start; i < start + length; i++)
            {
                if (text[i] != '\n' && text[i] != '\r')
                    text[i] = ' ';
            }
        }

        /// <summary>Blanks the JScript .NET type annotations of functions, parameters and variables</summary>
        internal static void BlankTypes(StringBuilder text, string mask, int start, int end)
        {
            foreach (Match m in FunctionHead.Matches(mask, start))
            {
                if (m.Index >= end)
                    break;
                int open = m.Index + m.Length - 1;
                int close = FindClose(mask, open);
                if (close < 0)
                    continue;
                foreach (Match p in ParamType.Matches(mask.Substring(0, close), open))
                    Blank(text, p.Index, p.Length);
                Match r = ReturnType.Match(mask, close + 1);
                if (r.Success)
                    Blank(text, r.Groups["type"].Index, r.Groups["type"].Length);
            }
            foreach (Match m in VarType.Matches(mask, start))
            {
                if (m.Index >= end)
                    break;
                Blank(text, m.Groups["type"].Index, m.Groups["type"].Length);
            }
        }

        /// <summary>Wraps the argument of each eval(...) into a call of translate, which reads the evaluated text as JScript .NET</summary>
        internal static string WrapEval(string code, string translate)
        {
            string mask = Mask(code);
            StringBuilder result = new StringBuilder(code);
            MatchCollection calls = Regex.Matches(mask, @"(?<![\w$.])eval\s*\(");
            for (int k = calls.Count - 1; k >= 0; k--)
            {
                int open = calls[k].Index + calls[k].Length - 1;
                int close = FindClose(mask, open);
                if (close < 0)
                    continue;
                result.Insert(close, ")");
                result.Insert(open + 1, translate + "(");
            }
            return result.ToString();
        }

        /// <summary>JavaScript for a JScript .NET text that is evaluated; a syntax error raises JScriptException at its line</summary>
        internal static string Translate(string code)
        {
            StringBuilder js = new StringBuilder(code);
            BlankTypes(js, Mask(code), 0, code.Length);
            string result = js.ToString();
            CheckSyntax(result, code);
            return result;
        }

        internal static void CheckSyntax(string js, string source)
        {
            try
            {
                new JavaScriptParser().Parse(js);
            }
            catch (ParserException ex)
            {
                throw new JScriptException(ex.Description, ex.LineNumber, ex.Column, source);
            }
        }
    }
}
