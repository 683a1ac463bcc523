/*
 * Turns masks such as "##-$$" into regular expressions and matches strings against them. A mask is
 * split at the separator into segments. BuildRankMaskExpression turns the first rank segments into
 * one anchored pattern. BuildCompleteMaskExpression joins the patterns for each rank, from the
 * deepest down to one, with "|", so a leading part of the mask also matches. The ForControls
 * variants remove the ^ and $ anchors from those results, and the extension class builds a new
 * generator per call and passes the rank pattern to Regex.IsMatch or Regex.Matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Microsoft.JScript;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poMaskRegExGenerator
    {

        #region "PRIVATE MEMBERS"

        /// <summary>
        /// Optional map from a mask character to a fixed value written in its place. It is also
        /// looked up for the separator character, to decide what goes inside the separator's
        /// character class. When null, both uses are skipped.
        /// </summary>
        Dictionary<Char, String> extraValueSymbols;

        poMaskRegExSymbols maskRegExSymbols;
        /// <summary>
        /// Separator that callers may write in masks. Each Build method replaces it with
        /// maskRegExSymbols.Seperator before splitting, so a mask written with '-' still splits
        /// when a different separator is configured.
        /// </summary>
        Char maskDefaultSeperator = '-';

        #endregion "PRIVATE MEMBERS"

        #region "PUBLIC PROPERTIES"

        public Char MaskDefaultSeperator {
            get {
                return maskDefaultSeperator;
            }
            set {
                maskDefaultSeperator = value;
            }
        }

        #endregion "PUBLIC PROPERTIES"

        #region "CONSTRUCTORS"

        /// <summary>
        /// Uses '#' for a digit, '$' for a letter, '&amp;' for a letter or digit and '-' between
        /// segments.
        /// </summary>
        public poMaskRegExGenerator(Dictionary<Char, String> extraValueSymbols = null)
        {

            this.extraValueSymbols = extraValueSymbols;

            maskRegExSymbols = new poMaskRegExSymbols();
            maskRegExSymbols.Number = '#';
            maskRegExSymbols.Letter = '$';
            maskRegExSymbols.Alphanumeric = '&';
            maskRegExSymbols.Seperator = '-';

        }

        /// <summary>
        /// The symbols object is stored as given. Any symbol left unset is skipped, and an unset
        /// separator makes the whole mask a single segment.
        /// </summary>
        public poMaskRegExGenerator(poMaskRegExSymbols maskRegExSymbols, Dictionary<Char, String> extraValueSymbols)
        {

            this.extraValueSymbols = extraValueSymbols;

            this.maskRegExSymbols = maskRegExSymbols;

        }

        #endregion "CONSTRUCTORS"

        #region "PUBLIC METHODS" :: BuildCompleteMaskExpressionForControls

        /// <summary>
        /// Same alternation as BuildCompleteMaskExpression, but built from unanchored rank
        /// patterns.
        /// </summary>
        public String BuildCompleteMaskExpressionForControls(String mask, int maxDepth = 0)
        {

            int maxDepthLength = maxDepth;
            if (maskRegExSymbols.Seperator.HasValue) {
                mask = mask.Replace(maskDefaultSeperator, maskRegExSymbols.Seperator.Value);
                // Depth is the segment count, capped by maxDepth when maxDepth is non-zero; for
                // example "##-$$-&" with maxDepth 2 gives 2.
                maxDepthLength = maxDepth == 0 ? mask.Split(maskRegExSymbols.Seperator.Value).Count() : Math.Min(mask.Split(maskRegExSymbols.Seperator.Value).Count(), maxDepth);
            }

            String regEx = "";

            // The longest rank comes first, and each rank is prefixed with "|"; the leading "|" is
            // cut on return. With no separator and maxDepth 0 the loop does not run and an empty
            // string is returned.
            for (int l = maxDepthLength; l > 0; l--) {
                regEx += "|" + BuildRankMaskExpressionForControls(mask, l);
            }

            return (regEx != "" ? regEx.Substring(1) : regEx);

        }

        #endregion :: BuildCompleteMaskExpressionForControls

        #region "PUBLIC METHODS" :: BuildRankMaskExpressionForControls

        /// <summary>
        /// Strips the anchors that BuildRankMaskExpression wraps around its result, leaving plain
        /// "(" ... ")" groups.
        /// </summary>
        public String BuildRankMaskExpressionForControls(String mask, int rank = 0)
        {

            String regEx = BuildRankMaskExpression(mask, rank)
                .Replace("$)", ")")
                .Replace("(^", "(");

            return regEx;

        }

        #endregion "PUBLIC METHODS" :: BuildRankMaskExpressionForControls

        #region "PUBLIC METHODS" :: BuildCompleteMaskExpression

        public String BuildCompleteMaskExpression(String mask, int maxDepth = 0)
        {

            int maxDepthLength = maxDepth;
            if (maskRegExSymbols.Seperator.HasValue) {
                mask = mask.Replace(maskDefaultSeperator, maskRegExSymbols.Seperator.Value);
                maxDepthLength = maxDepth == 0 ? mask.Split(maskRegExSymbols.Seperator.Value).Count() : Math.Min(mask.Split(maskRegExSymbols.Seperator.Value).Count(), maxDepth);
            }

            String regEx = "";

            // Example: "##-$$" gives "(^[0-9]{2}[\-]{1}[a-zA-Z]{2}$)|(^[0-9]{2}$)".
            for (int l = maxDepthLength; l > 0; l--) {
                regEx += "|" + BuildRankMaskExpression(mask, l);
            }

            return (regEx != "" ? regEx.Substring(1) : regEx);

        }

        #endregion :: BuildCompleteMaskExpression

        #region "PUBLIC METHODS" :: BuildRankMaskExpression

        /// <summary>
        /// A rank of 0 uses all segments, and a rank above the segment count is capped to it.
        /// </summary>
        public String BuildRankMaskExpression(String mask, int rank = 0)
        {

            IEnumerable<String> expressions = null;
            if (maskRegExSymbols.Seperator.HasValue) {
                mask = mask.Replace(maskDefaultSeperator, maskRegExSymbols.Seperator.Value);
                expressions = mask.Split(maskRegExSymbols.Seperator.Value).Take(rank != 0 ? Math.Min(mask.Split(maskRegExSymbols.Seperator.Value).Count(), rank) : mask.Split(maskRegExSymbols.Seperator.Value).Count());
            } else
                expressions = new List<String>() { mask };

            String regEx = "", partialRegEx = "", partialRegEx2 = "", seperatorRegExPart = "";

            // The separator is matched exactly once, as a backslash-escaped character class; with
            // the default '-' this is "[\-]{1}". When extraValueSymbols has the separator as a
            // key, its value goes into the class instead.
            if (maskRegExSymbols.Seperator.HasValue)
                seperatorRegExPart += "[\\" + (extraValueSymbols != null && extraValueSymbols.ContainsKey(maskRegExSymbols.Seperator.Value) ? extraValueSymbols[maskRegExSymbols.Seperator.Value] : maskRegExSymbols.Seperator.Value.ToString()) + "]{1}";

            foreach (String expression in expressions) {

                partialRegEx = "";
                // A segment made only of one symbol becomes a single counted class followed by the
                // separator pattern; for example "###" gives "[0-9]{3}".
                if (maskRegExSymbols.Alphanumeric.HasValue)
                    partialRegEx += expression.Count(a => a.Equals(maskRegExSymbols.Alphanumeric)) == expression.Length ? "[a-zA-Z0-9]{" + expression.Length + "}" + seperatorRegExPart : "";
                if (maskRegExSymbols.Letter.HasValue)
                    partialRegEx += expression.Count(a => a.Equals(maskRegExSymbols.Letter)) == expression.Length ? "[a-zA-Z]{" + expression.Length + "}" + seperatorRegExPart : "";
                if (maskRegExSymbols.Number.HasValue)
                    partialRegEx += expression.Count(a => a.Equals(maskRegExSymbols.Number)) == expression.Length ? "[0-9]{" + expression.Length + "}" + seperatorRegExPart : "";

                // Mixed segments, or segments containing literal characters, are built character
                // by character.
                if (partialRegEx == "") {

                    partialRegEx2 = expression;
                    if (extraValueSymbols != null) {
                        foreach (KeyValuePair<Char, String> symbol in extraValueSymbols) {

                            Char paddingChar;
                            float paddingFloat;
                            // Padding uses '0' when the value parses as a number, otherwise the
                            // value's first character.
                            paddingChar = float.TryParse(symbol.Value, out paddingFloat) ? '0' : symbol.Value[0];

                            // Each run of the key character is overwritten by the value,
                            // left-padded and then cut to the run length. Lengths never change, so
                            // match indexes found in expression stay valid for partialRegEx2.
                            // Example: value "7" over "NNN" gives "007", and value "AB" over "X"
                            // gives "A".
                            foreach (Match searchResult in Regex.Matches(expression, "[" + Regex.Escape(symbol.Key.ToString()) + @"]{1,100}")) {
                                partialRegEx2 = partialRegEx2.Substring(0, searchResult.Index)
                                    + symbol.Value.PadLeft(searchResult.Length, paddingChar).Substring(0, searchResult.Length)
                                    + partialRegEx2.Substring(searchResult.Index + searchResult.Length, (partialRegEx2.Length - searchResult.Index - searchResult.Length));
                            }

                        }
                    }

                    // Remaining symbol characters become character classes, and every other
                    // character, including inserted values, is escaped as a literal.
                    for (int i = 0; i < partialRegEx2.Length; i++) {
                        if (maskRegExSymbols.Alphanumeric != null && partialRegEx2[i] == maskRegExSymbols.Alphanumeric)
                            partialRegEx += "[a-zA-Z0-9]";
                        else if (maskRegExSymbols.Letter != null && partialRegEx2[i] == maskRegExSymbols.Letter)
                            partialRegEx += "[a-zA-Z]";
                        else if (maskRegExSymbols.Number != null && partialRegEx2[i] == maskRegExSymbols.Number)
                            partialRegEx += "[0-9]";
                        else
                            partialRegEx += Regex.Escape(partialRegEx2[i].ToString());
                    }

                    partialRegEx += seperatorRegExPart;

                }

                regEx += partialRegEx;
            }

            // Only the separator pattern after the last segment is removed, so for example "##-$$"
            // yields "(^[0-9]{2}[\-]{1}[a-zA-Z]{2}$)".
            return "(^" + (regEx.EndsWith(seperatorRegExPart) ? regEx.Substring(0, regEx.Length - seperatorRegExPart.ToCharArray().Length) : regEx) + "$)";

        }

        #endregion "PUBLIC METHODS" :: BuildRankMaskExpression

    }

    /// <summary>
    /// Each overload creates a new generator and passes maxDepth as the rank. The anchored pattern
    /// therefore requires exactly that many leading segments (all of them when maxDepth is omitted
    /// or 0), not any shorter prefix.
    /// </summary>
    public static class poMaskRegExGenerator_String_Extensions
    {

        /// <summary>
        /// Uses the default symbols and all segments of the mask.
        /// </summary>
        public static Boolean IsMatch(this String str, String mask)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator();

            String regEx = regExGenerator.BuildRankMaskExpression(mask);

            return Regex.IsMatch(str, regEx);

        }

        public static Boolean IsMatch(this String str, String mask, int maxDepth)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator();

            String regEx = regExGenerator.BuildRankMaskExpression(mask, maxDepth);

            return Regex.IsMatch(str, regEx);

        }

        /// <summary>
        /// The given extraValueSymbols are combined with the default symbols.
        /// </summary>
        public static Boolean IsMatch(this String str, String mask, int maxDepth, Dictionary<Char, String> extraValueSymbols)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator(extraValueSymbols);

            String regEx = regExGenerator.BuildRankMaskExpression(mask, maxDepth);

            return Regex.IsMatch(str, regEx);

        }

        public static Boolean IsMatch(this String str, String mask, int maxDepth, poMaskRegExSymbols maskRegExSymbols, Dictionary<Char, String> extraValueSymbols)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator(maskRegExSymbols, extraValueSymbols);

            String regEx = regExGenerator.BuildRankMaskExpression(mask, maxDepth);

            return Regex.IsMatch(str, regEx);

        }

        public static Boolean IsMatch(this String str, String mask, poMaskRegExSymbols maskRegExSymbols, Dictionary<Char, String> extraValueSymbols)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator(maskRegExSymbols, extraValueSymbols);

            String regEx = regExGenerator.BuildRankMaskExpression(mask);

            return Regex.IsMatch(str, regEx);

        }

        /// <summary>
        /// Because the pattern is anchored with ^ and $, the collection holds at most one match,
        /// and that match starts at the beginning of the string.
        /// </summary>
        public static MatchCollection Matches(this String str, String mask)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator();

            String regEx = regExGenerator.BuildRankMaskExpression(mask);

            return Regex.Matches(str, regEx);

        }

        public static MatchCollection Matches(this String str, String mask, int maxDepth)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator();

            String regEx = regExGenerator.BuildRankMaskExpression(mask, maxDepth);

            return Regex.Matches(str, regEx);

        }

        public static MatchCollection Matches(this String str, String mask, int maxDepth, Dictionary<Char, String> extraValueSymbols)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator(extraValueSymbols);

            String regEx = regExGenerator.BuildRankMaskExpression(mask, maxDepth);

            return Regex.Matches(str, regEx);

        }

        public static MatchCollection Matches(this String str, String mask, int maxDepth, poMaskRegExSymbols maskRegExSymbols, Dictionary<Char, String> extraValueSymbols)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator(maskRegExSymbols, extraValueSymbols);

            String regEx = regExGenerator.BuildRankMaskExpression(mask, maxDepth);

            return Regex.Matches(str, regEx);

        }

        /// <summary>
        /// Custom symbols with every segment of the mask; an unset separator in maskRegExSymbols
        /// treats the mask as one segment.
        /// </summary>
        public static MatchCollection Matches(this String str, String mask, poMaskRegExSymbols maskRegExSymbols, Dictionary<Char, String> extraValueSymbols)
        {

            poMaskRegExGenerator regExGenerator = new poMaskRegExGenerator(maskRegExSymbols, extraValueSymbols);

            String regEx = regExGenerator.BuildRankMaskExpression(mask);

            return Regex.Matches(str, regEx);

        }

    }

}
